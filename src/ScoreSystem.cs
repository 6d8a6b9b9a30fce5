using UnityEngine;

public class ScoreSystem : MonoBehaviour {
	private GameManager gm;
	private Kongregate kn;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
		kn = GetComponent<Kongregate>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void SubmitScore() {
		kn.SubmitStat("HighScore", gm.score);
	}
}
