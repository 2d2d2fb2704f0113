/*
 * Splash screen that waits two seconds, fades out the logo and text, hides them and loads
 * PlayScene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class UILoading : MonoBehaviour
{
    public GameObject tips;
    public Text UninstInfo;
    public Transform rrgLogo;
    float alpha = 1;
    float backPressCount;
    bool fading;
    float time;
    float touchTime;
    private void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(logo());
    }
    IEnumerator logo()
    {
        yield return new WaitForSeconds(2);
        // Alpha falls from 1 at 1.2 per second, so the fade lasts about 1 / 1.2 ≈ 0.83 seconds.
        while (alpha > 0)
        {
            alpha -= Time.deltaTime * 1.2f;
            rrgLogo.GetComponent<Image>().color = new Color(255, 255, 255, alpha);
            UninstInfo.color = new Color(255, 255, 255, alpha);

            yield return new WaitForEndOfFrame();
        }
        UninstInfo.gameObject.SetActive(false);
        rrgLogo.gameObject.SetActive(false);
        SceneManager.LoadScene("PlayScene");
    }
}
