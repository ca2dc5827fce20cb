/*
 * Keeps three on/off settings (background music, sound, animation) cached in one struct, stored in
 * PlayerPrefs as integers where 1 means on. F_InitData must run first to fill the cache.
 * F_GetSettingData then reads the cache, and F_SaveSettingData flips one flag and writes its new
 * 0/1 value back.
 */
using UnityEngine;

public class SettingDB : DataBase{

	public enum SettingDataType{
		SettingBGM,
		SettingSound,
		SettingAnimation
	}

	public struct SettingData{
		public bool n_beOpenBGM;
		public bool n_beOpenSound;
		public bool n_beOpenAnimation;
	}
	private SettingData n_SettingData;
	
	public SettingDB(){}
	
	#region 接口API

	public override void F_InitData(){
		
		F_LoadSettingData();

	}

	public override void F_ReSetData(){

	}

    public override void F_GetGameDataFromServer()
    {
        
    }

	protected override void CheckAllDataReal(){
		V_IsRealData = true;
	}

	private void F_LoadSettingData(){
		// Missing BGM and Sound keys are seeded with 1, so a first run starts with both on.
		// Animation is not seeded, and PlayerPrefs.GetInt returns 0 for a missing key, so it
		// starts off.
		if(!PlayerPrefs.HasKey("BGM"))
		{
			PlayerPrefs.SetInt("BGM", 1);
		}

		if(!PlayerPrefs.HasKey("Sound"))
		{
			PlayerPrefs.SetInt("Sound", 1);
		}

		n_SettingData.n_beOpenBGM = F_ChangeDataFormat(PlayerPrefs.GetInt("BGM"));
		n_SettingData.n_beOpenSound = F_ChangeDataFormat(PlayerPrefs.GetInt("Sound"));
		n_SettingData.n_beOpenAnimation = F_ChangeDataFormat(PlayerPrefs.GetInt("Animation"));
	}

	/// <summary>
	/// Only exactly 1 maps to true; any other stored value, such as 2 or -1, reads as off.
	/// </summary>
	private bool F_ChangeDataFormat(int Value){
		bool Boo = false;

		if(Value == 1){
			Boo = true;
		}

		return Boo;
	}

	/// <summary>
	/// Reads the cached struct, not PlayerPrefs, so results reflect storage only after F_InitData
	/// has run.
	/// </summary>
	public bool F_GetSettingData(SettingDataType nSettingDataType){

		bool Boo = false;

		switch(nSettingDataType)
		{
			case SettingDataType.SettingBGM:
			
			Boo = n_SettingData.n_beOpenBGM;
            
				
			break;
			
			case SettingDataType.SettingSound:
			
			Boo = n_SettingData.n_beOpenSound;
			
				
			break;
			
			case SettingDataType.SettingAnimation:
			
			Boo = n_SettingData.n_beOpenAnimation;
			
			
			break;
			}


		return Boo;
	}

	/// <summary>
	/// Toggles rather than sets, so two calls restore the original value; the stored int becomes 1
	/// when the flag turns true, otherwise 0.
	/// </summary>
	public void F_SaveSettingData(SettingDataType nSettingDataType){

		switch(nSettingDataType)
		{
			case SettingDataType.SettingBGM:

			int iii = 0;
			if(n_SettingData.n_beOpenBGM == false){
				
				n_SettingData.n_beOpenBGM = true;
				iii = 1;
				
			}else if(n_SettingData.n_beOpenBGM == true){
				
				n_SettingData.n_beOpenBGM = false;
				
			}
			
			PlayerPrefs.SetInt("BGM", iii);
			Debug.LogError("AA = "+ PlayerPrefs.GetInt("BGM"));
			break;

			case SettingDataType.SettingSound:

			int jjj = 0;
			if(n_SettingData.n_beOpenSound == false){

				n_SettingData.n_beOpenSound = true;
				jjj = 1;

			}else if(n_SettingData.n_beOpenSound == true){

				n_SettingData.n_beOpenSound = false;

			}

			PlayerPrefs.SetInt("Sound", jjj);

			break;

			case SettingDataType.SettingAnimation:

			int kkk = 0;
			if(n_SettingData.n_beOpenAnimation == false){
				
				n_SettingData.n_beOpenAnimation = true;
				kkk = 1;
				
			}else if(n_SettingData.n_beOpenAnimation == true){
				
				n_SettingData.n_beOpenAnimation = false;
				
			}
			
			PlayerPrefs.SetInt("Animation", kkk);
			
			break;
		}
	}
	#endregion

}
