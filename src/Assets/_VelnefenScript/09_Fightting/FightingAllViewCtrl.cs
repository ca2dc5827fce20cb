/*
 * Alert that receives the fight result as a comma-separated string, stores it in two lists and a
 * win flag, and hands these out through getters such as F_getIsWin, which MoveAndDisappearCtrl
 * reads for its middle stamp. Start switches the background music to the fight track.
 */
using UnityEngine;
using System.Collections.Generic;
public class FightingAllViewCtrl : IAlertBase {
	
	public MoveAndDisappearCtrl ctrl;

	DBManager script_DBManager;
	GameSoundManager script_NetManager;
	
	List<int> playerUIInfo = new List<int>();
	List<int> opponentGnlCardId = new List<int>();

	public ButtonManager buttonMgr;
	
	bool IsWin = false;
	
	void Start ()
	{
		FindDB();
		
		//Change to FightScene BGM
		script_NetManager.F_setBGMusic(GameSoundManager.EM_BGMusic.fightBG);
	}
	
	public override bool F_ShowAlert(string par = "")
	{
		//nLevel,Hp,HpMax,IsPlayerTurn,i(是否胜利),nPlayerGnl1-2-3,nOpponentGnl1-2-3
		//8,9,9,1/2,1/0,x,x,x,x,x,x
		
		opponentGnlCardId.Clear();
		playerUIInfo.Clear();
		// Field 3 decides how many copies of 60299 are appended before the second split;
		// "8,9,9,1,1,70001" with field 3 equal to 1 grows to eight fields, so opponent ids read
		// from fields 5 to 7 are 70001, 60299, 60299.
		string[] strSplit = par.Split(',');

		if(int.Parse(strSplit[3]) == 1)
		{
			par += ",60299,60299";
		}
		else if(int.Parse(strSplit[3]) == 2)
		{
			par += ",60299";
		}
		strSplit = par.Split(',');
		//split to list
		for(int i=0;i<4;i++)
		{
			playerUIInfo.Add(int.Parse(strSplit[i]));
		}
		//set IsWin
		if(int.Parse(strSplit[4])==1)
		{
			IsWin = true;
		}
		else
		{
			IsWin = false;
		}
		//split to list
		for(int j=0;j<3;j++)
		{
			opponentGnlCardId.Add(int.Parse(strSplit[j+5]));
		}
		return true;
	}
	
	public int F_getOpponentGnlCardId(int nIndex)
	{
		return opponentGnlCardId[nIndex];
	}
	
	public int F_getPlayerUIInfo(int nIndex)
	{
		return playerUIInfo[nIndex];
	}
	
	public bool F_getIsWin()
	{
		return IsWin;
	}
	
	void InitValue()
	{
		
	}
	
	void FindDB()
	{
		if(script_DBManager == null)
		{
			script_DBManager = GameObject.FindGameObjectWithTag("DBManager").GetComponent<DBManager>();
		}
		
		if(script_NetManager == null)
		{
			script_NetManager = GameObject.FindGameObjectWithTag("NetManager").GetComponent<GameSoundManager>();
		}
	}
}
