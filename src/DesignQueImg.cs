/*
 * Drop target for the picked sprite: a pointer-up resets the cursor and calls SetQueImg, and it
 * only gets the event once ClickSprite has turned its raycasts on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DesignQueImg : MonoBehaviour, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    public void OnPointerUp(PointerEventData eventData)
    {
        Cursor.SetCursor(SceneCtr.instance.defaultCursor, new Vector2(0, 0), CursorMode.Auto);
        DesignCtr.instance.SetQueImg();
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
