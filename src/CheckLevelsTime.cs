/*
 * Sets up a second level select progression stored under LevelsToUnlockTime, defaulting it to 1.
 * Start unlocks that many buttons, hides their locks, and enables PopUp only on the newest
 * unlocked button while fewer than ten are unlocked.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckLevelsTime : MonoBehaviour {
	public GameObject [] lockImages;
	public GameObject[] buttons;

	void Start () {
		if (!PlayerPrefs.HasKey ("LevelsToUnlockTime")) {
			PlayerPrefs.SetInt ("LevelsToUnlockTime", 1);
			
		}
		
		for (int i = 0; i < PlayerPrefs.GetInt ("LevelsToUnlockTime"); i++) {
			lockImages [i].SetActive (false);
			buttons [i].GetComponent < Button > ().interactable = true;
			
		}
		for(int i = 0; i < buttons.Length; i++) {
			buttons[i].GetComponent<PopUp>().enabled = false;
			if(i == PlayerPrefs.GetInt("LevelsToUnlockTime") - 1) {
				buttons[i].GetComponent<PopUp>().enabled = true;
				
			}
			if(PlayerPrefs.GetInt("LevelsToUnlockTime") >=10) {
				buttons[i].GetComponent<PopUp>().enabled = false;
				
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
