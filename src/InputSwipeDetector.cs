/*
 * Detects horizontal swipes from the first touch. It records where the touch began, and when the
 * touch ends beyond minSwipeDistX horizontally, it sends ChangeCarPage to the Garage-tagged
 * object: true for rightward, false for leftward.
 */
using UnityEngine;

public class InputSwipeDetector : MonoBehaviour {
	
	public float minSwipeDistY;
	public float minSwipeDistX;
	
	private Vector2 startPos;
	void  Update()
	{
		
		if (Input.touchCount > 0) {
			Touch touch = Input.touches[0];
			switch (touch.phase)
			{
			case TouchPhase.Began:
				startPos = touch.position;
				break;
				
			case TouchPhase.Ended:
				// Only x movement is measured, so vertical motion alone never triggers a page
				// change.
				float swipeDistHorizontal = (new Vector3(touch.position.x, 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;
		     	if (swipeDistHorizontal > minSwipeDistX)
		     	{
				    float swipeValue = Mathf.Sign(touch.position.x - startPos.x);

				    if (swipeValue > 0)
				    {
						GameObject.FindGameObjectWithTag("Garage").SendMessage("ChangeCarPage",true);
				    }
				    else if (swipeValue < 0)
				    { 
						GameObject.FindGameObjectWithTag("Garage").SendMessage("ChangeCarPage",false);
				    }
				}		
				break;
			}
		}
	}

}
