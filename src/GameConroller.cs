using UnityEngine;
using UnityEngine.Advertisements;
public class GameConroller : MonoBehaviour {

	// Use this for initialization
	void Start () {


	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
