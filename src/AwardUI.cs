/*
 * Runs the gift purchase screen around AwardContent. Awake finds four buttons by scene name and
 * routes their clicks through OnClick, which switches on the object name. OpenAward charges gold
 * only when enough is held, starts the AwardContent animation and hides Back; three seconds later
 * ShowUIButtons reveals the buttons and a localized tip that depends on whether the character was
 * new. ShowUI resets to the closed state, and Update then opens the award on the next tap that is
 * not over UI.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class AwardUI : MonoBehaviour
{
    public AwardContent awardContent;
    public Text textTips;

    private bool m_isOpen = false;
    private GameObject m_gameObject;
    private GameObject m_btnBack;
    private GameObject m_btnBuyAward;
    private GameObject m_btnShare;
    private GameObject m_btnPlay;
    private bool m_IsGetNewCharacter = false;
    
    private void Awake()
    {
        m_isOpen = false;
        
        // Maps button names to a widget type; Hashtable order is unspecified, but each entry is
        // handled on its own.
        Hashtable btns = new Hashtable();
        btns.Add("BtnPlay", "Button");
        btns.Add("BtnShare", "Button");
        btns.Add("BtnBuyAward", "Button");
        btns.Add("BtnBack", "Button");     
       
        foreach (DictionaryEntry entry in btns) {
            string name = entry.Key as string;
            string type = entry.Value as string;
            
            // GameObject.Find returns only active objects, so all four buttons must be active when
            // Awake runs.
            GameObject btnObj = GameObject.Find(name);
            if (type == "Button") {
                Button btn = btnObj.GetComponent<Button>();
                // btnObj is declared inside the loop, so each lambda captures its own button.
                btn.onClick.AddListener(() => OnClick(btnObj));
            }
            
            if (name == "BtnPlay") { 
                m_btnPlay = btnObj;
            }          
            else if (name == "BtnBuyAward") {
                m_btnBuyAward = btnObj;
            }
            else if (name == "BtnShare")  {
                m_btnShare = btnObj;
            } 
            else if (name == "BtnBack")  {
                m_btnBack = btnObj;
            } 
        }        
    }
    
    private void OnClick(GameObject sender)
    {
        MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundBtnTap);
        switch (sender.name) {
            case "BtnPlay":
                HideUI();
                GameManager.Instance.StartNewGame();
                break;
                
            case "BtnShare":
                // The screenshot is written at the end of the frame, and StartShare waits before
                // reading the file.
                Application.CaptureScreenshot("Screenshot.png");
                StartCoroutine(StartShare());
                break;
                
            case "BtnBuyAward": //buy a award (gift)
                // ShowUI clears m_isOpen, then OpenAward charges again; if gold is short it
                // returns early, leaving the buttons hidden except Back.
                awardContent.showPlayer.Reset();
                ShowUI();
                OpenAward();
                break;
                
            case "BtnBack":
                HideUI();
                UIManager.Instance.ShowGameOverUI();
                break;
                
            default:
                Debug.Log("undefine name:" + sender.name);
                break;
        }   
    }
    
    IEnumerator StartShare()
    {
        // 冻结游戏之后 需要延时，Unity 官方文档：Camera.Render does not do a yield, so no screenshot would be taken. 
        yield return new WaitForSeconds(0.5f);
        // Points at the same file name under persistentDataPath, where CaptureScreenshot stores
        // relative paths on mobile platforms.
        string shareToImage = Application.persistentDataPath + "/Screenshot.png";
        HEPlatform.Share(
            HESingleton<Localizatron>.Instance.Translate("kShareSNSText"), 
            shareToImage,
			"https://itunes.apple.com/app/idYOUR_APP_ID?mt=8");
    }
    
    // For Debug test.
    private void Update()
    {
        // Taps on UI elements, such as the buttons, do not open an award.
        if (EventSystem.current.IsPointerOverGameObject()) {
            return;
        }
        // m_isOpen limits each ShowUI to a single charged opening.
        if (!m_isOpen && Input.GetMouseButtonDown(0)) {
           OpenAward();
        }
    }

    //open the award.
    private void OpenAward()
    {
        // With a price of 100 and 99 gold, nothing happens and m_isOpen stays false, so the next
        // tap tries again.
        if (GameManager.Instance.Gold < AppConfig.AwardPrice) {
            return;
        }
        
        m_isOpen = true;
        m_IsGetNewCharacter = awardContent.OpenAward();        
        m_btnBack.SetActive(false);
        //show the ui buttons at last....
        Invoke("ShowUIButtons", 3.0f);

        //decrease the gold...
        GameManager.Instance.Gold -= AppConfig.AwardPrice;

        //sound
        MusicManager.Instance.PlaySound(MusicManager.SoundType.SoundAwardHappy);
    }

    //show the ui buttons...
    private void ShowUIButtons()
    {
        m_btnBack.SetActive(true);
        m_btnPlay.SetActive(true);
        m_btnBuyAward.SetActive(true);
        m_btnShare.SetActive(true);       
        textTips.gameObject.SetActive(true);
        var localizatronText = textTips.GetComponent<LocalizatronText>();
        // A new character fills the "name" parameter of the new-character text with its translated
        // name; a repeat shows only the name key.
        if (m_IsGetNewCharacter) {
            localizatronText.SetLocalizatronKey("kTextGetNewCharacter", "name", HESingleton<Localizatron>.Instance.Translate("kCharacterName" + GameManager.Instance.CharacterId));
        }
        else {     
            localizatronText.SetLocalizatronKey("kCharacterName" + GameManager.Instance.CharacterId, null, null);
        }
        // Buy stays disabled when the remaining gold cannot pay for another award.
        bool isInteractable = GameManager.Instance.Gold >= AppConfig.AwardPrice;
        m_btnBuyAward.GetComponent<Button>().interactable = isInteractable;
    }

    public void ShowUI()
    {
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        // Clearing m_isOpen lets Update open the award on the next tap.
        m_isOpen = false;

        m_gameObject.SetActive(true);        
        m_btnPlay.SetActive(false);
        m_btnBuyAward.SetActive(false);
        m_btnShare.SetActive(false);
        textTips.gameObject.SetActive(false);
        
        awardContent.Show();
    }
    
    public void HideUI()
    {
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        // awardContent.Hide also resets ShowPlayer to its starting position.
        m_gameObject.SetActive(false);
        
        awardContent.Hide();
    }
}
