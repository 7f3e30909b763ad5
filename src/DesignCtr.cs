/*
 * Runs a four-question quiz in which each correct answer opens an explanation and a drag step
 * before the player can move on. NextQue grades the ticked toggles against designDic. After a
 * first correct answer it shows the explanation and makes the tuList images clickable. DesignSlot
 * then calls ClickSprite to pick up a sprite, which follows the mouse in Update. DesignQueImg
 * calls SetQueImg to drop it on the question image. The shared count field decides whether the
 * next correct NextQue advances.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DesignCtr : MonoBehaviour
{
    /// <summary>
    /// One entry per question; NextQue hides the entry at queIndex and shows the next one.
    /// </summary>
    public List<GameObject> queList = new List<GameObject>();
    /// <summary>
    /// Each entry is a parent whose child Toggles are named by letter; NextQue joins the ticked
    /// names into the answer string.
    /// </summary>
    public List<Transform> ansList = new List<Transform>();
    public List<Image> queImgList = new List<Image>();
    public static DesignCtr instance;
    public int queIndex = 0;
    public int ansIndex = 0;
    private Canvas canvas;
    public bool isPickItem;
    public GameObject itemUIPrefab;
    /// <summary>
    /// Answer key per question index, filled in Start; a multi-letter key would have to follow the
    /// toggles' child order to ever match.
    /// </summary>
    public Dictionary<int, string> designDic = new Dictionary<int, string>();
    public List<GameObject> tiList = new List<GameObject>();
    public List<GameObject> desList = new List<GameObject>();
    public List<Transform> tuList = new List<Transform>();
    public Button nextBtn;
    public Button subBtn;
    /// <summary>
    /// Shared by NextQue and SetQueImg: 0 before any wrong try, counts wrong submits after that,
    /// and 5 or more once the explanation stage is open, so a correct submit then advances.
    /// </summary>
    public int count;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        designDic.Add(0, "B");
        designDic.Add(1, "B");
        designDic.Add(2, "A");
        designDic.Add(3, "A");
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        InitQueImg();
    }
    private void Update()
    {
        if (isPickItem)
        {
            Vector2 screenPoint;
            // A null camera maps the mouse position straight into the canvas's local space, which
            // suits an overlay canvas; the picked image follows the cursor each frame.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out screenPoint);
            itemUIPrefab.transform.localPosition = screenPoint;
        }
    }
    
    public void ClickSprite(Transform tran)
    {
        isPickItem = true;
        itemUIPrefab.GetComponent<Image>().sprite = tran.GetComponent<Image>().sprite;
        itemUIPrefab.SetActive(true);
        // Lets the current question image receive the pointer-up that DesignQueImg turns into
        // SetQueImg; InitQueImg switches it off again.
        queImgList[queIndex].raycastTarget = true;
    }
    public void InitQueImg()
    {
        foreach(Image image in queImgList)
        {
            image.raycastTarget = false;
        }
    }
    public void SetQueImg()
    {
        queImgList[queIndex].sprite = itemUIPrefab.GetComponent<Image>().sprite;
        itemUIPrefab.SetActive(false);
        isPickItem = false;
        queImgList[queIndex].raycastTarget = false;
        subBtn.interactable = true;
        // Keeps count at 5 so the next correct NextQue leaves the question instead of reopening
        // the explanation stage.
        count = 5;
    }
    public void NextQue()
    {
        bool isempty = true;
        foreach(Transform trans in ansList[queIndex])
        {
            if (trans.GetComponent<Toggle>().isOn)
            {
                isempty = false;
                break;
            }   
        }
        // Nothing ticked: the submit is ignored and count is untouched.
        if (isempty)
        {
            return;
        }
        // Ticked names in child order, e.g. children A, B, C with A and C ticked give "AC".
        string answer = "";
        foreach(Transform trans in ansList[queIndex])
        {
            if (trans.GetComponent<Toggle>().isOn)
            {
                answer += trans.name;
            }
        }
        if(answer == designDic[queIndex])
        {
            // Only a correct submit with count at 5 or more leaves the question.
            if(count >= 5)
            {
                queList[queIndex].SetActive(false);
                InitQueImg();
                // Indices 0 to 3 match the four keys, so finishing the fourth question loads scene
                // 0.
                if (queIndex < 3)
                {
                    queList[queIndex + 1].SetActive(true);
                    queIndex++;
                    count = 0;
                    subBtn.gameObject.SetActive(false);
                    nextBtn.gameObject.SetActive(true);
                    return;
                }
                else
                {
                    SceneManager.LoadScene(0);
                }
            }
            count = 0;
        }
        else
        {
            // The first wrong submit marks the ticked toggles red. Any later wrong one ticks
            // exactly the keyed toggles and colours them green, so the next submit matches.
            if (count == 0)
            {
                foreach (Transform trans in ansList[queIndex])
                {
                    if (trans.GetComponent<Toggle>().isOn && answer.Contains(trans.name))
                    {
                        trans.GetComponent<Toggle>().graphic.color = Color.red;
                    }
                }
            }
            else
            {
                foreach (Transform trans in ansList[queIndex])
                {
                    if (designDic[queIndex].Contains(trans.name))
                    {
                        trans.GetComponent<Toggle>().isOn = true;
                        trans.GetComponent<Toggle>().graphic.color = Color.green;
                    }
                    else
                    {
                        trans.GetComponent<Toggle>().isOn = false;
                    }
                }
            }
            count++;
        }
        // Reached after a correct submit with count below 5. It shows the explanation and hides
        // the next button. It sets count to 5 and shows the submit button disabled until SetQueImg
        // enables it. It also makes the tuList images clickable.
        if (count == 0 && answer != "")
        {
            print(123);
            nextBtn.gameObject.SetActive(false);
            tiList[queIndex].SetActive(false);
            desList[queIndex].SetActive(true);
            count = 5;
            subBtn.gameObject.SetActive(true);
            subBtn.interactable = false;
            foreach(Transform trans in tuList[queIndex])
            {
                trans.GetComponent<Image>().raycastTarget = true;
            }
        }
        
    }
}
