/*
 * Moves an object around the vertical axis on a circle of the given radius, keeping its height.
 * Its angle grows by 0.06 times the manager's ballsSpeed radians per second, slower than a ball's
 * 0.1.
 */
using UnityEngine;

public class PlotsMovement : MonoBehaviour {

	private float moving;
	private float xAngle = 1.57f ; 
	private float zAngle = 3.14f ; 
	private float speed = 1.0f;
	private float xCos;
	private float zCos;
	public float radius = 10.0f;
	GameManager gm;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {

		
		speed = gm.ballsSpeed;
		
		moving +=0.06f*speed*Time.deltaTime;
		
		xAngle = 1.57f + moving;
		zAngle = 3.14f + moving;
		
		xCos = Mathf.Cos(xAngle);
		zCos = Mathf.Cos(zAngle);
		transform.position = new Vector3(xCos*radius,transform.position.y,zCos*radius);
	}
}
