/*
 * Button handlers for the game's UI, each wired to a control and mostly forwarding to the UI
 * component after a click sound. Some also change Time.timeScale, load scenes, clear all
 * PlayerPrefs, or start rewarded video ads through Saver. Both ui and soundManager must be
 * assigned in the inspector before the buttons are used.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Notification : MonoBehaviour
{

    public UI ui;
    public SoundManager soundManager;

    public void OnClickStart()
    {
        soundManager.PlaySound("Click");
        ui.OnGameStart();
    }

    public void OnClickRestart()
    {
        // Time.timeScale is global and survives the restart, so it is set back to 1 here in case
        // the game was paused.
        Time.timeScale = 1;
        soundManager.PlaySound("Click");
        ui.RestertLevel();
    }

    public void OnClickGarage()
    {
        soundManager.PlaySound("Click");
        SceneManager.LoadScene("CarsScene");
    }

    public void OnClickHome()
    {
        SceneManager.LoadScene("PlayScene");
    }

    public void OnClickSettings()
    {
        soundManager.PlaySound("Click");
        ui.ShowSetting();
    }

    public void OnClickShowRecord()
    {
        soundManager.PlaySound("Click");
    }

    public void OnClickZoom()
    {
        ui.OnZoom();
    }

    public void OnClickLeft()
    {
    }

    public void OnClickSound()
    {
        ui.OnAudioImageChange(true);
    }


    /// <summary>
    /// Freezes game time after the pause page is shown; OnClickResume and OnClickRestart are the
    /// handlers here that set it back to 1.
    /// </summary>
    public void OnClickPause()
    {
        ui.ShowPausePage();
        Time.timeScale = 0;
    }

    public void OnClickResume()
    {
        soundManager.PlaySound("Click");
        ui.HidePausePage();
        Time.timeScale = 1;
    }

    public void OnClickNextLevel()
    {
        soundManager.PlaySound("Click");
        ui.GoNextLevel();
    }

    public void OnClickChangeLevelPage(bool isNext)
    {
        soundManager.PlaySound("Click");
        ui.ChangeLevelPage(isNext, 0);
    }

    public void OnLevel(int levelName)
    {
        soundManager.PlaySound("Click");
        ui.OnLevel(levelName);
    }

    public void ChallengeOfTheDay()
    {
        soundManager.PlaySound("Click");
        ui.OpenChallengePlane();
    }


    public void OnClickSlowDown()
    {
        ui.OnItemSlowDown();
    }

    public void OnClickChangeCar(int num)
    {
        soundManager.PlaySound("Click");
        ui.player.ChangeCar(num);
    }

    public void OnClickGarageChange(bool isLeft)
    {
        soundManager.PlaySound("Click");
        ui.ChangeGarageCar(isLeft);
    }

    public void OnClickGarageBuy()
    {
        soundManager.PlaySound("Click");
        ui.GarageBuyCar();
    }

    /// <summary>
    /// The selection is saved before the scene load, since loading PlayScene destroys this scene's
    /// objects.
    /// </summary>
    public void OnClickSelectAndChangeToLevelPage()
    {
        ui.GarageSelectCar();
        SceneManager.LoadScene("PlayScene");
    }

    public void OnClickDeleteDate()
    {
        // Removes every saved key, so once PlayScene reloads, each PlayerPrefs read falls back to
        // its default.
        PlayerPrefs.DeleteAll();
        SceneManager.LoadScene("PlayScene");
    }

    public void OnClickGift()
    {
        // Needs an object tagged "Gift"; the message reaches any GetGift method on that object's
        // components.
        GameObject.FindGameObjectWithTag("Gift").SendMessage("GetGift");
    }

    public void OnClickShopAds()
    {
        // Stores the ad type right after starting the video, so the stored "AdsType" names the
        // last requested reward even on platforms where ShowVideo does nothing.
        Saver.ShowVideo("shop");
        Saver.SetAdsType("shop");
    }

    public void OnClickSignAds()
    {
        Saver.ShowVideo("signin");
        Saver.SetAdsType("signin");
    }

    public void OnClickRate()
    {
        soundManager.PlaySound("Click");
        ui.ShowShare();
    }

    public void OnClickSignIn()
    {
        soundManager.PlaySound("Click");
        ui.ShowSignIn();
    }

    public void OnClickGoodComment()
    {
        soundManager.PlaySound("Click");
        ui.ShowGoodComment();
    }

    public void OnClickShop()
    {
        soundManager.PlaySound("Click");
        ui.ShowShop();
    }
}
