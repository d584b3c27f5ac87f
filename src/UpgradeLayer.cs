/*
 * Unity component that only holds references to a GameObject, a Text and an Image, with empty
 * Start and Update.
 */
using UnityEngine;
using UnityEngine.UI;

public class UpgradeLayer : MonoBehaviour
{
    public GameObject imgAppbgObj;
    public Text txtMsg;
    public Image proBar;

    void Start()
    {
    }

    void Update()
    {
    }
}
