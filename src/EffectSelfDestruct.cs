/*
 * Destroys its own game object half a second after Start.
 */
using UnityEngine;
using System.Collections;

public class EffectSelfDestruct : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartCoroutine ("Destruct");
	}
	
	IEnumerator  Destruct (){
		yield return new WaitForSeconds (0.5f);
		Destroy(gameObject);
	}
}
