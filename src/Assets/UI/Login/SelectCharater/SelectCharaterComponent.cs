/*
 * When a toggle activates with its check mark set, sends the configured character type to
 * FunctionName on RecvTarget. RecvTarget falls back to this object if it is left empty.
 */
using UnityEngine;

public class SelectCharaterComponent : MonoBehaviour
{
	//选择的角色类型
	public SelectCharaterUIManager.SelectCharaterType n_SelectCharaterType;
	//点击时把选择的角色传给谁
	public GameObject RecvTarget;
	//选择的角色传给RecvTarget物体上的那个脚本的哪个函数
	public string FunctionName;

	// Use this for initialization
	void Start ()
	{
		if (RecvTarget == null) {
			RecvTarget = this.gameObject;
		}
	}
	//议项激活状态发生变化时触发的函数
	private void OnActivate (bool mCheckMark)
	{
		if (mCheckMark && RecvTarget != null && !string.IsNullOrEmpty (FunctionName)) {
			// DontRequireReceiver means a target with no matching method is skipped without an
			// error.
			RecvTarget.SendMessage (FunctionName, n_SelectCharaterType, SendMessageOptions.DontRequireReceiver);
		}
	}
}
