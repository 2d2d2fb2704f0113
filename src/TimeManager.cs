/*
 * Acts as a scene-persistent singleton that keeps a game clock in seconds and handles global
 * input. Awake seeds the clock from Saver when offline and loads the next daily reset time. A
 * coroutine then adds one to the clock every second; when the clock passes the reset time, it
 * clears the daily counters through Saver and PlayerPrefs and moves the reset time forward by
 * whole days. TimeBack can overwrite the clock from a time string. Update handles a double
 * back-press exit on Android and shows an interstitial after 30 seconds without input.
 */
using UnityEngine;
using System.Collections;

public class TimeManager : MonoBehaviour
{

    /// <summary>
    /// Instance is null until an Awake runs, and the most recent Awake replaces it.
    /// </summary>
    private static TimeManager m_Instance = null;
    public static TimeManager Instance
    {
        get
        {
            return m_Instance;
        }
    }


    int giftTime;

    public int giftMinsNeeded = 10;
    /// <summary>
    /// The clock counts seconds: RegisterTime adds 1 each second and treats 86400 as one day.
    /// </summary>
    private long m_GameTime;
    public long GameTime
    {
        get { return m_GameTime; }
        set { m_GameTime = value; }
    }
    private long updateTime;

    private float backPressCount;
    bool fading;
    float time;
    float touchTime;
    void Awake()
    {
        Object.DontDestroyOnLoad(this.gameObject);
        m_Instance = this;


        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Debug.Log("没有网络  :");
            m_GameTime = Saver.GetNowTime();
        }
        else
        {
            Debug.Log("有网络  :");
            // On this path m_GameTime is not assigned; TimeBack can set it later.
            Saver.GetTime();
        }

        // The saved reset time must be a numeric string, otherwise long.Parse throws.
        updateTime = long.Parse(Saver.GetUpdateTime());

        StartCoroutine(RegisterTime());
    }

    IEnumerator RegisterTime()
    {
        while (true)
        {
            m_GameTime++;
            if (m_GameTime >= updateTime)
            {
                // Example: with updateTime at 1000 and the clock at 91000, elapsed is 90000 and
                // days is 1. updateTime becomes 1000 + 2·86400 = 173800, the next boundary after
                // the clock, so the reset happens only once.
                long elapsed = m_GameTime - updateTime;
                long days = elapsed / 86400;
                if (!Saver.GetOpenSign())
                {
                    Saver.SetSignIsTime(3);
                }
                PlayerPrefs.SetInt("GetVideoNum", 0);
                Saver.SetFirstShare(0);
                Saver.SetCanChallenge(0);
                updateTime += 24 * 3600 * (days + 1);
                Saver.SetUpdateTime(updateTime.ToString());
            }
            yield return new WaitForSeconds(1);
        }
    }

    public void TimeBack(string time)
    {
        Debug.Log("----------- " + "TimeBack" + "   :" + time);
        m_GameTime = long.Parse(time);
    }

    void Update()
    {
        // back out
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            // The first press arms the exit for 3 seconds. A second press within that window calls
            // ExitSDK on the current Android activity, and the fading timer below disarms it
            // otherwise.
            if (backPressCount == 0)
            {
                backPressCount++;
                fading = true;
            }
            else
            {
                backPressCount = 0;
                time = 0;
                fading = false;
                AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                activity.Call("ExitSDK");
            }
        }

        if (fading)
        {
            time += Time.deltaTime;
            if (time >= 3f)
            {
                backPressCount = 0;
                time = 0;
                fading = false;
            }
        }

        // Any touch or key press restarts the idle timer. After 30 seconds with neither, an
        // interstitial is shown and the count starts again.
        if (Input.touchCount > 0 || Input.anyKey )
        {
            touchTime = 0;

        }else if(Input.touchCount == 0 && !Input.anyKey)
        {
            touchTime += Time.deltaTime;
            if (touchTime >= 30f)
            {
                Saver.ShowInterstitial("main");
                touchTime = 0;
            }

        }


    }
}
