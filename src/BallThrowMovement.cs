using UnityEngine;

public class BallThrowMovement : MonoBehaviour {
	
	public int color;
	public float speed = 1.0f;
	private float distance = 250.0f;
	GameManager code;
	// Use this for initialization
	void Start () {
		code = GameObject.Find("Code").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update () {
		// The first Balls-tagged collider found within 1.5 units triggers AddBall, once.
		if (Physics.CheckSphere(transform.position, 1.5f)){

			Collider[] cols = Physics.OverlapSphere(transform.position, 1.5f);
			for (int i=0; i<cols.Length; i++){
				if (cols[i].gameObject.CompareTag ("Balls")){
					code.AddBall(color, cols[i].gameObject, gameObject);
					break;
				}
				
			}
			
		}
		// Movement and range count frames, not seconds, so the ball is removed after 250 unpaused
		// frames.
		if (!code.isPaused){
			transform.Translate(Vector3.forward*speed);
			distance--;

			if(distance <0){
				Destroy(gameObject);	
			}
		}
	}
}
