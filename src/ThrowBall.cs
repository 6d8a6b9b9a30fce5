/*
 * Ball launcher run every frame: it keeps a current and a next color number (1 to 4, with 0
 * meaning not yet chosen). On Fire1 it spawns the current color's prefab and costs 10 points.
 * ChangeGui shows both colors on two UI sprites.
 */
using UnityEngine;

public class ThrowBall : MonoBehaviour {

	public GameObject[] prefabs;
	public float speed = 1f;
	int currentBall;
	public Transform spawnPoint;
	public float cooldown = 2;
	int nextBall;
	GameManager gm;
	float lastThrow;
	AudioSource AS;
	public UISprite firstSprite;
	public UISprite secondSprite;

	public UILabel scoreLabel;
	// Use this for initialization
	void Start () {
		gm = GameObject.Find("Code").GetComponent<GameManager>();
		AS = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
		if(currentBall == 0) {
			// Integer Random.Range excludes its upper bound, so this gives 1 to 4; prefabs is
			// indexed directly and needs at least five entries.
			currentBall = Random.Range(1, 5);
			ChangeGui();
		}
		// After a throw currentBall takes nextBall's value, so the next frame rerolls nextBall and
		// the two shown colors differ.
		if(nextBall == 0 || nextBall == currentBall) {
			nextBall = Random.Range(1, 5);
			ChangeGui();
		}
		// lastThrow starts at 0, so with cooldown 2 the first throw needs Time.time past 2.
		if(Input.GetButtonDown("Fire1") && Time.time > lastThrow + cooldown && gm.isPaused == false) {
			GameObject a = Instantiate(prefabs[currentBall], spawnPoint.position, spawnPoint.rotation) as GameObject;
			gm.score -= 10;
			
		scoreLabel.text = gm.score.ToString();
			a.GetComponent<BallThrowMovement>().speed = speed;
			gm.ClearIndexes();
			currentBall = nextBall;
			ChangeGui();
			AS.Play();
			lastThrow = Time.time;
		
		}
	}
	void ChangeGui() {
		switch(currentBall) {
			case 1: firstSprite.spriteName = "BlueSmall"; firstSprite.MakePixelPerfect(); break;
			case 2: firstSprite.spriteName = "GreenSmall"; firstSprite.MakePixelPerfect(); break;
			case 3: firstSprite.spriteName = "RedSmall"; firstSprite.MakePixelPerfect(); break;
			case 4: firstSprite.spriteName = "YellowSmall"; firstSprite.MakePixelPerfect(); break;
		}
		switch(nextBall) {
			case 1: secondSprite.spriteName = "BlueSmall"; secondSprite.MakePixelPerfect(); break;
			case 2: secondSprite.spriteName = "GreenSmall"; secondSprite.MakePixelPerfect(); break;
			case 3: secondSprite.spriteName = "RedSmall"; secondSprite.MakePixelPerfect(); break;
			case 4: secondSprite.spriteName = "YellowSmall"; secondSprite.MakePixelPerfect(); break;
		}
	}
}
