/*
 * Runs ten questions in pairs plus a five-piece drag-and-restore step, then shows a final panel,
 * and returns to scene 0 when the video ends. Submit calls NextQue, which grades as in the
 * pretest. A correct even-numbered question simply advances. A correct odd-numbered one first
 * requires its piece to be restored. RestoreItemUI calls ClickRestoreUI to pick up a piece, and
 * Update moves it with the mouse. RestoreItem calls ShowRestoreYItems and UnLock on drop. After
 * that, the same question passes on resubmit.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Video;

public class RestoreCtr : MonoBehaviour
{
    /// <summary>
    /// Paired by index 0 to 4: ShowRestoreYItems shows ys[i] and hides rs[i], and NextQue uses
    /// ys[i] being active as the sign that step i is done.
    /// </summary>
    public List<GameObject> rs = new List<GameObject>();
    public List<GameObject> ys = new List<GameObject>();
    public List<GameObject> queList = new List<GameObject>();
    public List<Transform> ansList = new List<Transform>();
    /// <summary>
    /// Answer key per question index; keys join toggle names in child order.
    /// </summary>
    public Dictionary<int, string> restoreDic = new Dictionary<int, string>();
    public List<GameObject> tuList = new List<GameObject>();
    public static RestoreCtr instance;
    private Canvas canvas;
    public bool isPickItem;
    public List<GameObject> restorePrefab;
    /// <summary>
    /// Index of the next restore step; only rs[restoreIndex] is kept clickable, and it stops at 5.
    /// </summary>
    public int restoreIndex;
    public int queIndex;
    public GameObject finalPanel;
    /// <summary>
    /// Wrong-try state for the current question, reset on each match.
    /// </summary>
    int count;
    public VideoPlayer video;
    public RawImage rawImage;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
        restoreDic.Add(0, "ABCDEF");
        restoreDic.Add(1, "B");
        restoreDic.Add(2, "C");
        restoreDic.Add(3, "B");
        restoreDic.Add(4, "BCD");
        restoreDic.Add(5, "B");
        restoreDic.Add(6, "C");
        restoreDic.Add(7, "D");
        restoreDic.Add(8, "C");
        restoreDic.Add(9, "A");
    }

    // Update is called once per frame
    void Update()
    {
        if (isPickItem)
        {
            Vector2 screenPoint;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas.transform as RectTransform, Input.mousePosition, null, out screenPoint);
            restorePrefab[restoreIndex].transform.localPosition = screenPoint;
        }
        // Copies the video frame to the UI every frame. A negative frame cast to ulong wraps to a
        // huge value, which the 100000 bound rules out. So scene 0 loads only once a playing video
        // reaches its last frame.
        rawImage.texture = video.texture;
        if (video.isPlaying && (ulong)video.frame <= 100000 && (ulong)video.frame >= video.frameCount - 1)
        {
            SceneManager.LoadScene(0);
        }
    }
    public void ShowRestoreYItems(int _index)
    {
        ys[_index].SetActive(true);
        rs[_index].SetActive(false);
        // isPickItem is still true on drop, so this hides the floating piece.
        restorePrefab[_index].SetActive(!isPickItem);
        isPickItem = false;
        // Moves clickability from the finished rs entry to the next; with restoreIndex at 5 none
        // is left.
        rs[restoreIndex].GetComponent<Image>().raycastTarget = false;
        restoreIndex++;
        if (restoreIndex < 5)
        {
            rs[restoreIndex].GetComponent<Image>().raycastTarget = true;
        }
    }
    public void ClickRestoreUI(int _index)
    {
        isPickItem = true;
        restorePrefab[_index].SetActive(true);
    }
    public void Submit()
    {
        // queIndex reaches 10 only through NextQue on the last odd question, so the final panel
        // appears on that same submit.
        if(queIndex < 10)
        {
            NextQue();
        }
        if (queIndex == 10)
        {
            finalPanel.SetActive(true);
        }
    }
    public void NextQue()
    {
        bool isempty = true;
        foreach (Transform trans in ansList[queIndex])
        {
            if (trans.GetComponent<Toggle>().isOn)
            {
                isempty = false;
                break;
            }
        }
        if (isempty)
        {
            return;
        }
        string answer = "";
        foreach (Transform trans in ansList[queIndex])
        {
            if (trans.GetComponent<Toggle>().isOn)
            {
                answer += trans.name;
            }
        }
        if (answer == restoreDic[queIndex])
        {
            count = 0;
        }
        else
        {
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
                    if (restoreDic[queIndex].Contains(trans.name))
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
        if (count == 0)
        {
            // Even questions advance at once. An odd question q checks ys[q / 2], e.g. q = 7 uses
            // step 3. If the step is not yet done, it shows rs[3] and makes tuList[3] clickable
            // instead of advancing.
            if (queIndex%2 == 0)
            {
                queList[queIndex].SetActive(false);
                queIndex++;
                queList[queIndex].SetActive(true);
            }
            else
            {
                print(queIndex);
                if (!ys[queIndex/2].activeSelf)
                {
                    rs[queIndex / 2].SetActive(true);
                    tuList[queIndex / 2].GetComponent<Image>().raycastTarget = true;
                }
                else
                {
                    if (queIndex < 9)
                    {
                        queList[queIndex].SetActive(false);
                        queIndex++;
                        queList[queIndex].SetActive(true);
                    }
                    else
                    {
                        // After question 9 there is no next entry; the bare increment to 10 lets
                        // Submit show the final panel.
                        queIndex++;
                    }
                }

            }
        }
    }
    /// <summary>
    /// Called after a drop; re-enables the current question's toggles.
    /// </summary>
    public void UnLock()
    {
        foreach(Transform trans in ansList[queIndex])
        {
            trans.GetComponent<Toggle>().interactable = true;
        }
    }
}
