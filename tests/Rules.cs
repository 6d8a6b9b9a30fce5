/*
 * Xunit tests that drive a built scene with scripted presses, clicks, messages and waits, then
 * check the resulting state: splash timing, which ball chains clear and what they score, where a
 * thrown ball joins, throw and pause timing, bonus effects, coins and repeated logo clicks. Each
 * test builds or starts a game, then alternates Do steps with assertions, so the order of waits
 * decides which moment is observed. Timing rules are checked by sampling just before and just
 * after each threshold.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class Rules : Game {
	/// <summary>
	/// The game must not have started 0.3 s before the given time but must have 0.3 s after it, so
	/// with all four images the checks fall at 8.8 s and 9.4 s.
	/// </summary>
	[Theory]
	[InlineData(9.1, "splash1.jpg", "splash1.jpg", "splash2.jpg", "logo_na.png", "logo_a.png")]
	[InlineData(5.1, "splash1.jpg", "splash1.jpg")]
	[InlineData(5.1, "splash2.jpg", "splash2.jpg", "logo_na.png")]
	[InlineData(1.1, null)]
	public void SplashesShowWhatLoadedAndSkipTheRest(double seconds, string last, params string[] images) {
		gm = Scene.Build(Folder(images));
		// Invariant culture keeps the decimal point a dot, so the command reads 8.8 rather than
		// 8,8 on any locale.
		Do("wait " + (seconds - 0.3).ToString(CultureInfo.InvariantCulture));
		Assert.NotEqual(7, gm.gameStarted);
		// A Unity object tests false when absent or destroyed, so no loaded splash yields null
		// instead of reading a texture.
		Assert.Equal(last, gm.ADS[2] ? gm.ADS[2].material.mainTexture.name : null);
		Do("wait 0.6");
		Assert.Equal(7, gm.gameStarted);
		bool logos = images.Contains("logo_a.png");
		Assert.Equal(logos, gm.ADS[3].enabled);
		Assert.Equal(logos, gm.ADS[3].gameObject.collider.enabled);
	}

	/// <summary>
	/// In 13332, throwing the 3 at index 3 clears the four 3s, leaving 12 and 63 points; 2113 has
	/// only two 1s, and 2111 ends its three 1s at the chain's end, so neither clears.
	/// </summary>
	[Theory]
	[InlineData("13332", 3, "12", 63)]
	[InlineData("2233324", 4, "4", 126)]
	[InlineData("133332", 4, "12", 92)]
	[InlineData("2113", 1, "2113", 0)]
	[InlineData("12221", 0, "12221", 0)]
	[InlineData("2111", 1, "2111", 0)]
	public void OnlyAClosedRunOfThreeHoldingTheThrownBallClears(string chain, int thrown, string left, int points) {
		Play();
		Chain(chain);
		// Subtracting '0' turns the digit into its colour number.
		gm.CheckColors(chain[thrown] - '0', gm.ballStats[thrown].gameObject);
		Do("wait 0.1");
		Assert.Equal(left, Colours);
		Assert.Equal(points, gm.score);
	}

	[Theory]
	[InlineData(0.5f)]
	[InlineData(-0.5f)]
	public void AddBallJoinsInFrontOfTheHitBallAndRespaces(float above) {
		Play();
		Chain("1234");
		var hit = gm.ballStats[1];
		var thrown = new GameObject("Thrown");
		thrown.transform.position = hit.transform.position + new Vector3(0, above, 0);
		gm.AddBall(1, hit.gameObject, thrown);
		Do("wait 0.05");
		Assert.Equal("11234", Colours);
		Assert.Same(hit, gm.ballStats[2]);
		Assert.False(thrown);
		// Every neighbouring pair must sit 0.35 apart, to three decimal places.
		for (int i = 0; i < 4; i++) Assert.Equal(0.35f, gm.ballStats[i].distance - gm.ballStats[i + 1].distance, 3);
	}

	[Fact]
	public void AThrowTouchingTwoBallsJoinsOnce() {
		Play();
		// c % 4 + 1 steps through colours 1 to 4, so o and x differ from c and from each other;
		// with c = 4, o = 1 and x = 2.
		int c = Current, o = c % 4 + 1, x = o % 4 + 1;
		Chain($"{o}{x}{o}{x}");
		// The player stands midway between two balls, yet c must appear only once.
		Find("Player").transform.position = (gm.ballStats[1].transform.position + gm.ballStats[2].transform.position) * 0.5f;
		Do("press Fire1", "wait 0.2");
		Assert.Equal($"{o}{c}{x}{o}{x}", Colours);
	}

	[Fact]
	public void PauseKeyIgnoredWithinASecondOfTheLastChange() {
		Play();
		// The second press comes 0.5 s after the first, so the game stays paused.
		Do("press Pause", "wait 0.5", "press Pause", "wait 0.1");
		Assert.True(gm.isPaused);
	}

	[Fact]
	public void NoThrowDuringTheCooldownOrWhilePaused() {
		Play();
		// Each accepted throw costs 10 points, so the second press inside one second must not
		// count.
		Do("press Fire1", "wait 1", "press Fire1", "wait 0.1");
		Assert.Equal(-10, gm.score);
		Do("wait 1.5", "send Code MenuButton", "press Fire1", "wait 0.1");
		Assert.Equal(-10, gm.score);
		Do("send Code ResumeButton", "press Fire1", "wait 0.1");
		Assert.Equal(-20, gm.score);
	}

	[Theory]
	[InlineData(0, 25, 0, 1, 2, 1)]
	[InlineData(1, 0, 20, 1, 2, 1)]
	[InlineData(2, 0, 0, 2, 2, 1)]
	[InlineData(3, 0, 6, 1, 1, 0.3f)]
	public void BonusLastsTwentySecondsAndDoesNotStack(int kind, float jump, float speed, int multi, float cooldown, float timeScale) {
		Play();
		var player = Find("Player");
		var motor = player.GetComponent<CharacterMotor>();
		var thrower = player.GetComponent<ThrowBall>();
		float[] Effects() {
			return new[] { motor.jumping.baseHeight, motor.jumping.extraHeight, motor.movement.maxForwardSpeed, motor.movement.maxSidewaysSpeed,
				motor.movement.maxBackwardsSpeed, gm.scoreMulti, thrower.cooldown, Time.timeScale };
		}
		var before = Effects();
		var bonus = (GameObject)Object.Instantiate(Find("Bonuses").GetComponent<BonusManager>().bonusPrefabs[kind], new Vector3(0, 25, 2), Quaternion.identity);
		Do("wait 0.05");
		// Touching, leaving and touching again checks that the effects do not stack and that the
		// timer runs from the first touch.
		player.transform.position = bonus.transform.position;
		Do("wait 0.02");
		float touched = Time.time;
		player.transform.position = new Vector3(0, 25, 0);
		Do("wait 0.05");
		player.transform.position = bonus.transform.position;
		Do("wait 0.05");
		// Base values are 1 and 4 for jump, 6 for each speed, 1 for multiplier, 2 for cooldown and
		// 1 for time scale.
		var boosted = new[] { 1 + jump, 4 + jump, 6 + speed, 6 + speed, 6 + speed, multi, cooldown, timeScale };
		Assert.Equal(boosted, Effects());
		Until(touched + 19.95f);
		Assert.Equal(boosted, Effects());
		Until(touched + 20.05f);
		Assert.Equal(before, Effects());
		Assert.False(bonus);
	}

	[Fact]
	public void CoinIgnoresBallsAndVanishesAfterTwentySeconds() {
		Play();
		Do("wait 1.5");
		var coin = Find("Coin(Clone)");
		coin.transform.position = gm.ballStats[0].transform.position;
		Do("wait 18");
		Assert.True(coin);
		Assert.Equal(0, gm.score);
		Do("wait 2.5");
		Assert.False(coin);
	}

	[Fact]
	public void LogoClicksOpenOnceUntilHalfASecondHasPassed() {
		Scene.Build(System.AppContext.BaseDirectory);
		Do("wait 0.2");
		// Splitting the captured output on OpenURL and subtracting one counts its occurrences.
		int Opens(params string[] lines) { return Output(() => Do(lines)).Split("OpenURL").Length - 1; }
		// Clicks at 0, 0.05 and 0.35 s open once; the click at 0.65 s opens again.
		Assert.Equal(1, Opens("mouse Logo Down", "wait 0.05", "mouse Logo Down", "wait 0.3", "mouse Logo Down"));
		Assert.Equal(1, Opens("wait 0.3", "mouse Logo Down"));
	}
}
