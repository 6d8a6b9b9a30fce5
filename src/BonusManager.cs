/*
 * Every 20 seconds of game time, spawns a random one of the first eight bonus prefabs at a random
 * one of the first four locations, skipping empty prefab slots.
 */
using UnityEngine;

public class BonusManager : MonoBehaviour {
		
	public Transform[] locations;
	public GameObject[] bonusPrefabs;
	float lastBonus;
	private int random1;
	private int random2;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Time.time >lastBonus +20){
			random1 = Random.Range(0 , 4);
			random2 = Random.Range(0 , 8);
			if (bonusPrefabs[random2])
				Instantiate(bonusPrefabs[random2], locations[random1].position, Quaternion.identity);
			lastBonus = Time.time;
		}
	}
}
