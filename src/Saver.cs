/*
 * Static helpers that store flags, counters and timestamps in PlayerPrefs and call into the
 * Android activity. Each getter and setter pair reads and writes one key, and booleans are stored
 * as ints. Some getters read a missing key (0) as true and others as false, so each pair must be
 * read by its own getter. The bridge methods look up UnityPlayer.currentActivity and call a Java
 * method by name; on any platform other than Android they only log, if they log at all, and do
 * nothing else. None of them returns a value from Java.
 */
using UnityEngine;
using System;
public static class Saver
{

    /// <summary>
    /// Always returns 0 and reads no key; SetProgress stores nothing.
    /// </summary>
    public static int GetProgress()
    {
        return 0;
    }
    public static void SetProgress(int index)
    {
        
    }

    public static int GetStartScore()
    {
        return PlayerPrefs.GetInt("StartScore", 0);
    }
    public static void SetStartScore(int num)
    {
        PlayerPrefs.SetInt("StartScore", num);
    }
    public static int GetHiScore()
    {
        return PlayerPrefs.GetInt("S_HiScore", 0);
    }
    public static void SetHiScore(int num)
    {
        PlayerPrefs.SetInt("S_HiScore", num);
    }
    public static int GetCoin()
    {
        return PlayerPrefs.GetInt("S_Coins", 0);
    }
    public static void SetCoin(int num)
    {
        PlayerPrefs.SetInt("S_Coins", num);
    }
    public static int GetGem()
    {
        return PlayerPrefs.GetInt("S_Gems", 0);
    }
    public static void SetGem(int num)
    {
        PlayerPrefs.SetInt("S_Gems", num);
    }

    /// <summary>
    /// Inverted flag: a missing or 0 key returns true, and any other stored value returns false.
    /// </summary>
    public static bool GetIsResurrection()
    {
        if (PlayerPrefs.GetInt("IsResurrection", 0) == 0)
            return true;
        else
            return false;
    }
    public static void SetIsResurrection(int num)
    {
        PlayerPrefs.SetInt("IsResurrection", num);
    }


    /// <summary>
    /// Formats a count of seconds as hh:mm:ss by splitting each part into its digits and padding
    /// one-digit parts with a leading 0.
    /// </summary>
    public static string TimeCycle(long time)
    {
        string hour = (time / 3600).ToString();
        string minute = ((time % 3600) / 60).ToString();
        string second = (time % 60).ToString();

        // Example: 3725 gives hour "1", minute "2", second "5", each one digit long, so the result
        // is "01:02:05"; 45296 gives "12:34:56".
        return string.Format("{0}{1}:{2}{3}:{4}{5}"
                            , (hour.Length == 2 ? int.Parse(hour.Substring(0, 1)) : 0)
                            , (hour.Length == 2 ? int.Parse(hour.Substring(1, 1)) : int.Parse(hour.Substring(0, 1)))
                            , (minute.Length == 2 ? int.Parse(minute.Substring(0, 1)) : 0)
                            , (minute.Length == 2 ? int.Parse(minute.Substring(1, 1)) : int.Parse(minute.Substring(0, 1)))
                            , (second.Length == 2 ? int.Parse(second.Substring(0, 1)) : 0)
                            , (second.Length == 2 ? int.Parse(second.Substring(1, 1)) : int.Parse(second.Substring(0, 1))));
    }

    public static string GetUpdateTime()
    {
        // If the key was never written, this falls back to Consts.initialTime turned into a
        // string.
        return PlayerPrefs.GetString("FixedUndateTime", Consts.initialTime.ToString());
    }

    public static void SetUpdateTime(string time)
    {
        PlayerPrefs.SetString("FixedUndateTime", time);
    }

    /// <summary>
    /// Parses the Unix-seconds string from GetTimeStamp back into an int.
    /// </summary>
    public static int GetNowTime()
    {
        return int.Parse(GetTimeStamp());
    }

    public static string GetTimeStamp()
    {
        // Whole seconds since 1970-01-01 UTC; Convert.ToInt64 rounds the fractional part to the
        // nearest value instead of cutting it off.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();

    }


    public static int GetSignIn()
    {
        return PlayerPrefs.GetInt("SignIn", 0);
    }
    public static void SetSignIn(int num)
    {
        PlayerPrefs.SetInt("SignIn", num);
    }
    /// <summary>
    /// A plain flag: any nonzero value returns true, and a missing key returns false.
    /// </summary>
    public static bool GetSignIsTime()
    {
        if (PlayerPrefs.GetInt("SignIsTime", 0) == 0)
            return false;
        else
            return true;
    }
    public static void SetSignIsTime(int num)
    {
        PlayerPrefs.SetInt("SignIsTime", num);
    }
    public static bool GetOpenSign()
    {
        if (PlayerPrefs.GetInt("OpenSign", 0) == 0)
            return false;
        else
            return true;
    }
    public static void SetOpenSign(int num)
    {
        PlayerPrefs.SetInt("OpenSign", num);
    }


    /// <summary>
    /// Inverted like GetIsResurrection: 0 or a missing key means a challenge is allowed, so
    /// SetCanChallenge(1) blocks it.
    /// </summary>
    public static bool GetCanChallenge()
    {
        if (PlayerPrefs.GetInt("Challenge", 0) == 0)
            return true;
        else
            return false;
    }
    public static void SetCanChallenge(int num)
    {
        PlayerPrefs.SetInt("Challenge", num);
    }
    public static bool GetIsChallenge()
    {
        if (PlayerPrefs.GetInt("IsChallenge", 0) == 0)
            return false;
        else
            return true;
    }
    public static void SetIsChallenge(int num)
    {
        PlayerPrefs.SetInt("IsChallenge", num);
    }

    /// <summary>
    /// Inverted: true until SetFirstShare stores a nonzero value.
    /// </summary>
    public static bool GetFirstShare()
    {
        if (PlayerPrefs.GetInt("FirstShare", 0) == 0)
            return true;
        else
            return false;
    }
    public static void SetFirstShare(int num)
    {
        PlayerPrefs.SetInt("FirstShare", num);
    }
    public static bool GetIsClickShare()
    {
        if (PlayerPrefs.GetInt("IsClickShare", 0) == 0)
            return false;
        else
            return true;
    }
    public static void SetIsClickShare(int num)
    {
        PlayerPrefs.SetInt("IsClickShare", num);
    }
    /// <summary>
    /// Uses a separate key per id, "FirstPay" followed by the number, and returns true while that
    /// id's key is 0 or missing.
    /// </summary>
    public static bool GetFirstPay(int id)
    {
        if (PlayerPrefs.GetInt("FirstPay" + id, 0) == 0)
            return true;
        else
            return false;
    }
    public static void SetFirstPay(int id, int num)
    {
        PlayerPrefs.SetInt("FirstPay" + id, num);
    }

    public static string GetAdsType()
    {
        // No default is given, so a missing key returns PlayerPrefs' empty string.
        return PlayerPrefs.GetString("AdsType");
    }

    public static void SetAdsType(string str)
    {
        PlayerPrefs.SetString("AdsType", str);
    }



    public static int GetGiftTime()
    {
        return PlayerPrefs.GetInt("E_OnlineGift", 0);
    }
    public static void SetGiftTime(int num)
    {
        PlayerPrefs.SetInt("E_OnlineGift", num);
    }

    public static int GetVideoTime()
    {
        return PlayerPrefs.GetInt("VideoTime", 0);
    }
    public static void SetVideoTime(int num)
    {
        PlayerPrefs.SetInt("VideoTime", num);
    }

    public static bool GetSoundOpen()
    {
        // Defaults to 3 rather than 0, so sound reads as on until 0 is stored explicitly.
        if (PlayerPrefs.GetInt("SoundSwitch", 3) == 0)
            return false;
        else
            return true;
    }
    public static void SetSoundOpen(int num)
    {
        PlayerPrefs.SetInt("SoundSwitch", num);
    }

    public static bool GetIsComment()
    {
        if (PlayerPrefs.GetInt("IsComment", 0) == 0)
            return false;
        else
            return true;
    }
    public static void SetIsComment(int num)
    {
        PlayerPrefs.SetInt("IsComment", num);
    }



    /// <summary>
    /// Each bridge method builds a fresh AndroidJavaClass and activity reference for each call. The
    /// Java activity must define a method with this exact name and matching arguments, or Unity
    /// throws an AndroidJavaException.
    /// </summary>
    public static void DoRedeemCode(string key)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GetRedeemCode", key);
        }
    }

    /// <summary>
    /// Despite the Get name, this returns nothing; it only invokes the Java method.
    /// </summary>
    public static void GetVersionName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GetVersionName");
        }
    }

    public static void IsCanPay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsCanPay");
        }
    }

    /// <summary>
    /// The four arguments are passed in this order as an int and three strings, and must match the
    /// Java DoPay signature.
    /// </summary>
    public static void DoPay(int price, string productId, string productName, string productDesc)
    {
        Debug.Log("------------DoPay");
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("------------RuntimePlatform.Android");
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("DoPay", price, productId, productName, productDesc);
        }
    }

    public static void IsShowComment()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsShowComment");
        }
    }

    public static void GotoMarket()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GotoMarket");
        }
    }

    public static void Share(string url)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("Share", url);
        }
    }

    public static void ShowBanner(string sAresAdEventStr)
    {
        Debug.Log("--------------ShowBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowBanner", sAresAdEventStr);
        }
    }

    public static void CloseBanner()
    {
        Debug.Log("--------------CloseBanner");
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CloseBanner");
        }
    }

    public static void IsShowAdTip()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("IsShowAdTip");
        }
    }

    /// <summary>
    /// The Java method called is "HasAwardAds", not the C# name.
    /// </summary>
    public static void CheckHasAwardAds(string sAresAdEventStr)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("HasAwardAds", sAresAdEventStr);
        }
    }

    /// <summary>
    /// Nothing is returned here; this only asks the activity to start the video, tagged with the
    /// given event string.
    /// </summary>
    public static void ShowVideo(string sAresAdEventStr)//显示激励视频
    {
        Debug.Log("------------ShowVideo  " + sAresAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowVideo", sAresAdEventStr);
        }
    }

    public static void ShowInterstitial(string sAresAdEventStr)
    {
        Debug.Log("------------ShowInterstitial   :" + sAresAdEventStr);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("ShowInterstitial", sAresAdEventStr);
        }
    }

    public static void SwitchAboutUs()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchAboutUs");
        }
    }

    public static void SwitchShare()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchShare");
        }
    }

    /// <summary>
    /// Passes two doubles, a string and an int to the Java StatisticsPay method, in the order the
    /// C# parameters are declared.
    /// </summary>
    public static void StatisticsPay(double money, string productId, int number, double coin)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("StatisticsPay", money, productId, number, coin);
        }
    }

    /// <summary>
    /// StartLevel, FailLevel and FinishLevel pass the level as a string and log it on every
    /// platform, while only Android makes the Java call.
    /// </summary>
    public static void StartLevel(string level)
    {
        Debug.Log("start  :" + level);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("StartLevel", level);
        }
    }

    public static void FailLevel(string level)
    {
        Debug.Log("Lost  :" + level);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("FailLevel", level);
        }
    }


    public static void FinishLevel(string level)
    {

        Debug.Log("Win  :" + level);
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("FinishLevel", level);
        }
    }

    /// <summary>
    /// Like GetVersionName, this returns nothing to C#.
    /// </summary>
    public static void GetTime()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("GetTime");
        }
    }

}
