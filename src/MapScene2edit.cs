/*
 * Empty component; Start and Update do nothing.
 */
using UnityEngine;

public class MapScene2edit : MonoBehaviour {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
