/*
 * Builds the level select screen from the saved LevelsToUnlock count, which is set to 1 on first
 * run. Start unlocks the level buttons up to that count, marks the newest one with PopUp, then
 * calls CheckBriefcases to open briefcases at milestones.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckLevels : MonoBehaviour {
	public GameObject [] lockImages;
	public GameObject[] buttons;

	public Button[] brifcase;
	public GameObject[] brifLock;

	void Start () {
		// Every briefcase starts disabled, and CheckBriefcases reopens those whose milestone is reached.
		for (int i = 0; i < brifcase.Length; i++) {
				brifcase[i].GetComponent<Button>().interactable = false;
		}
		if (!PlayerPrefs.HasKey ("LevelsToUnlock")) {
			PlayerPrefs.SetInt ("LevelsToUnlock", 1);

		}
		
		// A count of 3 unlocks indices 0 to 2; the count must not exceed the lengths of lockImages
		// and buttons.
		for (int i = 0; i < PlayerPrefs.GetInt ("LevelsToUnlock"); i++) {
			lockImages [i].SetActive (false);
			buttons [i].GetComponent < Button > ().interactable = true;

		}
		// With 3 unlocked only buttons[2] keeps PopUp; from 10 upward the second check turns it
		// off on every button.
		for(int i = 0; i < buttons.Length; i++) {
			buttons[i].GetComponent<PopUp>().enabled = false;
			if(i == PlayerPrefs.GetInt("LevelsToUnlock") - 1) {
				buttons[i].GetComponent<PopUp>().enabled = true;

			}
			if(PlayerPrefs.GetInt("LevelsToUnlock") >=10) {
				buttons[i].GetComponent<PopUp>().enabled = false;
				
			}
		}

		CheckBriefcases ();




	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Thresholds are cumulative: at 12, briefcases 0 to 2 open, and their enabled CheckBtnInView
	/// then resets interactability each frame from on-screen overlap.
	/// </summary>
	void CheckBriefcases() {
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 4) {
			brifcase [0].interactable = true;
			brifcase [0].gameObject.GetComponent<CheckBtnInView>().enabled = true;
			brifcase [0].gameObject.GetComponent<Animator>().enabled = true;
			brifcase [0].gameObject.GetComponent<Button>().interactable = true;
		
		}
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 8) {
			brifcase [1].interactable = true;
			brifcase [1].gameObject.GetComponent<CheckBtnInView>().enabled = true;
			brifcase [1].gameObject.GetComponent<Animator>().enabled = true;
			brifcase [1].gameObject.GetComponent<Button>().interactable = true;
		}
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 12) {
			brifcase [2].interactable = true;
			brifcase [2].gameObject.GetComponent<CheckBtnInView>().enabled = true;
			brifcase [2].gameObject.GetComponent<Animator>().enabled = true;
			brifcase [2].gameObject.GetComponent<Button>().interactable = true;

		}
		if (PlayerPrefs.GetInt ("LevelsToUnlock") >= 16) {
			brifcase [3].interactable = true;
			brifcase [3].gameObject.GetComponent<CheckBtnInView>().enabled = true;
			brifcase [3].gameObject.GetComponent<Animator>().enabled = true;
		}
	
	}




}
