using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Swaps the hardware cursor while the pointer is over this UI element; needs SceneCtr.instance to
/// exist in the scene.
/// </summary>
public class BtnCtr : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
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
