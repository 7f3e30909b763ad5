/*
 * Holds the menu-level switching and the two cursor textures used by every hover handler in the
 * other files through the static instance. ClickMainBtn records an index, shows the main and
 * loading panels, and counts a percentage in Progress. After 3.5 seconds, LoadLevel shows only the
 * chosen entry of sceneList. ReturnMain reloads scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class SceneCtr : MonoBehaviour
{
    public static SceneCtr instance;
    public List<Transform> sceneList;
    public Transform main;
    public Transform loading;
    public Transform message;
    public int index;
    public Text progressText;
    public Texture2D cursorSprite;
    public Texture2D defaultCursor;
    private void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Adds each frame's deltaTime after roughly 0.01 s waits, so it runs for about a second; e.g.
    /// 0.5 shows "50%". The loop exits before writing 100%.
    /// </summary>
    IEnumerator Progress()
    {
        float progress = 0;
        while(progress < 1)
        {
            progressText.text = progress.ToString("0%");
            yield return new WaitForSeconds(0.01f);
            progress += Time.deltaTime;
        }
    }
    public void ClickMainBtn(int _index)
    {
        index = _index;
        main.gameObject.SetActive(true);
        loading.gameObject.SetActive(true);
        // Called by name after 3.5 seconds, well after Progress finishes.
        Invoke("LoadLevel", 3.5f);
        StartCoroutine(Progress());
    }
    public void LoadLevel()
    {
        // Hides every entry first so only sceneList[index] stays visible; an index outside the
        // list throws.
        foreach(Transform trans in sceneList)
        {
            trans.gameObject.SetActive(false);
        }
        sceneList[index].gameObject.SetActive(true);
    }
    public void ReturnMain()
    {
        SceneManager.LoadScene(0);
    }
}
