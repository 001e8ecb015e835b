/*
 * Runs the in-game overlay: it mirrors GameManager's score into a label and handles the pause
 * button. Until the guide has been completed once, it also plays a tap-through tutorial that
 * starts with the game in slow motion. Whether the guide is still needed is stored in PlayerPrefs
 * and defaults to needed, so a first run shows it. ShowUI schedules the guide, and Update moves it
 * forward on each press and writes the flag when it finishes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class InGameUI : MonoBehaviour {

	public Text textScore;
	float m_score;

	public Text textGuideTips;

	public GameObject bgGuideTips;

	GameObject m_gameObject;

	bool m_isInGuide;

	/// <summary>
	/// Read from PlayerPrefs in both Start and the first ShowUI, since ShowUI can run before Start.
	/// </summary>
	bool m_isNeedShowGuide;

	/// <summary>
	/// Guide step. Steps 1 and 2 have tip keys, step 3 changes nothing, and step 4 ends the guide.
	/// </summary>
	int m_guideIndex = 1;

	// Use this for initialization
	void Start () {
		m_score = 0;
		textScore.text = m_score.ToString();
		m_isInGuide = false;
		m_isNeedShowGuide = PlayerPrefs.GetInt("IsNeedShowGuide", 1) == 1;

		Hashtable btnsHashtable = new Hashtable();
		btnsHashtable.Add("BtnPause","Button");
		
		foreach(DictionaryEntry item in btnsHashtable) {
			string name = item.Key as string;
			string type = item.Value as string;
			
			GameObject btnObj = GameObject.Find(name);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button>();
				btn.onClick.AddListener(() => { OnClick(btnObj);});
			}
		}
	}
	
	// Handle Button Toggle Click Event
	void OnClick (GameObject sender)
	{ 
		// The overlay hides before the button is handled, so the pause screen takes over.
		HideUI();
		MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);

		switch (sender.name)
		{
		case "BtnPause":
			GameManager.Instance.PauseGame();
			break;
		default:
			Debug.Log("undefine name:" + sender.name);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Updates the label only when the score changes.
		if (m_score != GameManager.Instance.Score) {
			m_score = GameManager.Instance.Score;
			textScore.text = m_score.ToString();
		}

		// Any press counts while the guide runs, including one that taps a button.
		if (m_isInGuide && Input.GetMouseButtonDown(0)) {
			m_guideIndex ++;
			if (m_guideIndex == 2) {
				textGuideTips.GetComponent<LocalizatronText>().SetLocalizatronKey("kGuideTips" + m_guideIndex);
				// The slow motion from ShowGuide ends once the second tip appears.
				Time.timeScale = 1;
			} else if (m_guideIndex == 4) {
				m_isInGuide = false;
				m_isNeedShowGuide = false;
				textGuideTips.gameObject.SetActive(false);
				bgGuideTips.SetActive(false);
				// Saving 0 stops the guide from showing in later sessions.
				PlayerPrefs.SetInt("IsNeedShowGuide", 0);
			}
		}
	}

	void ShowGuide() {		
		m_guideIndex = 1;
		m_isInGuide = true;
		textGuideTips.gameObject.SetActive(true);
		textGuideTips.GetComponent<LocalizatronText>().SetLocalizatronKey("kGuideTips" + m_guideIndex);
		bgGuideTips.SetActive(true);
		// Time.timeScale is global, so the whole game runs at 30% speed until the second tip.
		Time.timeScale = 0.3f;
	}

	public void ShowUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
			m_isNeedShowGuide = PlayerPrefs.GetInt("IsNeedShowGuide", 1) == 1;
		}
		m_gameObject.SetActive(true);
		textScore.gameObject.SetActive(true);

		textGuideTips.gameObject.SetActive(false);
		bgGuideTips.SetActive(false);
		if (m_isNeedShowGuide) {
			// Delayed so the guide starts just after the overlay appears.
			Invoke("ShowGuide", 0.3f);
		}
	}
	
	public void HideUI() {
		if (!m_gameObject) {
			m_gameObject = this.gameObject;
		}
		m_gameObject.SetActive(false);
		textScore.gameObject.SetActive(false);
	}
}
