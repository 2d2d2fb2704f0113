/*
 * A persistent object whose public methods take either no argument or a single string. Most of
 * them only write a log line. ShopReturn and GetRedeemCode parse their string as an integer, and
 * OpenQuit exits the application.
 */
using UnityEngine;


public class SDKInteractive : MonoBehaviour {

    void Start(){
        // Keeps this object alive across scene loads, so its methods can still be called after the
        // scene changes.
        DontDestroyOnLoad(this.gameObject);
    }

    public void ShopReturn(string TempPayKey){

        // int.Parse throws a FormatException if the key is not a whole number.
        int tempKey = int.Parse(TempPayKey);

    }

    public void PayError(){

        Debug.Log("----------------------------PayError   :");

    }

    //-------------CallBack

    public void GetRedeemCode(string resId)
    {
        Debug.Log("----------------------------GetResId   :" + resId);
        // The id is logged before parsing, so it still reaches the log even when the parse throws.
        int tempAwardValue = int.Parse(resId);

    }
    
    public void GetRedeemCodeErr(string str)
    {
        Debug.Log("----------------------------GetResIdErr  :" + str);
    }

    public void OpenQuit(){
        Debug.Log("---------- OpenQuit"); 

        // Application.Quit has no effect in the Unity editor; it only closes a built player.
        Application.Quit();
    }

	public void ShowAdTip()
	{
		Debug.Log("-----------ShowAdTip");
	}

	public void ShowComment(){
		Debug.Log("-----------Show good Comment");
	}

	public void CommentBack(){
		Debug.Log("-----------Comment Back ,good Comment Award  :");
	}
    public void PayClose(){
        Debug.Log("-------------Can not Pay");
    }
    public void OpenAboutUs()
    {
        Debug.Log("-------------Open About Us");
    }
    public void OpenShare()
    {
        Debug.Log("-------------ES_Open  Share");
    }

    public void ShowQQQun()
    {
        Debug.Log("------------------------show QQ qun");
    }

    public void HasVideo(string sAresAdEventStr)
    {
        Debug.Log("----------------------------Has Video"+sAresAdEventStr);
    }
    public void HasInterstitial(string sAresAdEventStr)
    {
        Debug.Log("----------------------------Has Interstitial" + sAresAdEventStr);
    }

    public void NoAwardAds(string sAresAdEventStr)
    {
        Debug.Log("----------------------------No AwardAds" + sAresAdEventStr);

    }
    public void VideoBack(string sAresAdEventStr)
    {

        Debug.Log("----------------------------Video  Back   :"+sAresAdEventStr);

    }

    public void TimeBack(string time){

        Debug.Log("-----TimeBack  :"+time);
    }

    public void VersionName(string version){
    }


}
