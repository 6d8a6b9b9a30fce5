/*
 * Score-multiplier pickup: a Player's first touch raises GameManager.scoreMulti by one for 20
 * seconds, then the pickup removes itself. Left untouched, it disappears after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class ScoreBonus : MonoBehaviour {
	
	bool isActiv;
	public GameManager cm;
	public MeshRenderer sign;
	
	void Start () {
		StartCoroutine("DestroyTime");
		cm = GameObject.Find("Code").GetComponent<GameManager>();
	}
	
	
	void OnTriggerEnter(Collider oth) {
		if (oth.gameObject.CompareTag ("Player")) {
			// isActiv limits the pickup to one use; the hidden object stays until BonusTime ends.
			if(!isActiv){
				cm.scoreMulti++;
				isActiv = true;
				sign.enabled = false;
				StartCoroutine("BonusTime");
			}
		} 
	}
	
	IEnumerator DestroyTime() {
		yield return new WaitForSeconds(20f);
		if(isActiv == false) {
			Destroy(this.gameObject);
		}
	}
	IEnumerator BonusTime() {
		yield return new WaitForSeconds(20f);
		cm.scoreMulti--;
		Destroy(this.gameObject);
	}
}
