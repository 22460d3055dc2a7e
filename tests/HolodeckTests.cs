/*
 * Builds the hub scene on chosen save flags and checks save setup, quality keys, the intro and
 * later dialogues, the memories, the teleport and the fade. Flags writes each space-separated name
 * to PlayerPrefs as 1 before building, and those flags choose which dialogue plays.
 */
using UnityEngine;
using Xunit;

public class HolodeckTests : GameTest {
	static void Flags(string flags) {
		foreach (string flag in flags.Split(' ')) {
			PlayerPrefs.SetInt(flag, 1);
		}
	}

	[Fact]
	public void FirstStartInitializesTheSaveALaterStartKeepsItAndF8ResetsIt() {
		Build("holodeck");
		Scenes.Wait(0.02f);
		Assert.Contains("No save found.", Log);
		Assert.True(PlayerPrefs.HasKey("savedBefore") && PlayerPrefs.HasKey("B2"));
		PlayerPrefs.SetInt("L1", 1);
		Build("holodeck");
		// The second build finds the save and must keep L1; F8 then clears it and fades to Level
		// 0.
		Scenes.Wait(0.02f);
		Assert.Contains("Save Found.", Log);
		Assert.Equal(1, PlayerPrefs.GetInt("L1"));
		Input.held.Add(KeyCode.F8);
		Scenes.Wait(0.02f);
		Assert.Equal(0, PlayerPrefs.GetInt("L1"));
		Assert.InRange(WaitFor("Level 0 loaded"), 1f, 1.1f);
	}

	[Fact]
	public void KeysOneToSixSetQualityZeroToFiveAndFadeToTheHub() {
		for (int level = 0; level < 6; level++) {
			Build("holodeck");
			// KeyCode's Alpha keys are consecutive, so Alpha1 + level runs from Alpha1 to Alpha6
			// for quality 0 to 5.
			Input.held.Add(KeyCode.Alpha1 + level);
			Scenes.Wait(0.02f);
			Assert.Equal(level, QualitySettings.GetQualityLevel());
		}
		Assert.InRange(WaitFor("Level 0 loaded"), 1f, 1.1f);
	}

	[Fact]
	public void TheIntroTakesTurnsThenRaisesTheFirstMemoryAndOpensTheBarrier() {
		Build("holodeck");
		Assert.InRange(WaitFor("interviewer plays sfxIntro0"), 3f, 3.05f);
		Assert.True(Script<Animator>("interviewerWhole").GetBool("talking"));
		WaitFor("interviewer plays sfxIntro16");
		string speakers = "IAIIAIAIIAIIAIAII";
		int at = 0;
		for (int i = 0; i < speakers.Length; i++) {
			at = Log.IndexOf((speakers[i] == 'I' ? "interviewer" : "albert") + " plays sfxIntro" + i + "\n", at);
			Assert.True(at >= 0, "line " + i);
		}
		Assert.Equal(1, PlayerPrefs.GetInt("L0"));
		Assert.False(Find("barrier").activeSelf);
		Scenes.Wait(5f);
		Assert.Equal(0f, Find("memory1").transform.position.y);
		Assert.Equal(-4f, Find("memory2").transform.position.y);
		Scenes.Wait(9f);
		Assert.False(Script<Animator>("interviewerWhole").GetBool("talking"));
	}

	[Theory]
	[InlineData("L0 L1", "interviewer plays sfx1Out0", "interviewer plays sfx1Out4", "B0")]
	[InlineData("L0 L1 B0 L3", "interviewer plays sfx2Out0", "interviewer plays sfx2Out8", "B1")]
	[InlineData("L0 L1 B0 L3 B1 L2", "albert plays sfx3Out0", "Level 0 loaded", "B2")]
	[InlineData("L0 L1 B0 L3 B1 L2 B2", "albert plays sfx3Out17", "interviewerWhole set inactive", "B2")]
	public void SavedFlagsChooseTheDialogue(string flags, string first, string last, string saved) {
		Flags("savedBefore " + flags);
		Build("holodeck");
		Animator interviewer = Script<Animator>("interviewerWhole");
		// Each flag set must start its first line within 3.05 s, never play the intro, and set the
		// given flag; the last row must end with interviewerWhole going inactive.
		Assert.InRange(WaitFor(first), 0f, 3.05f);
		Assert.True(WaitFor(last) < 999f);
		Assert.DoesNotContain("sfxIntro", Log);
		Assert.Equal(1, PlayerPrefs.GetInt(saved));
		Assert.Contains("barrier set inactive", Log);
		Scenes.Wait(23f);
		Assert.False(interviewer.GetBool("talking"));
	}

	[Fact]
	public void BetweenTheDialoguesOnlyTheBarrierOpens() {
		Flags("savedBefore L0 L1 B0");
		Build("holodeck");
		// With L0 L1 B0 saved, nothing may speak for 30 s, yet the barrier still opens.
		Scenes.Wait(30f);
		Assert.Contains("barrier set inactive", Log);
		Assert.DoesNotContain(" plays ", Log);
	}

	[Fact]
	public void MemoriesSinkRiseWhenUnlockedAndStopTheirAnimationNearThePlayer() {
		Flags("savedBefore L1");
		Build("holodeck");
		Scenes.Wait(2f);
		Assert.Equal(-4f, Find("memory1").transform.position.y);
		Assert.Equal(-4f, Find("memory2").transform.position.y);
		Assert.InRange(Find("memory3").transform.position.y, -2.1f, -1.9f);
		Script<Choice>("control02").activate();
		Scenes.Wait(5f);
		Assert.Equal(0f, Find("memory2").transform.position.y);
		Assert.Equal(0f, Find("memory3").transform.position.y);
		// At z 9 the control's animation must stop once, and back at the origin it must play once.
		Find("Player").transform.position = new Vector3(0f, 0f, 9f);
		Scenes.Wait(0.1f);
		Assert.Equal(1, Count("control02 animation stops"));
		Find("Player").transform.position = new Vector3(0f, 0f, 0f);
		Scenes.Wait(0.1f);
		Assert.Equal(1, Count("control02 animation plays"));
		Input.held.Add(KeyCode.Alpha1);
		Scenes.Wait(0.5f);
		Assert.True(Find("memory1").transform.position.y > -4f);
	}

	[Fact]
	public void TheTeleportFadesToTheLevelOfTheMemoryThatEntersIt() {
		Build("holodeck");
		Scenes.Wait(0.02f);
		Scenes.Touch(Find("teleport"), Find("memory2"));
		Assert.InRange(WaitFor("Level 5 loaded"), 1f, 1.1f);
		Build("holodeck");
		Scenes.Wait(0.02f);
		Scenes.Touch(Find("teleport"), Find("memory3"));
		Assert.InRange(WaitFor("Level 8 loaded"), 1f, 1.1f);
	}

	[Fact]
	public void AContactBeforeTheFirstFrameReachesAStartedScript() {
		Build("holodeck");
		// No frame runs before this touch, and the contact must still reach the teleport's script.
		Scenes.Touch(Find("teleport"), Find("memory2"));
		Assert.InRange(WaitFor("Level 5 loaded"), 1f, 1.1f);
	}

	[Fact]
	public void AFadeRunsOnceToFullBeforeItsLevelLoads() {
		Build("holodeck");
		Scenes.Wait(0.02f);
		Scenes.Touch(Find("teleport"), Find("memory1"));
		Scenes.Wait(0.5f);
		// A second teleport 0.5 s in must not restart the fade: alpha is 0.2 to 0.3, nothing loads
		// by 0.98 s, and memory1's Level 1 is loaded after 1.02 s.
		Scenes.Touch(Find("teleport"), Find("memory3"));
		Assert.InRange(Find("Black").guiTexture.color.a, 0.2f, 0.3f);
		Scenes.Wait(0.48f);
		Assert.DoesNotContain("loaded", Log);
		Scenes.Wait(0.04f);
		Assert.Equal(1, Application.loadedLevel);
		Build("cycle");
		// endThis on the cycle scene's fade must also load Level 4 within 1 to 1.1 s.
		Script<GUIFade>("Black").endThis();
		Assert.InRange(WaitFor("Level 4 loaded"), 1f, 1.1f);
	}
}
