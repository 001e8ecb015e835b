/*
 * Runs the free-gift screen: ShowUI resets it to a closed box with the tips, the gold amount and
 * the Back button hidden. The first mouse or touch press after that opens the gift. Opening starts
 * the next gift cooldown, adds a random amount of gold and shows the amount and the time until the
 * next gift. Back then closes this screen and returns to the game-over screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeGiftUI : MonoBehaviour {


	/**
	 *免费礼物内容
	 */
	public FreeGiftContent freeGiftContent;

	/**
	 *文本文字提示
	 */
	public Text textTips;

	/**
	 *文字增加 黄金号码
	 */
	public Text textAddGoldNum;

	/**
	 *增加 黄金图标
	 */
	public GameObject addGoldIconGO;

	/**
	 *按钮返回
	 */
	public GameObject btnBack;
	
	//是打开
	bool m_isOpen;

	GameObject m_gameObject;
	
	// Use this for initialization
	void Start () {	
		// ShowUI also clears this, so each showing allows exactly one opening.
		m_isOpen = false;
		
		Button btn = btnBack.GetComponent<Button>();
		// Back is the only button on this screen and stays hidden until the gift is opened.
		btn.onClick.AddListener(() => { OnClick(btnBack);});
	}
	
	// Handle Button Toggle Click Event
	void OnClick (GameObject sender)
	{ 
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);

		switch (sender.name)
		{
		case "BtnBack":
			{
				HideUI();
				UIManager.Instance.ShowGameOverUI();
			}
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (!m_isOpen){//如果没有打开
			if (Input.GetMouseButtonDown(0)) {//如果按下鼠标按键
				// Any press anywhere opens the gift; the flag is set inside OpenGift, so later
				// presses do nothing until ShowUI runs again.
				OpenGift();//打开礼物
			}
		}
	}

	//打开礼物
	void OpenGift(){
		m_isOpen = true;
		freeGiftContent.OpenBox();
		btnBack.SetActive(true);
		textTips.gameObject.SetActive(true);
		
		// The new cooldown is set before the remaining time is read a few lines below, so the tip
		// shows the full wait until the next gift.
		GameManager.Instance.SetFreeGiftForNewTime();
		float addGoldNum = AppConfig.RandomGiftGold();
		GameManager.Instance.Gold += addGoldNum;

		// The remaining seconds are formatted and put into the "time" placeholder of the localized
		// tip.
		textTips.GetComponent<LocalizatronText>().ReplaceKeyInString("time", DateTimeUtils.GetSecondString((int)GameManager.Instance.GetLeftFreeGiftTime()));

		addGoldIconGO.SetActive(true);
		textAddGoldNum.gameObject.SetActive(true);
		textAddGoldNum.text = addGoldNum.ToString();
		
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundAwardHappy);
	}

	//显示
	public void ShowUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_isOpen = false;
		m_gameObject.SetActive(true);
		freeGiftContent.Show();
		btnBack.SetActive(false);
		
		textTips.gameObject.SetActive(false);
		addGoldIconGO.SetActive(false);
		textAddGoldNum.gameObject.SetActive(false);
	}
	
	//隐藏
	public void HideUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
		
		freeGiftContent.Hide();
	}
}
