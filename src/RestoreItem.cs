/*
 * Defines the five restore steps and the drop target that completes one. The enum's integer value
 * indexes RestoreCtr's rs, ys and restorePrefab lists. A pointer-up while a piece is held calls
 * ShowRestoreYItems and then UnLock.
 */
using UnityEngine;
using UnityEngine.EventSystems;
public enum RestoreType{
    R1,
    R2,
    R3,
    R4,
    R5
}
public class RestoreItem : MonoBehaviour, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Cast to int, e.g. R3 becomes 2, to pick the list entries this target completes.
    /// </summary>
    public RestoreType type;
    // Start is called before the first frame update
    void Start()
    {
      
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        // Ignores releases when nothing was picked up via ClickRestoreUI.
        if (!RestoreCtr.instance.isPickItem)
        {
            return;
        }
        Cursor.SetCursor(SceneCtr.instance.defaultCursor, new Vector2(0, 0), CursorMode.Auto);
        RestoreCtr.instance.ShowRestoreYItems((int)type);
        RestoreCtr.instance.UnLock();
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
