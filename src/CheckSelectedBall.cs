/*
 * Start unlocks ball buttons from the LevelsToUnlock count; every frame, PopUp is enabled only on
 * the button of the chosen StaticVars.ball.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckSelectedBall : MonoBehaviour {
	public GameObject[]  btnBalls;
	public GameObject[] LockImages;
	public Button[] btns;
	void Start () {
		showPopup ();
		Checkball ();

	}
	
	// Update is called once per frame
	void Update () {
		showPopup ();
	
	}
	void showPopup() {
		for (int i = 0; i < btnBalls.Length; i++) {
			// Balls count from 1, so ball 3 maps to btnBalls[2].
			if (i == StaticVars.ball - 1) {
				btnBalls [i].GetComponent <PopUp> ().enabled = true;
			
			} else {
				btnBalls [i].GetComponent <PopUp> ().enabled = false;
			}
		}
	
	
	}

	/// <summary>
	/// Locks 0 to 3 open at 4, 8, 12 and 16 levels; a missing key reads as 0, keeping all locked.
	/// </summary>
	void Checkball() {
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 4) {
			LockImages [0].SetActive(false);
			btns [0].interactable = true;

		} 
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 8) {
			LockImages [1].SetActive(false);
			btns [1].interactable = true;
		}
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 12) {
			LockImages [2].SetActive(false);
			btns [2].interactable = true;
		}
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 16) {
			LockImages [3].SetActive(false);
			btns [3].interactable = true;
		
		}
	
	}

}
