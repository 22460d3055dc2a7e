/*
 * Builds the glass scene and follows the run and fall: the timed chair line, the run, the fall
 * with its camera, death or landing, head-tilt steering and pane breaks. Tests wait on logged
 * lines and compare positions against fixed bands.
 */
using UnityEngine;
using Xunit;

public class GlassTests : GameTest {
	public GlassTests() {
		Build("glass");
	}

	static Vector3 Place(string name) {
		return Find(name).transform.position;
	}

	[Fact]
	public void TheRunFliesToTheThirdWaypointAndAFallWithoutPanesKills() {
		Assert.InRange(WaitFor("chair plays chair"), 2.4f, 2.45f);
		Assert.Equal(Place("steedForehead"), Script<Animator>("bingo").lookAtPosition);
		Assert.InRange(Script<Animator>("bingo").lookAtWeight, 0.5f, 1f);
		Assert.InRange(WaitFor("Player run true"), 5f, 5.05f);
		WaitFor("camerax plays wind");
		Assert.InRange(Place("Player").z, 5.7f, 6f);
		WaitFor("Player fall true");
		// During the fall the camera must pitch down 85 to 95 degrees and sit exactly 3 above the
		// player, whose z must stop at 33.
		Assert.InRange(Find("camerax").transform.eulerAngles.x, 85f, 95f);
		Assert.Equal(33f, Place("Player").z);
		Assert.Equal(Place("Player").y + 3f, Place("camerax").y);
		WaitFor("Player dead true");
		Assert.Contains("bingo plays bingoDead", Log);
		Assert.True(WaitFor("Level 8 loaded") < 999f);
		Build("glass");
		HoldRAndEscape();
	}

	[Fact]
	public void PanesOnTheWayDownSlowTheFallEnoughToLand() {
		for (int pane = 1; pane <= 4; pane++) {
			// Each pane is touched once the player has dropped to 800, 600, 400 and 200; all four
			// together must bring a landing, not a death.
			while (Place("Player").y > 1000f - 200f * pane) {
				Scenes.Wait(0.02f);
			}
			Scenes.Touch(Find("Player"), Find("pane" + pane));
		}
		WaitFor("Player success true");
		Assert.Contains("bingo plays bingoApplause", Log);
		Assert.DoesNotContain("dead", Log);
		Assert.True(WaitFor("Level 4 loaded") < 999f);
	}

	[Fact]
	public void TheHeadsTiltSteersTheFallWithinItsBounds() {
		WaitFor("Player fall true");
		Find("steedLEye").transform.eulerAngles = new Vector3(60f, 0f, 0f);
		Scenes.Wait(2f);
		Assert.InRange(Place("Player").x, -60.5f, -59.81f);
		Find("steedLEye").transform.eulerAngles = new Vector3(-60f, 0f, 0f);
		Scenes.Wait(2f);
		Assert.InRange(Place("Player").x, -110.32f, -109.5f);
	}

	[Fact]
	public void APaneBreaksOnceSlowsTheFallWhenSetToAndIsGoneAfterOnePointFourSeconds() {
		WaitFor("Player fall true");
		Scenes.Wait(2f);
		float before = Place("Player").y;
		Scenes.Wait(0.02f);
		float drop = before - Place("Player").y;
		Scenes.Touch(Find("Player"), Find("pane1"));
		Scenes.Touch(Find("Player"), Find("pane1"));
		float broke = Time.time;
		before = Place("Player").y;
		Scenes.Wait(0.02f);
		// The frame after the break must drop 0.5 less than the frame before it, plus 0.0196, to
		// three places, e.g. 2.0 becomes 1.5196.
		Assert.Equal(drop - 0.5f + 0.0196f, before - Place("Player").y, 3);
		Assert.Equal(1, Count("pane1Glass animation plays"));
		Assert.Equal(1, Count("pane1 plays glassBreak"));
		Assert.Equal(1, Count("Player plays hurt"));
		// The double touch counts once, and with slowMe off pane2 must not hurt again.
		Script<glassScript>("pane2").slowMe = false;
		Scenes.Touch(Find("Player"), Find("pane2"));
		Assert.Equal(1, Count("Player plays hurt"));
		Assert.InRange(WaitFor("pane1 destroyed") - broke, 1.4f, 1.42f);
	}
}
