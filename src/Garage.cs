/*
 * Runs the car-selection carousel. Start places numPoint cars evenly around an ellipse, enlarges
 * the selected one and copies the selection to model.currentCar. ChangeCarPage moves each car to a
 * neighbour's position with iTween, and ScaleFrontCar shrinks the old selection and enlarges the
 * new one. A coroutine blocks further changes until the move finishes. Ownership comes from the
 * PlayerPrefs keys "carOwn" plus index, which drive the buy button, the price display and the
 * platform materials.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Garage : MonoBehaviour {

	public Model model;
	public UI ui;
	public GemManager gemManager;

	public Material mat_plarform_unlock;
	public Material mat_plarform_lock;

	public GameObject[] cars;
	public GameObject[] tempCars;

	/// <summary>
	/// Stays false while a carousel move is animating; WaitForChange sets it back after changTime.
	/// </summary>
	public bool onChange = true;
	public float changTime = 0.6f;
	public int numPoint = 3 ;
	
	public int selectObjIndex;
	private GameObject curObj;
	
	public Vector3 centerPos = new Vector3(0,0,32);
	public int radiusX = 5; 				// x radius of the circle
	public int radiusY = 5;					// y radius of the circle
	
	public float scaleSize = 2f;

	// Use this for initialization
	void Start () {
		gemManager.UpdateGem(0);
		gemManager.UpdateCoin(0);

		for (int i = 0 ; i < numPoint; i++) 
		{
	
			// Spreads the cars as fractions of a full turn. With numPoint 3, i=0 sits at
			// (0,0,radiusY) from the centre, and i=1 is a third of a turn away in the negative
			// direction.
			float fIndex = -(i*1f)/numPoint;
			float fRadianindex = fIndex*Mathf.PI*2;

			float x = Mathf.Sin(fRadianindex)*radiusX;  
			float y = Mathf.Cos(fRadianindex)*radiusY;

			Vector3 newpos = new Vector3(x,0,y) + centerPos;

			GameObject newObj = Instantiate(cars[i],newpos, Quaternion.identity);
			// Car i shows mesh i of its own Car component, so each prefab's car_mesh needs at
			// least i+1 entries.
			newObj.transform.FindChild("Car").FindChild("Mesh").GetComponent<MeshFilter>().mesh = newObj.GetComponent<Car>().car_mesh[i];
		
			// tempCars must already hold at least numPoint slots.
			tempCars[i] = newObj;

			newObj.transform.parent = this.transform;
		}

		curObj = tempCars[selectObjIndex];
		iTween.ScaleTo(tempCars[selectObjIndex],new Vector3(scaleSize,scaleSize,scaleSize),changTime);

		model.currentCar = selectObjIndex;
		
		ui.UpdateCarIndex();
		CheckCarOwn();
		UpdatePlatformColor();
	}

	public void ChangeCarPage(bool isLeft){

		if(!onChange)return;
		onChange = false;

		if(isLeft){

			for( int i = 0 ; i < numPoint; i++)
			{
				if(i == 0)
				{
					// Positions are read now, before any tween moves a car, so each car heads for
					// where its neighbour was. Car 0 goes to car 1's spot, and the last car wraps
					// to car 0's spot.
					iTween.MoveTo(tempCars[i],tempCars[1].transform.position,changTime);
				}
				else if(i == cars.Length-1)
				{
					// The wrap case compares against cars.Length, so the rotation closes into a
					// ring when cars.Length equals numPoint.
					iTween.MoveTo(tempCars[i],tempCars[0].transform.position,changTime);
				}
				else
				{	
					iTween.MoveTo(tempCars[i],tempCars[i+1].transform.position,changTime);
				}

			}
			
			ScaleFrontCar(isLeft);
		}
		else{
	
			for( int i = 0 ; i < numPoint; i++)
			{
				if(i == 0)
				{	
					// On a right move, car 0 wraps to the last slot and every other car takes the
					// previous car's position.
					iTween.MoveTo(tempCars[i],tempCars[tempCars.Length-1].transform.position,changTime);
				}
				else if(i == cars.Length-1)
				{
					iTween.MoveTo(tempCars[i],tempCars[tempCars.Length-2].transform.position,changTime);
				}
				else
				{
					iTween.MoveTo(tempCars[i],tempCars[i-1].transform.position,changTime);
				}

			}

			ScaleFrontCar(isLeft);
		}

		CheckCarOwn();
		ui.UpdateCarIndex();
		StartCoroutine(WaitForChange(changTime));
	}

	void ScaleFrontCar(bool isLeft)
	{

		iTween.ScaleTo(tempCars[selectObjIndex],new Vector3(1,1,1),changTime);
		
		if(!isLeft)
		{	
			// A right move steps the selection up with wraparound; with three cars it goes
			// 0→1→2→0.
			if(selectObjIndex == 0)
			{
				selectObjIndex = 1;
			}
			else if(selectObjIndex == cars.Length-1)
			{
				selectObjIndex = 0;
			}
			else
			{	
				selectObjIndex++ ;
			}

			iTween.ScaleTo(tempCars[selectObjIndex],new Vector3(scaleSize,scaleSize,scaleSize),changTime);
		}
		else
		{	
			iTween.ScaleTo(tempCars[selectObjIndex],new Vector3(1,1,1),changTime);
			if(selectObjIndex == 0)
			{
				// A left move steps the selection down with wraparound; with three cars it goes
				// 0→2→1→0.
				selectObjIndex = cars.Length-1;
			}
			else if(selectObjIndex == cars.Length-1)
			{
				selectObjIndex = cars.Length-2;
			}
			else
			{
				selectObjIndex -- ;
			}

			iTween.ScaleTo(tempCars[selectObjIndex],new Vector3(scaleSize,scaleSize,scaleSize),changTime);
		}

		model.currentCar = selectObjIndex;

		print("car index: " + model.currentCar );
	}

	IEnumerator WaitForChange( float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		onChange = true;
	}

	bool CheckCarOwn()
	{	
		// GetInt returns 0 for a missing key, so a car never bought counts as not owned.
		int isOwned = PlayerPrefs.GetInt("carOwn" + selectObjIndex);

		if(isOwned == 0)
		{
			ui.btn_buy.SetActive(true);
		
			ui.carPrice.sprite = Resources.Load("UI/img_coin" , typeof(Sprite)) as Sprite;

			int priceNum = gemManager.carGemNeed[selectObjIndex];

			// The sign of carGemNeed picks the currency: positive prices are in coins, negative
			// ones in gems. For example, -50 shows 50 with the gem icon.
			if(priceNum<0)
			{	
				priceNum = -priceNum;
				ui.carPrice.sprite = Resources.Load("UI/img_gem" , typeof(Sprite)) as Sprite;
			}

			ui.txt_carPrice.text = priceNum.ToString();

			return false;
		}
		else
		{
			ui.btn_buy.SetActive(false);
			return true;
		}
	}

	public string GetCarIndexString(){
	
		// Shows a one-based position; index 0 of 3 displays "1/3".
		return (selectObjIndex+1).ToString() + "/" + numPoint.ToString();
	}

	public void UpdatePlatformColor(){

		for( int i = 0 ; i < numPoint; i++)
		{	
			int isOwned = PlayerPrefs.GetInt("carOwn" + i);

			if(isOwned == 0)
			{
				tempCars[i].transform.FindChild("platform").GetComponent<Renderer>().material = mat_plarform_lock;
			}
			else
			{
				tempCars[i].transform.FindChild("platform").GetComponent<Renderer>().material = mat_plarform_unlock;
			}
		}
	}

	public void OnClickBack(){
	
		gameObject.SetActive(false);
	}
}
