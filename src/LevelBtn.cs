/*
 * Component that stores a level number for a level-select button.
 */
using UnityEngine;

public class LevelBtn : MonoBehaviour {

	public int btn_level;

}
