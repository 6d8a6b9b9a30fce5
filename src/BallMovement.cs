/*
 * Moves a ball down a helix of radius 10 around the vertical axis. Its position comes only from
 * `distance`, which grows each frame with the manager's shared ballsSpeed and which GameManager
 * rewrites when it inserts or respaces balls. CorrectPos asks for one second of smoothed movement
 * instead of instant jumps.
 */
using UnityEngine;
using System.Collections;

public class BallMovement : MonoBehaviour {

	private float y = 24.9f;
	private float xAngle = 1.57f ; 
	private float zAngle = 3.14f ; 
	private float speed = 1.0f;
	private float direction = 1.0f;
	private float xCos;
	private float zCos;
	private bool isCorrecting=false;
	public float distance = 0.0f;
	GameManager gm;
	public int id;
	public int color;
	
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if(transform.position.y<-25.0f){
			gm.SendMessage("EndGame");	
		}
								
		speed = gm.ballsSpeed;
		
		distance += 0.1f*direction*Time.deltaTime*speed;
		// With direction 1, y drops 2 units per unit of distance, so distance 25 gives y = -25,
		// the EndGame threshold above.
		y = 25.0f-distance*2.0f*direction;
		xAngle = 1.57f + distance*direction;
		zAngle = 3.14f + distance*direction;
		
		xCos = Mathf.Cos(xAngle);
		zCos = Mathf.Cos(zAngle);
		if (!isCorrecting){
			transform.position = new Vector3(xCos*10,y,zCos*10);
		}
		else{
			// While correcting, the ball moves at most 10 units per frame toward its path point.
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(xCos*10,y,zCos*10), 10.0f);
		}

	}

	public void  CorrectPos (){
		isCorrecting = true;
		StartCoroutine ("CorrectTime");
	}

	IEnumerator  CorrectTime (){
		yield return new WaitForSeconds (1);

		isCorrecting = false;
	}
}
