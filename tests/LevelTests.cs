/*
 * Drives level scenes and the winner screen through the harness. Each test loads a scene with
 * Play, advances it with Do command strings such as wait, key, click, hold and drag, then checks
 * positions, drawn GUI entries, sounds, PlayerPrefs and Apsalar.Events. Level and Winner are the
 * two setup paths. Level keeps the scene's _gameState in state, so tests can read or overwrite its
 * timer, push count and revert count. Tests change fields such as cube type, tag, timer or reverts
 * between moves to steer the scene into one branch.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : Harness
{
	/// <summary>
	/// Level sets this after each Play. A scene reloaded through a button has its own _gameState,
	/// so the replay test looks it up again with Find.
	/// </summary>
	_gameState state;

	/// <summary>
	/// Language 1 is stored before Play, so the scene starts in English. The default 2.1 second
	/// wait covers the two-second lock on input; the first test waits only 1.5 seconds to see that
	/// lock.
	/// </summary>
	void Level(string name = "S1L2", float wait = 2.1f)
	{
		PlayerPrefs.SetInt("language", 1);
		Play(name);
		state = Find<_gameState>();
		// The invariant culture keeps the decimal point in the command, whatever the current
		// culture is.
		Do("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	/// <summary>
	/// Both helpers search by name on every call, so after a reload they find the objects of the
	/// new scene.
	/// </summary>
	static Vector3 At(string name) => GameObject.Find(name).transform.position;
	static AudioSource Sound(string name) => GameObject.Find(name).GetComponent<AudioSource>();
	/// <summary>
	/// After each key there is a 0.4 second wait, so one roll lands before the next key or check.
	/// </summary>
	void Move(params string[] keys) { foreach (var k in keys) Do("key " + k, "wait 0.4"); }

	[Fact]
	public void ControlComesAfterTwoSecondsAndTheClockRunsFromTheFirstMove()
	{
		// After only 1.5 seconds input is still locked, so the right arrow below is ignored and
		// the cube stays on its start cell.
		Level(wait: 1.5f);
		Move("RightArrow");
		Assert.Equal(new Vector3(-3.5f, 0.5f, 0.5f), At("cubePlayer"));
		// The clock still shows 01:00:00, because no accepted move has started it yet.
		Do("wait 1");
		Assert.NotNull(Drawn("01:00:00"));
		Assert.NotNull(Drawn("03"));
		Move("UpArrow");
		Assert.Equal(new Vector3(-3.5f, 0.5f, 1.5f), At("cubePlayer"));
		// The first accepted move starts the countdown from 60 seconds.
		Assert.True(state.f_lvlTime < 60f);
		// While more than 30 seconds remain, the time label has no colour set.
		Assert.Null(GUI.Drawn.First(d => d.content.StartsWith("\"00:5")).color);
		// Setting 30.05 and waiting 0.1 takes the time below 30, where the label turns red. The
		// push counter still reads 000; after one push in the next test it reads 001.
		state.f_lvlTime = 30.05f;
		Do("wait 0.1");
		Assert.Equal(Color.red, GUI.Drawn.First(d => d.content.StartsWith("\"00:29:")).color);
		Assert.NotNull(Drawn("000"));
	}

	[Fact]
	public void ThePlayerCubeRollsOnKeysAndPadAndPushesTheBlueCube()
	{
		Level();
		// The left arrow is refused on the start cell, so the position does not change.
		Move("LeftArrow");
		Assert.Equal(new Vector3(-3.5f, 0.5f, 0.5f), At("cubePlayer"));
		// Rolling right into the blue cube moves it one cell to x -1.5, counts one push and starts
		// both the cube sound and the wall sound.
		Move("RightArrow");
		Assert.Equal(new Vector3(-2.5f, 0.5f, 0.5f), At("cubePlayer"));
		Assert.Equal(-1.5f, At("cubeBlue").x, 1);
		Assert.Equal(1, state.i_lvlPushes);
		Assert.True(Sound("_audioCube").isPlaying);
		Assert.True(Sound("_audioWall").isPlaying);
		Assert.NotNull(Drawn("001"));
		// The first drawn entry of kind repeat is the pad button. Holding its centre for 0.05
		// seconds rolls the cube one cell in +z, the same as the up arrow.
		var up = GUI.Drawn.First(d => d.kind == "repeat").rect;
		Do($"hold {up.center.x} {up.center.y} 0.05", "wait 0.4");
		Assert.Equal(new Vector3(-2.5f, 0.5f, 1.5f), At("cubePlayer"));
	}

	[Fact]
	public void AStageThreeCubeIsPushedOnRatherThanRolledInto()
	{
		// In S3L1 the blue cube has the pushableCubeEndless type. The right arrow leaves the
		// player at -2.5 and the blue cube at -1.5, the same cells as in S1L2.
		Level("S3L1");
		Assert.Equal(_cubeBehavior.listCubeType.pushableCubeEndless, GameObject.Find("cubeBlue").GetComponent<_cubeBehavior>().cubeType);
		Move("RightArrow");
		Assert.Equal(-1.5f, At("cubeBlue").x, 1);
		Assert.Equal(new Vector3(-2.5f, 0.5f, 0.5f), At("cubePlayer"));
	}

	[Fact]
	public void ARollIntoAnotherPlayerCubeOrAPushAgainstAWallIsRefused()
	{
		Level();
		var blue = GameObject.Find("cubeBlue").GetComponent<_cubeBehavior>();
		// With the blue cube typed as playerCube, the left arrow also tries to roll it into the
		// player cube beside it. That roll is refused, so the blue cube stays in place with
		// direction none.
		blue.cubeType = _cubeBehavior.listCubeType.playerCube;
		Move("LeftArrow");
		Assert.Equal(new Vector3(-2.5f, 0.5f, 0.5f), At("cubeBlue"));
		Assert.Equal(_cubeBehavior.listDirection.none, blue.direction);
		// Once the blue cube is pushableCube again, this route goes around it and pushes it twice
		// in -z, to z -1.5. A further push against the wall is refused and adds no push.
		blue.cubeType = _cubeBehavior.listCubeType.pushableCube;
		Move("UpArrow", "RightArrow", "DownArrow", "DownArrow");
		Assert.Equal(2, state.i_lvlPushes);
		Move("DownArrow");
		Assert.Equal(2, state.i_lvlPushes);
		Assert.Equal(new Vector3(-2.5f, 0.5f, -0.5f), At("cubePlayer"));
		Assert.Equal(-1.5f, At("cubeBlue").z, 1);
		// This key is checked without a wait: the refused push at once stretches the blue cube's
		// scale above 1.5 in y.
		Do("key DownArrow");
		Assert.True(GameObject.Find("cubeBlue").transform.localScale.y > 1.5f);
	}

	[Fact]
	public void RevertUndoesTheLastPushWhileRevertsAreLeft()
	{
		Level();
		Do("click 1230 439", "wait 0.3");
		Assert.Equal(3, state.i_lvlReverts);
		Move("RightArrow");
		Assert.Equal(1, state.i_lvlPushes);
		// R undoes the last push. It spawns a revert sound object, and after a second the push
		// count, the revert count and both cubes are back at their earlier values.
		Move("R");
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.name == "sound_revert(Clone)");
		Do("wait 1");
		Assert.Equal(0, state.i_lvlPushes);
		Assert.Equal(2, state.i_lvlReverts);
		Assert.Equal(new Vector3(-3.5f, 0.5f, 0.5f), At("cubePlayer"));
		Assert.Equal(-2.5f, At("cubeBlue").x, 1);
		Move("RightArrow");
		// The mini revert button does the same as the R key and uses up another revert.
		ClickOn("but_inGameMenu_revert_mini_dark");
		Do("wait 1");
		Assert.Equal(0, state.i_lvlPushes);
		Assert.Equal(1, state.i_lvlReverts);

		// With no reverts left, R is ignored and the push stays counted.
		state.i_lvlReverts = 0;
		Move("RightArrow", "R");
		Assert.Equal(1, state.i_lvlPushes);
	}

	[Fact]
	public void ASwipeTurnsTheCameraAndTheControlsFollow()
	{
		Level();
		// A horizontal drag turns the camera, setting i_turnStatus to 2 and moving the camera to x
		// -7. The right arrow then rolls the cube in -z, and the pad button rolls it in +x.
		Do("drag 100 300 500 300 0.3", "wait 1.5");
		Assert.Equal(2, Find<_camTwister>().i_turnStatus);
		Assert.Equal(-7f, At("Main Camera").x, 0);
		Move("RightArrow");
		Assert.Equal(new Vector3(-3.5f, 0.5f, -0.5f), At("cubePlayer"));
		var up = GUI.Drawn.First(d => d.kind == "repeat").rect;
		Do($"hold {up.center.x} {up.center.y} 0.05", "wait 0.4");
		Assert.Equal(new Vector3(-2.5f, 0.5f, -0.5f), At("cubePlayer"));
	}

	[Fact]
	public void HoldingTheBlueCubeOnItsCheckpointForASecondWinsTheLevel()
	{
		Level();
		// Two rights push the blue cube onto the checkpoint. The checkpoint reports success at
		// once and shows its lock, but the win comes only later.
		Move("RightArrow", "RightArrow");
		var goal = Find<_checkPoint>();
		Assert.True(goal.b_success);
		Assert.True(Sound("_audioCheckpointSuccess").isPlaying);
		Assert.True(goal.tr_checkpointLocked_1.gameObject.activeSelf);
		Assert.False(state.b_gameWon);
		// Pressing R while the cube is on the checkpoint leaves the pushes at 2 and spends no
		// revert. The win is set within the next half second.
		Move("R");
		Assert.Equal(2, state.i_lvlPushes);
		Do("wait 0.5");
		Assert.True(state.b_gameWon);
		Assert.True(Sound("_audioGameEnd").isPlaying);
		// After the win, either the player cube has risen above y 0.6 or a cubeJumpingTwist
		// component exists.
		Assert.True(At("cubePlayer").y > 0.6f || Find<cubeJumpingTwist>() != null);
		// The win writes the result for the winner screen: pushes equal to the perfect count, all
		// three reverts left, none used, the level name, and 57 to 59 seconds remaining.
		Assert.Equal(2, PlayerPrefs.GetInt("pushes"));
		Assert.Equal(2, PlayerPrefs.GetInt("pushesPerfect"));
		Assert.Equal(3, PlayerPrefs.GetInt("revertsLeft"));
		Assert.Equal(0, PlayerPrefs.GetInt("revertUsed"));
		Assert.Equal("S1L2", PlayerPrefs.GetString("lastLevel"));
		Assert.InRange(PlayerPrefs.GetInt("levelTime"), 57, 59);
		// The switch to the winner screen happens between 1.4 and 2.1 seconds later.
		Do("wait 1.4");
		Assert.Equal("S1L2", Application.loadedLevelName);
		Do("wait 0.7");
		Assert.Equal("03_levelWinnerScreen", Application.loadedLevelName);
	}

	[Fact]
	public void AnotherColourOnTheCheckpointPlaysTheFailSound()
	{
		Level();
		// Retagged as CubeOrange, the blue cube occupies the checkpoint without success. Over 1.5
		// seconds the fail sound plays exactly once and no win follows.
		GameObject.Find("cubeBlue").tag = "CubeOrange";
		Move("RightArrow", "RightArrow");
		Do("wait 1.5");
		Assert.False(Find<_checkPoint>().b_success);
		Assert.True(Find<_checkPoint>().b_occupied);
		Assert.Equal(1, Sound("_audioCheckpointFail").playCount);
		Assert.False(state.b_gameWon);
	}

	/// <summary>
	/// Seeds the PlayerPrefs keys that a win writes and then loads the winner screen. The fixed
	/// values are pushesPerfect 2, one revert left, 40 seconds, 30 collected coins and 100 coins
	/// held. If best is below 0, the level's stars key is left unset.
	/// </summary>
	void Winner(string level, int pushes, int revertUsed, int best = -1)
	{
		PlayerPrefs.SetInt("language", 1);
		PlayerPrefs.SetString("lastLevel", level);
		PlayerPrefs.SetInt("pushes", pushes);
		PlayerPrefs.SetInt("pushesPerfect", 2);
		PlayerPrefs.SetInt("revertsLeft", 1);
		PlayerPrefs.SetInt("revertUsed", revertUsed);
		PlayerPrefs.SetInt("levelTime", 40);
		PlayerPrefs.SetInt("CollectedCoinsIngame", 30);
		PlayerPrefs.SetInt("itemCoins", 100);
		if (best >= 0) PlayerPrefs.SetInt(level + "_stars", best);
		Play("03_levelWinnerScreen");
	}

	[Fact]
	public void WinnerScreenCountsTheScoreShowsTheStarsAndOpensTheNextLevel()
	{
		// S2L5 is won with 3 pushes against a perfect 2 and one revert used; the previous best is
		// 2 stars.
		Winner("S2L5", 3, 1, 2);
		Do("wait 0.3");
		// Within 0.3 seconds the 30 collected coins are added to the 100 held.
		Assert.Equal(130, PlayerPrefs.GetInt("itemCoins"));
		// The points label counts up and reaches 2000 by half a second.
		Assert.NotNull(GUI.Drawn.FirstOrDefault(d => d.content.StartsWith("\"Points ") && d.content != "\"Points 2000\""));
		Do("wait 0.2");
		Assert.NotNull(Drawn("Points 2000"));
		// The stars light one after another. The success star glows by about 1.3 seconds; the
		// reverts star never glows, because a revert was used.
		Assert.Null(Drawn("el_winnerScreen_icon_star_success_glow"));
		Do("wait 0.8");
		Assert.NotNull(Drawn("el_winnerScreen_icon_star_success_glow"));
		Assert.Null(Drawn("el_winnerScreen_icon_star_reverts_glow"));
		Do("wait 1");
		Assert.NotNull(Drawn("el_winnerScreen_text_welldone"));
		// The stored result stays at 2 stars. The next level's stars key is created with 0, which
		// opens that level.
		Assert.Equal(2, PlayerPrefs.GetInt("S2L5_stars"));
		Assert.Equal(0, PlayerPrefs.GetInt("S2L6_stars", -1));
		Assert.DoesNotContain("S2L5 No Reverts Used", Apsalar.Events);
		// Play stores the next level as LevelToLoad, goes to the loading screen and resets the
		// collected coin count.
		ClickOn("but_shared_play_large_light");
		Do("wait 0.4");
		Assert.Equal("S2L6", PlayerPrefs.GetString("LevelToLoad"));
		Assert.Equal("04_loadingScreen", Application.loadedLevelName);
		Assert.Equal(0, PlayerPrefs.GetInt("CollectedCoinsIngame"));
	}

	[Fact]
	public void APerfectRunEarnsThreeStarsAndReplayOrHomeLeave()
	{
		// S1L5 already has 2 stars; opening it after the S1L4 win must not lower that.
		PlayerPrefs.SetInt("S1L5_stars", 2);
		Winner("S1L4", 2, 0, 1);
		Do("wait 4");
		Assert.Equal(2, PlayerPrefs.GetInt("S1L5_stars"));
		Assert.NotNull(Drawn("el_winnerScreen_icon_star_reverts_glow"));
		Assert.NotNull(Drawn("el_winnerScreen_icon_star_moves_glow"));
		// Pushes equal to the perfect count and no revert used give all three stars and the Solved
		// Perfectly event.
		Assert.Equal(3, PlayerPrefs.GetInt("S1L4_stars"));
		Assert.Contains("S1L4 Solved Perfectly", Apsalar.Events);
		ClickOn("but_shared_replay_small_dark");
		Do("wait 0.4");
		Assert.Equal("S1L4", PlayerPrefs.GetString("LevelToLoad"));
		// Without a best value, the second Winner call keeps the stored 3 stars. Home then targets
		// the menu scene.
		Winner("S1L4", 2, 0);
		Do("wait 4");
		ClickOn("but_shared_home_small_dark");
		Do("wait 0.4");
		Assert.Equal("02_menues", PlayerPrefs.GetString("LevelToLoad"));
	}

	[Fact]
	public void TheLastLevelOfAStageAimsTheLevelSelectAtTheNextStage()
	{
		// S1L18 ends stage 1. The screen points the level select at stage 2 on menu 4 and creates
		// no S1L19 key; Play then opens the menu scene on menu 4.
		Winner("S1L18", 5, 1);
		Do("wait 4");
		Assert.Equal(2, PlayerPrefs.GetInt("LevelSelectTargetPosition"));
		Assert.Equal(4, PlayerPrefs.GetInt("menuNo"));
		Assert.False(PlayerPrefs.HasKey("S1L19_stars"));
		ClickOn("but_shared_play_large_light");
		Do("wait 1.5");
		Assert.Equal("02_menues", Application.loadedLevelName);
		Do("wait 0.1");
		Assert.Equal(4, Find<_guiMenuManager>().i_activeMenu);
	}

	[Fact]
	public void WhenTheClockRunsOutTheLoserDialogOffersReplayAndHome()
	{
		Level();
		// The move starts the clock, so the half second set next can run out within the 0.6 second
		// wait.
		Move("UpArrow");
		state.f_lvlTime = 0.5f;
		Do("wait 0.6");
		Assert.True(state.b_gameOver);
		Assert.Contains("S1L2 Lost", Apsalar.Events);
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.name == "sound_looser(Clone)");
		// The replay button grows over two seconds, so its width is read before and after.
		float small = Drawn("but_looser_replay").rect.width;
		Do("wait 2");
		Assert.True(Drawn("but_looser_replay").rect.width > small);
		ClickOn("but_looser_replay");
		Do("wait 0.6");
		Assert.Equal("S1L2", Application.loadedLevelName);
		Assert.False(Find<_gameState>().b_gameOver);
		// The reloaded scene has its own _gameState. Zeroing its timer brings the loser dialog
		// back for the Home check.
		Find<_gameState>().f_lvlTime = 0;
		Do("wait 3");
		ClickOn("but_looser_home");
		Do("wait 0.6");
		Assert.Equal("02_menues", Application.loadedLevelName);
	}

	[Fact]
	public void PauseShowsTheOverlayThatContinuesReplaysOrExits()
	{
		Level();
		// The language changes after the level has loaded, and the pause overlay still draws the
		// French panel, so it reads the setting when it opens.
		PlayerPrefs.SetInt("language", 3);
		ClickOn("but_inGameMenu_pause_mini_dark");
		Assert.True(state.b_gamePaused);
		Do("wait 0.1");
		Assert.NotNull(Drawn("el_inGameOptions_fr"));
		Assert.Equal(2, GUI.Drawn.Count(d => d.kind == "slider"));
		Assert.Null(Drawn("but_inGameMenu_pause_mini_dark"));
		ClickOn("but_shared_play_large_light");
		Assert.False(state.b_gamePaused);
		Do("wait 0.1");
		ClickOn("but_inGameMenu_pause_mini_dark");
		Do("wait 0.1");
		// Replay records the Reloaded event and goes through the loading screen back to the level.
		ClickOn("but_shared_replay_small_dark");
		Do("wait 0.4");
		Assert.Contains("S1L2 Reloaded", Apsalar.Events);
		Assert.Equal("04_loadingScreen", Application.loadedLevelName);
		Do("wait 1.1");
		Assert.Equal("S1L2", Application.loadedLevelName);
		Do("wait 0.1");
		ClickOn("but_inGameMenu_pause_mini_dark");
		Do("wait 0.1");
		ClickOn("but_shared_exit_small_dark");
		Do("wait 1.5");
		Assert.Equal("02_menues", Application.loadedLevelName);
	}

	[Fact]
	public void TheTutorialPausesTheFirstLevelUntilItsPagesArePassed()
	{
		// S1L1 starts paused behind the tutorial. Three forward clicks pass its pages, unpause the
		// level and remove the ShowTutorial component.
		Level("S1L1");
		Assert.True(state.b_gamePaused);
		Assert.NotNull(Drawn("tutorial_page1"));
		ClickOn("tutorial_arrowForward");
		Assert.NotNull(Drawn("tutorial_page2"));
		ClickOn("tutorial_arrowForward");
		ClickOn("tutorial_arrowForward");
		Do("wait 0.1");
		Assert.False(state.b_gamePaused);
		Assert.Null(Find<ShowTutorial>());

		// The skip arrow ends the tutorial at once, and the level then takes input.
		Level("S1L1");
		ClickOn("tutorial_arrowSkip");
		Do("wait 0.1");
		Assert.False(state.b_gamePaused);
		Move("UpArrow");
		Assert.Equal(new Vector3(-3.5f, 0.5f, 1.5f), At("cubePlayer"));
	}

	[Fact]
	public void ACubePushedIntoACornerIsReportedTrapped()
	{
		Level();
		// This route pushes the blue cube twice in -z and places the player to its right. Only the
		// final left push, into the corner, logs TRAPPED.
		Move("UpArrow", "RightArrow", "DownArrow", "DownArrow", "RightArrow", "DownArrow");
		Assert.DoesNotContain("TRAPPED", Logs);
		Move("LeftArrow");
		Assert.Contains("TRAPPED", Logs);
	}
}
