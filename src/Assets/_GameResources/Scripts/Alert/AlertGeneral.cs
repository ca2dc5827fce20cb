/*
 * Fills a general alert from a "style,title,content" string and reports which button was pressed
 * to the AlertMgr on the "EventManager" object. For OneBtn_Text the title and content are shown as
 * given. The other styles parse them as string IDs and look them up in DBManager. The forgo button
 * is shown only for TwoBtn_StrId. F_SetShowInfo must run before any click handler, because it is
 * what fetches m_alertMgr.
 */
using UnityEngine;
/// <summary>
/// 写名：Alert-通用提示
/// 功能：显示标题与内容，按样式显示一个或两个按钮
/// 参数：样式,标题,内容
/// </summary>
public class AlertGeneral : MonoBehaviour {

	public enum EM_GeneralStyle
	{
		TwoBtn_StrId = 0,	//标题、内容为字符串ID，确定、放弃两个按钮
		OneBtn_Text,		//标题、内容为文字，一个确定按钮
		OneBtn_StrId,		//标题、内容为字符串ID，一个确定按钮
	}

	public UILabel Lab_title;			//标题

	public UILabel Lab_content;			//内容

	public GameObject Btn_forgo;		//放弃

	AlertMgr m_alertMgr;				// 弹出框管理器

	EM_GeneralStyle m_style;

	/// <summary>
	/// 显示信息
	/// </summary>
	public void F_SetShowInfo(string Parameter) {
		//样式,标题,内容（内容中可带逗号）
		string[] paras = Parameter.Split(',');
		// The first field must be a number; int.Parse throws otherwise.
		m_style = (EM_GeneralStyle)int.Parse(paras[0]);
		string title = paras.Length > 1 ? paras[1] : string.Empty;
		// Content is every field from index 2 joined back with commas, so "1,Hi,a,b" gives title
		// "Hi" and content "a,b".
		string content = paras.Length > 2 ? string.Join(",", paras, 2, paras.Length - 2) : string.Empty;

		m_alertMgr = GameObject.FindGameObjectWithTag("EventManager").GetComponent<AlertMgr>();

		if (m_style == EM_GeneralStyle.OneBtn_Text) {
			Lab_title.text = title;
			Lab_content.text = content;
		} else {
			DBManager dbMgr = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
			// In the string-ID styles a non-numeric title or content throws, and an empty one
			// leaves the label blank.
			Lab_title.text = title.Length > 0 ? dbMgr.F_GetStrById(int.Parse(title)) : string.Empty;
			Lab_content.text = content.Length > 0 ? dbMgr.F_GetStrById(int.Parse(content)) : string.Empty;
		}

		//只有样式0显示放弃按钮
		ShowBtn(Btn_forgo, m_style == EM_GeneralStyle.TwoBtn_StrId);
	}

	/// <summary>
	/// 显示或隐藏按钮（弹出时 AlertMgr 会激活全部子物体，故只开关图片与碰撞）
	/// </summary>
	void ShowBtn(GameObject btn, bool isShow) {
		UIWidget[] widgets = btn.GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i) {
			// The button object stays active, so with isShow false it draws nothing and its
			// disabled colliders take no clicks.
			widgets[i].enabled = isShow;
		}
		BoxCollider[] colliders = btn.GetComponentsInChildren<BoxCollider>();
		for (int i = 0; i < colliders.Length; ++i) {
			colliders[i].enabled = isShow;
		}
	}

	/// <summary>
	/// 关闭
	/// </summary>
	void OnClick_close(){
		// Each handler returns an empty result string and differs only in the result value it
		// reports.
		m_alertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.Cancel, string.Empty);
	}
	/// <summary>
	/// 确定
	/// </summary>
	void OnClick_ok(){
		m_alertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.OK, string.Empty);
	}
	/// <summary>
	/// 放弃
	/// </summary>
	void OnClick_forgo(){
		m_alertMgr.F_SetAlertRetVal(AlertMgr.EM_AlertRetVal.forgo, string.Empty);
	}
}
