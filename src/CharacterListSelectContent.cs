/*
 * Shows or hides its own GameObject on request, caching the reference on first use; Start and
 * Update do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterListSelectContent : MonoBehaviour
{
    private GameObject m_gameObject;
    
    private void Start()
    {
        
    }
   
    private void Update()
    {
        // nothing.
    }
    
    public void Hide()
    {
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        m_gameObject.SetActive(false);
    }

    public void Show()
    {
        if (!m_gameObject) {
            m_gameObject = gameObject;
        }
        m_gameObject.SetActive(true);
    }
}
