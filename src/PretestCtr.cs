/*
 * Grades a ten-question multiple-choice pretest. Each NextQue joins the ticked toggle names and
 * compares them with queDic. On a match it shows the next question, or returns to scene 0 after
 * the last one. The first wrong submit marks the ticked toggles red. Any later wrong submit ticks
 * the keyed toggles in green, so the next submit passes. count carries the wrong-try state between
 * calls.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PretestCtr : MonoBehaviour
{
    public List<GameObject> queList = new List<GameObject>();
    /// <summary>
    /// Answer key per question index, e.g. "AD" needs toggles A and D ticked and no others.
    /// </summary>
    public Dictionary<int, string> queDic = new Dictionary<int, string>();
    public List<Transform> ansList = new List<Transform>();
    public int queIndex = 0;
    public int count;
    // Start is called before the first frame update
    void Start()
    {
        queDic.Add(0, "ABCDEF");
        queDic.Add(1, "ABC");
        queDic.Add(2, "B");
        queDic.Add(3, "AD");
        queDic.Add(4, "C");
        queDic.Add(5, "C");
        queDic.Add(6, "ABC");
        queDic.Add(7, "D");
        queDic.Add(8, "A");
        queDic.Add(9, "C");
    }

    // Update is called once per frame
    void Update()
    {
        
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
        // Ticked names in child order, e.g. A, B and C ticked give "ABC", matching key 1.
        string answer = "";
        foreach (Transform trans in ansList[queIndex])
        {
            if (trans.GetComponent<Toggle>().isOn)
            {
                answer += trans.name;
            }
        }
        if (answer == queDic[queIndex])
        {
            // A match clears the wrong-try count, so the next question starts fresh.
            count = 0;
        }
        else
        {
            print(queDic[queIndex]);
            // count 0 means this is the first wrong submit on the question; from the second one
            // on, the key is revealed.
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
                    if (queDic[queIndex].Contains(trans.name))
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
            // Advances while a later question exists in queList; the last one loads scene 0
            // instead.
            if (queIndex < queList.Count - 1)
            {
                queList[queIndex].SetActive(false);
                queIndex++;
                queList[queIndex].SetActive(true);
            }
            else
            {
                SceneManager.LoadScene(0);
            }
        }
    }
}
