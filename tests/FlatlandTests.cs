/*
 * Builds the flatland scene and runs one frame so the opening line is already logged, then checks
 * timed voice lines, the character's gaze and greeting, spell-gated lego offerings, grass steps
 * and the music rotation. Casts and offers are contacts with the counter, and WaitFor gives times
 * as scene time.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class FlatlandTests : GameTest {
	public FlatlandTests() {
		Build("flatland");
		Scenes.Wait(0.02f);
	}

	[Fact]
	public void TheLinesPlayOnTheirTimes() {
		Assert.Contains("al1 plays al1", Log);
		Assert.InRange(WaitFor("zimm plays zimm"), 3f, 3.05f);
		Assert.InRange(WaitFor("al2 plays al2"), 8.3f, 8.37f);
		Assert.InRange(WaitFor("wiz plays wiz"), 10.3f, 10.39f);
	}

	[Fact]
	public void TheCharacterFacesThePlayerAndSpeaksOnceWhenFirstNear() {
		Scenes.Wait(1f);
		Transform character = Find("character").transform;
		Vector3 toPlayer = Find("Player").transform.position - character.position;
		Assert.InRange(Vector3.Angle(character.forward, toPlayer), 0f, 1f);
		Animator head = Script<Animator>("character");
		Assert.Equal(Find("Player").transform.position, head.lookAtPosition);
		Assert.InRange(head.lookAtWeight, 0.5f, 1f);
		Assert.DoesNotContain("character plays", Log);
		// Stepping near, away, then near again must greet only once.
		Find("Player").transform.position = new Vector3(5f, 0f, 3.1f);
		Scenes.Wait(0.1f);
		Find("Player").transform.position = new Vector3(5f, 0f, -10f);
		Scenes.Wait(0.1f);
		Find("Player").transform.position = new Vector3(5f, 0f, 3.1f);
		Scenes.Wait(0.1f);
		Assert.Equal(1, Count("character plays greeting"));
		// Raised 3 above the player, the character must still keep its forward level and turn only
		// about the vertical.
		character.position = new Vector3(5f, 3f, 5f);
		Scenes.Wait(1f);
		Assert.InRange(character.forward.y, -0.01f, 0.01f);
	}

	void Cast() {
		Scenes.Touch(Find("counter"), Find("Player"));
	}

	void Offer(int lego) {
		Scenes.Touch(Find("counter"), Find("lego" + lego));
		Scenes.Wait(0.02f);
	}

	[Fact]
	public void ThreeLegosCollectedBySpellsStandTheGearUpAndFadeToLevelSix() {
		// An offer counts only after a cast made while E is held, and only the first offer after
		// that cast; an offer 2.1 s after the cast must not count. Three counted legos must start
		// the gear and load Level 6 at 3.2 to 3.35 s.
		Offer(1);
		Cast();
		Offer(1);
		Assert.DoesNotContain("Legos", Log);
		Input.held.Add(KeyCode.E);
		Cast();
		Offer(1);
		Offer(2);
		Assert.Contains("Legos: 1", Log);
		Assert.DoesNotContain("Legos: 2", Log);
		Cast();
		Scenes.Wait(2.1f);
		Offer(2);
		Assert.DoesNotContain("Legos: 2", Log);
		Cast();
		Offer(2);
		Cast();
		Offer(3);
		Assert.Contains("gear animation plays", Log);
		Assert.Equal(3, Count("counter plays collect"));
		Assert.InRange(WaitFor("Level 6 loaded"), 3.2f, 3.35f);
	}

	[Fact]
	public void GrassGivesAStepAtMostOnceASecond() {
		// A contact with a lego gives no step, and grass steps again only after 1.02 s.
		Scenes.Touch(Find("Player"), Find("lego1"));
		Scenes.Touch(Find("Player"), Find("grass"));
		Scenes.Touch(Find("Player"), Find("grass"));
		Assert.Equal(1, Count("Player plays step"));
		Scenes.Wait(1.02f);
		Scenes.Touch(Find("Player"), Find("grass"));
		Assert.Equal(2, Count("Player plays step"));
	}

	int NextTrack() {
		Scenes.Wait(9.04f);
		// RightToLeft matches the newest track line logged during the 9.04 s wait.
		return int.Parse(Regex.Match(Log, @"music plays track(\d+)", RegexOptions.RightToLeft).Groups[1].Value);
	}

	[Fact]
	public void MusicPlaysARandomTrackItsPairAndTrackZeroEveryNineSeconds() {
		Assert.Contains("music plays track0", Log);
		for (int round = 0; round < 3; round++) {
			int first = NextTrack();
			Assert.InRange(first, 1, 5);
			Assert.Equal(first + 5, NextTrack());
			Assert.Equal(0, NextTrack());
		}
	}
}
