/*
 * Plays the gift-opening visual: OpenAward shows the light, spawns a particle burst, shakes the
 * hat and picks a random character, then one second later ShowPlayer animates that character. Show
 * and Hide toggle the object, and Hide also resets ShowPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class AwardContent : MonoBehaviour
{
    public SpriteRenderer lightSpriteRenderer;
    public ShowPlayer showPlayer;
    public Transform particle;	
    public GameObject hat;

    private GameObject m_gameObject;
    
    private void Start()
    {
        Reset();
    }

    private void Reset()
    {
		// Alpha 0 keeps the light invisible until OpenAward sets it back to 1.
		Color color = lightSpriteRenderer.color;
		color.a = 0;
		lightSpriteRenderer.color = color;
    }
    
    public void Hide()
    {
        // The GameObject is cached on first use, so Hide or Show work whether or not Start has
        // run.
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        m_gameObject.SetActive(false);
        showPlayer.Reset();
    }

    public void Show()
    {
        Reset();
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        m_gameObject.SetActive(true);
    }

    private void Update()
    {
		 // nothing.
    }

    //open the gfit.
    public bool OpenAward()
    {
		Color color = lightSpriteRenderer.color;
		color.a = 1f;
		lightSpriteRenderer.color = color;
        
		Vector3 pos = transform.position;
		pos.y += 0.3f;
		// The burst spawns 0.3 above this object, is parented so it moves along with it, and is
		// destroyed after 4 seconds.
		var instance = Instantiate(particle, pos, Quaternion.identity) as Transform;
		instance.parent = transform;
		Destroy(instance.gameObject, 4f);							

	    iTween.ShakePosition(hat, iTween.Hash("x", 0.2f, "y", 0.2f));

        int characterId = AppConfig.RandomBuyCharacterId();
        bool isNewCharacter = true;
        // Whether the character is new is checked before the id is passed to GameManager.
        if (LocalDataManager.Instance.IsCharacterUnlock(characterId)) {
            isNewCharacter = false;
        }

        GameManager.Instance.CharacterId = characterId;
        GameManager.Instance.CheckUnlockSceneryAndUse(characterId);

        //begin to show the player ...
        Invoke("ShowPlayer", 1.0f);
        return isNewCharacter;
    }

    private void ShowPlayer()
    {
        showPlayer.StartShow(GameManager.Instance.CharacterId);
    }
}
