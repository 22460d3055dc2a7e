/*
 * Builds the golem scene and checks patrol, chase, attack and death through the golems' Animator
 * bools and transforms, then how the fight ends and where it leads by quality. Walking reads
 * walkForward, and AssertFacing compares forward with the direction to a target flattened to y 0,
 * within 1 degree.
 */
using UnityEngine;
using Xunit;

public class GolemTests : GameTest {
	static bool Walking(string golem) {
		return Script<Animator>(golem).GetBool("walkForward");
	}

	static void AssertFacing(string golem, string target) {
		Transform transform = Find(golem).transform;
		Vector3 to = Find(target).transform.position - transform.position;
		Assert.InRange(Vector3.Angle(transform.forward, new Vector3(to.x, 0f, to.z)), 0f, 1f);
	}

	[Theory]
	[InlineData(0, "waypoint1", "waypoint2")]
	[InlineData(5, "waypoint6", "waypoint1")]
	public void APatrollingGolemRestsAtAWaypointThenWalksToTheNext(int start, string reached, string next) {
		Build("golem");
		Script<GolemScript>("golem1").currentLocation = start;
		Scenes.Wait(0.5f);
		Assert.True(Walking("golem1"));
		AssertFacing("golem1", reached);
		// Placed 5 short of its waypoint, the golem must be resting 2.9 s later while facing the
		// next waypoint, and walking again 0.2 s after that.
		Find("golem1").transform.position = Find(reached).transform.position + new Vector3(0f, 0f, -5f);
		Scenes.Wait(2.9f);
		Assert.False(Walking("golem1"));
		AssertFacing("golem1", next);
		Scenes.Wait(0.2f);
		Assert.True(Walking("golem1"));
	}

	[Fact]
	public void GolemsGoAtTheGrownPlayerSwipeNearAndKneelAtDeath() {
		Build("golem");
		Scenes.Wait(0.5f);
		Assert.True(Walking("golem2"));
		AssertFacing("golem2", "Player");
		// Moved to x -30, the golem must stop walking and swipe within 0.1 s.
		Find("golem2").transform.position = new Vector3(-30f, 0f, 0f);
		Scenes.Wait(0.1f);
		Assert.False(Walking("golem2"));
		Assert.True(Script<Animator>("golem2").GetBool("swipe"));
		Script<GolemScript>("golem2").death();
		Quaternion turned = Find("golem2").transform.rotation;
		// Moving the player away after death must not turn the kneeling golem.
		Find("Player").transform.position = new Vector3(-30f, 0f, 50f);
		Scenes.Wait(3f);
		Assert.True(Script<Animator>("golem2").GetBool("kneeling"));
		Assert.False(Script<Animator>("golem2").GetBool("swipe") || Walking("golem2"));
		Assert.Equal(turned, Find("golem2").transform.rotation);
	}

	[Fact]
	public void TenLegHitsFellAGolemAndAllThreeWinTheFight() {
		Build("golem");
		Scenes.Wait(0.02f);
		float lastHit = 0f;
		for (int golem = 1; golem <= 3; golem++) {
			for (int hit = 0; hit < 10; hit++) {
				// Each hit is two touches in a row, and the slash count below must still be 30 for
				// thirty hits.
				Scenes.Touch(Find("sword"), Find("leg" + golem));
				Scenes.Touch(Find("sword"), Find("leg" + golem));
				lastHit = Time.time;
				Scenes.Wait(0.32f);
			}
			Assert.Contains("HIT Golem" + golem + ": 10\n", Log);
			Assert.True(Script<GolemScript>("golem" + golem).isDead());
		}
		Assert.Equal(30, Count("sword plays slash"));
		Assert.Contains("sword plays win", Log);
		// L2 stays 0 through the fight, and Level 7 must load 7 to 7.1 s after the last hit, with
		// L2 then 1.
		Assert.Equal(0, PlayerPrefs.GetInt("L2"));
		Assert.InRange(WaitFor("Level 7 loaded") - lastHit, 7f, 7.1f);
		Assert.Equal(1, PlayerPrefs.GetInt("L2"));
	}

	[Theory]
	[InlineData(4, 9)]
	[InlineData(5, 9)]
	public void TheFightLeadsOnByQuality(int quality, int level) {
		QualitySettings.SetQualityLevel(quality, false);
		Build("golem");
		Scenes.Wait(0.02f);
		for (int golem = 1; golem <= 3; golem++) {
			Script<GolemScript>("golem" + golem).death();
		}
		Assert.True(WaitFor("Level " + level + " loaded") < 8f);
	}

	[Fact]
	public void DetailIsShownOnlyAtTheQualityLevelsItIsEnabledFor() {
		for (int quality = 0; quality < 6; quality++) {
			QualitySettings.SetQualityLevel(quality, false);
			Build("golem");
			Scenes.Wait(0.02f);
			Assert.Equal(quality >= 3, Find("detail").activeSelf);
		}
	}
}
