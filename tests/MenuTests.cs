/*
 * Covers the start-up scenes and the 02_menues scene: splash and title timing, first-start
 * defaults, menu switching through _guiMenuManager.i_activeMenu, volume sliders, the language
 * cycle, session-time reporting, debug keys and two test scripts. Many tests set i_activeMenu
 * directly and wait 0.1 so that the menu is drawn before they click in it. Play takes an optional
 * callback, used here to change the appType edition in the loaded scene.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Harness
{
	[Fact]
	public void StartUpFadesTheSplashThenShowsTheTitleForSevenSeconds()
	{
		// The splash spinner turns and the title scene loads between 1 and 3.5 seconds. The title
		// then stays for seven seconds of its own level time.
		Play("00_splashScreen");
		var spinner = GameObject.Find("loadingSpinner").transform;
		Do("wait 1");
		Assert.NotEqual(0f, spinner.rotation.z);
		Assert.Equal("00_splashScreen", Application.loadedLevelName);
		Do("wait 2.5");
		Assert.Equal("01_gameTitleScreen", Application.loadedLevelName);
		// Time.timeSinceLevelLoad counts from the title's load, so this wait ends at 6.9 seconds
		// into the title. The next 0.15 seconds pass seven, and the menu loads.
		Do("wait " + (6.9f - Time.timeSinceLevelLoad).ToString(CultureInfo.InvariantCulture));
		Assert.Equal("01_gameTitleScreen", Application.loadedLevelName);
		Do("wait 0.15");
		Assert.Equal("02_menues", Application.loadedLevelName);
	}

	[Fact]
	public void FirstMenuStartSetsUpTheGameAndReportsIt()
	{
		// On first start a German UI culture maps to language 2. The first start also stores
		// volumes 0.2 and 0.5, two bombs, drop rate 40 and an open first level.
		CultureInfo.CurrentUICulture = new CultureInfo("de-DE");
		Play("02_menues");
		Do("wait 0.1");
		Assert.Equal(2, PlayerPrefs.GetInt("language"));
		Assert.Equal(0.2f, PlayerPrefs.GetFloat("vol_music"));
		Assert.Equal(0.5f, PlayerPrefs.GetFloat("vol_sfx"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(40, PlayerPrefs.GetInt("DropRateUniques"));
		Assert.Equal(0, PlayerPrefs.GetInt("S1L1_stars", -1));
		// The review prompt is logged, and the four analytics events must arrive in exactly this
		// order.
		Assert.Contains(Logs, l => l.StartsWith("Review prompt: Rate This App"));
		Assert.Equal(new[] { "Audio Music is ON", "Audio SFX is ON", "Language: DE", "Android Pro Version" }, Apsalar.Events);
		Assert.NotNull(Drawn("but_shared_play_large_light"));
		// Escape on the main menu asks the engine to quit.
		Do("key Escape");
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void SamsungEditionAsksForNoReviewAndUnmappedLanguageStartsInEnglish()
	{
		CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
		// The appAndroidProSamsung edition logs no review prompt. The invariant culture has no
		// mapped language, so the game falls back to language 1.
		Play("02_menues", () => Find<appType>().gameType = appType.appTypeList.appAndroidProSamsung);
		Do("wait 0.1");
		Assert.DoesNotContain(Logs, l => l.StartsWith("Review prompt"));
		Assert.Equal(1, PlayerPrefs.GetInt("language"));
		Assert.Contains("Language: EN", Apsalar.Events);
	}

	[Fact]
	public void MainMenuButtonsSwitchMenusAndOpenTheSocialLinks()
	{
		Play("02_menues");
		var manager = Find<_guiMenuManager>();
		Do("wait 0.1");
		Assert.NotNull(Drawn("bg_menu_logoMain"));
		Assert.NotNull(Drawn("bg_menu_foilage"));
		// Each social button logs an OpenURL call.
		ClickOn("but_levelScreen_twitter_green");
		ClickOn("but_mainMenu_facebook_green");
		Assert.Contains("OpenURL: https://twitter.com/ExampleStudio", Logs);
		Assert.Contains(Logs, l => l.StartsWith("OpenURL: http://www.studio.example/"));

		// Play switches to menu 4 and plays button sound type 2. The main logo gives way to the
		// shop foliage and a seven-digit counter.
		ClickOn("but_shared_play_large_light");
		Assert.Equal(4, manager.i_activeMenu);
		Assert.True(GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().isPlaying);
		Assert.Equal("\"0000000\"", Drawn("\"0000000\"").content);
		Assert.NotNull(Drawn("bg_menu_foilageShop"));
		Assert.Null(Drawn("bg_menu_logoMain"));

		// Menu 1 is forced before each click, so shop and options both open from the main menu:
		// the shop is menu 3 and options menu 2.
		manager.i_activeMenu = 1;
		Do("wait 0.1");
		ClickOn("but_shared_shop_small_dark");
		Assert.Equal(3, manager.i_activeMenu);
		manager.i_activeMenu = 1;
		Do("wait 0.1");
		ClickOn("but_shared_options_small_dark");
		Assert.Equal(2, manager.i_activeMenu);
		Assert.NotNull(Drawn("bg_menu_logoOptions"));
	}

	[Fact]
	public void AboutPanelFollowsTheHeldMouseAndSnapsBack()
	{
		Play("02_menues");
		Do("wait 0.5");
		// The tab's resting y is read first. Holding near its lower edge plays the about-up sound,
		// and a downward drag moves it more than 200 pixels. One second later it is back at rest.
		float rest = Drawn("el_menu_about").rect.y;
		var tab = Drawn("el_menu_about").rect;
		Do($"hold {tab.center.x} {tab.y + tab.height - 10} 0.3");
		Assert.Contains(Object.FindObjectsOfType(typeof(AudioSource)).Cast<AudioSource>(), s => s.name == "sound_aboutUp(Clone)");
		Do("drag 990 100 990 400 0.3");
		Assert.True(Drawn("el_menu_about").rect.y > rest + 200);
		Do("wait 1");
		Assert.Equal(rest, Drawn("el_menu_about").rect.y, 0);
	}

	[Fact]
	public void OptionsSlidersStoreVolumesThatTheSourcesFollow()
	{
		Play("02_menues");
		Find<_guiMenuManager>().i_activeMenu = 2;
		Do("wait 0.1");
		var music = GUI.Drawn.First(d => d.kind == "slider").rect;
		var sfx = GUI.Drawn.Last(d => d.kind == "slider").rect;
		// A click three quarters along the first slider stores music volume 0.75. A click at the
		// left end of the last slider stores 0 for effects. _audioMaster and the music and button
		// sources take the new values.
		Do($"click {music.x + music.width * 0.75f} {music.center.y}", $"click {sfx.x} {sfx.center.y}", "wait 0.1");
		Assert.Equal(0.75f, PlayerPrefs.GetFloat("vol_music"), 2);
		Assert.Equal(0f, PlayerPrefs.GetFloat("vol_sfx"), 2);
		var master = Find<_audioMaster>();
		Assert.Equal(0.75f, master.f_volMusic, 2);
		Assert.Equal(0.75f, GameObject.Find("_musicMenu").GetComponent<AudioSource>().volume, 2);
		Assert.Equal(0f, GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().volume, 2);
	}

	[Fact]
	public void LanguageButtonStepsThroughTheFiveLanguagesAndBack()
	{
		PlayerPrefs.SetInt("language", 1);
		Play("02_menues");
		Find<_guiMenuManager>().i_activeMenu = 2;
		Do("wait 0.1");
		// The language button has an empty label, so ClickOn("") hits it. Each click moves on one
		// language, stores its id and name and draws that language's panel, wrapping from 5 back
		// to 1.
		foreach (var (id, panel, name) in new[] { (2, "de", "Deutsch"), (3, "fr", "Francais"), (4, "it", "Italiano"), (5, "jp", "日本語"), (1, "en", "English") })
		{
			ClickOn("");
			Do("wait 0.05");
			Assert.Equal(id, PlayerPrefs.GetInt("language"));
			Assert.Equal(name, PlayerPrefs.GetString("txtLanguage"));
			Assert.NotNull(Drawn("el_shared_gameoptions_" + panel));
		}
		ClickOn("but_shared_home_small_dark");
		Assert.Equal(1, Find<_guiMenuManager>().i_activeMenu);
		Assert.True(GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().isPlaying);
	}

	[Theory]
	[InlineData(299, "Session Time: 0-5 Minutes")]
	[InlineData(300, "Session Time: 5-10 Minutes")]
	[InlineData(4000, "Session Time: 60-120 Minutes")]
	public void PauseStoresTheSessionTimeThatTheNextMenuStartReports(int seconds, string expected)
	{
		Play("02_menues");
		// Subtracting Time.time makes the pause land 0.05 seconds after the given second. Pause
		// stores the whole seconds, and the next menu start reports the band and resets the value
		// to 0. The cases 299 and 300 sit on either side of the five-minute edge.
		Do($"wait {seconds - Time.time + 0.05f}", "pause");
		Assert.Equal(seconds, PlayerPrefs.GetInt("SessionTime"));
		Apsalar.Events.Clear();
		Do("load 02_menues", "wait 0.05");
		Assert.Contains(expected, Apsalar.Events);
		Assert.Equal(0, PlayerPrefs.GetInt("SessionTime"));
	}

	[Fact]
	public void DebugKeysResetAndUnlock()
	{
		Play("02_menues");
		// U opens the last stage-3 level and stage 3. R then writes -1 into S3L18_stars and stores
		// 0 for S1L1_stars, itemBomb and stage2Active instead of deleting them.
		Do("wait 0.1", "key U");
		Assert.Equal(0, PlayerPrefs.GetInt("S3L18_stars", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("stage3Active"));
		Do("key R");
		Assert.Equal(-1, PlayerPrefs.GetInt("S3L18_stars"));
		Assert.Equal(0, PlayerPrefs.GetInt("S1L1_stars", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("itemBomb", -1));
		Assert.Equal(0, PlayerPrefs.GetInt("stage2Active", -1));
	}

	[Fact]
	public void TestScriptsRollDiceAndSendAnEvent()
	{
		Play("02_menues");
		Logs.Clear();
		// While A is held for 0.5 seconds, RandomTest logs dice rolls; at least 25 numeric lines,
		// each from 1 to 10, are expected. The Send events button of the Example script records
		// one event.
		Do("add RandomTest", "key A 0.5");
		var rolls = Logs.Where(l => int.TryParse(l, out _)).Select(int.Parse).ToList();
		Assert.True(rolls.Count >= 25);
		Assert.All(rolls, r => Assert.InRange(r, 1, 10));
		Do("add Example", "wait 0.05");
		ClickOn("Send events");
		Assert.Contains("BUTTON PRESSED IPAD", Apsalar.Events);
	}
}
