/*
 * Spawns named visual effects. AddEffect or AddEffectOnUI selects a prefab into the shared fx
 * field, then CreateEffect instantiates it under a parent and destroys it after a per-effect
 * duration. If asked, it reparents the effect to the player so it moves with the car.
 */
using UnityEngine;

public class FxManager : MonoBehaviour {

	public GameObject m_player;
	public GameObject fx_explosion;
	public GameObject fx_coin;
	public GameObject fx_water;
	public GameObject fx_ui_cup;
	public GameObject ui_fx_top;

	private GameObject fx;

	public void AddEffect( string name ,Vector3 pos)
	{	
		// A name that matches no case falls through and spawns nothing.
		switch(name)
		{
		case "explosion":
			fx = fx_explosion;
			CreateEffect(pos,10f,this.gameObject,true);
			break;
		case "coin":
			fx = fx_coin;
			CreateEffect(pos,8f,this.gameObject,false);
			break;
		case "water":
			fx = fx_water;
			CreateEffect(pos,3f,this.gameObject,true);
			break;	
		}
	}

	public void AddEffectOnUI( string name ,Vector3 pos)
	{	
		switch(name)
		{

		case "ui_cup":
			fx = fx_ui_cup;
			CreateEffect(pos,10f,ui_fx_top,false);
			break;	
		}
	}

	private void CreateEffect( Vector3 pos , float duration , GameObject parentObj ,bool isFollowPlayer = false)
	{	
		GameObject objFx = Instantiate(fx,pos,Quaternion.Euler(0,0,0));

		objFx.transform.parent = parentObj.transform;
		
		Destroy(objFx,duration);

		if(isFollowPlayer)
		{
			// The explosion and water effects end up parented to the player rather than to this
			// object.
			objFx.transform.parent = m_player.transform;
		}
	}
}
