using UnityEngine;

/// <summary>
/// Holds a serialized camera Transform; Start and Update do nothing.
/// </summary>
public class NewBehaviourScript : MonoBehaviour {
	[SerializeField]
	Transform _camera;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
