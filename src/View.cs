/*
 * A MonoBehaviour whose Start and Update have empty bodies.
 */
using UnityEngine;

public class View : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
