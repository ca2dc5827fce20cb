/*
 * A self-contained floating reward label. F_init works out a gold amount (11 × value × (1 + gold
 * bonus)) or an experience amount (2 × value × (1 + experience bonus)), credits it to PlayerDB,
 * and writes " + N" on this object's UILabel in yellow or green. Update then drifts the label
 * upward and destroys the object after 20 frames.
 */
using UnityEngine;

//杀掉怪物显示加的银币信息脚本
public class Add_GoldAndExp_Font: MonoBehaviour {
		
	public enum fontType
	{
		none,
		gold,
		exp	
	}
	
	 
	private int n_ShowNum = 0;
	private int n_TimeCtl = 0;
	private Vector3 pos_Ver3;
	
	public fontType m_fontType = fontType.none;
	
	private DBManager script_DBManager;
	
	
	void Start () 
	{
		
	}
	
	 
	void Update () 
	{
		
		gameObject.transform.Translate(Vector3.up * Time.deltaTime * 0.05f);
		
		n_TimeCtl ++;
		// The count is in frames, not seconds, so the label's lifetime depends on the frame rate.
		if (n_TimeCtl >= 20)
		{
			n_TimeCtl = 0;
			Destroy(gameObject);
		}
	}
	
	
	public void F_init(int n_EnemyHp,fontType n_fontType)
	{
		script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		
		if (n_fontType == fontType.gold)
		{
			float useFGoldAddper = 0;
			useFGoldAddper = script_DBManager.m_PlayerDB.F_getFGoldAddper();
			
			// For example, a value of 3 with a gold bonus of 0.2 gives 11 * 3 * 1.2 = 39.6,
			// truncated to 39.
			int tmpNum =  (int)( 11 * n_EnemyHp * (1+useFGoldAddper));
			
			n_ShowNum = tmpNum;
			script_DBManager.m_PlayerDB.F_ChangePlayerGold(tmpNum);
			
		}if (n_fontType == fontType.exp)
		{
			//加经验
			
			float useFExpAddper = 0;
			useFExpAddper = script_DBManager.m_PlayerDB.F_getFExpAddper();
			
			int tmpNum = (int)(2 * n_EnemyHp * (1+useFExpAddper) );
			
			n_ShowNum = tmpNum;
			script_DBManager.m_PlayerDB.F_ChangePlayerExp(tmpNum);
		}
		
		// With fontType.none, nothing is credited, the label reads " + 0" and its colour is left
		// unchanged.
		gameObject.GetComponent<UILabel>().text = " + " + n_ShowNum.ToString();
		
		
		
		m_fontType = n_fontType;
		
		
		if (m_fontType == fontType.gold)
		{
			gameObject.GetComponent<UILabel>().color = new Color(1,1,0);//金色
			
			
			
		}else if (m_fontType == fontType.exp)
		{
			
			gameObject.GetComponent<UILabel>().color = new Color(0.09f,1,0);//绿色
			
			
		}
		
		
	}
	
	
	private void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
	}
}
