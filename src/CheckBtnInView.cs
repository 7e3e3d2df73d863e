/*
 * Every frame, turns this object's Animator and Button interactability on only while the button's
 * box, built from its position and sizeDelta, overlaps the canvas's box.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckBtnInView : MonoBehaviour
{
	public RectTransform canvasRect;	
	public RectTransform buttonRect;	

	void Start()
	{
			
	}

	void Update () {

		// Depth 1 on both boxes keeps z overlapping, so only x and y decide.
		Bounds canvasBounds = new Bounds(new Vector3(canvasRect.position.x,canvasRect.position.y,0),new Vector3(canvasRect.sizeDelta.x,canvasRect.sizeDelta.y,1));
			
			
		Bounds buttonBounds = new Bounds(new Vector3(buttonRect.position.x,buttonRect.position.y,0),new Vector3(buttonRect.sizeDelta.x,buttonRect.sizeDelta.y,1));
		
		if (buttonBounds.Intersects(canvasBounds)) {
			//		 yes is hit
			gameObject.GetComponent < Animator > ().enabled = true;
			gameObject.GetComponent < Button >().interactable = true;

		} else {
			//		 no is not hit
			gameObject.GetComponent < Animator > ().enabled = false;
			gameObject.GetComponent < Button >().interactable = false;
		}



	}

}
