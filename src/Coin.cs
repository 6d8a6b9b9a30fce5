/*
 * A pickup that adds 50 to the manager's score and refreshes its label when a Player-tagged
 * collider enters its trigger; otherwise it removes itself after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class Coin : MonoBehaviour {


	GameManager gm;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
		StartCoroutine ("destr");
	}
	
	void OnTriggerEnter(Collider playr){
		if (playr.gameObject.CompareTag ("Player")){
			gm.score+=50;
			gm.scoreLabel.text = "Score: " + gm.score.ToString();
			Destroy(gameObject);
		}
	}
	IEnumerator  destr (){
		yield return new WaitForSeconds (20);
		Destroy(gameObject);
	}
}
