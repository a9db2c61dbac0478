/*
 * xUnit tests that drive the game through Play.Main with arguments of the form key:steps, at 0.02
 * s a step, and then check the player's position, animator flags, sounds and stored stats left in
 * the static state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of shared/JOBS.md.
public class GameTests {
	static Vector2 Run (params string[] args){
		// PlayerPrefs and the shield flag are static and survive Build, so each run clears them
		// itself.
		PlayerPrefs.ints.Clear();
		teubPlayer.isCapote = false;
		Play.Main(args);
		return teubPlayer.returnVec();
	}
	static bool On (string flag) => teubPlayer.animator.on.Contains(flag);
	static T Get<T> () => GameObject.all.SelectMany(g => g.components).OfType<T>().First();

	[Fact]
	public void ArrowKeysSteer (){
		Assert.True(Run("right:20").x > 1 && On("isMarche"));
		Assert.True(Run("left:20").x < -1 && On("isMarcheGauche"));
		Run("right:20", "none:2");
		Assert.False(On("isMarche") || On("isMarcheGauche"));
	}

	[Fact]
	public void TouchSteersOnAndroid (){
		Assert.True(Run("600:20").x > 1 && On("isMarche"));
		Assert.True(Run("200:20").x < -1 && On("isMarcheGauche"));
		// 400 is half the stub's screen width of 800, and the test expects a touch there to move
		// the player neither way.
		Assert.True(Run("400:20").x == 0 && !On("isMarche") && !On("isMarcheGauche"));
	}

	[Fact]
	public void Bounces (){
		Assert.True(Run("none:2").y > 0.5f && On("isSol") && Get<AudioSource>().plays > 0);
		Run("none:13");
		Assert.False(On("isSol"));
		Run("none:33");
		Assert.True(On("isSol"));
	}

	[Fact]
	public void HazardKills (){
		// A death rebuilds the level, so the player starts again at x 0, short of the hazard at x
		// 8.
		Assert.True(Run("right:50").x < 8);
		Assert.Contains("TOTAL DEATHS : 1", Play.Stats());
	}

	[Fact]
	public void ShieldSavesOnce (){
		Assert.True(Run("shield", "right:60").x > 9 && !teubPlayer.isCapote);
		Assert.Equal(1, Get<teubPlayer>().GetComponents<AudioSource>()[1].plays);
	}

	[Fact]
	public void FinishLoadsMenu (){
		Run("shield", "right:100");
		Assert.Equal("menu", Application.requested);
		Assert.Null(GameObject.FindGameObjectWithTag("soundtrack"));
	}

	[Fact]
	public void MoverGoesUpThenDown (){
		// Each pair is a step count and the mover's expected vertical velocity after that many
		// steps.
		foreach(var (steps, speed) in new[] { (20, 0f), (40, 3f), (60, -3f), (90, 3f) }){
			Run("none:" + steps);
			Assert.Equal(speed, Get<movementHautBas>().GetComponent<Rigidbody2D>().velocity.y);
		}
	}

	[Fact]
	public void StatsScreen (){
		PlayerPrefs.ints.Clear();
		Assert.Contains("TOTAL DEATHS : 0\nBEST LEVEL : 0", Play.Stats());
		new stats().returnMenu();
		Assert.True(stats.returns);
	}

	[Fact]
	public void CreditsButtons (){
		var c = new credits();
		c.returnMenu();
		c.Credits();
		Assert.True(credits.returns && credits.leCredit);
	}
}
