/*
 * Drives the seven-day check-in. InIt reads the saved zero-based day index into m_day, ticks the
 * days already claimed, and arms the claim button when Saver.GetSignIsTime is true. GetSignOk pays
 * that day's reward, ticks the day and saves the next index. HasVideo, NoAwardAds and OnClickVideo
 * show, hide and start a rewarded video under the "signin" tag.
 */
using UnityEngine;
using UnityEngine.UI;

public class SignIn : MonoBehaviour
{
    public UI ui;
    public GameObject[] img_SignsOk;
    public GameObject[] days;
    public Button btn_get;
    public Button btn_Free;
    int m_day;
    int getCoinsNum;
    int getGemsNum;

    public void OnClickBack()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// count multiplies the day's base reward. With count 1, day 2 gives 20 gems and day 4 gives
    /// 100 coins. Each day pays coins or gems, never both, and the tip type is 0 for coins or 1 for
    /// gems.
    /// </summary>
    public void GetSignOk(int count)
    {
        switch (m_day)
        {
            case 0:
            case 1:
                getCoinsNum = 50 * count;
                getGemsNum = 0;
                break;
            case 2:
                getCoinsNum = 0;
                getGemsNum = 20 * count;
                break;
            case 3:
            case 4:
            case 5:
                getCoinsNum = 100 * count;
                getGemsNum = 0;
                break;
            case 6:
                getCoinsNum = 0;
                getGemsNum = 100 * count;
                break;
        }
        if (getCoinsNum > 0)
            ui.GetResTipsPlane(0, "领取成功", getCoinsNum);
        else
            ui.GetResTipsPlane(1, "领取成功", getGemsNum);

        img_SignsOk[m_day].SetActive(true);
        ui.SetSignTipsFalse();

        btn_get.GetComponent<Image>().color = Color.gray;
        btn_get.onClick.RemoveAllListeners();
        btn_Free.gameObject.SetActive(false);
        // The index advances before it is saved, so reopening shows the claimed day ticked.
        // Reaching 7 also sets the open-sign flag.
        m_day++;
        if (m_day >= 7)
            Saver.SetOpenSign(1);
        Saver.SetSignIn(m_day);
        Saver.SetSignIsTime(0);

        Debug.Log("签到第" + m_day + "天   :金币" + getCoinsNum + "钻石" + getGemsNum);
    }

    public void InIt()
    {
        m_day = Saver.GetSignIn();
        for (int i = 0; i < img_SignsOk.Length; i++)
        {
            // Order matters for the button color: earlier days turn it gray, then day m_day, when
            // due, turns it white. With m_day 2 and a claim due, there are two ticks and an active
            // button.
            if (m_day <= i)
            {
                img_SignsOk[i].SetActive(false);
                if (m_day == i && Saver.GetSignIsTime())
                {
                    btn_Free.gameObject.SetActive(false);
                    Saver.CheckHasAwardAds("signin");
                    btn_get.GetComponent<Image>().color = Color.white;
                    btn_get.onClick.RemoveAllListeners();
                    btn_get.onClick.AddListener(() => GetSignOk(1));
                }
            }
            else
            {
                img_SignsOk[i].SetActive(true);
                btn_get.GetComponent<Image>().color = Color.gray;
                btn_Free.gameObject.SetActive(false);
            }
        }
    }
    public void HasVideo()
    {
        btn_Free.gameObject.SetActive(true);
    }


    public void NoAwardAds()
    {
        btn_Free.gameObject.SetActive(false);
    }

    public void OnClickVideo()
    {
        Saver.SetAdsType("signin");
        Saver.ShowVideo("signin");
    }


    public void OnClickVideoFailed()
    {
        Debug.Log("请求广告失败，请稍后再试");
    }
}
