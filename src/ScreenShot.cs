/*
 * Saves a single enlarged screenshot to Screenshot.png as soon as the object starts.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour {

    void Start () {
        Application.CaptureScreenshot("Screenshot.png",6);//设置截图放大的倍数
    }
}
