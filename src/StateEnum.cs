/*
 * Defines the GameState values Wait, Start and End.
 */
using UnityEngine;

public class StateEnum : MonoBehaviour {
    public enum GameState
	{
		Wait,
		Start,
		End
	}
}
