/*
 * Speed pickup: a Player's first touch adds 20 to the forward, backward and sideways speed limits
 * on its CharacterMotor. After 20 seconds it subtracts them again and destroys itself; an
 * unclaimed pickup vanishes after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class SpeedBonus : MonoBehaviour {
	bool isActiv;
	CharacterMotor cm;
	public MeshRenderer sign;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("DestroyTime");
	}
	
	
	void OnTriggerEnter(Collider oth) {
		if (oth.gameObject.CompareTag ("Player")) {
			if(!isActiv){
				cm = oth.gameObject.GetComponent<CharacterMotor>();
				cm.movement.maxForwardSpeed += 20f;
				cm.movement.maxBackwardsSpeed += 20f;
				cm.movement.maxSidewaysSpeed += 20f;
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
		// Subtracting instead of resetting lets overlapping pickups stack: two give +40, and each
		// removes only its own 20.
		cm.movement.maxForwardSpeed -= 20f;
		cm.movement.maxBackwardsSpeed -= 20f;
		cm.movement.maxSidewaysSpeed -= 20f;
		
		Destroy(this.gameObject);
	}
}
