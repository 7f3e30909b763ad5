/*
 * Source slot for the drag step: pressing it passes its transform to ClickSprite, which copies
 * this object's Image sprite onto the floating item; hovering swaps the cursor.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DesignSlot : MonoBehaviour ,  IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler
{
    public int quesIndex;
    public int ansIndex;

    public void OnPointerDown(PointerEventData eventData)
    {
        DesignCtr.instance.ClickSprite(transform);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        Cursor.SetCursor(SceneCtr.instance.cursorSprite, new Vector2(0, 0), CursorMode.Auto);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Cursor.SetCursor(SceneCtr.instance.defaultCursor, new Vector2(0, 0), CursorMode.Auto);
    }
}
