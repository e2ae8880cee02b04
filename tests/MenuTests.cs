/*
 * Runs the menu scenes through Driver's typed commands and checks the listed screen text, engine
 * state such as the loaded level, and values kept in PlayerPrefs. Most tests write PlayerPrefs
 * directly between commands to unlock content, then send a command or a short wait before they
 * expect the change on screen. Each Driver gets its own temporary prefs file, deleted on disposal.
 * Its Do fails the test as soon as the host records an error, so the one test that expects an
 * error sends that command through Game.Run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu jobs, each run from the start as a user would.</summary>
public class MenuTests
{
	/// <summary>
	/// The waits add up to 2 + 2.45 + 4 + 1 + 0.7 = 10.15 seconds before MainMenu is loaded, which
	/// fits the 10.2 seconds that a default Driver waits to get past the splash.
	/// </summary>
	[Fact]
	public void SplashFadesStepsShowsLoadingAndOpensTheHomeScreen()
	{
		using Driver d = new Driver(pastSplash: false);
		Assert.Equal("Splash", Application.loadedLevelName);
		d.Do("wait 2");
		// An alpha between 0.3 and 0.5 two seconds in means the splash is partway through its
		// fade.
		Assert.InRange(GameObject.Find("SplashScreen").GetComponent<GUITexture>().color.a, 0.3f, 0.5f);
		d.Do("wait 2.45");
		Assert.True(d.Shows("Texture", "splash2"));
		d.Do("wait 4");
		Assert.True(d.Shows("Texture", "splash6"));
		d.Do("wait 1");
		Assert.True(d.Shows("Label", "Loading..."));
		d.Do("wait 0.7");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.True(d.Shows("Button", "START") && d.Shows("Button", "HELP") && d.Shows("Button", "EXIT"));
	}

	/// <summary>
	/// With a total of 0, 100 and 200 the last help page is tutorial7, tutorial8 and tutorial10.
	/// The &lt; button on the first page wraps to the last page, and &gt; on the last page wraps to
	/// the first.
	/// </summary>
	[Fact]
	public void HelpPagesFollowTheShurikenTotal()
	{
		using Driver d = new Driver();
		d.Do("press HELP");
		Assert.True(d.Shows("Texture", "tutorial1"));
		d.Do("press <");
		Assert.True(d.Shows("Texture", "tutorial7"));
		d.Do("press >");
		Assert.True(d.Shows("Texture", "tutorial1"));

		// The total is raised while help is open, and the very next page turn already reaches
		// tutorial8.
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 100);
		d.Do("press <");
		Assert.True(d.Shows("Texture", "tutorial8"));

		// From tutorial8, two presses of > reach tutorial10 only because a total of 200 adds pages
		// 9 and 10; with 100, tutorial8 would wrap.
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 200);
		d.Do("press >");
		d.Do("press >");
		Assert.True(d.Shows("Texture", "tutorial10"));
		d.Do("press >");
		Assert.True(d.Shows("Texture", "tutorial1"));

		d.Do("back");
		Assert.False(d.Shows("Texture", "tutorial1"));
		Assert.True(d.Shows("Button", "START"));
	}

	/// <summary>
	/// NewPostViewed at 1 shows the badge. The tap at (130, 350) opens the bulletin and stores 2,
	/// and the badge stays gone after going back.
	/// </summary>
	[Fact]
	public void BulletinClearsTheNewPostBadgeAndExitQuits()
	{
		using Driver d = new Driver();
		PlayerPrefs.SetInt("NewPostViewed", 1);
		d.Do("screen");
		d.Do("wait 0.1");
		Assert.True(d.Shows("Texture", "newPostImg"));
		d.Do("tap 130 350");
		Assert.True(d.Shows("Texture", "bulletinScreenBG"));
		Assert.Equal(2, PlayerPrefs.GetInt("NewPostViewed"));
		d.Do("back");
		Assert.False(d.Shows("Texture", "newPostImg"));

		// EXIT is checked through the host's Quit flag rather than through the screen.
		d.Do("press EXIT");
		Assert.True(d.Game.Quit);
	}

	/// <summary>
	/// The music is found by its MenuMusic tag. It must pause while the soundboard, opened by the
	/// tap at (660, 350), is shown, and must play again after back.
	/// </summary>
	[Fact]
	public void SoundboardPausesTheMusicPlaysEachClipAndResumes()
	{
		using Driver d = new Driver();
		AudioSource music = GameObject.FindWithTag("MenuMusic").GetComponent<AudioSource>();
		Assert.True(music.isPlaying);
		d.Do("tap 660 350");
		Assert.True(d.Shows("Texture", "soundBoardScreenBG"));
		Assert.False(music.isPlaying);

		string[] clips = { "kungfu1_Clip", "kungfu2_Clip", "kungfu3_Clip", "goldShuriken_Clip", "throwHit_Clip", "horseNay_Clip" };
		// Button i + 1 must play clips[i] at volume 1. The sound line is looked for in the screen
		// text that Do returns for that press.
		for (int i = 0; i < clips.Length; i++)
			Assert.Contains("Sound " + clips[i] + " at volume 1", d.Do("press " + (i + 1)));
		Assert.Contains("Sound gong_Clip at volume 1", d.Do("press GONG"));

		d.Do("back");
		Assert.True(music.isPlaying);
		Assert.True(d.Shows("Button", "START"));
	}

	/// <summary>
	/// The credits still show at 39 seconds and are gone by 40.5, so they end between those times
	/// and the mode screen returns.
	/// </summary>
	[Fact]
	public void ModeScreenCreditsRollThenReturnAndBonusShowsFrom100()
	{
		using Driver d = new Driver();
		d.Do("press START");
		Assert.True(d.Shows("Button", "STORY") && d.Shows("Button", "DOJO LIVE"));
		Assert.False(d.Shows("Button", "!"));
		// The bonus button ! appears once the total reaches 100.
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 100);
		d.Do("screen");
		d.Do("wait 0.1");
		Assert.True(d.Shows("Button", "!"));

		d.Do("press CREDITS");
		Assert.True(d.Shows("Texture", "creditsImg"));
		d.Do("wait 39");
		Assert.True(d.Shows("Texture", "creditsImg"));
		d.Do("wait 1.5");
		Assert.False(d.Shows("Texture", "creditsImg"));
		Assert.True(d.Shows("Button", "STORY"));

		d.Do("press DOJO LIVE");
		Assert.True(d.Shows("Texture", "dojoliveBG"));
	}

	[Fact]
	public void ChaptersOpenByTotalAndTheCutsceneLeadsToTheStageList()
	{
		using Driver d = new Driver();
		d.Do("press START");
		d.Do("press STORY");
		Assert.False(d.Shows("Button", "2"));
		// Taps on the locked chapter slots at (282, 362) and (422, 302) show COLLECT with 100 and
		// 200, and a total of 100 then opens chapter 2.
		d.Do("tap 282 362");
		Assert.True(d.Shows("Label", "COLLECT") && d.Shows("Label", "100"));
		d.Do("back");
		d.Do("tap 422 302");
		Assert.True(d.Shows("Label", "200"));
		d.Do("back");

		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 100);
		d.Do("wait 0.1");
		d.Do("press 2");
		Assert.True(d.Shows("Button", "PLAY") && d.Shows("Button", "SKIP"));
		d.Do("press PLAY");
		Assert.True(d.Shows("Texture", "chapter2CutsceneImg"));
		// The cutscene offers no NEXT at first and ignores back. NEXT shows up within 8.5 seconds
		// and leads to the stage list.
		Assert.False(d.Shows("Button", "NEXT"));
		d.Do("back");
		Assert.True(d.Shows("Texture", "chapter2CutsceneImg"));
		d.Do("wait 8.5");
		d.Do("press NEXT");
		Assert.True(d.Shows("Button", "2-1"));
	}

	/// <summary>
	/// A stage stays locked until the stage before it has a nonzero pShurCount. While locked, 1-2
	/// keeps the lock texture and pressing it leaves 1-1, a SPEED stage, selected. Setting CH1_STG1
	/// opens it, and marking stages 2 to 6 opens 1-7.
	/// </summary>
	[Fact]
	public void StageListOpensStagesInTurnAndPlayLoadsTheMode()
	{
		using Driver d = new Driver();
		d.StageList(1);
		Assert.True(d.Shows("Box", "SPEED") && d.Shows("Label", "= 10.0") && d.Shows("Label", "BEST"));
		Assert.Contains("Button \"1-2\" at (470, 91, 230 x 50) on svBtnLOCKTexture", d.Screen);
		d.Do("press 1-2");
		Assert.True(d.Shows("Box", "SPEED"));

		PlayerPrefs.SetInt("CH1_STG1_pShurCount", 1);
		d.Do("press 1-2");
		Assert.True(d.Shows("Box", "CHAIN") && d.Shows("Label", "= 8"));
		Assert.Contains("Button \"1-2\" at (470, 91, 230 x 50) on svBtnHLTexture", d.Screen);
		for (int stage = 2; stage <= 6; stage++)
			PlayerPrefs.SetInt("CH1_STG" + stage + "_pShurCount", 1);
		d.Do("press 1-7");
		Assert.True(d.Shows("Box", "COMBO"));
		// A scroll of 3000 reaches the end of the 50-stage list. PLAY then loads GameMode with the
		// selected 1-7, a COMBO stage.
		d.Do("scroll 600 200 3000");
		Assert.True(d.Shows("Button", "1-50"));

		d.Do("press PLAY");
		Assert.Equal("GameMode", Application.loadedLevelName);
		Assert.True(d.Shows("Label", "COMBO") && d.Shows("Button", "START"));

		// Every stage the lists offer has its data.
		foreach ((int chapter, int stage) in new[] { (1, 17), (1, 50), (2, 3), (3, 50) })
		{
			using Driver past = new Driver();
			// A total of 200 opens chapters 2 and 3, and OpenStage marks the stage before each one
			// as earned, so each listed stage can be opened.
			PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 200);
			past.OpenStage(chapter, stage);
			Assert.True(past.Shows("Label", "Stage " + chapter + "-" + stage) && past.Shows("Button", "START"));
		}
	}

	/// <summary>
	/// DOJO LIVE starts on SPEED and hides I-STONE at a total of 0. TOP SCORES opens the
	/// leaderboard of the selected mode: 876247 for FALL and 876217 for SPEED. Leaving and entering
	/// again resets the choice to SPEED.
	/// </summary>
	[Fact]
	public void DojoLiveLabelsFollowTheTotalAndOpenTheLeaderboards()
	{
		using Driver d = new Driver();
		d.Do("press START");
		d.Do("press DOJO LIVE");
		Assert.True(d.Shows("Box", "SPEED") && d.Shows("Button", "MIXUP") && d.Shows("Button", "? ? ?"));
		Assert.False(d.Shows("Button", "I-STONE"));
		d.Do("press FALL");
		Assert.True(d.Shows("Box", "FALL"));
		Assert.Contains("Log Leaderboard 876247: no scores", d.Do("press TOP SCORES"));
		Assert.Contains("Log Dashboard:", d.Do("tap 87 417"));
		d.Do("back");
		d.Do("press DOJO LIVE");
		Assert.True(d.Shows("Box", "SPEED"));
		Assert.Contains("Log Leaderboard 876217: no scores", d.Do("press TOP SCORES"));

		// At 200, the scrolled list also offers I-STONE, FLOAT and COMBO, and PLAY opens the READY
		// screen of the chosen mode.
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 200);
		d.Do("scroll 600 200 200");
		Assert.True(d.Shows("Button", "I-STONE") && d.Shows("Button", "FLOAT") && d.Shows("Button", "COMBO"));
		d.Do("press COMBO");
		Assert.True(d.Shows("Box", "COMBO"));
		d.Do("press PLAY");
		Assert.True(d.Shows("Label", "COMBO") && d.Shows("Button", "START"));
	}

	/// <summary>
	/// The bonus list follows the total: 100 shows button 1, and 200 adds button 2 after a short
	/// wait.
	/// </summary>
	[Fact]
	public void BonusStagesLoadTheGameWithChapterMinusOne()
	{
		using Driver d = new Driver();
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 100);
		d.Do("press START");
		d.Do("press !");
		Assert.True(d.Shows("Button", "1"));
		Assert.False(d.Shows("Button", "2"));
		PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 200);
		d.Do("wait 0.1");
		Assert.True(d.Shows("Button", "2"));

		// The I-STONE mode has no play code, so its empty prefab field can't be spawned.
		d.Game.Run("press 1");
		// The bonus stage loads GameMode with CHAPTER at -1 and MODE at IND_TARGET. The expected
		// spawn error is looked for in Host.Errors instead of failing the test.
		Assert.Equal("GameMode", Application.loadedLevelName);
		LevelAttributes settings = GameObject.FindWithTag("GameSettings").GetComponent<LevelAttributes>();
		Assert.Equal(-1, settings.CHAPTER);
		Assert.Equal(MODE_TYPE.IND_TARGET, settings.MODE);
		Assert.Contains(Host.Errors, error => error.StartsWith("GameCreator.Start"));
	}

	/// <summary>
	/// Back must go up one level from the mode screen, the chapter dialog, the stage list, the
	/// chapter list, credits and DOJO LIVE.
	/// </summary>
	[Fact]
	public void BackGoesOneScreenUpEverywhere()
	{
		using Driver d = new Driver();
		d.Do("press START");
		d.Do("back");
		Assert.True(d.Shows("Button", "START"));
		d.Do("press START");
		d.Do("press STORY");
		d.Do("press 1");
		d.Do("back");
		Assert.False(d.Shows("Button", "SKIP"));
		Assert.True(d.Shows("Texture", "chapterScreenBG"));
		d.Do("press 1");
		d.Do("press SKIP");
		d.Do("back");
		Assert.True(d.Shows("Texture", "chapterScreenBG"));
		d.Do("back");
		Assert.True(d.Shows("Button", "STORY"));
		d.Do("press CREDITS");
		d.Do("back");
		Assert.True(d.Shows("Button", "STORY"));
		d.Do("press DOJO LIVE");
		d.Do("back");
		Assert.True(d.Shows("Button", "STORY"));
	}

	/// <summary>
	/// Two hosts share one prefs file. The short wait comes after the direct write and before the
	/// second host opens the file. A total of 150 is at least the 100 that shows the bonus button,
	/// so the second host must offer !.
	/// </summary>
	[Fact]
	public void ProgressWrittenByOneRunIsReadByTheNext()
	{
		string prefs;
		using (Driver first = new Driver())
		{
			prefs = first.PrefsPath;
			PlayerPrefs.SetInt("PLAYER_SHURIKEN_TOTAL", 150);
			first.Do("wait 0.1");
			GameHost second = new GameHost(prefs);
			second.Run("wait 10.2");
			second.Run("press START");
			// PlayerPrefs is one static store. If the second host points it at its path, the
			// stub's setter clears memory and reloads the file, so 150 here comes from disk.
			Assert.Equal(150, PlayerPrefs.GetInt("PLAYER_SHURIKEN_TOTAL"));
			Assert.NotNull(second.FindButton("!"));
		}
	}
}
