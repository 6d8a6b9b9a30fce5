/*
 * A pickup that, when a Player-tagged collider first touches it, raises that object's
 * CharacterMotor jump base and extra height by 25 and hides its sign. After 20 seconds it undoes
 * the raise and destroys itself. If nothing touches it, it destroys itself after 20 seconds.
 */
using UnityEngine;
using System.Collections;

public class JumpBonus : MonoBehaviour {

	private bool isActiv=false;
	CharacterMotor cm;
	public MeshRenderer sign;

	// Use this for initialization
	void Start () {
		StartCoroutine ("DestroyTime");
	}
	
	void OnTriggerEnter (Collider oth ){
		if(oth.gameObject.CompareTag("Player") && !isActiv){
			cm = oth.gameObject.GetComponent<CharacterMotor>();
			cm.jumping.baseHeight += 25;
			cm.jumping.extraHeight += 25;
			isActiv = true;
			sign.enabled = false;
			StartCoroutine("BonusTime");
		}
			
	}

	IEnumerator  DestroyTime (){
		yield return new WaitForSeconds (20);
		// An activated bonus outlives this timer, because BonusTime must still undo the jump raise
		// before destroying it.
		if(isActiv == false)
			Destroy(gameObject);
	}

	IEnumerator  BonusTime (){
		yield return new WaitForSeconds (20);

		cm.jumping.baseHeight -= 25;
		cm.jumping.extraHeight -= 25;
		Destroy(gameObject);
	}
}
