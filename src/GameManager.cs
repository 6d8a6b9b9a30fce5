/*
 * Runs the game. After loading optional splash and logo images, it steps a splash sequence through
 * gameStarted. Once play starts, it spawns balls and coins on a timer that keeps speeding up,
 * tracks the ball chain in ballStats, and handles pause, menu, end and restart. A throw reaches it
 * through AddBall, which inserts a new ball ahead of the hit one. CheckColors then removes a
 * matching run of three or more that contains it, NormalizePositions respaces the chain, and
 * revamp repeats the check for the ball that closed the run. Other scripts find this component on
 * the object named Code and read ballsSpeed, isPaused and score from it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;


public class GameManager : MonoBehaviour {
	
	/// <summary>
	/// Ordered ball chain. Spawns are appended, so the tail is the newest ball. After
	/// NormalizePositions, each ball's distance is 0.35 more than the next one's, which puts index
	/// 0 furthest down the path.
	/// </summary>
	public List<BallMovement> ballStats = new List<BallMovement>();
	public GameObject[] ballPrefabs;
	public GameObject[] ballEffects;
	private Vector3 spawnLoc;
	public float speedIncrease =0.01f;
	private float lastSpawn=0;
	private float spawnSpeed = 1.0f;
	private int idCount=0;
	private int firstIndex = -1;
	private int secondIndex = -1;
	private int firstId = 0;
	private int secondId = 0;
	public int score = 0;
	public int scoreMulti =1;
	public UILabel scoreLabel;
	public bool isPaused = false;
	public float ballsSpeed = 1.0f;
	private float lastPause = 0.0f;
	/// <summary>
	/// -1 while images load, 0 to 6 are splash stages stepped in Update, and 7 means play may run;
	/// the spawning and pause code in Update runs only above 6.
	/// </summary>
	public int gameStarted =-1;
	public MouseLook ml;
	public MouseLook ml2;
	public UIButtonTween menuB;
	public UIButtonTween ResumeB;
	public Transform[] coinpoints;
	public GameObject coinPrefab;
	bool gameEnded = false;
	public AudioSource[] sounds;
	public ScoreSystem scoreB;
	public UILabel finalScoreLabel;
	public UIButtonTween scoreBut;
	int lastNum;
	GameObject lastBall;
	int lastBallColor;
	public Color[] ballscolorChoose;

	/// <summary>
	/// Element 0 is an overlay whose alpha fades to hide or reveal the splash images in elements 1
	/// and 2; elements 3 and 4 receive the two logo textures.
	/// </summary>
	public Renderer[] ADS;
	float lastShowAd;
	Color fadeColor;
	string linkClickable;
	string linkExit;
	bool Ad1isClicked=false;


	// Use this for initialization
	void Start () {
		// Music stays silent until the last splash stage sets its volume.
		sounds[0].volume = 0;
		spawnLoc = new Vector3(0, 24.9f, -10.0f);
		isPaused = true;
		// Pause toggles compare against realtimeSinceStartup, which keeps running while timeScale
		// is 0.
		lastPause = Time.realtimeSinceStartup;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		ml.enabled = false;
		ml2.enabled = false;
		fadeColor = ADS[0].material.color;
		gameStarted = -1;
		StartCoroutine("GetAds");
	}

	IEnumerator GetAds(){
		string pathofGame = Path.GetDirectoryName(Application.dataPath);
		
		// The first two loads are awaited one after another; the two logos start together and are
		// both awaited before any result is used.
		WWW ad1 = new WWW("file://"+ pathofGame+ "/fsdata/splash2.jpg");
		yield return ad1;
		WWW ad2 = new WWW("file://"+ pathofGame+ "/fsdata/splash1.jpg");
		yield return ad2;
		WWW ad3 = new WWW("file://"+ pathofGame+ "/fsdata/logo_na.png");
		WWW ad4 = new WWW("file://"+ pathofGame+ "/fsdata/logo_a.png");
		yield return ad3;
		yield return ad4;
		if (ad1.error==null)
		{
			ADS[1].material.mainTexture = ad1.texture;
		}
		else
		{
			// A null slot tells the splash stages in Update to skip that image.
			ADS[1]=null;
		}

		if (ad2.error==null)
		{
			ADS[2].material.mainTexture = ad2.texture;
		}
		else
		{
			ADS[2]=null;
		}

		// The logos are kept only as a pair: if either fails, both renderers and both colliders
		// are disabled.
		if (ad3.error==null&&ad4.error==null)
		{
			ADS[3].material.mainTexture = ad3.texture;
			ADS[4].material.mainTexture = ad4.texture;
		}
		else
		{
			ADS[3].enabled=false;
			ADS[3].gameObject.collider.enabled=false;
			ADS[4].enabled=false;
			ADS[4].gameObject.collider.enabled=false;
		}
		// Setting 0 hands control to the splash sequence in Update.
		gameStarted =0;
		
		linkClickable = "file://"+ pathofGame+ "/website.url";
		linkExit = "file://"+ pathofGame+ "/play.url";
	}

	void StartGameButton(){
		score = 0;
		scoreLabel.text = score.ToString();
		gameEnded = false;
		// Unfreezing time lets Time.time advance again, so spawning resumes on the next Update.
		Time.timeScale = 1.0f;
		ballsSpeed =1.0f;
		isPaused = false;
		lastPause = Time.realtimeSinceStartup;
		Screen.showCursor = false;
		Screen.lockCursor = true;
		ml.enabled = true;
		ml2.enabled = true;
	}

	void  MenuButton (){
		// With timeScale 0, Time.time and deltaTime stop, so spawning, ball movement and
		// WaitForSeconds waits all freeze.
		Time.timeScale = 0.0f;
		
		isPaused = true;
		lastPause = Time.realtimeSinceStartup;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		ml.enabled = false;
		ml2.enabled = false;
	}

	void  ResumeButton (){
	
		// Once EndGame or Restart has set gameEnded, resuming is refused; only StartGameButton
		// clears it.
		if(!gameEnded){
			Time.timeScale = 1.0f;
			
			isPaused = false;
			lastPause = Time.realtimeSinceStartup;
			Screen.showCursor = false;
			Screen.lockCursor = true;
			ml.enabled = true;
			ml2.enabled = true;
		}
	}
	
	// Update is called once per frame
	void Update () {		
		if (gameStarted > 6)
		{
		// The interval shrinks as spawnSpeed grows. At 1.0 a spawn comes every 3.5 seconds. After
		// 100 spawns with speedIncrease 0.01, spawnSpeed is 2.0 and the interval is 1.75 seconds.
		if(Time.time>lastSpawn+3.5f/spawnSpeed){
			// The integer Range excludes its upper bound, so indices 0 to 39 are drawn and
			// coinpoints needs at least 40 entries.
			int random2 = Random.Range(0 , 40);			
			Instantiate(coinPrefab, coinpoints[random2].position, Quaternion.identity);
			ballsSpeed+=speedIncrease;
			spawnSpeed+=speedIncrease;
			// Only ball prefabs 1 to 4 are spawned here.
			int random = Random.Range(1,5);
			GameObject ball = Instantiate(ballPrefabs[random], spawnLoc, Quaternion.identity) as GameObject;
			ballStats.Add(ball.GetComponent<BallMovement>());
			ball.GetComponent<BallMovement>().id = idCount;
			idCount++;
			lastSpawn= Time.time;
		}
			
		// Resume is checked first. Because it resets lastPause, the one-second guard stops the
		// check below from pausing again in the same frame.
		if(Input.GetButtonDown("Pause")&& isPaused && Time.realtimeSinceStartup > lastPause +1.0f){
			ResumeButton();
			ResumeB.SendMessage("OnClick");
		}


		if (Input.GetButtonDown("Pause")&& !isPaused&& Time.realtimeSinceStartup > lastPause +1.0f){
			MenuButton();

			menuB.SendMessage("OnClick");
		}
		}
		else
		{
			// Stage 0 picks a path from the images that loaded: none skips to the final fade, one
			// goes to the second-image stages, and two keeps showing both.
			if (gameStarted==0){
				if (ADS[1]==null&&ADS[2]==null)
				{
					gameStarted=6;
				}
					if (ADS[1]==null&&ADS[2]!=null)
					{
						gameStarted=3;
						ADS[2].enabled=true;
						ADS[2].gameObject.collider.enabled=true;
					}
					if (ADS[1]!=null&&ADS[2]==null)
					{
						ADS[1].enabled=true;
						ADS[1].gameObject.collider.enabled=true;
						// Aliasing the lone image into slot 2 lets stage 5 hide it with the same
						// code used for the second splash.
						ADS[2]=ADS[1];
						gameStarted=3;
					}
				if (ADS[1]!=null&ADS[2]!=null){
					ADS[1].enabled=true;
					ADS[1].gameObject.collider.enabled=true;
					ADS[2].enabled=true;
					ADS[2].gameObject.collider.enabled=true;
				}
				if (fadeColor.a>0.0f){
					// MoveTowards by deltaTime changes alpha by at most 1 per second, so a fade
					// from 1 to 0 takes one second.
					fadeColor.a = Mathf.MoveTowards (fadeColor.a,0.0f,Time.deltaTime);
					ADS[0].material.color =fadeColor;
				}
				else{
					lastShowAd = Time.time;
					gameStarted=1;
				
				}
			}
			
			// Stages 1 and 4 hold the revealed image for 2 seconds.
			if (gameStarted==1 && Time.time>lastShowAd+2)
				gameStarted=2;
			
			if (gameStarted==2){
				if (fadeColor.a<1.0f){
					fadeColor.a = Mathf.MoveTowards (fadeColor.a,1.0f,Time.deltaTime);
					ADS[0].material.color =fadeColor;
				}
				else{
					// Once the overlay is opaque, the first image is swapped for the second behind
					// it.
					ADS[1].enabled=false;
					ADS[1].gameObject.collider.enabled=false;
					ADS[2].enabled=true;
					ADS[2].gameObject.collider.enabled=true;
					gameStarted=3;
				}
			}
			
			if (gameStarted==3){
				if (fadeColor.a>0.0f){
					fadeColor.a = Mathf.MoveTowards (fadeColor.a,0.0f,Time.deltaTime);
					ADS[0].material.color =fadeColor;
				}
				else{
					lastShowAd = Time.time;
					gameStarted=4;
					
				}
			}
			
			if (gameStarted==4 && Time.time>lastShowAd+2) 
			{
				gameStarted=5;
			}
			
			if (gameStarted==5){
				if (fadeColor.a<1.0f){
					fadeColor.a = Mathf.MoveTowards (fadeColor.a,1.0f,Time.deltaTime);
					ADS[0].material.color =fadeColor;
				}
				else{
					gameStarted=6;
					ADS[2].enabled=false;
					ADS[2].gameObject.collider.enabled=false;
				}
			}
			
			if (gameStarted==6){
				if (fadeColor.a>0.0f){
					fadeColor.a = Mathf.MoveTowards (fadeColor.a,0.0f,Time.deltaTime);
					ADS[0].material.color =fadeColor;
					sounds[0].volume=0;
				}
				else{
					// The last stage freezes time and starts the music, so play stays frozen until
					// StartGameButton sets timeScale to 1.
					Time.timeScale = 0.0f;
					sounds[0].Play();
					sounds[0].volume=0.75f;
					gameStarted=7;
				}
			}
				
		}
	}
	
	/// <summary>
	/// Repeat calls within 0.5 seconds are ignored. Because WaitForSeconds counts scaled time, the
	/// flag stays set while timeScale is 0.
	/// </summary>
	public void Ad1Clicked(){
		if (!Ad1isClicked){
			Ad1isClicked=true;
			Application.OpenURL(linkClickable);
			StartCoroutine("waitToLoad");
		}
	}
	
	IEnumerator waitToLoad(){
		yield return new WaitForSeconds (0.5f);
		Ad1isClicked = false;
	}
	
	public void  AddBall ( int Bcolor ,   GameObject ball1 ,   GameObject throwedBall  ){
				
		if(ball1!=null){
			firstId=ball1.GetComponent<BallMovement>().id;
		}

		// If the hit ball is no longer in ballStats, firstIndex is -1 and nothing happens, so the
		// thrown ball keeps flying.
		firstIndex = ballStats.IndexOf(ball1.GetComponent<BallMovement>());
	
		
		if(firstIndex !=-1 && secondIndex ==-1){

			float firDist = ballStats[firstIndex].distance;
			float throwColisDist;

			// Destroy takes effect at the end of the frame, so the thrown ball's position is still
			// readable below.
			Destroy(throwedBall);

			// Inverts BallMovement's y = 25 - 2 * distance to get the path distance at the throw's
			// height: a throw at y = 5 gives 10.
			throwColisDist = 12.5f- throwedBall.transform.position.y/2;

			// Both branches insert the new ball at firstIndex, ahead of the hit ball. If the two
			// distances are exactly equal, neither branch runs and the throw is only destroyed.
			if(firDist < throwColisDist )
			{
				GameObject justAdded = Instantiate(ballPrefabs[Bcolor], throwedBall.transform.position, Quaternion.identity) as GameObject;
				// The Balls tag lets later throws detect this ball in BallThrowMovement.
				justAdded.tag="Balls";
				BallMovement bm = justAdded.GetComponent<BallMovement>();
				// This distance is temporary, because CheckColors ends with NormalizePositions,
				// which respaces every ball from the tail.
				bm.distance = firDist-0.35f;
				bm.id = idCount++;
				
				// Balls at or beyond the hit ball shift by 0.35 when the new ball goes in ahead of
				// them, so they get smoothed movement.
				foreach(BallMovement scr in ballStats){
					if(scr.distance>=firDist){
						scr.CorrectPos();
					}
				}
				ballStats.Insert(firstIndex, bm);
				CheckColors(Bcolor, justAdded);
			}
			
			if (firDist > throwColisDist){
				GameObject justAdded = Instantiate(ballPrefabs[Bcolor], throwedBall.transform.position, Quaternion.identity) as GameObject;
				justAdded.tag="Balls";
				BallMovement bm = justAdded.GetComponent<BallMovement>();
				bm.distance = firDist;
				bm.id = idCount++;
				
				ballStats[firstIndex].CorrectPos();
				
				ballStats.Insert(firstIndex, bm);
				CheckColors(Bcolor, justAdded);
			}
		}	
		
	}
	
	/// <summary>
	/// For each start index outside a run already taken, this counts the run of equal colours from
	/// there. A run is removed only when it has at least 3 balls, has colour BlColor, contains
	/// thrBall's id and ends at a ball of another colour.
	/// </summary>
	public void CheckColors(int BlColor, GameObject thrBall ){
		
		int matchNmbr = 0;
		bool chainReaction = false;
		int colorCheck = 0;
		List<GameObject> tryRem = new List<GameObject>();
		
		// The thrown ball's id, not its object, decides which run may be removed.
		int thrownId = thrBall.GetComponent<BallMovement>().id;

		foreach( BallMovement bl in ballStats ){

			if(bl && !tryRem.Contains(bl.gameObject)){			
				int i = ballStats.IndexOf(bl);
				int match = 0;
				colorCheck= bl.color;	
				for (int j = i ; j < ballStats.Count; j++){
					if(colorCheck == ballStats[j].color){
						match ++;
					}
					else{
						if( match>=3 && BlColor == colorCheck ){
							bool holdsThrown =false;
							for (int j2 = i ; j2 < match+i; j2++){
								if(ballStats[j2].id == thrownId){
									holdsThrown = true;
								}
							}
							if(holdsThrown == true){
								// This is the index of the ball of another colour that closed
								// the run. That ball and its colour seed the chain-reaction check.
								lastNum = j;
								chainReaction =true;
								for (int k = i ; k < match+i; k++){
									tryRem.Add(ballStats[k].gameObject);
								}
							}
							break;
							
						}
						else{
							match =0;
							break;
						}
					}
					
				}
			}
		}
		
		if(chainReaction == true){
			// lastNum indexes the list before removal, so it must be read here, before the matched
			// balls leave ballStats.
			lastBall = ballStats[lastNum].gameObject;
			lastBallColor = ballStats[lastNum].color;
		}
		foreach(GameObject B in tryRem){
			
			Instantiate(ballEffects[B.GetComponent<BallMovement>().color], B.transform.position, Quaternion.identity);
			Destroy(B);
			// This is added once per removed ball, so a run of n adds n * (2n + 15 * scoreMulti):
			// 3 balls at multiplier 1 give 3 * 21 = 63.
			score+= (tryRem.Count*2)+15*scoreMulti;
			// GetComponent on B still works here because Destroy takes effect only at the end of
			// the frame.
			ballStats.Remove(B.GetComponent<BallMovement>());
		}
		
		tryRem.Clear();
		scoreLabel.text = score.ToString();

		NormalizePositions();
		
		if(chainReaction == true){
			// The check runs again 0.03 seconds later with the ball that closed the run. A new run
			// of its colour that includes it is removed too, and this repeats as long as each pass
			// removes a run.
			StartCoroutine("revamp");
		}
	}
	
	IEnumerator revamp(){
		
		yield return new WaitForSeconds(0.03f);
		CheckColors(lastBallColor, lastBall);
		
	}
	
	public void ClearIndexes(){
		firstIndex = -1;
		secondIndex = -1;
	}
	
	
	/// <summary>
	/// sounds[0] is the music track, restored to the same 0.75 set when the splash ends.
	/// </summary>
	void  MuteMusic ( bool isOn  ){
		if(!isOn){
			sounds[0].volume=0;
		}
		else{
			sounds[0].volume=0.75f;
		}
	}
	
	/// <summary>
	/// Effect sources 1 to 5 go to full or zero volume, so sounds needs at least six entries.
	/// </summary>
	void  MuteSounds ( bool isOn  ){
		if(!isOn){
			sounds[1].volume=0;
			sounds[2].volume=0;
			sounds[3].volume=0;
			sounds[4].volume=0;
			sounds[5].volume=0;
		}
		else{
			sounds[1].volume=1;
			sounds[2].volume=1;
			sounds[3].volume=1;
			sounds[4].volume=1;
			sounds[5].volume=1;
		}
	}
	
	/// <summary>
	/// Unlike EndGame, this resets score and submits nothing. Neither resets gameStarted, so the
	/// splash does not replay.
	/// </summary>
	void  Restart (){
		gameEnded = true;
		foreach(BallMovement me in ballStats){
			Destroy(me.gameObject);
		}
		ballStats.Clear();
		Time.timeScale = 0.0f;		
		isPaused = true;
		lastPause = Time.realtimeSinceStartup;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		ml.enabled = false;
		ml2.enabled = false;
		
		score = 0;
		ballsSpeed =1.0f;
		spawnSpeed = 1.0f;
		scoreLabel.text = score.ToString();
	}
	
	/// <summary>
	/// BallMovement sends this by name when a ball passes below y = -25. Score is kept here so it
	/// can be submitted and shown.
	/// </summary>
	void  EndGame (){
		gameEnded = true;
		foreach(BallMovement me in ballStats){
			Destroy(me.gameObject);
		}
		ballStats.Clear();
		Time.timeScale = 0.0f;		
		isPaused = true;
		lastPause = Time.realtimeSinceStartup;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		
		ml.enabled = false;
		ml2.enabled = false;
		scoreB.SendMessage("SubmitScore");
		scoreBut.SendMessage("OnClick");
		finalScoreLabel.text = score.ToString();
		
		ballsSpeed =1.0f;
		spawnSpeed = 1.0f;
		scoreLabel.text = score.ToString();
		
	}
	
	public void  NormalizePositions (){
		// Walks from the tail, placing each ball 0.35 ahead of the already-placed one after it.
		// With a tail distance of 1.0, the two before it get 1.35 and 1.70. The tail keeps its
		// distance, and with fewer than two balls nothing changes.
		for(int i = ballStats.Count-1 ; i >0;i--){
			ballStats[i-1].CorrectPos();
			ballStats[i-1].distance = ballStats[i].distance + 0.35f;
		}
	}
	
	public void  QuitGame (){
		Application.Quit();
	}
}
