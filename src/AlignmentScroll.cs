/*
 * Drives a horizontal, snapping carousel by moving contentTransform's local x from mouse or touch
 * input. Start reads the total width and item spacing from the CharacterList on the content
 * object. Update turns press, drag and release into the touch handlers, then derives selectedId
 * from the current x and raises CharacterChangedEvent when it changes. LateUpdate eases the
 * content afterwards, either toward m_endScrollX or toward the snapped slot and the bounds.
 * Content x runs from 0, with item 0 selected, down to -m_contentWidth, with the last item
 * selected.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class AlignmentScroll : MonoBehaviour
{
    public Transform contentTransform;
    [HideInInspector]
    public int selectedId = 0;
    
    private Vector2 m_prePoint;
    private bool m_isNeedFixPosition;
    private bool m_isNeedUpdateEndScroll;
    private float m_contentWidth;
    private float m_contentItemWidth;
    private float m_endScrollX;
    private float m_fixPositionX;
    private int m_sendSelectedId;

    public event System.EventHandler CharacterChangedEvent;

    private void Start()
    {
        // Start runs after every Awake, so CharacterList has already computed contentWidth as
        // itemSpace times (item count - 1).
        m_contentWidth = contentTransform.gameObject.GetComponent<CharacterList>().contentWidth;
        m_contentItemWidth = contentTransform.gameObject.GetComponent< CharacterList>().itemSpace;
        m_endScrollX = 0;
        m_fixPositionX = 0;
        m_sendSelectedId = -1;
    }

    private void Update()
    {
        // Drags that begin over UI widgets are not treated as scrolling; a touch end always snaps.
        if (EventSystem.current.IsPointerOverGameObject() && !Input.GetMouseButtonUp(0)) {
            return;
        }
        
        if (Input.GetMouseButtonDown(0)) {
            OnTouchBegin(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0)) {
            OnTouchMove(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0)) {
            OnTouchEnd(Input.mousePosition);
        }
        Vector2 localPos = contentTransform.localPosition;
        // Rounds the scrolled distance to the nearest slot; with itemSpace 1 and x = -2.6, targetX
        // is 2.6 and selectedId is (int)3.1 = 3, while any positive x counts as 0.
        float targetX = Mathf.Max(-localPos.x, 0) / m_contentItemWidth;
        selectedId = (int)(targetX + 0.5f);

        // m_sendSelectedId is only updated when a subscriber exists, so a subscriber added later
        // still receives the current change on its next frame.
        if (m_sendSelectedId != selectedId) {
            if (CharacterChangedEvent != null) {
                m_sendSelectedId = selectedId;
                CharacterChangedEvent(this, System.EventArgs.Empty);
            }
        }           
    }

    private void LateUpdate() 
    {
        if (m_isNeedUpdateEndScroll) {
            UpdateEndScroll();
        }
        else if (m_isNeedFixPosition) {
            UpdateFixPosition();
        }
    }
    
    private void OnTouchBegin(Vector2 point)
    {
        m_isNeedUpdateEndScroll = false;
        m_isNeedFixPosition = false;
        m_prePoint = point;
    }

    private void OnTouchMove(Vector2 point)
    {
        Vector2 localPos = contentTransform.localPosition;
        // Records a projected target five times the current drag step ahead of the content.
        m_endScrollX = (localPos.x + (point.x - m_prePoint.x) / 50.0f * 5f);
        // Past either bound the drag is damped to 1/600 of the pointer delta instead of 1/50; a
        // 30-pixel drag moves 0.6 inside the range but 0.05 outside it.
        if (localPos.x > 0 || localPos.x < -m_contentWidth) {
            localPos.x += (point.x - m_prePoint.x) / 600f;
        }
        else {
            // Lerp with t = 1 returns its end value, so this adds the full scaled delta.
            localPos.x = Mathf.Lerp(localPos.x, localPos.x + (point.x - m_prePoint.x) / 50.0f, 1);
        }
        contentTransform.localPosition = localPos;        
        m_prePoint = point;
    }

    private void OnTouchEnd(Vector2 point)
    {
        m_isNeedFixPosition = true;
        Vector2 localPos = contentTransform.localPosition;
        // Snaps to the nearest slot; with itemSpace 1.5 and x = -2.0, 2.0 / 1.5 = 1.33, plus 0.5
        // truncates to 1, giving a target of -1.5.
        m_fixPositionX = Mathf.Max(-localPos.x, 0) / m_contentItemWidth;
        m_fixPositionX = -(int)(m_fixPositionX + 0.5f) * m_contentItemWidth;        
    }

    private void UpdateEndScroll()
    {
        Vector2 localPos = contentTransform.localPosition;   
        float newX = Mathf.Lerp(localPos.x, m_endScrollX, 0.1f);
        // Once the eased x is within 0.05 of zero, end-scroll easing stops and hands over to the
        // snap easing.
        if (Mathf.Abs(newX) <= 0.05) {
            m_isNeedUpdateEndScroll = false;
            m_isNeedFixPosition = true;
        }
        localPos.x = newX;
        contentTransform.localPosition = localPos;
    }

    /// <summary>
    /// m_isNeedFixPosition stays set until the next touch begins, so this keeps easing every frame;
    /// the bounds take priority, at 10% of the remaining gap per frame, over the 30% step toward
    /// the snapped slot.
    /// </summary>
    private void UpdateFixPosition()
    {
        Vector2 localPos = contentTransform.localPosition;   
        //Cap the contet in the limits.
        if (localPos.x > 0) {
            localPos.x = Mathf.Lerp(localPos.x, 0, 0.1f);
        }
        else if (localPos.x < -m_contentWidth) {
            localPos.x = Mathf.Lerp(localPos.x, -m_contentWidth, 0.1f);
        }        
        else {
            localPos.x = Mathf.Lerp(localPos.x, m_fixPositionX, 0.3f);
        }   
        contentTransform.localPosition = localPos;
    }
}
