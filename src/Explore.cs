/*
 * Opens a fixed web address in the system's default browser when called.
 */
using UnityEngine;

public class Explore : MonoBehaviour
{
    public void ConnectUrl()
    {
        Application.OpenURL("http://www.baidu.com");
    }
}
