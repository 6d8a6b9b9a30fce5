/*
 * Tests each job of the game end to end: build the scene, advance time with wait commands, then
 * check fields of the GameManager, components and engine state. Parallel running is turned off
 * because Scene.Build resets shared static engine state. Most tests start with Play, which skips
 * the intro by using an empty game folder. The splash and logo tests build from the output folder,
 * which holds the example's fsdata.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job of the game, in the order of shared/JOBS.md.
/// </summary>
public class Jobs : Game {
	[Fact]
	public void SplashIntroEndsFrozenWithMusic() {
		// Here the intro loads the real splash images, unlike Play, whose empty folder reduces it
		// to one fade.
		gm = Scene.Build(System.AppContext.BaseDirectory);
		Do("wait 5");
		// ADS[2] is the second splash by Scene.Build's order, so five seconds in, the second
		// splash is showing and the first is hidden.
		Assert.Equal("splash1.jpg", gm.ADS[2].material.mainTexture.name);
		Assert.True(gm.ADS[2].enabled);
		Assert.False(gm.ADS[1].enabled);
		Do("wait 4.5");
		Assert.Equal(7, gm.gameStarted);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0.75f, gm.sounds[0].volume);
		Assert.True(gm.sounds[0].isPlaying);
		Assert.False(gm.ADS[2].enabled);
	}

	[Fact]
	public void StartGameRunsTimeAndLocksCursor() {
		Play();
		Assert.Equal("0", gm.scoreLabel.text);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Screen.lockCursor);
		Assert.False(Screen.showCursor);
		Assert.True(gm.ml.enabled && gm.ml2.enabled);
	}

	[Fact]
	public void ChainRollsDownTheSpiral() {
		Play();
		// Distance decreases from front to back. Each ball sits on the spiral of radius 10, whose
		// height falls 2 per unit of distance: distance 1 gives y = 25 − 2 = 23.
		Do("wait 5");
		Assert.Equal(2, gm.ballStats.Count);
		Assert.Equal(2, Engine.objects.Count(o => o.name == "Coin(Clone)"));
		Assert.Equal(1.02f, gm.ballsSpeed, 3);
		Assert.True(gm.ballStats[0].distance > gm.ballStats[1].distance);
		foreach (var ball in gm.ballStats) {
			var p = ball.transform.position;
			Assert.Equal(10, System.MathF.Sqrt(p.x * p.x + p.z * p.z), 1);
			Assert.Equal(25 - 2 * ball.distance, p.y, 3);
		}
	}

	[Fact]
	public void ThrowCostsTenPointsAndBringsTheNextColour() {
		Play();
		int colour = Current;
		string next = Find("SecondSprite").GetComponent<UISprite>().spriteName;
		// A press lasts exactly one frame: Engine.Frame moves pressed into down and clears
		// pressed, so GetButtonDown sees Fire1 only in the next frame.
		Do("press Fire1", "wait 0.05");
		var thrown = Engine.objects.Single(o => o.activeSelf && o.GetComponent<BallThrowMovement>());
		Assert.Equal(colour, thrown.GetComponent<BallThrowMovement>().color);
		Assert.Equal("-10", gm.scoreLabel.text);
		Assert.Equal(next, Find("FirstSprite").GetComponent<UISprite>().spriteName);
		Assert.True(Find("Player").GetComponent<AudioSource>().isPlaying);
		// The thrown ball is still alive 4.15 s after the throw and is destroyed by 4.2 s.
		Do("wait 4.1");
		Assert.True(thrown);
		Do("wait 0.05");
		Assert.False(thrown);
	}

	[Fact]
	public void HitRunClearsAndTheRunJoinedAcrossTheGapToo() {
		Play();
		// c is the colour in hand, and o and x are the next two colours in the cycle 1 to 4: with
		// c = 2, o = 3 and x = 4; with c = 4, o = 1 and x = 2.
		int c = Current, o = c % 4 + 1, x = o % 4 + 1;
		// The chain front to back is o o c c o x. Adding c to the c pair makes a run of three that
		// clears, and the o balls that then meet across the gap form a second run of three,
		// leaving only x.
		Chain($"{o}{o}{c}{c}{o}{x}");
		// The player is put 0.5 above ballStats[3], one of the c pair, so the thrown ball hits it
		// at once.
		Find("Player").transform.position = gm.ballStats[3].transform.position + new Vector3(0, 0.5f, 0);
		Do("press Fire1", "wait 0.2");
		Assert.Equal($"{x}", Colours);
		// The throw costs 10, and each of the two cleared runs adds 63.
		Assert.Equal(-10 + 63 + 63, gm.score);
	}

	[Fact]
	public void PlayerCollectsCoin() {
		Play();
		// By 1.5 s coins have spawned. Putting the player on one makes the trigger fire in the
		// next frame.
		Do("wait 1.5");
		var coin = Find("Coin(Clone)");
		Find("Player").transform.position = coin.transform.position;
		Do("wait 0.05");
		Assert.Equal("Score: 50", gm.scoreLabel.text);
		Assert.False(coin);
	}

	[Fact]
	public void BonusAppearsAtALocationAndGoesUntouched() {
		Play();
		// Until steps 0.02 s at a time, so the bonus is absent at 19.9 s and present by about 20.1
		// s.
		Until(19.9f);
		Assert.DoesNotContain(Engine.objects, o => o.name.EndsWith("Bonus(Clone)"));
		Do("wait 0.2");
		var bonus = Engine.objects.Single(o => o.name.EndsWith("Bonus(Clone)"));
		// The bonus appears exactly on one of the four BonusPoint positions.
		Assert.Contains(bonus.transform.position, Find("Bonuses").GetComponent<BonusManager>().locations.Select(l => l.position));
		Do("wait 20");
		Assert.False(bonus);
	}

	[Fact]
	public void PauseAndResume() {
		Play();
		Do("press Pause", "wait 0.1");
		Assert.True(gm.isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Find("Menu"));
		Assert.True(Screen.showCursor);
		Assert.False(gm.ml.enabled);
		// wait still runs 60 frames while timeScale is 0. Time.time stays frozen, but the second
		// Pause press is seen.
		Do("wait 1", "press Pause", "wait 0.1");
		Assert.False(gm.isPaused);
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Find("Menu"));
		Assert.True(Screen.lockCursor);
		Assert.True(gm.ml.enabled);
	}

	[Fact]
	public void BallBelowTheSpiralEndsTheGame() {
		Play();
		Do("press Fire1", "wait 1.5");
		var ball = gm.ballStats[0];
		ball.transform.position = new Vector3(0, -30, 0);
		Do("wait 0.05");
		Assert.False(ball);
		Assert.Empty(gm.ballStats);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("-10", gm.finalScoreLabel.text);
		// Ending the game submits one HighScore stat with the final score, -10 from the single
		// throw.
		Assert.Equal(new KeyValuePair<string, int>("HighScore", -10), Find("Code").GetComponent<Kongregate>().stats.Single());
		Assert.NotNull(Find("FinalPanel"));
		Do("send Code ResumeButton", "wait 0.1");
		Assert.True(gm.isPaused);
	}

	[Fact]
	public void RestartClearsWithoutSubmitting() {
		Play();
		Do("press Fire1", "wait 1.5");
		var ball = gm.ballStats[0];
		Do("send Code Restart", "wait 0.05");
		Assert.False(ball);
		Assert.Empty(gm.ballStats);
		Assert.Equal("0", gm.scoreLabel.text);
		Assert.True(gm.isPaused);
		Assert.Equal(0, Time.timeScale);
		Assert.Empty(Find("Code").GetComponent<Kongregate>().stats);
	}

	[Fact]
	public void MuteMusicAndSounds() {
		Play();
		Do("send Code MuteMusic false", "send Code MuteSounds false");
		// Muting with false zeroes all six volumes; unmuting restores the music at index 0 to 0.75
		// and the rest to 1.
		Assert.Equal(new float[6], gm.sounds.Select(s => s.volume));
		Do("send Code MuteMusic true", "send Code MuteSounds true");
		Assert.Equal(new[] { 0.75f, 1, 1, 1, 1, 1 }, gm.sounds.Select(s => s.volume));
	}

	[Fact]
	public void LogoHoverSwapsAndClickOpensTheWebsite() {
		gm = Scene.Build(System.AppContext.BaseDirectory);
		Do("wait 0.2", "mouse Logo Over");
		Assert.True(gm.ADS[4].enabled);
		Assert.False(gm.ADS[3].enabled);
		Do("mouse Logo Exit");
		Assert.False(gm.ADS[4].enabled);
		Assert.True(gm.ADS[3].enabled);
		// The expected text is the output folder without its trailing separator, followed by
		// /website.url.
		string folder = Path.TrimEndingDirectorySeparator(System.AppContext.BaseDirectory);
		Assert.Equal("OpenURL file://" + folder + "/website.url", Output(() => Do("mouse Logo Down")).Trim());
	}

	[Fact]
	public void QuitEndsTheProgram() {
		// Main reads its lines from this reader. QuitGame sets Engine.quit, and the loop checks it
		// before reading the next line, so wait 5 never runs and Time.time stays 0.
		System.Console.SetIn(new StringReader("send Code QuitGame\nwait 5\n"));
		Assert.Equal("Quit", Output(() => Program.Main(new[] { Folder() })).Trim());
		Assert.Equal(0, Time.time);
	}

	[Fact]
	public void PlotsOrbitFasterAsTheBallsSpeedUp() {
		Play();
		var plot = Find("Plot0").transform;
		var start = plot.position;
		Do("wait 1");
		float slow = (plot.position - start).magnitude;
		// At speed 1, Plot0 moves about 0.9 units in one second (15 × 0.06). Doubling ballsSpeed
		// doubles that step while the plot stays on its circle.
		gm.ballsSpeed = 2;
		start = plot.position;
		Do("wait 1");
		Assert.Equal(15 * 0.06f, slow, 2);
		Assert.Equal(2 * slow, (plot.position - start).magnitude, 1);
		Assert.Equal(20, plot.position.y);
		Assert.Equal(15, System.MathF.Sqrt(plot.position.x * plot.position.x + plot.position.z * plot.position.z), 1);
	}

	[Fact]
	public void EndGameSubmitsTheScoreToThePortal() {
		Play();
		gm.score = 120;
		Assert.Equal("Kongregate stat HighScore 120", Output(() => Do("send Code EndGame")).Trim());
	}

	[Fact]
	public void EffectDisappearsAfterHalfASecond() {
		Play();
		// The effect prefab is inactive, but its clone is active, so the clone's
		// EffectSelfDestruct runs.
		var effect = (GameObject)Object.Instantiate(gm.ballEffects[1], new Vector3(), Quaternion.identity);
		Do("wait 0.45");
		Assert.True(effect);
		Do("wait 0.1");
		Assert.False(effect);
	}

	[Fact]
	public void ViewportFollowsItsCorners() {
		Scene.Build(Folder());
		Do("wait 0.02");
		var camera = Find("ViewportCamera").GetComponent<Camera>();
		// These numbers match the corners mapped by the main camera at the origin, 60 pixels per
		// unit on an 800 × 600 screen. (-2, 2) maps to (280, 420) and (2, -2) to (520, 180),
		// giving x 280/800 = 0.35, y 180/600 = 0.3, width 240/800 = 0.3 and height 240/600 = 0.4.
		// With TopLeft at (-4, 4), it maps to (160, 540), so x becomes 0.2, width 0.45 and height
		// 0.6.
		Assert.Equal(new Rect(0.35f, 0.3f, 0.3f, 0.4f), camera.rect);
		Assert.Equal(0.4f, camera.orthographicSize);
		Do("move TopLeft -4 4 0", "wait 0.02");
		Assert.Equal(new Rect(0.2f, 0.3f, 0.45f, 0.6f), camera.rect);
	}
}
