/*
 * Plays the game's sound effects and music through one AudioSource, chosen by a string name. Most
 * effects use PlayOneShot so they can overlap, while "Win" and "Bg" replace the source's main
 * clip. Start reads the audio setting from the object tagged Model and sets this object's
 * AudioSource volume to 1 or 0. FadeSound uses iTween to fade that volume, and can switch to
 * another named sound once a fade-out is complete.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour
{
    public AudioSource soundManager;
    /// <summary>
    /// Only FadeSound checks this flag. PlaySound never checks it, so muting depends on the volume
    /// being 0.
    /// </summary>
    bool isSoundOn = true;
    public AudioClip bg_music,
        sfx_coin,
        sfx_cup,
        sfx_bomb,
        sfx_click,
        sfx_car_stop,
        sfx_car_drift,
        sfx_ready,
        sfx_water,
        sfx_hit_wall,
        sfx_win,
        sfx_garage_changeCar,
        sfx_garage_select;

    void Start()
    {
        // An active object tagged Model that has a Model component must exist by the time this
        // Start runs.
        if (GameObject.FindGameObjectWithTag("Model").GetComponent<Model>().CheckIsAudioOn())
        {
            isSoundOn = true;
            GetComponent<AudioSource>().volume = 1;
        }
        else
        {
            isSoundOn = false;
            GetComponent<AudioSource>().volume = 0;
        }
    }

    public void PlaySound(string name)
    {
        // The names are case-sensitive, and a name not listed here plays nothing.
        switch (name)
        {
            case "Car_Drift":
                soundManager.PlayOneShot(sfx_car_drift);
                break;
            case "Coin":
                soundManager.PlayOneShot(sfx_coin);
                break;
            case "Cup":
                soundManager.PlayOneShot(sfx_cup);
                break;
            case "Hit":
                soundManager.PlayOneShot(sfx_hit_wall);
                break;
            case "Water":
                soundManager.PlayOneShot(sfx_water);
                break;
            case "Bomb":
                soundManager.PlayOneShot(sfx_bomb);
                break;
            case "Click":
                soundManager.PlayOneShot(sfx_click);
                break;
            case "Win":
                // The Win clip replaces the background music with looping turned off. "Bg" does
                // not set loop, so after Win it keeps loop false.
                soundManager.clip = sfx_win;
                soundManager.loop = false;
                soundManager.Play();
                break;
            case "Ready":
                soundManager.PlayOneShot(sfx_ready);
                break;
            case "Stop":
                soundManager.PlayOneShot(sfx_car_stop);
                break;
            case "ChangeCar":
                soundManager.PlayOneShot(sfx_garage_changeCar);
                break;
            case "SelectCar":
                soundManager.PlayOneShot(sfx_garage_select);
                break;
            case "Bg":
                soundManager.clip = bg_music;
                soundManager.Play();
                break;
        }
    }

    public void FadeSound(bool isFadeIn = true, bool isChangeSound = false, string changeSound = "")
    {
        if (!isSoundOn)
        {
            return;
        }
        if (isFadeIn)
        {
            iTween.AudioTo(this.gameObject, iTween.Hash("volume", 1, "pitch", 1, "time", 0.5f));
        }
        else
        {
            // Fades to silence over 0.5 s. When changing sounds, a second tween brings the volume
            // back to 1 over 1 s after a 0.5 s delay. The new sound starts at 0.5 s, just as the
            // volume reaches 0.
            iTween.AudioTo(this.gameObject, iTween.Hash("volume", 0, "pitch", 1, "time", 0.5f));
            if (isChangeSound)
            {
                iTween.AudioTo(this.gameObject, iTween.Hash("volume", 1, "pitch", 1, "time", 1, "delay", 0.5f));
                StartCoroutine(WaitForChangeSound(changeSound, 0.5f));
            }
        }
    }
    IEnumerator WaitForChangeSound(string changeSound = "", float time = 0)
    {
        yield return new WaitForSeconds(time);
        PlaySound(changeSound);
    }

}
