/*
 * Drives the cycle scene and checks what its scripts print and set: riding speed, ramp jumps,
 * damage and recovery, the finish, enemy bikes, the chopper and its rockets, and timed removals.
 * Each test sets axes or held keys in Input and advances time with Scenes.Wait or WaitFor in 0.02
 * s frames. It stages contacts with Scenes.Touch, then reads positions and the captured log. The
 * constructor builds a fresh scene for every test and keeps the Player's CycleScript for speed
 * queries and damage reports.
 */
using UnityEngine;
using Xunit;

public class CycleTests : GameTest {
	readonly CycleScript cycle;

	public CycleTests() {
		Build("cycle");
		cycle = Script<CycleScript>("Player");
	}

	static Vector3 Place(string name) {
		return Find(name).transform.position;
	}

	static GameObject Spawn(GameObject prefab, float x, float y, float z) {
		return (GameObject)Object.Instantiate(prefab, new Vector3(x, y, z), Quaternion.identity);
	}

	[Fact]
	public void VerticalRidesHeadRollSteersTheRampJumpsAndRAndEscapeWork() {
		// GameTest starts in the editor's play mode, and this test leaves it before holding R and
		// Escape at the end.
		Application.isEditor = false;
		Input.axes["Vertical"] = 1f;
		// Rolls steedLEye 10 degrees about z, and the x band below expects that roll to have
		// steered the ride.
		Find("steedLEye").transform.eulerAngles = new Vector3(0f, 0f, 10f);
		Scenes.Wait(2f);
		Assert.InRange(cycle.getVelocity(), 1.5f, 1.56f);
		Assert.Equal(Place("steedTarget"), Script<Animator>("steed").lookAtPosition);
		Assert.Equal(Place("steedForehead"), Script<Animator>("bingo").lookAtPosition);
		Assert.InRange(Script<Animator>("bingo").lookAtWeight, 0.5f, 1f);
		Assert.Equal(1f, Find("Player").audio.volume);
		Assert.Equal(cycle.getVelocity() / 5f, Find("Player").audio.pitch);
		Assert.Equal(1f, Find("steedHelmet").audio.volume);
		Assert.InRange(Place("Player").x, -15.2f, -14f);
		Scenes.Touch(Find("Player"), Find("ramp"));
		Assert.Contains("ramp plays ramp", Log);
		// 100 frames of 0.02 s span 2 s, and top keeps the highest y seen: it must reach 105 to
		// 106 before the ride settles back at exactly 92.4.
		float top = 0f;
		for (int frame = 0; frame < 100; frame++) {
			Scenes.Wait(0.02f);
			top = System.Math.Max(top, Place("Player").y);
		}
		Assert.InRange(top, 105f, 106f);
		Assert.Equal(92.4f, Place("Player").y);
		Assert.Contains("steed airborne false", Log);
		HoldRAndEscape();
	}

	[Fact]
	public void SpeedBuildsInTwoBandsBrakesToRestAndCapsTheSteering() {
		Input.axes["Vertical"] = 1f;
		Input.axes["Horizontal"] = 1f;
		Scenes.Wait(0.2f);
		Assert.InRange(Place("Player").x, 1.64f, 1.66f);
		Scenes.Wait(0.3f);
		Assert.InRange(cycle.getVelocity(), 0.74f, 0.76f);
		Assert.Equal(cycle.getVelocity() / 1.5f, Find("Player").audio.volume);
		Scenes.Wait(0.3f);
		Assert.InRange(cycle.getVelocity(), 1.4f, 1.46f);
		Scenes.Wait(2f);
		Assert.InRange(Place("Player").x, 15f, 15.3f);
		// Releasing Vertical brakes the ride: 0.2 s later speed is 0.9 to 1, and a second after
		// that it must be exactly 0, not a small remainder.
		Input.axes["Vertical"] = 0f;
		Scenes.Wait(0.2f);
		Assert.InRange(cycle.getVelocity(), 0.9f, 1f);
		Scenes.Wait(1f);
		Assert.Equal(0f, cycle.getVelocity());
	}

	static float Edge() {
		return Find("RedLeft").guiTexture.color.a;
	}

	[Fact]
	public void RamsAndRocketsCostHealthThatComesBackShownOnTheHelmetAndEdges() {
		Input.axes["Vertical"] = 1f;
		Scenes.Wait(2f);
		float speed = cycle.getVelocity();
		// The first touch must leave speed as it was and the second must scale it by 46/50, e.g.
		// 1.5 becomes 1.38; both touches play enemySfx1.
		Scenes.Touch(Find("Player"), Find("enemy"));
		Assert.Equal(speed, cycle.getVelocity());
		Scenes.Touch(Find("Player"), Find("enemy"));
		Assert.Equal(speed * 46f / 50f, cycle.getVelocity(), 4);
		Assert.Equal(2, Count("enemy plays enemySfx1"));
		for (int rocket = 0; rocket < 3; rocket++) {
			cycle.reportDamage();
		}
		Assert.Equal(3, Count("steed plays hurt0"));
		// One frame after three hits the edge alpha is 0.38, and a second later it is 0.37 as
		// health comes back.
		Scenes.Wait(0.02f);
		Assert.Equal(0.38f, Edge(), 4);
		Scenes.Wait(1f);
		Assert.Equal(0.37f, Edge(), 4);
		Assert.Equal("texture_helmet5", Find("steedHelmet").renderer.materials[0].name);
		Input.held.Add(KeyCode.Q);
		Scenes.Wait(0.02f);
		Assert.Equal(0f, Edge());
		Input.held.Clear();
		for (int rocket = 0; rocket < 4; rocket++) {
			cycle.reportDamage();
		}
		// Four more hits with 1.1 s of recovery must not end the ride, and two more must reload
		// Level 4 within 1 to 1.1 s of them.
		Scenes.Wait(1.1f);
		Assert.DoesNotContain("loaded", Log);
		float hit = Time.time;
		cycle.reportDamage();
		cycle.reportDamage();
		Assert.InRange(WaitFor("Level 4 loaded") - hit, 1f, 1.1f);
	}

	[Fact]
	public void TheFinishPlaysTheWinLineSavesTheRideOnceAndGoesBackToTheHub() {
		Scenes.Wait(0.02f);
		Scenes.Touch(Find("Player"), Find("finish"));
		Assert.Contains("bingo plays bingo3", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("L3"));
		// With L3 cleared, a second finish touch must leave it at 0, so the ride is saved only
		// once.
		PlayerPrefs.SetInt("L3", 0);
		Scenes.Touch(Find("Player"), Find("finish"));
		Assert.Equal(0, PlayerPrefs.GetInt("L3"));
		Assert.InRange(WaitFor("Level 0 loaded"), 1f, 1.1f);
	}

	[Fact]
	public void EnemyBikesChaseWithin240AndExplodeAfterThreeHitsWithImpactsBetweenTheBikes() {
		Find("enemy").transform.position = new Vector3(5f, 92.4f, -100f);
		GameObject far = Spawn(Script<ChopperScript>("chopper").cyclePrefab, 0f, 92.4f, -300f);
		Input.axes["Vertical"] = 1f;
		Scenes.Wait(1f);
		Assert.InRange(Place("enemy").x, 1.5f, 2.1f);
		Assert.True(Place("enemy").z > -90f);
		Assert.Equal(-300f, far.transform.position.z);
		for (int hit = 0; hit < 3; hit++) {
			// Each ram must put an impact clone at the midpoint of the two bikes, measured just
			// before the touch; FindLast picks the newest clone.
			Vector3 between = (Place("enemy") + Place("Player")) * 0.5f;
			Scenes.Touch(Find("Player"), Find("enemy"));
			Assert.Equal(between, PlayerLoop.objects.FindLast(go => go.name == "impact(Clone)").transform.position);
		}
		Assert.Contains("enemy plays enemySfx2", Log);
		Scenes.Wait(0.02f);
		Assert.Null(Find("enemy"));
		Assert.NotNull(Find("explosion(Clone)"));
	}

	[Fact]
	public void TheChopperFollowsAtHeightAndAttacksPastZeroDroppingSevenBikesAtMost() {
		// Eight idle seconds must spawn nothing; 600 s of riding must then hold the chopper at y
		// 108, within -45 to 50 of the player on z, and drop exactly seven bikes and 111 to 115
		// rockets.
		Scenes.Wait(8f);
		Assert.DoesNotContain("appears", Log);
		Input.axes["Vertical"] = 1f;
		Scenes.Wait(600f);
		Assert.Equal(108f, Place("chopper").y);
		Assert.InRange(Place("chopper").z - Place("Player").z, -45f, 50f);
		Assert.Equal(7, Count("enemyBike(Clone) appears"));
		Assert.InRange(Count("rocket(Clone) appears"), 111, 115);
	}

	[Fact]
	public void RocketsHomeHitThePlayerOrABikeAndAreGoneOncePastThePlayerOrAfterThreePointSevenFourSeconds() {
		GameObject prefab = Script<ChopperScript>("chopper").rocketPrefab;
		Spawn(prefab, 0f, 108f, 50f);
		Scenes.Wait(0.5f);
		Assert.InRange(Vector3.Distance(Place("rocket(Clone)"), new Vector3(0f, 92.4f, 50f)), 0f, 5f);
		Assert.InRange(WaitFor("rocket(Clone) destroyed"), 1f, 3f);
		float start = Time.time;
		Spawn(prefab, 0f, 108f, 2000f);
		// times is 2 because the first rocket's destroyed line is already in the log; the far
		// rocket must last 3.74 to 3.8 s.
		Assert.InRange(WaitFor("rocket(Clone) destroyed", 2) - start, 3.74f, 3.8f);
		Spawn(prefab, 0f, 108f, 50f);
		Scenes.Wait(0.1f);
		Scenes.Touch(Find("rocket(Clone)"), Find("Player"));
		Assert.Contains("steed plays hurt0", Log);
		Spawn(prefab, 0f, 108f, 50f);
		Scenes.Wait(0.1f);
		Scenes.Touch(Find("rocket(Clone)"), Find("enemy"));
		Assert.Contains("enemy plays enemySfx2", Log);
		Scenes.Wait(0.02f);
		Assert.Null(Find("enemy"));
		Assert.Null(Find("rocket(Clone)"));
	}

	[Fact]
	public void ShortLivedObjectsGoHowLongSecondsAfterTheyStart() {
		// WaitFor returns scene time, so the explosion spawned at the start must be removed 3 to
		// 3.05 s in.
		Spawn(Script<EnemyCycleScript>("enemy").ExplodePrefab, 0f, 92.4f, 10f);
		Assert.InRange(WaitFor("explosion(Clone) destroyed"), 3f, 3.05f);
	}
}
