/*
 * Runs a round of play and exposes the player's stored choices as a scene singleton. StartNewGame
 * spawns the player, then a coroutine waits half a second, sets Status to InGame and starts the
 * coin and enemy spawners. Update passes taps to the player only while InGame. OnPlayerDeath sets
 * GameOver, and one second later the result screen is shown, the best score is recorded and an
 * interstitial may be shown. Score is kept only in memory, while gold, best score, character,
 * scenery and the free-gift timer go through LocalDataManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.EventSystems;

public class GameManager : MonoBehaviour {
	public static GameManager Instance;

	public enum GameStatus{
		Home,InGame,Pause,GameOver
	}

	public Font[] fonts;
	public Transform player;
	public GoldSpawn goldSpawn;
	public EnemySpawn enemySpawn;

	public GameObject[] sceneryList;


	// hide public
	[HideInInspector]
	public Platform platform;

	// private Status
	private PlayerControl m_playerControl;
	private GameStatus m_gameStatus;

	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_score;
	private CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat m_gold;

	private GameObject m_currentScenery;


	#region Event

	void Awake() {
		if( Instance != null ) {
			Debug.LogError("More than one DMGameManager found in the scene");
			return;
		}
		
		// Store a reference to the singleton for quick access (instead of having to use Instance everytime).
		Instance	= this;
		// Traditional Chinese maps to "zh-TW", and Simplified or generic Chinese to "zh-CN"; any
		// other system language makes no SetLanguage call here.
		if (Application.systemLanguage == SystemLanguage.ChineseTraditional) {
			Localizatron.Instance.SetLanguage("zh-TW");
		} else if (Application.systemLanguage == SystemLanguage.ChineseSimplified || Application.systemLanguage == SystemLanguage.Chinese) {
			Localizatron.Instance.SetLanguage("zh-CN");
		}
	}

	void Start(){
		m_gold = LocalDataManager.Instance.GetGoldCount();
		CreateScenery(SceneryId);
	}

	void Update(){
		UpdateInput();
	}

	void UpdateInput(){
		// A click or tap over a UI element is ignored, so pressing a button does not also reach
		// the player.
		if(EventSystem.current.IsPointerOverGameObject()){
			return;
		}

		if(Status == GameStatus.InGame){
			if(Input.GetButtonDown("Jump") || Input.GetMouseButtonDown(0)){
				m_playerControl.HandleTap();
			}
		}
	}

	void CreateScenery(int sceneryId){
		// The previous scenery is destroyed first so only one instance exists; sceneryId must be a
		// valid index into sceneryList.
		if(m_currentScenery != null){
			Destroy(m_currentScenery);
			m_currentScenery = null;
		}
		m_currentScenery = Instantiate(sceneryList[sceneryId],Vector3.zero,Quaternion.identity) as GameObject;
	}

	#endregion

	#region In game

	private bool isCanShowAdmobInterstitial(){
		bool result = false;

		// Ad chance by score: at 20 or more, always. From 15 to 19, Random.Range(1, 100) yields 1
		// to 99, and 59 of those 99 values are below 60. From 8 to 14, 39 of 99 values pass. Below
		// 8, never.
		if(Score >= 20){
			result = true;
		}else if(Score >= 15){
			result = Random.Range(1, 100) < 60;
		}else if(Score >= 8){
			result = Random.Range(1, 100) < 40;
		}
		return result;
	}

	void DelayShowGameOverUI(){
		if(Score > BestScore){
			BestScore = Score;
			UIManager.Instance.ShowNewRecordUI();
			MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundNewRecord);
		}else{
			BestScore = Score;
			UIManager.Instance.ShowGameOverUI();
		}

		if(isCanShowAdmobInterstitial()){
			AdManager.Instance.ShowInterstitial();
		}

		HEGameKit.ReportScore((int)BestScore,AppConfig.RankID);
	}

	public void OnPlayerDeath(){
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundFail);
		// Setting GameOver at once stops tap handling and makes live coins destroy themselves,
		// while the result UI waits one second.
		Status = GameStatus.GameOver;
		UIManager.Instance.ShowGameOverTips();
		Invoke("DelayShowGameOverUI",1);
	}

	public void StartNewGame(){
		m_score = 0;
		Transform player = Instantiate(this.player, new Vector3(0,-3.87f,0), Quaternion.identity) as Transform;
		player.parent = transform;
		// localPosition is set again after parenting so the offset is relative to this object
		// rather than the world.
		player.localPosition = new Vector3(0,-3.87f,0);
		// This must be set before Status becomes InGame, because UpdateInput calls HandleTap on
		// it.
		m_playerControl = player.GetComponent<PlayerControl>();

		StartCoroutine(StartGame());
	}

	IEnumerator StartGame(){
		yield return new WaitForSeconds(0.5f);
		UIManager.Instance.ShowInGameUI();
		Status = GameStatus.InGame;
		goldSpawn.SpawnNewGold();
		enemySpawn.SpawnEnemys();
	}

	public void ExitGame(){
		if(m_playerControl){
			Destroy(m_playerControl.gameObject);
			m_playerControl = null;
		}
		UIManager.Instance.ShowMainMenuUI();
		Status = GameStatus.Home;
	}

	public void PauseGame(){
		UIManager.Instance.ShowPauseGameUI();
		Status = GameStatus.Pause;
	}

	public void ResumeGame(){
		UIManager.Instance.ShowInGameUI();
		Status = GameStatus.InGame;
	
	}

	#endregion

	#region Reward

	public void GotFreeGift(){
		UIManager.Instance.ShowFreeGiftUI();
	}

	public void GotAward(){
		UIManager.Instance.ShowAwardUI();
	}

	#endregion

	#region Properity

	public float BestScore{
		get
		{ 
			return LocalDataManager.Instance.GetBestScore();
		}
		set
		{
			// Only a higher value is persisted; assigning a lower or equal score leaves the stored
			// record unchanged.
			if(value > BestScore){
				LocalDataManager.Instance.SetBestScore(value);
			}
		}
	}

	public float Score{
		get{
			return m_score;
		}
		set
		{
			m_score = value;
		}
	}

	public float Gold{
		get{
			return m_gold;
		}
		set
		{
			m_gold = value;
			// Every change is written through, but SetGoldCount stores a negative value as 0 while
			// m_gold keeps the value as given.
			LocalDataManager.Instance.SetGoldCount(m_gold);
		}
	}

	public GameStatus Status{
		get{
			return m_gameStatus;
		}
		set
		{
			m_gameStatus = value;
		}
	}

	#endregion
	#region FreeGift

	public bool IsHaveFreeGift(){
		return GetLeftFreeGiftTime() <= 0;
	}

	public void SetFreeGiftForNewTime(){
		// The claim count picks the next waiting period, which the comments below give in minutes
		// (3, 15, 45, 90, then 180). Example: with a count of 2, the gift unlocks at now plus
		// 2700.
		int giftCount = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("kGetFreeGitCount",0);
		long addTime = 0;
		if(giftCount == 0){
			addTime = 180; //3分钟
		}else if(giftCount == 1){
			addTime = 900; //15分钟
		}else if(giftCount == 2){
			addTime = 2700; //45分钟
		}else if(giftCount == 3){
			addTime = 5400; //90分钟
		}else{
			addTime = 10800; //180分钟
		}

		// The counter stops at 4, so every claim from the fifth on waits 10800.
		if(giftCount <= 3){
			CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("kGetFreeGitCount",giftCount + 1);
		}
		LocalDataManager.Instance.SetFreeGiftTime(DateTimeUtils.GetTimeStamp(true) + addTime);
	}

	public float GetLeftFreeGiftTime(){
		return LocalDataManager.Instance.GetFreeGiftTime() - DateTimeUtils.GetTimeStamp(true);
	}

	#endregion

	#region Character

	public int CharacterId
	{ 
		get
		{ 
			return LocalDataManager.Instance.GetSelectedCharacterId();
		}
		set
		{
			LocalDataManager.Instance.SetSelectedCharacterId(value);
			LocalDataManager.Instance.UnlockCharacter(value);
		}
	}

	public void SetRandomCharacterId(){
		// Integer Random.Range excludes its upper bound, so only ids 1 to CharacterCount - 1 are
		// drawn. The loop repeats until an unlocked id comes up, so at least one id in that range
		// must be unlocked; first-run setup unlocks id 1.
		int characterId = Random.Range(1,AppConfig.CharacterCount);
		do{
			characterId = Random.Range(1,AppConfig.CharacterCount);
		}while(!LocalDataManager.Instance.IsCharacterUnlock(characterId));

		CharacterId = characterId;
	}

	public int GetUnlockCharacterCount(){
		int total = AppConfig.CharacterCount;
		int unlock = 0;
		for(int i = 0 ; i < total ; i++){
			if(LocalDataManager.Instance.IsCharacterUnlock(i)){
				unlock++;
			}
		}
		return unlock;
	}

	#endregion
	#region Scenery
	
	public int SceneryId
	{ 
		get
		{ 
			return LocalDataManager.Instance.GetSelectedSceneryId();
		}
		set
		{
			LocalDataManager.Instance.SetSelectedSceneryId(value);
			LocalDataManager.Instance.UnlockScenery(value);

			CreateScenery(value);
		}
	}

	public void CheckUnlockSceneryAndUse(int characterId){
		// Picks the first scenery whose unlock list contains this character and whose listed
		// characters are all unlocked. Example: a list {2, 5} with both unlocked and characterId 5
		// selects that scenery. An empty list never matches.
		for(int i = 0 ; i < AppConfig.SceneryCount ; i++){
			List<int> unlockIds = AppConfig.SceneryUnlockIds(i);
			bool isAllUnlocked = true; 
			bool isCharacterInList = false;
			foreach (int unlockId in unlockIds){
				if(unlockId == characterId){
					isCharacterInList = true;
				}
				if(!LocalDataManager.Instance.IsCharacterUnlock(unlockId)){
					isAllUnlocked = false;
					break;
				}
			}
			if(isAllUnlocked && isCharacterInList){
				SceneryId = i;
				break;
			}
		}
	}

	public int GetUnlockSceneryCount(){
		int total = AppConfig.SceneryCount;
		int unlock = 0;
		for(int i = 0 ; i < total ; i++){
			if(LocalDataManager.Instance.IsSceneryUnlock(i)){
				unlock++;
			}
		}
		return unlock;
	}
	
	#endregion
}
