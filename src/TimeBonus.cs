/*
 * Slow-motion pickup: a Player's first touch adds 6 to its three CharacterMotor speed limits, sets
 * its ThrowBall cooldown to 1 and sets Time.timeScale to 0.3. After 20 seconds it undoes these and
 * destroys itself.
 */
using UnityEngine;
using System.Collections;

public class TimeBonus : MonoBehaviour {
	
	bool isActiv;
	CharacterMotor cm;
	ThrowBall tm;
	public MeshRenderer sign;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("DestroyTime");
	}
	
	
	void OnTriggerEnter(Collider oth) {
		if (oth.gameObject.CompareTag ("Player")) {
			if(!isActiv){
				cm = oth.gameObject.GetComponent<CharacterMotor>();
				cm.movement.maxForwardSpeed += 6f;
				cm.movement.maxBackwardsSpeed += 6f;
				cm.movement.maxSidewaysSpeed += 6f;
				tm = oth.gameObject.GetComponent<ThrowBall>();
				tm.cooldown = 1f;
				Time.timeScale = 0.3f;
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
		// WaitForSeconds counts scaled time, so at timeScale 0.3 these 20 seconds last about 67
		// real seconds.
		yield return new WaitForSeconds(20f);
		cm.movement.maxForwardSpeed -= 6f;
		cm.movement.maxBackwardsSpeed -= 6f;
		cm.movement.maxSidewaysSpeed -= 6f;
		tm.cooldown = 2f;
		Time.timeScale = 1f;

		
		Destroy(this.gameObject);
	}
}
