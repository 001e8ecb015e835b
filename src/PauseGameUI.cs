/*
 * Pause panel. On Start it wires the home, resume and share buttons by name. ShowUI and HideUI
 * toggle the panel while freezing and restoring the game clock through Time.timeScale. Home and
 * resume hide the panel first, which sets timeScale back to 1 before GameManager exits or resumes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class PauseGameUI : MonoBehaviour
{
	GameObject m_gameObject;

	// Use this for initialization
	void Start ()
	{
		Hashtable btnHashtable = new Hashtable ();
		btnHashtable.Add ("BtnHome", "Button");
		btnHashtable.Add ("BtnResume", "Button");
		btnHashtable.Add ("BtnShare", "Button");

		foreach (DictionaryEntry item in btnHashtable) {
			string objectName = item.Key as string;
			string type = item.Value as string;
			GameObject btnObj = GameObject.Find (objectName);
			if (type == "Button") {
				Button btn = btnObj.GetComponent<Button> ();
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

		case "BtnResume":
			HideUI ();
			GameManager.Instance.ResumeGame ();
			break;

		case "BtnShare":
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
		// This uses real time because the panel is shown with timeScale 0. A scaled WaitForSeconds
		// would not finish until the game was unpaused.
		yield return new WaitForSecondsRealtime (0.5f);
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

		// Freezes scaled time. Update still runs, but Time.deltaTime is 0.
		Time.timeScale = 0f;
	}

	public void HideUI ()
	{
		if (!m_gameObject) {
			m_gameObject = gameObject;
		}
		m_gameObject.SetActive (false);
        
		// Sets 1 rather than restoring an earlier value, so any other timeScale set while paused
		// is overwritten.
		Time.timeScale = 1f;
	}
}
