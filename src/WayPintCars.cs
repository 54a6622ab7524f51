/*
 * Holds a public point array and flag; Start and Update do nothing.
 */
using UnityEngine;

public class WayPintCars : MonoBehaviour {

    public Vector3[] points;
    public bool wayOn;
	void Start () {
	
	}
	
	void Update () {
	
	}
}
