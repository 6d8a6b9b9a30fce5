/*
 * Builds the whole playable scene in code and returns its GameManager, so Program and the tests
 * can reach its fields. Build first resets the engine, then creates objects in an order that lets
 * each reference be wired as the object is made: the player and UI, four coloured sets of prefabs
 * at indexes 1 to 4, coin points on a ring, sounds, splash renderers, menus, bonuses, plots and
 * cameras. Small helpers make plain objects, inactive prefabs, renderers whose visibility and
 * collider go together, button tweens and trigger bonuses.
 */
using System.IO;
using AnimationOrTween;
using UnityEngine;

/// <summary>
/// Builds in code the scene that the engine would load: every object, with its public fields set.
/// Prefabs are kept inactive.
/// </summary>
public static class Scene {
	/// <summary>
	/// Index 0 is empty so colour numbers 1 to 4 index the arrays directly; the arrays filled from
	/// it leave slot 0 null.
	/// </summary>
	static readonly string[] colours = { "", "Blue", "Green", "Red", "Yellow" };

	public static GameManager Build(string gameFolder) {
		// Every GameObject constructor registers itself in Engine.objects, so without the reset a
		// second build would leave the previous scene running beside the new one.
		Engine.Reset();
		// GetFullPath resolves a relative folder first; for a folder /g, dataPath becomes
		// /g/Game_Data.
		Application.dataPath = Path.Combine(Path.GetFullPath(gameFolder), "Game_Data");
		var top = new Vector3(0, 25, 0);

		var code = new GameObject("Code");
		var gm = code.AddComponent<GameManager>();
		gm.scoreB = code.AddComponent<ScoreSystem>();
		code.AddComponent<Kongregate>();

		var player = Obj("Player", top, "Player");
		// Triggers touch when the centres are within the sum of the radii. With radius 1 the
		// player reaches a coin or bonus (radius 0.5) from 1.5 units away.
		player.AddComponent<Collider>().radius = 1;
		player.AddComponent<CharacterMotor>();
		gm.ml = player.AddComponent<MouseLook>();
		gm.ml2 = player.AddComponent<MouseLook>();
		var thrower = player.AddComponent<ThrowBall>();
		player.AddComponent<AudioSource>();
		// Thrown balls start at the player's own position and rotation.
		thrower.spawnPoint = player.transform;
		thrower.firstSprite = Obj("FirstSprite").AddComponent<UISprite>();
		thrower.secondSprite = Obj("SecondSprite").AddComponent<UISprite>();
		// The thrower and the manager write to one shared score label.
		thrower.scoreLabel = gm.scoreLabel = Obj("ScoreLabel").AddComponent<UILabel>();
		gm.finalScoreLabel = Obj("FinalScoreLabel").AddComponent<UILabel>();

		gm.ballPrefabs = new GameObject[5];
		gm.ballEffects = new GameObject[5];
		thrower.prefabs = new GameObject[5];
		// Loops over colours 1 to 4, making each colour's ball, effect and throw prefab. The ball
		// and throw scripts get the loop index as their colour number.
		for (int c = 1; c < 5; c++) {
			gm.ballPrefabs[c] = Prefab(colours[c] + "Ball", "Balls");
			gm.ballPrefabs[c].AddComponent<Collider>();
			gm.ballPrefabs[c].AddComponent<BallMovement>().color = c;
			gm.ballEffects[c] = Prefab(colours[c] + "Effect");
			gm.ballEffects[c].AddComponent<EffectSelfDestruct>();
			thrower.prefabs[c] = Prefab(colours[c] + "Throw");
			thrower.prefabs[c].AddComponent<BallThrowMovement>().color = c;
		}
		gm.coinPrefab = Prefab("Coin");
		gm.coinPrefab.AddComponent<Collider>().isTrigger = true;
		gm.coinPrefab.AddComponent<Coin>();
		gm.coinpoints = new Transform[40];
		// Puts 40 points on a circle of radius 5 at height 25, 9 degrees apart. Point i is (0, 0,
		// 5) turned i × 9 degrees about y, so point 10 (90 degrees) lies at (5, 25, 0).
		for (int i = 0; i < 40; i++) gm.coinpoints[i] = Obj("CoinPoint" + i, top + Quaternion.Euler(0, i * 9, 0) * new Vector3(0, 0, 5)).transform;

		gm.sounds = new AudioSource[6];
		var sounds = Obj("Sounds");
		// All six sources sit on one object and are reached only through gm.sounds, by index 0 to
		// 5.
		for (int i = 0; i < 6; i++) gm.sounds[i] = sounds.AddComponent<AudioSource>();

		// The logo starts shown and its hover image hidden.
		var logo = Shown("Logo", true);
		var logoOver = Shown("LogoOver", false);
		// The game code reads ADS by position: 0 fader, 1 and 2 splashes, 3 logo, 4 logo hover.
		// The tests check ADS[2] and ADS[3]/ADS[4] by these indexes.
		gm.ADS = new Renderer[] { Obj("Fader").AddComponent<MeshRenderer>(), Shown("Splash1", false), Shown("Splash2", false), logo, logoOver };
		var clickable = logo.gameObject.AddComponent<ClickableB>();
		clickable.standart = logo;
		clickable.over = logoOver;

		var menu = Obj("Menu");
		var finalPanel = Obj("FinalPanel");
		// The menu and the final panel start hidden. By the NGUI stub, a click on a Forward tween
		// shows its target and a click on a Reverse tween hides it.
		menu.SetActive(false);
		finalPanel.SetActive(false);
		gm.menuB = Tween("MenuButton", menu, Direction.Forward);
		gm.ResumeB = Tween("ResumeButton", menu, Direction.Reverse);
		gm.scoreBut = Tween("ScoreButton", finalPanel, Direction.Forward);

		var bonuses = Obj("Bonuses").AddComponent<BonusManager>();
		bonuses.locations = new Transform[4];
		// Places four bonus points at radius 4 around the centre at height 25, at 45, 135, 225 and
		// 315 degrees.
		for (int i = 0; i < 4; i++) bonuses.locations[i] = Obj("BonusPoint" + i, top + Quaternion.Euler(0, 45 + i * 90, 0) * new Vector3(0, 0, 4)).transform;
		var jump = Bonus("JumpBonus");
		jump.gameObject.AddComponent<JumpBonus>().sign = jump;
		var speed = Bonus("SpeedBonus");
		speed.gameObject.AddComponent<SpeedBonus>().sign = speed;
		var score = Bonus("ScoreBonus");
		score.gameObject.AddComponent<ScoreBonus>().sign = score;
		var time = Bonus("TimeBonus");
		time.gameObject.AddComponent<TimeBonus>().sign = time;
		// Each bonus prefab is listed twice, so the eight entries hold four kinds, each equally
		// likely.
		bonuses.bonusPrefabs = new[] { jump.gameObject, speed.gameObject, score.gameObject, time.gameObject, jump.gameObject, speed.gameObject, score.gameObject, time.gameObject };

		// Makes three plots at heights 20, 25 and 30, with orbit radii 15, 20 and 25.
		for (int i = 0; i < 3; i++) Obj("Plot" + i, new Vector3(0, 20 + 5 * i, 0)).AddComponent<PlotsMovement>().radius = 15 + 5 * i;

		Obj("MainCamera", new Vector3(), "MainCamera").AddComponent<Camera>();
		var viewport = Obj("ViewportCamera");
		viewport.AddComponent<Camera>();
		var corners = viewport.AddComponent<UIViewport>();
		// The corner points frame the viewport camera. Their world positions decide the camera
		// rect that the tests check.
		corners.topLeft = Obj("TopLeft", new Vector3(-2, 2, 0)).transform;
		corners.bottomRight = Obj("BottomRight", new Vector3(2, -2, 0)).transform;
		return gm;
	}

	/// <summary>
	/// The tag is set at construction, so Camera.main and CompareTag see it from the start.
	/// </summary>
	static GameObject Obj(string name, Vector3 position = new Vector3(), string tag = "Untagged") {
		var o = new GameObject(name) { tag = tag };
		o.transform.position = position;
		return o;
	}

	static GameObject Prefab(string name, string tag = "Untagged") {
		var o = Obj(name, new Vector3(), tag);
		// An inactive prefab gets no Start or Update and takes no part in triggers.
		o.SetActive(false);
		return o;
	}

	/// <summary>
	/// The collider and the renderer share the shown flag, so only a visible renderer can take
	/// mouse events.
	/// </summary>
	static MeshRenderer Shown(string name, bool shown) {
		var o = Obj(name);
		o.AddComponent<Collider>().enabled = shown;
		var r = o.AddComponent<MeshRenderer>();
		r.enabled = shown;
		return r;
	}

	static UIButtonTween Tween(string name, GameObject target, Direction direction) {
		var t = Obj(name).AddComponent<UIButtonTween>();
		t.tweenTarget = target;
		t.playDirection = direction;
		return t;
	}

	static MeshRenderer Bonus(string name) {
		var o = Prefab(name);
		// Bonuses are triggers, as coins are. The engine reports touching only when at least one
		// of the pair is a trigger, and the player is not one.
		o.AddComponent<Collider>().isTrigger = true;
		return o.AddComponent<MeshRenderer>();
	}
}
