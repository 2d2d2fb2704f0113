/*
 * Settings panel. Start hides the share and about buttons and asks Saver whether to offer them,
 * and OpenAboutUs and ShowShare turn them back on. The about and redeem-code subpanels open and
 * close here, GetVersionName fills the version text, and RedeemCodeBack and RedeemCodeErr show the
 * result of a redeem request.
 */
using UnityEngine;
using UnityEngine.UI;
public class UISetting : MonoBehaviour
{
    public UI ui;

    public GameObject aboutUsPlane;
    public GameObject RedeemCodePlane;

    public GameObject btn_aboutUs;
    public GameObject btn_share;

    public GameObject shareTips;

    public Text txt_versionName;
    /// <summary>
    /// The same gem amounts as Shop's packs, used for redeem results 1–4.
    /// </summary>
    int[] gemsNum = new int[] { 60, 198, 380, 888 };
    public void OnClickBack()
    {
        this.gameObject.SetActive(false);
    }
    public void OnClickAboutUs()
    {
        aboutUsPlane.SetActive(true);
        Saver.GetVersionName();
    }

    public void OnClickRedeemCode()
    {
        RedeemCodePlane.SetActive(true);
        // Clears the input each time the panel opens.
        RedeemCodePlane.GetComponent<UIRedeemCode>().InIt();
    }

    public void OnClickAboutUsBack()
    {
        aboutUsPlane.SetActive(false);
    }
    public void OnClickCodePlaneBack()
    {
        RedeemCodePlane.SetActive(false);
    }

    public void OnClickShare()
    {
        Saver.Share("漂移冠军");
        Saver.SetIsClickShare(1);
    }
    void Start()
    {
        btn_share.SetActive(false);
        btn_aboutUs.SetActive(false);
        Saver.SwitchAboutUs();
        Saver.SwitchShare();
        Debug.Log("UISetting"); 
    }


    private void Update()
    {

    }

    public void GetVersionName(string str)
    {
        txt_versionName.text = "版本号：" + str;
    }

    public void OpenAboutUs()
    {
        Debug.Log("-----------OpenAboutUs back");
        btn_aboutUs.SetActive(true);
    }

    public void ShowShare()
    {
        Debug.Log("-----------ShowShare back");
        btn_share.SetActive(true);
        // The share hint follows Saver.GetFirstShare each time the share button is revealed.
        if (Saver.GetFirstShare())
        {
            shareTips.SetActive(true);
        }
        else
        {
            shareTips.SetActive(false);
        }
    }

    public void SetShareTipsFalse()
    {
        shareTips.SetActive(false);
    }

    public void RedeemCodeBack(string str)
    {
        Debug.Log("-------RedeemCode  Back   :" + str);
        // "3" shows 380 gems and "5" shows 100. Any other number shows nothing, and a non-numeric
        // string makes int.Parse throw.
        int award = int.Parse(str);
        switch (award)
        {
            case 1:
            case 2:
            case 3:
            case 4:
                ui.GetResTipsPlane(1, "兑换成功", gemsNum[award - 1]);
                break;
            case 5:
                ui.GetResTipsPlane(1, "兑换成功", 100);
                break;
        }
    }

    public void RedeemCodeErr(string str)
    {
        Debug.Log("-------RedeemCodeErr");

        ui.OnClickShowTips(str);
    }
}
