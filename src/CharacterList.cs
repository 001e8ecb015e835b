/*
 * Builds a row of sprite children from sprites at Awake, placed itemSpace apart along local x from
 * 0, and records in contentWidth the span from the first item to the last for AlignmentScroll.
 * Each frame it enlarges any item near world x 0 and tints items gray or white by unlock state,
 * checking characters or sceneries by index according to isCharacterType.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterList : MonoBehaviour
{
    public Sprite[] sprites;
    public float itemSpace = 1f;
    public bool isEnableScaleEffect = true;
    public bool isCharacterType = true;
    [HideInInspector]
    public float contentWidth;

    private Transform[] spritesTransform;
    private Transform m_transform;
    
    private void Awake()
    {
        int count = sprites.Length;
        spritesTransform = new Transform[count];
        m_transform = transform;

		// init the width.
        contentWidth = itemSpace * (count - 1);

		// init the spritesTansform.
        for (int i = 0; i < count; i++) {
            // Child names are zero-padded to three digits, e.g. Sprite007.
            var newObj = new GameObject("Sprite" + string.Format("{0:D3}", i));
            newObj.transform.SetParent(transform);
            var spriteRenderer = newObj.AddComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprites[i];
            spritesTransform[i] = newObj.transform;
        }
        
        RefreshPosition();      
    }

    private void Update()
    {
        UpdateScale();
    }
    
    // Gets item scale by Item Position.
    // If Item Position equal contentw position. scale need max .
    private float GetItemScaleByX(float posX)
    {
        // Adds the parent's world x to the item's local x; with parent x at -3 and local x at 3
        // the distance is 0, so the item is centred and scales to 2.
        float distance = Mathf.Abs(posX + m_transform.position.x);
        if (distance < 0.2) {
            return 2;
        }
        return 1;
    }
    
    // Update the item's scale.
    private void UpdateScale()
    {
        int count = spritesTransform.Length;
        
        //  update the item scale by positon.
        for (int i = 0; i < count; i++) {
            Transform sprite = spritesTransform[i];
            
            if (isEnableScaleEffect) {          
                float scale = GetItemScaleByX(sprite.localPosition.x);
                // Halving the gap each frame eases the scale 1 → 1.5 → 1.75 toward 2.
                scale = Mathf.Lerp(sprite.localScale.x, scale, 0.5f);
                sprite.localScale = new Vector3(scale, scale, 1);
            }
            
            // The buy character color colorful ,or set color to gray.
            if (isCharacterType) {
                // The sprite index i is the unlock index, and the tint is reapplied every frame,
                // so unlocks show at once.
                if (LocalDataManager.Instance.IsCharacterUnlock(i)) {
                    sprite.GetComponent<SpriteRenderer>().color = Color.white;
                }
                else {
                    sprite.GetComponent<SpriteRenderer>().color = GrayColor();
                }
            }
            else {
                if (LocalDataManager.Instance.IsSceneryUnlock(i)) {
                    sprite.GetComponent<SpriteRenderer>().color = Color.white;
                }
                else {
                    sprite.GetComponent<SpriteRenderer>().color = GrayColor();
                }
            }
		}
    }
    
    // Refresh the items position.
    private void RefreshPosition()
    {
        int count = spritesTransform.Length;

        Vector3 position = Vector3.zero;
        // Every item sits at local y -0.1.
        position.y = -0.1f;
        for (int i = 0; i < count; i++) {
            Transform sprite = spritesTransform[i];
            sprite.localPosition = position;
            position.x += itemSpace;
        }
    }
    
    private Color GrayColor()
    {
        return new Color(0.2f, 0.2f, 0.2f, 1);
    }
}
