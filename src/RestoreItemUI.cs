/*
 * Pickup button for a restore piece: a click hands its type to ClickRestoreUI, which makes the
 * matching floating piece follow the mouse, and then hides this button.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class RestoreItemUI : MonoBehaviour , IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    public RestoreType type;

    public void OnPointerClick(PointerEventData eventData)
    {
        RestoreCtr.instance.ClickRestoreUI((int)type);
        // Hidden so the same piece cannot be picked up twice.
        this.gameObject.SetActive(false);
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        Cursor.SetCursor(SceneCtr.instance.cursorSprite, new Vector2(0, 0), CursorMode.Auto);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.SetCursor(SceneCtr.instance.defaultCursor, new Vector2(0, 0), CursorMode.Auto);
    }

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
