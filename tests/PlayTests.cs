/*
 * Plays each mode from a stage's READY screen to its summary by tapping the screen positions that
 * Driver reads from listed objects. Each test then checks the medal texture, the summary buttons,
 * and the best score and shuriken count saved in PlayerPrefs under the chapter and stage keys.
 * HitUntilFinished is the shared finisher for every mode, and Choose waits on the mixup manager's
 * phase before each pick. Targets are found by name prefix, so the order in which names are given
 * decides which one is hit first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Each play mode from the stage list to the saved result, by taps on the listed targets.</summary>
public class PlayTests
{
	/// <summary>
	/// Each of at most 300 rounds either taps the first listed target or, when none is listed,
	/// waits 0.1 seconds. With no names given it only waits, up to 30 seconds, for the timer or an
	/// earlier hit to end the stage.
	/// </summary>
	static void HitUntilFinished(Driver d, params string[] targets)
	{
		for (int i = 0; i < 300 && !d.Shows("Label", "FINISH"); i++)
		{
			// Names are searched in the order given, so listed[0] belongs to the first name that
			// has any object on screen.
			var listed = targets.SelectMany(d.Objects).ToList();
			if (listed.Count > 0)
				d.Tap(listed[0]);
			else
				d.Do("wait 0.1");
		}
		Assert.True(d.Shows("Label", "FINISH"));
		// FINISH stays alone on screen for the two-second finish delay, then the summary and its buttons follow.
		Assert.False(d.Shows("Button", "MENU"));
		d.Do("wait 2.1");
		Assert.True(d.Shows("Button", "MENU"));
	}

	/// <summary>
	/// Stage 1-1 shows three targets from three spawn points. Clearing them fast earns gold, three
	/// gold stars and a saved time between 0.1 and 10 seconds, with pShurCount and the total both
	/// at 3.
	/// </summary>
	[Fact]
	public void SpeedIsTimedMedalledSavedAndOffersRetryAndNext()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 1);
		Assert.Equal(3, d.Objects("Target(Clone)").Count);
		Assert.True(d.Shows("Label", "00") && d.Shows("Label", "06"));
		Assert.Contains("Gizmo SpawnPoint.png at (234, 136) (400, 136) (566, 136)", d.Screen);
		Assert.Matches("Label \"\\d+\\.\\d\\d\" at \\(500, 50,", d.Screen);
		HitUntilFinished(d, "Target(Clone)");

		Assert.True(d.Shows("Texture", "lvlSummaryImgGold"));
		Assert.Equal(3, d.Screen.Split('\n').Count(line => line.StartsWith("Texture \"goldNinjaStar\"")));
		float time = PlayerPrefs.GetFloat("CH1_STG1_pScore");
		Assert.InRange(time, 0.1f, 10f);
		Assert.Equal(3, PlayerPrefs.GetInt("CH1_STG1_pShurCount"));
		Assert.Equal(3, PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL"));

		d.Do("press RETRY");
		Assert.True(d.Shows("Label", "SPEED") && d.Shows("Button", "START"));
		d.Start();
		// Waiting 61 seconds before hitting makes the run too slow for any medal. No NEXT is
		// offered even though the stage already has stars, and the faster saved time is kept.
		d.Do("wait 61");
		HitUntilFinished(d, "Target(Clone)");
		Assert.True(d.Shows("Texture", "lvlSummaryImgNone"));
		Assert.False(d.Shows("Button", "NEXT"));
		Assert.Equal(time, PlayerPrefs.GetFloat("CH1_STG1_pScore"));

		d.Do("press RETRY");
		d.Start();
		HitUntilFinished(d, "Target(Clone)");
		// A third fast run offers NEXT again, and it opens the following stage, 1-2, a CHAIN
		// stage.
		d.Do("press NEXT");
		Assert.True(d.Shows("Label", "CHAIN") && d.Shows("Label", "Stage 1-2"));
	}

	/// <summary>
	/// The targets of stage 1-8 move, so a listed position changes within half a second. After the
	/// 61-second wait the saved value lies between 101 and 110. That fits minutes times 100 plus
	/// the leftover seconds: 1 minute and 3.4 seconds gives 103.4.
	/// </summary>
	[Fact]
	public void MovingSpeedPacksMinutesIntoTheSavedTime()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 8);
		Vector2 first = d.Objects("Target(Clone)")[0];
		d.Do("wait 0.5");
		Assert.NotEqual(first, d.Objects("Target(Clone)")[0]);
		d.Do("wait 61");
		HitUntilFinished(d, "Target(Clone)");
		Assert.InRange(PlayerPrefs.GetFloat("CH1_STG8_pScore"), 101f, 110f);
		Assert.True(d.Shows("Texture", "lvlSummaryImgNone"));
	}

	/// <summary>
	/// Three hits make a chain of 3. The tap at (400, 470) hits nothing and breaks the chain, so
	/// the current count shows 00 and the best shows 03. After one more hit the timer ends the
	/// stage, which saves the longest chain, 3, with bronze and one shuriken.
	/// </summary>
	[Fact]
	public void ChainScoresTheLongestChainWhenTheTimerRunsOut()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 2);
		for (int i = 0; i < 3; i++)
			d.Tap(d.WaitFor("Target(Clone)")[0]);
		d.Do("tap 400 470");
		Assert.True(d.Shows("Label", "00") && d.Shows("Label", "03") && d.Shows("Label", "BEST"));
		d.Tap(d.WaitFor("Target(Clone)")[0]);
		HitUntilFinished(d);

		Assert.True(d.Shows("Label", "FINISH") && d.Shows("Label", "3"));
		Assert.True(d.Shows("Texture", "lvlSummaryImgBronze"));
		Assert.Equal(3f, PlayerPrefs.GetFloat("CH1_STG2_pScore"));
		Assert.Equal(1, PlayerPrefs.GetInt("CH1_STG2_pShurCount"));
	}

	/// <summary>
	/// After each hit the screen stays empty for 0.7 seconds, so the next target comes only after a
	/// delay. The three waits alone take 2.1 seconds, yet the saved time is at most 1.5, so time
	/// with no target on screen is not counted.
	/// </summary>
	[Fact]
	public void ReflexSpawnsAfterItsDelayAndTimesOnlyTheTargetsOnScreen()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 3);
		for (int i = 0; i < 3; i++)
		{
			d.Tap(d.WaitFor("Target(Clone)")[0]);
			d.Do("wait 0.7");
			if (i < 2)
				Assert.Empty(d.Objects("Target(Clone)"));
		}

		HitUntilFinished(d);
		Assert.True(d.Shows("Texture", "lvlSummaryImgGold"));
		Assert.InRange(PlayerPrefs.GetFloat("CH1_STG3_pScore"), 0.1f, 1.5f);

		// A last hit on a target under a FINISH button (MENU, RETRY, NEXT at x 25-145) ends the stage and presses none of them.
		using Driver moving = new Driver();
		// Stage 1-13 moves its targets, so it is replayed, up to 11 times, until the last target
		// is hit over the button column.
		moving.PlayStage(1, 13);
		for (int tries = 0; ; tries++)
		{
			moving.Tap(moving.WaitFor("Target(Clone)")[0]);
			moving.Tap(moving.WaitFor("Target(Clone)")[0]);
			Vector2 last = moving.WaitFor("Target(Clone)")[0];
			moving.Tap(last);
			HitUntilFinished(moving);
			Assert.True(moving.Shows("Button", "MENU") && moving.Shows("Button", "RETRY") && moving.Shows("Button", "NEXT"));
			// The buttons are taken as 120 tall and 150 apart from y 25, so for y of 25 and up the
			// remainder test holds in 25-145, 175-295 and 325-445.
			if (last.x < 145 && (last.y - 25) % 150 < 120)
				break;
			Assert.True(tries < 10);
			moving.Do("press RETRY");
			moving.Start();
		}
		// NEXT still leads to 1-14, so the tap that hit the last target pressed no button.
		moving.Do("press NEXT");
		Assert.True(moving.Shows("Label", "Stage 1-14"));
	}

	/// <summary>
	/// After a whole run of stage 1-12, exactly one SpawnMapMovingHz object exists, so the moving
	/// map is not created again for each target.
	/// </summary>
	[Fact]
	public void MovingReflexReusesItsMap()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 12);
		HitUntilFinished(d, "Target(Clone)");
		Assert.Single(Host.SceneObjects(), o => o.tag == "SpawnMapMovingHz");
	}

	/// <summary>
	/// Stage 1-14 spawns one BadTarget with its first Target. Both names are tapped, and three
	/// shuriken are still saved.
	/// </summary>
	[Fact]
	public void TwoTargetReflexSpawnsBothLooks()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 14);
		d.WaitFor("Target(Clone)");
		Assert.Single(d.Objects("BadTarget(Clone)"));
		HitUntilFinished(d, "Target(Clone)", "BadTarget(Clone)");
		Assert.Equal(3, PlayerPrefs.GetInt("CH1_STG14_pShurCount"));
	}

	/// <summary>
	/// Screen y grows downward, so a larger y half a second later means the target fell. Eight
	/// seconds after four hits, fall targets still exist but none lies below world y -30.5. Four
	/// hits give silver and a saved score of 4.
	/// </summary>
	[Fact]
	public void FallTargetsDropAreLostBelowAndHitsCount()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 4);
		Vector2 start = d.WaitFor("FallTarget(Clone)")[0];
		d.Do("wait 0.5");
		Assert.True(d.Objects("FallTarget(Clone)")[0].y > start.y);
		for (int i = 0; i < 4; i++)
			d.Tap(d.WaitFor("FallTarget(Clone)")[0]);
		d.Do("wait 8");
		Assert.Contains(Host.SceneObjects(), o => o.name == "FallTarget(Clone)");
		Assert.DoesNotContain(Host.SceneObjects(), o => o.name == "FallTarget(Clone)" && o.transform.position.y < -30.5f);
		HitUntilFinished(d);

		Assert.True(d.Shows("Label", "FINISH") && d.Shows("Label", "4"));
		Assert.True(d.Shows("Texture", "lvlSummaryImgSilver"));
		Assert.Equal(4f, PlayerPrefs.GetFloat("CH1_STG4_pScore"));
	}

	[Fact]
	public void MatchFlipsPairsBackOrClearsThem()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 5);
		// Keeps only the colours listed exactly twice; the stage must show two such pairs.
		string[] colours = new[] { "RedTarget", "BlueTarget", "GreenTarget" }.Where(c => d.Objects(c).Count == 2).ToArray();
		Assert.Equal(2, colours.Length);

		// Two different colours flip back: all four targets stay listed after half a second, and
		// the count stays at 00.
		d.Tap(d.Objects(colours[0])[0]);
		d.Tap(d.Objects(colours[1])[0]);
		d.Do("wait 0.5");
		Assert.Equal(4, colours.Sum(c => d.Objects(c).Count));
		Assert.True(d.Shows("Label", "00"));

		foreach (string colour in colours)
		{
			var pair = d.Objects(colour);
			d.Tap(pair[0]);
			d.Tap(pair[1]);
			d.Do("wait 0.5");
		}
		HitUntilFinished(d);
		Assert.True(d.Shows("Texture", "lvlSummaryImgGold"));
		Assert.Equal(3, PlayerPrefs.GetInt("CH1_STG5_pShurCount"));
	}

	/// <summary>
	/// Waits up to 200 × 0.1 = 20 seconds for the CHOOSE phase, then taps the first listed object
	/// of that name.
	/// </summary>
	static void Choose(Driver d, string target)
	{
		for (int i = 0; i < 200 && d.Mode<MixupModeManager>().mixPhase != MixupModeManager.MixupPhase.CHOOSE; i++)
			d.Do("wait 0.1");
		d.Tap(d.Objects(target)[0]);
	}

	/// <summary>
	/// In stage 1-6, a tap on the followed target before the swaps counts nothing. Picking it in
	/// CHOOSE scores 01, and a clone adds BAD: 1. A second clone ends the stage with a score of 1
	/// and bronze.
	/// </summary>
	[Fact]
	public void MixupTakesOneThrowAfterTheSwapsAndEndsAfterTooManyMisses()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 6);
		d.Do("wait 1.5");
		d.Tap(d.Objects("MixTargetFollow")[0]);
		Assert.True(d.Shows("Label", "00") && d.Shows("Label", "BAD: 0"));
		Choose(d, "MixTargetFollow");
		Assert.True(d.Shows("Label", "01") && d.Shows("Label", "BAD: 0"));
		Choose(d, "MixTarget(Clone)");
		Assert.True(d.Shows("Label", "BAD: 1"));
		Choose(d, "MixTarget(Clone)");
		HitUntilFinished(d);
		Assert.True(d.Shows("Texture", "lvlSummaryImgBronze"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("CH1_STG6_pScore"));
	}

	[Fact]
	public void ComboTakesTheNumbersInOrder()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 7);
		// Tapping Target2 first is out of order, and all three numbers stay listed. Two rounds of
		// 1, 2, 3 then finish the stage with three shuriken.
		d.Tap(d.Objects("Target2(Clone)")[0]);
		Assert.Equal(3, new[] { "Target1(Clone)", "Target2(Clone)", "Target3(Clone)" }.Sum(n => d.Objects(n).Count));
		for (int round = 0; round < 2; round++)
			foreach (string number in new[] { "Target1(Clone)", "Target2(Clone)", "Target3(Clone)" })
				d.Tap(d.WaitFor(number)[0]);

		HitUntilFinished(d);
		Assert.Equal(3, PlayerPrefs.GetInt("CH1_STG7_pShurCount"));
	}

	/// <summary>
	/// Back pauses the stage: the stopwatch keeps its value through a two-second wait, and a tap
	/// removes no target. Back again resumes it, adding more than 0.9 seconds in one. From the
	/// pause, HELP shows this mode's page, tutorial2, and back returns to the pause.
	/// </summary>
	[Fact]
	public void BackPausesFreezesTimeAndOpensTheModesHelp()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 1);
		d.Do("back");
		Assert.True(d.Shows("Label", "PAUSE") && d.Shows("Label", "Stage 1-1") && d.Shows("Label", "10.0 seconds"));
		Assert.True(d.Shows("Button", "MENU") && d.Shows("Button", "RETRY"));
		float seconds = d.Mode<Stopwatch>().seconds;
		d.Do("wait 2");
		Assert.Equal(seconds, d.Mode<Stopwatch>().seconds);
		d.Tap(d.Objects("Target(Clone)")[0]);
		Assert.Equal(3, d.Objects("Target(Clone)").Count);

		d.Do("back");
		Assert.False(d.Shows("Label", "PAUSE"));
		d.Do("wait 1");
		Assert.True(d.Mode<Stopwatch>().seconds > seconds + 0.9f);

		d.Do("back");
		d.Do("press HELP");
		Assert.True(d.Shows("Texture", "tutorial2"));
		d.Do("back");
		Assert.False(d.Shows("Texture", "tutorial2"));
		Assert.True(d.Shows("Label", "PAUSE"));
		d.Do("back");
		Assert.False(d.Shows("Label", "PAUSE"));
	}

	/// <summary>
	/// MENU from the pause returns to MainMenu with 1-3, its REFLEX box and its preview selected,
	/// so PLAY goes straight back to that stage.
	/// </summary>
	[Fact]
	public void MenuReturnsToTheStageListWithThatStageSelected()
	{
		using Driver d = new Driver();
		d.PlayStage(1, 3);
		d.Do("back");
		d.Do("press MENU");
		d.Do("wait 0.1");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(d.Shows("Box", "REFLEX") && d.Shows("Texture", "ch1_preview3"));
		d.Do("press PLAY");
		Assert.True(d.Shows("Label", "REFLEX") && d.Shows("Label", "Stage 1-3"));
	}

	/// <summary>
	/// A DOJO LIVE FALL run of two hits earns gold. MENU then returns with FALL still selected, and
	/// its leaderboard, 876247, now holds 2.
	/// </summary>
	[Fact]
	public void DojoLiveScoreGoesToTheModesLeaderboard()
	{
		using Driver d = new Driver();
		d.Do("press START");
		d.Do("press DOJO LIVE");
		d.Do("press FALL");
		d.Do("press PLAY");
		d.Start();
		for (int i = 0; i < 2; i++)
			d.Tap(d.WaitFor("FallTarget(Clone)")[0]);
		HitUntilFinished(d);
		Assert.True(d.Shows("Texture", "lvlSummaryImgGold"));

		d.Do("press MENU");
		d.Do("wait 0.1");
		Assert.True(d.Shows("Box", "FALL"));
		Assert.Contains("Log Leaderboard 876247: 2", d.Do("press TOP SCORES"));
	}

	/// <summary>
	/// SaveScore takes chapter, stage, mode, score and a count that the total follows. CHAIN keeps
	/// the higher score, 5 over 3. SPEED keeps the lower time, 12 over 15, then takes 9. The total
	/// of 5 equals each stage's best count, 2 for 1-2 plus 3 for 1-1, so the counts of 1 add
	/// nothing.
	/// </summary>
	[Fact]
	public void SavedBestsFollowEachModesRule()
	{
		using Driver d = new Driver();
		MemoryManager memory = GameObject.FindWithTag("MemoryUtility").GetComponent<MemoryManager>();
		memory.SaveScore(1, 2, MODE_TYPE.CHAIN, 5, 2);
		memory.SaveScore(1, 2, MODE_TYPE.CHAIN, 3, 1);
		Assert.Equal(5f, memory.GetScore(1, 2));
		memory.SaveScore(1, 1, MODE_TYPE.SPEED, 12, 2);
		memory.SaveScore(1, 1, MODE_TYPE.SPEED, 15, 1);
		Assert.Equal(12f, memory.GetScore(1, 1));
		memory.SaveScore(1, 1, MODE_TYPE.SPEED, 9, 3);
		Assert.Equal(9f, memory.GetScore(1, 1));
		Assert.Equal(5, PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL"));
	}
}
