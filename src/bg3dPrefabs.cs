using UnityEngine;

public class bg3dPrefabs : MonoBehaviour
{
  // Use this for initialization
  void Awake()
  {
    // The "shops" prefab is loaded from a Resources folder and spawned at this position with
    // identity rotation, then parented with its world position kept.
    var geto = (GameObject)Resources.Load("shops");
    var to = GameObject.Instantiate(geto, transform.position, Quaternion.identity);
    to.transform.parent = transform;
  }

  // Use this for initialization
  void Start()
  {

  }

  // Update is called once per frame
  void Update()
  {
  }
}
