/*
 * Component that holds an array of meshes, which Garage indexes by car slot.
 */
using UnityEngine;

public class Car : MonoBehaviour {
	public Mesh[] car_mesh;
}
