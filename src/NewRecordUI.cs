/*
 * Drives the new-record screen. On Start it finds the home, replay and share buttons by scene name
 * and routes their clicks to OnClick, which plays a tap sound and branches on the clicked object's
 * name. ShowUI activates the panel, writes GameManager's current score, shows the content and
 * picks the Chinese or English icon; HideUI hides the panel and the content. Home and replay hide
 * the panel before handing control to GameManager.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class NewRecordUI : MonoBehaviour
{
	public Text textScore;
	public NewRecordContent newRecordContent;
	public GameObject iconCN;
	public GameObject iconEN;

	GameObject m_gameObject;

	// Use this for initialization
	void Start ()
	{
		Hashtable btnHashtable = new Hashtable ();
		btnHashtable.Add ("BtnHome", "Button");
		btnHashtable.Add ("BtnReplay", "Button");
		btnHashtable.Add ("BtnShare", "Button");

		foreach (DictionaryEntry item in btnHashtable) {
			string objectName = item.Key as string;
			string type = item.Value as string;
			// GameObject.Find matches only active objects by name, so these buttons must be active
			// when Start runs, and their names must not resolve to another panel's buttons.
			GameObject btnObj = GameObject.Find (objectName);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
				// btnObj is declared inside the loop, so each listener captures its own button.
				btn.onClick.AddListener (() => {
					OnClick (btnObj);
				});
			}
		}
	}

	void OnClick (GameObject sender)
	{
		MusicManager.Instance.PlaySound (MusicManager.SoundType.SoundBtnTap);
		switch (sender.name) {
		case "BtnHome":
			HideUI ();
			GameManager.Instance.ExitGame ();
			break;

		case "BtnReplay":
			HideUI ();
			GameManager.Instance.StartNewGame ();
			break;

		case "BtnShare":
			// The screenshot file is written after this call returns, so StartShare waits before
			// reading it from persistentDataPath.
			Application.CaptureScreenshot ("Screenshot.png");
			StartCoroutine (StartShare ());
			break;

		default:
			Debug.Log ("undefine name:" + sender.name);

			break;
		}
	}

	IEnumerator StartShare ()
	{
		// This uses scaled time, so the wait would not elapse while Time.timeScale is 0.
		yield return new WaitForSeconds (0.5f);
		string shareToImage = Application.persistentDataPath + "/Screenshot.png";
		HEPlatform.Share (HESingleton<Localizatron>.Instance.Translate ("kShareSNSText"), shareToImage, "https://itunes.apple.com/app/idYOUR_APP_STORE_ID?mt=8");
	}


	// Update is called once per frame
	void Update ()
	{
	
	}

	public void ShowUI ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (true);

		textScore.text = GameManager.Instance.Score.ToString ();

		newRecordContent.Show ();

		// Exactly one of the two language icons is left active.
		if (AppConfig.IsChineseLanguage ()) {
			iconCN.SetActive (true);
			iconEN.SetActive (false);
		} else {
			iconCN.SetActive (false);
			iconEN.SetActive (true);
		}
	}

	public void HideUI ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (false);
		newRecordContent.Hide ();
	}
}
