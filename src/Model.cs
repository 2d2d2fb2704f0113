/*
 * Holds the player's saved progress and per-session state for levels and cars, backed by
 * PlayerPrefs. Awake sizes the per-level and per-car arrays, then fills them from keys such as
 * "levelComplete"+n, "cupLevel"+n and "timerLevel"+n, and loads the selected car, win and lose
 * counts, tutorial flag and unlocked page. When a level is finished, SetEndDate saves the result
 * and unlocks the next level, and every eighth level also opens a new page. UpdateLoseTime and
 * UpdateWinTime count results and set the interstitial flag. Most setters write to PlayerPrefs at
 * once, but the arrays keep what was loaded by Awake or InitDate.
 */
using UnityEngine;
using UnityEngine.UI;

public class Model : MonoBehaviour
{
    /// <summary>
    /// Static, so every Model instance shares these values and they carry over between scene loads;
    /// Awake reloads them from PlayerPrefs each time it runs.
    /// </summary>
    public static bool isDoneTutorial_slowDownItem;

    public static bool isFirstLaunch;
    public static int loseTime;
    public static int winTime;

    /// <summary>
    /// Sizes carOwnArr and bounds the loop in Awake, so only keys "carOwn0" to "carOwn" +
    /// (totalCars - 1) are read.
    /// </summary>
    public int totalCars = 11;

    public int LOSETIME_SHOWSLOWDOWN = 5;
    public int GIVEITEM_SLOWDOWN = 5;
    public int coin_need = 4;


    public int currentCar;
    public LevelMode levelMode;
    public bool isUseItem_SlowDown;

    //游戏数据
    public int coin;
    public int score;
    public float timer;
    public string timeText = "00:00";

    /// <summary>
    /// Sizes the three per-level arrays; InitDate fills indexes 0 to totalLevel - 1, and each index
    /// is the same number that appears in its PlayerPrefs key.
    /// </summary>
    public int totalLevel = 61;
    public int level = 1;

    public int levelPage = 1;
    public int unlockPage = 1;

    public int levelNewest = 1;
    /// <summary>
    /// 1 marks a level as unlocked for play, and 0 means locked, which is also what a missing key
    /// gives.
    /// </summary>
    public int[] levelCompleteArr;

    public int[] levelCupArr;

    public float[] levelCompleteTimeArr;

    public int[] carOwnArr;

    public bool isGotCup;//完成一关的弹框

    public static bool ONAUDIO = true;

    /// <summary>
    /// Written by both UpdateLoseTime and UpdateWinTime, so whichever of them ran last decides the
    /// value read through IsShowInterstitial.
    /// </summary>
    private bool m_IsShowInterstitial;

    private System.TimeSpan timeSpan;

    public bool IsShowInterstitial
    {
        get { return m_IsShowInterstitial; }
    }

    /// <summary>
    /// Set only by Init; CurrentLevel turns it into a string.
    /// </summary>
    private int m_currentLevel;

    public string CurrentLevel
    {
        get { return m_currentLevel.ToString(); }
    }

    void Awake()
    {
        // The arrays must exist before InitDate writes into them below; without this the loop
        // would throw a null reference.
        levelCompleteTimeArr = new float[totalLevel];//设置时间排名数组长度 ，解决空指针问题
        levelCupArr = new int[totalLevel];//设置拿杯数组长度
        levelCompleteArr = new int[totalLevel];//设置过关数组长度
        carOwnArr = new int[totalCars];//设置车数组长度
        ONAUDIO = CheckIsAudioOn();
        //当前关卡

        Init(level);

        if (PlayerPrefs.GetInt("firstLaunch") == 1)
        {
            isFirstLaunch = false;
        }
        else
        {
            isFirstLaunch = true;
            PlayerPrefs.SetInt("firstLaunch", 1);
        }


        // Runs before the InitDate loop so the level held in the field (1 unless set in the
        // inspector) always loads as unlocked.
        PlayerPrefs.SetInt("levelComplete" + level.ToString(), 1);//解锁当前关卡
        // currentCar still holds its serialized value here, because the saved "selectCar" is only
        // read further down.
        PlayerPrefs.SetInt("carOwn" + currentCar.ToString(), 1);//当前车解锁
        for (int i = 0; i < totalLevel; i++)
        {
            InitDate(i);
        }

        for (int i = 0; i < totalCars; i++)
        {
            carOwnArr[i] = PlayerPrefs.GetInt("carOwn" + i);
        }

        currentCar = PlayerPrefs.GetInt("selectCar");
        loseTime = PlayerPrefs.GetInt("loseTime");
        winTime = PlayerPrefs.GetInt("winTime");

        if (PlayerPrefs.GetInt("tutorial_slowDown") == 1)
            isDoneTutorial_slowDownItem = true;
        else
            isDoneTutorial_slowDownItem = false;


        // A missing key reads as 0, which is raised to 1 so the first page always counts as
        // unlocked.
        unlockPage = PlayerPrefs.GetInt("unlockPage");
        if (unlockPage == 0)
            unlockPage = 1;
    }

    /// <summary>
    /// Resets the per-attempt state: the cup flag, collected coins and the level number behind
    /// CurrentLevel.
    /// </summary>
    public void Init(int level)
    {
        isGotCup = false;

        coin = 0;
        
        m_currentLevel = level;
    }

    /// <summary>
    /// Missing keys read as 0, which means no cup, locked, and no recorded time.
    /// </summary>
    public void InitDate(int levelIndex)
    {
        levelCupArr[levelIndex] = PlayerPrefs.GetInt("cupLevel" + levelIndex);//解锁杯数存储
        levelCompleteArr[levelIndex] = PlayerPrefs.GetInt("levelComplete" + levelIndex);//解锁之前过关数据
        levelCompleteTimeArr[levelIndex] = PlayerPrefs.GetFloat("timerLevel" + levelIndex);//解锁之前的名词数据
    }

    /// <summary>
    /// Any value other than 1, 2 or 3 leaves levelMode unchanged.
    /// </summary>
    public void UpdateLevelMode(int modeNum)
    {
        switch (modeNum)
        {
            case 1:
                levelMode = LevelMode.Collect;
                break;
            case 2:
                levelMode = LevelMode.Rush;
                break;
            case 3:
                levelMode = LevelMode.Trap;
                break;
        }
    }

    public string GetLevelTimerText(int tmpLevel)
    {
        return ConvertTimerFromIntToString(levelCompleteTimeArr[tmpLevel]);
    }

    /// <summary>
    /// Example: 75.5 gives minute 1, second 15 and hundredths 50, so "1:15:50"; 12.5 gives minute
    /// 0, so the shorter "12:50" form is used. The result is also stored in the timeText field.
    /// </summary>
    public string ConvertTimerFromIntToString(float timer)
    {
        int minute;
        int second;
        int milisecond;
        minute = (int)Mathf.Floor(timer / 60);
        second = (int)Mathf.Floor(timer % 60);
        milisecond = (int)((timer - (int)timer) * 100);
        if (minute <= 0)
        {
            timeText = string.Format("{0:D2}:{1:D1}", second, milisecond);
        }
        else
        {
            timeText = string.Format("{0:D1}:{1:D2}:{2:D1}", minute, second, milisecond);
        }
        // Checked after formatting, so a zero time, meaning no record yet, always replaces the
        // formatted text with dashes.
        if (timer == 0)
        {
            timeText = " -- : -- : -- ";
        }
        return timeText;
    }

    public bool IsGotCup(int tmpLevel)
    {
        // Only the stored value 1 counts as a cup; any other value returns false.
        if (levelCupArr[tmpLevel] == 1)
        {
            return true;
        }
        return false;
    }

    public bool IsCompleteLevel(int tmpLevel)
    {
        if (levelCompleteArr[tmpLevel] == 1)
        {
            return true;
        }
        return false;
    }
    //选择车辆
    public void SelectCar()
    {
        PlayerPrefs.SetInt("selectCar", currentCar);
    }

    public void BuyCar(int index)
    {
        PlayerPrefs.SetInt("carOwn" + index, 1);
    }

    /// <summary>
    /// Saves the result for the current level field: the time is kept only if none is saved yet
    /// (stored as 0) or if the new time is shorter. The cup is saved if isGotCup was set, and the
    /// next level is unlocked. The newest level is raised but never lowered.
    /// </summary>
    public void SetEndDate(float time)
    {
        float timePrefs = PlayerPrefs.GetFloat("timerLevel" + level);
        if (timePrefs == 0 || time < timePrefs)
        {
            PlayerPrefs.SetFloat("timerLevel" + level.ToString(), time);
        }
        if (isGotCup)
        {
            PlayerPrefs.SetInt("cupLevel" + level.ToString(), 1);
        }
        // Example: finishing level 8 or 16 raises unlockPage by one and also unlocks the level
        // five ahead, before the next level is unlocked just below.
        if (level % 8 == 0)//解锁下一世界
        {
            print(level);
            UnlockNextWorld();
        }
        PlayerPrefs.SetInt("levelComplete" + (level + 1).ToString(), 1);
        if (level > PlayerPrefs.GetInt("levelNewest"))
        {
            PlayerPrefs.SetInt("levelNewest", level);
        }
    }

    /// <summary>
    /// Level 8 gives "levelComplete13"; this runs alongside the normal level + 1 unlock, not in
    /// place of it.
    /// </summary>
    private void UnlockNextWorld()
    {
        SetUnlockPage(1);
        PlayerPrefs.SetInt("levelComplete" + (level + 5).ToString(), 1);
    }
    public void SetUnlockPage(int pageNum)
    {
        // Adds to the loaded value and saves the total at once, so repeated calls keep adding up
        // across sessions.
        unlockPage += pageNum;
        PlayerPrefs.SetInt("unlockPage", unlockPage);
    }

    public int GetUnlockPage()
    {
        return unlockPage;
    }
    public void SaveDate()
    {

    }

    //失败次数
    public void UpdateLoseTime()
    {
        loseTime++;
        PlayerPrefs.SetInt("loseTime", loseTime);

        // The first loss leaves the flag false and the second sets it true, so it is set on every
        // even loss.
        if (loseTime % 2 == 0)
            m_IsShowInterstitial = true;
        else
            m_IsShowInterstitial = false;



        print("Lost Time: " + loseTime);
        print("m_IsShowInterstitial: " + m_IsShowInterstitial);
    }
    //获取失败次数
    public int GetLoseTime()
    {
        return loseTime;
    }

    //成功次数
    public void UpdateWinTime()
    {
        winTime++;
        PlayerPrefs.SetInt("winTime", winTime);
        // The opposite of the loss rule: the first and third wins set the flag, and the second
        // clears it.
        if (winTime % 2 != 0)
            m_IsShowInterstitial = true;
        else
            m_IsShowInterstitial = false;

        print("Win Time: " + winTime);
    }

    /// <summary>
    /// Flips ONAUDIO and saves "sound" inverted, where 1 means muted. A GameObject tagged
    /// "SoundManager" with an AudioSource must exist, or the lookup chain throws.
    /// </summary>
    public void SetAudioOnOff()
    {
        if (ONAUDIO)
        {
            PlayerPrefs.SetInt("sound", 1);
            ONAUDIO = false;
            GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>().volume = 0;

        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
            ONAUDIO = true;
            GameObject.FindGameObjectWithTag("SoundManager").GetComponent<AudioSource>().volume = 1;
        }
    }

    public bool CheckIsAudioOn()
    {
        // Any value other than 1, including a missing key, counts as sound on.
        return PlayerPrefs.GetInt("sound") == 1 ? false : true;
    }

    public int GetNewestLevel()
    {
        return PlayerPrefs.GetInt("levelNewest");
    }

    public bool GetTutorialSlowDown()
    {
        return isDoneTutorial_slowDownItem;
    }

    public void SetTutorialSlowDown()
    {
        isDoneTutorial_slowDownItem = true;
        PlayerPrefs.SetInt("tutorial_slowDown", 1);
    }

    public void SetItemUse(string itemName)
    {
        // Only "slow_down" is recognized, and other names are ignored; ResetItems clears the flag
        // again.
        if (itemName == "slow_down")
        {
            isUseItem_SlowDown = true;

        }
    }

    public void ResetItems()
    {
        isUseItem_SlowDown = false;
    }

    public void SetLevelPage(int num)
    {
        // Adds num, which may be negative, with no range check against unlockPage.
        levelPage += num;
    }

    public int GetLevelPage()
    {
        return levelPage;
    }
}
