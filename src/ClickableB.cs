/*
 * Swaps between two renderers on mouse hover and forwards clicks to GameManager.Ad1Clicked,
 * ignoring clicks within 0.1 seconds of the last accepted one.
 */
using UnityEngine;

public class ClickableB : MonoBehaviour {

	public MeshRenderer standart;
	public MeshRenderer over;
	GameManager gm;

	private float lastClick;

	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
	}
	
	void OnMouseOver() {
		over.enabled =true;
		standart.enabled =false;
	}

	void OnMouseExit() {
		over.enabled =false;
		standart.enabled =true;
	}

	void OnMouseDown() {
		if(Time.time>lastClick+0.1f){
			lastClick=Time.time;
			gm.Ad1Clicked();
		}
	}
}
