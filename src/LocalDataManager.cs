/*
 * Stores progress in ObscuredPrefs behind a scene singleton. Each setter writes its key and
 * restarts a one-second timer. Update counts that timer down and calls Save when it expires, so a
 * burst of writes within a second ends in a single save. Awake detects a first run through a flag
 * key built from DataVersionKey and DataVersion; when the flag is missing, it wipes all prefs and
 * writes defaults.
 */
using UnityEngine;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class LocalDataManager : MonoBehaviour {

	public static LocalDataManager Instance;

	/// <summary>
	/// Changing this number makes the flag lookup miss on the next launch, so all stored progress
	/// is deleted and reset.
	/// </summary>
	private static int DataVersion = 14; //数据存储key
	private static string DataVersionKey = "oH3av7Ep"; //数据存储key
	private static string FreeGiftTimeKey = "WZrm6nWM"; //数据存储key
	private static string GoldKey = "XYGh7cAM"; //数据存储key
	private static string BestScoreKey = "4WCjwQQ5"; //数据存储key
	private static string SelectedCharacterKey = "jYI4xrJD"; //数据存储key
	private static string SelectedSceneryKey = "2m5tWACk"; //数据存储key
	private static float SaveDataTime = 1.0f; //数据存储间隔时间

	private float m_saveDataTime; //数据存储时间


	void Awake() {
		
		if( Instance != null ) {
			Debug.LogError("More than one LocalDataManager found in the scene");
			return;
		}
		
		// Store a reference to the singleton for quick access (instead of having to use Instance everytime).
		Instance	= this;
		// A negative value means no save is pending; Update only counts down while the value is
		// positive.
		m_saveDataTime = -999;

		bool isDataInit = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool(DataVersionKey + DataVersion,false);
		if(!isDataInit){
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
			//所有角色都是锁住的
			for(int i = 0 ; i < AppConfig.CharacterCount ; i++){
				// Character lock keys are the id as three digits, so id 7 uses "007"; scenery keys
				// add a "Scenery" prefix.
				ObscuredPrefs.SetBool(string.Format ("{0:D3}", i),false);
			}
			ObscuredPrefs.SetBool(DataVersionKey + DataVersion,true);
			// Setting the gift time to now makes the first free gift available at once, as the
			// remaining time is not above zero.
			SetFreeGiftTime(DateTimeUtils.GetTimeStamp(true));
			SetGoldCount(0);
			SetBestScore(0);
			// Characters 0 and 1 and scenery 0 start unlocked, with character 1 and scenery 0
			// selected.
			UnlockCharacter(0);
			UnlockCharacter(1);
			UnlockScenery(0);
			SetSelectedCharacterId(1);
			SetSelectedSceneryId(0);
		}
	}

	void Update(){
		if(m_saveDataTime > 0){
			m_saveDataTime -= Time.deltaTime;
			if(m_saveDataTime <= 0){
				m_saveDataTime = -999;
				CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
			}
		}
	}

	#region FreeGift
	
	//获取免费领取时间
	public long GetFreeGiftTime(){
		return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetLong(FreeGiftTimeKey,0);
	}
	
	public void SetFreeGiftTime(long time){
		ObscuredPrefs.SetLong(FreeGiftTimeKey,time);
		m_saveDataTime = SaveDataTime;
	}
	
	#endregion

	#region Gold

	public float GetGoldCount(){
		return CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetFloat(GoldKey,0);
	}

	public void AddGoldCount(float addCount){
		SetGoldCount(addCount + GetGoldCount());
	}

	public void SetGoldCount(float count){
		// A negative total is stored as 0, so taking more gold than is held leaves 0.
		count = Math.Max(count,0);
		ObscuredPrefs.SetFloat(GoldKey,count);
		m_saveDataTime = SaveDataTime;
	}

	public float GetBestScore(){
		return ObscuredPrefs.GetFloat(BestScoreKey,0);
	}
	
	public void SetBestScore(float score){
		ObscuredPrefs.SetFloat(BestScoreKey,score);
		m_saveDataTime = SaveDataTime;
	}

	#endregion
	#region Character

	public bool IsCharacterUnlock(int characterId){
		return ObscuredPrefs.GetBool(string.Format ("{0:D3}", characterId),false);
	}
	
	public void UnlockCharacter(int characterId){
		ObscuredPrefs.SetBool(string.Format ("{0:D3}", characterId),true);
		m_saveDataTime = SaveDataTime;
	}

	public void SetSelectedCharacterId(int characterId){
		ObscuredPrefs.SetInt(SelectedCharacterKey,characterId);
		m_saveDataTime = SaveDataTime;
	}

	public int GetSelectedCharacterId(){
		return ObscuredPrefs.GetInt(SelectedCharacterKey,1);
	}

	#endregion
	#region Scenery
	
	public bool IsSceneryUnlock(int sceneryId){
		return ObscuredPrefs.GetBool("Scenery"+string.Format ("{0:D3}", sceneryId),false);
	}
	
	public void UnlockScenery(int sceneryId){
		ObscuredPrefs.SetBool("Scenery"+string.Format ("{0:D3}", sceneryId),true);
		m_saveDataTime = SaveDataTime;
	}
	
	public void SetSelectedSceneryId(int sceneryId){
		ObscuredPrefs.SetInt(SelectedSceneryKey,sceneryId);
		m_saveDataTime = SaveDataTime;
	}

	public int GetSelectedSceneryId(){
		return ObscuredPrefs.GetInt(SelectedSceneryKey,1);
	}
	
	#endregion
}
