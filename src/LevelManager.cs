/*
 * Drives the level-select page. Init reads the current page from the UI's model and turns pages 1
 * to 5 into an offset of 12 levels per page. It rewires each button to open its level through
 * notification, and sets the cup icon, clickability and timer text from the model.
 * OnChangeLevelPage either jumps to a given page or steps through the model, then rebuilds the
 * buttons and triggers the page animation and a map texture update.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class LevelManager : MonoBehaviour {

	int levelPageNumPlus = 0;
	int levelPage =  1;
	public int maxLevelPage =  5;
	public int minLevelPage =  1;

	public Sprite img_cup_full;
	public Sprite img_cup_empty;
	public string[] levelCompleteTime;
	public GameObject[] levelBtns;
	public GameObject[] levelBtnsHell;
	public Notification notification;
	public Model model;
	
	public delegate void EventDelegate(BaseEventData baseEvent);
	
	// Use this for initialization
	void Start () {
		
		Init();
		UI ui = GameObject.FindGameObjectWithTag("UI").GetComponent<UI>();

		int nLevel = model.GetNewestLevel();
		// Opens on the page holding the newest level; level 30 gives 30/12+1 = 3, capped at
		// maxLevelPage.
		int page = Mathf.Min(nLevel / 12 + 1, maxLevelPage);

		ui.ChangeLevelPage(false , page);
	}
	
	void Init()
	{
		levelPage = GameObject.FindGameObjectWithTag("UI").GetComponent<UI>().model.levelPage;
	
		// A page outside 1 to 5 keeps whatever offset was set before.
		switch (levelPage)
		{
		case 1:
			levelPageNumPlus = 0;
			break;
		case 2:
			levelPageNumPlus = 12;
			break;

		case 3:
			levelPageNumPlus=24;
			break;

		case 4:
			levelPageNumPlus=36;
			break;
			
		case 5:
			levelPageNumPlus=48;
			break;

		}
		
		for(int i = 0 ; i < levelBtns.Length ;i ++)
		{
		
			GameObject obj = levelBtns[i];
			
			// remove all listener
			obj.GetComponent<Button>().onClick.RemoveAllListeners();

			// The per-iteration local is what the lambda captures; on page 2, button 3 gives 15
			// and opens level 16, since levels are one-based.
			int tempNum = i+levelPageNumPlus;
			
			//add listener
			obj.GetComponent<Button>().onClick.AddListener(() => { 
		
				notification.OnLevel(tempNum+1);
				
			});
			
			ShowLevelInfo(i);
		}
		
	}
	
	void ShowLevelInfo(int levelNum)
	{
		
		GameObject level = levelBtns[levelNum];
		int levelNumInList = levelNum + levelPageNumPlus+1;
		
		if(model.IsGotCup(levelNumInList))
		{
			level.transform.FindChild("img_cup").GetComponent<Image>().sprite = img_cup_full;
		}
		else
		{
			level.transform.FindChild("img_cup").GetComponent<Image>().sprite = img_cup_empty;
		}
		
		if(model.IsCompleteLevel(levelNumInList))
		{
			level.GetComponent<Button>().interactable = true;
		}
		else
		{
			// A button stays clickable only when model.IsCompleteLevel returns true for that
			// level.
			level.GetComponent<Button>().interactable = false;
		}
		
		level.transform.FindChild("text_timer").GetComponent<Text>().text = model.GetLevelTimerText(levelNumInList);
		
	}
	
	public void OnChangeLevelPage(bool isNext , int gotoPage = 0)
	{	
		
		// A direct jump returns early, so it skips the page animation and the map SetTexture
		// message.
		if(gotoPage!=0)
		{	
			levelPage = gotoPage;
			model.levelPage = gotoPage;
			Init();
			return;
		}
		
		if(isNext)
		{
			print("LevelPage : " + levelPage);
			print("LevelPage.model : " + model.GetUnlockPage());
			model.SetLevelPage(1);
			levelPage = model.GetLevelPage();
			Init();
			GameObject.FindGameObjectWithTag("UI").SendMessage("GoAnimation", "level_page_next");
		}
		else
		{	
			// Going back stops at minLevelPage; going forward has no bound check in this method.
			if(levelPage <= minLevelPage)
			return;
			
			model.SetLevelPage(-1);
			levelPage = model.GetLevelPage();
			Init();
			GameObject.FindGameObjectWithTag("UI").SendMessage("GoAnimation", "level_page_pre");
		}
		
		GameObject.FindGameObjectWithTag("Map").SendMessage("SetTexture");
	}
	
	public int GetPage()
	{
		return levelPage;
	}
	
}
