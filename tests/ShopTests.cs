/*
 * Drives the shop (menu 3) and the level select (menu 4) of 02_menues. Menu stores the coins and
 * English, loads the scene, keeps the _guiMenuManager and forces the chosen menu. Checks read coin
 * and item counts in PlayerPrefs, the b_requesterActive flag, drawn texts and Apsalar events.
 * ClickOn with an index picks one of several buttons that share a name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests : Harness
{
	_guiMenuManager manager;

	void Menu(int menu, int coins)
	{
		PlayerPrefs.SetInt("itemCoins", coins);
		PlayerPrefs.SetInt("language", 1);
		Play("02_menues");
		manager = Find<_guiMenuManager>();
		manager.i_activeMenu = menu;
		Do("wait 0.1");
	}

	[Fact]
	public void BuyingBombsAndPortalsSpendsCoinsAndCountsThem()
	{
		Menu(3, 3000);
		ClickOn("but_menu_shop_cat_bombs");
		Assert.NotNull(Drawn("el_shop_items_bombs"));
		// Bomb button 0 costs 600 for 5 bombs: coins go from 3000 to 2400 and bombs from 2 to 7.
		// Portal button 2 costs 2100 for 25 portals: 27 portals, 300 coins left.
		ClickOn("but_menu_shop_buy", 0);
		Assert.Equal(7, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(2400, PlayerPrefs.GetInt("itemCoins"));
		Do("wait 0.05");
		Assert.NotNull(Drawn("x7"));
		ClickOn("but_menu_shop_cat_portals");
		ClickOn("but_menu_shop_buy", 2);
		Assert.Equal(27, PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(300, PlayerPrefs.GetInt("itemCoins"));
		// Skip(4) drops the four start-up events that the menu scene records first.
		Assert.Equal(new[] { "Bombs Bought: 5", "Portals Bought: 25" }, Apsalar.Events.Skip(4));
	}

	[Fact]
	public void TooFewCoinsOpensTheRequesterWhoseOkLeadsToTheShop()
	{
		// Portal button 1 costs more than 1000 coins, so nothing is bought and the requester
		// opens. Its OK leads to the shop even when menu 1 is active.
		Menu(3, 1000);
		ClickOn("but_menu_shop_cat_portals");
		ClickOn("but_menu_shop_buy", 1);
		Assert.True(manager.b_requesterActive);
		Assert.Equal(1000, PlayerPrefs.GetInt("itemCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemTeleport"));
		Do("wait 0.05");
		Assert.NotNull(Drawn("You dont have enogh Jellies. Get some more!"));
		manager.i_activeMenu = 1;
		ClickOn("but_menu_requester_ok");
		Assert.False(manager.b_requesterActive);
		Assert.Equal(3, manager.i_activeMenu);
	}

	[Fact]
	public void AClickBesideTheRequesterOnlyClosesIt()
	{
		// Unlocking a stage with 100 coins opens the German requester. A click away from it closes
		// it and stays on the level select.
		Menu(4, 100);
		PlayerPrefs.SetInt("language", 2);
		ClickOn("but_menu_levelUnlock");
		Assert.True(manager.b_requesterActive);
		Assert.Equal(0, PlayerPrefs.GetInt("stage2Active"));
		Do("wait 0.05");
		Assert.NotNull(Drawn("Du besitzt nicht genug Jellies. Hole dir jetzt mehr!"));
		Do("click 640 100");
		Assert.False(manager.b_requesterActive);
		Assert.Equal(4, manager.i_activeMenu);
	}

	[Fact]
	public void CoinPacksGoToBillingWhichAnswersUnpaid()
	{
		Menu(3, 0);
		// Button 3 is a coin pack. It goes to billing, which logs the purchase as unpaid and
		// leaves coins at 0. The options button still works afterwards.
		ClickOn("but_menu_shop_buy", 3);
		Assert.Contains("GoogleIAB purchase 25000_jelly: unpaid, nothing bought", Logs);
		Assert.Equal(0, PlayerPrefs.GetInt("itemCoins"));
		ClickOn("but_shared_options_small_dark");
		Assert.Equal(2, manager.i_activeMenu);
	}

	[Fact]
	public void ProEditionHidesCoinPacksAndIosGuiHidesPromoCodes()
	{
		// appiOSPro hides the coin packs and the promo codes, so bombs is the active category and
		// billing is never logged.
		Play("02_menues", () => Find<appType>().gameType = appType.appTypeList.appiOSPro);
		Find<_guiMenuManager>().i_activeMenu = 3;
		Do("wait 0.1");
		Assert.Null(Drawn("but_menu_shop_cat_coins"));
		Assert.Null(Drawn("but_menu_shop_cat_codes"));
		Assert.NotNull(Drawn("but_menu_shop_cat_bombs_active"));
		Assert.DoesNotContain(Logs, l => l.StartsWith("GoogleIAB"));
	}

	[Fact]
	public void LevelSelectShowsStarsAndOpensALevelThroughTheLoadingScreen()
	{
		// With S1L2 at 3 stars, two level buttons are open and 16 are closed. Clicking a closed
		// one stays in the menu; the open one plays sound 2 and loads through the animated loading
		// screen.
		PlayerPrefs.SetInt("S1L2_stars", 3);
		Menu(4, 0);
		Assert.Equal(2, GUI.Drawn.Count(d => d.content.StartsWith("but_shared_level_open")));
		Assert.NotNull(Drawn("but_shared_level_open_3star_light"));
		Assert.Equal(16, GUI.Drawn.Count(d => d.content == "but_shared_level_closed_dark"));
		Assert.NotNull(Drawn("2"));
		ClickOn("but_shared_level_closed_dark", 3);
		Do("wait 0.5");
		Assert.Equal("02_menues", Application.loadedLevelName);

		ClickOn("but_shared_level_open_3star_light");
		Assert.True(GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().isPlaying);
		Do("wait 0.4");
		Assert.Equal("S1L2", PlayerPrefs.GetString("LevelToLoad"));
		Assert.Equal("04_loadingScreen", Application.loadedLevelName);
		Do("wait 0.05");
		Assert.NotNull(Drawn("Loading   "));
		Do("wait 0.3");
		Assert.NotNull(Drawn("Loading.  "));
		Do("wait 1");
		Assert.Equal("S1L2", Application.loadedLevelName);
	}

	[Fact]
	public void BuyingAStageOpensItsFirstLevel()
	{
		// Stage button 1 costs 2500 coins, opens stage 3 with its first level and records the
		// purchase event.
		Menu(4, 2600);
		ClickOn("but_menu_levelUnlock", 1);
		Assert.Equal(1, PlayerPrefs.GetInt("stage3Active"));
		Assert.Equal(0, PlayerPrefs.GetInt("S3L1_stars", -1));
		Assert.Equal(100, PlayerPrefs.GetInt("itemCoins"));
		Assert.Contains("Stage 3 Bought", Apsalar.Events);
		Do("wait 0.05");
		Assert.NotNull(Drawn("el_levelScreen_stage3_active"));
	}

	[Fact]
	public void DraggingTheStripSnapsToTheNearestStage()
	{
		Menu(4, 0);
		// A 600 pixel drag to the left moves the strip 600 to 660 pixels. Within 8 seconds it
		// snaps so that stage 2 sits where stage 1 was, and dragging back restores stage 1.
		float stage1 = Drawn("el_levelScreen_stage1_active").rect.x;
		Do("drag 900 300 300 300", "wait 0.05");
		Assert.InRange(Drawn("el_levelScreen_stage1_active").rect.x, stage1 - 660, stage1 - 600);
		Do("wait 8");
		Assert.InRange(Drawn("el_levelScreen_stage2").rect.x, stage1 - 2, stage1 + 2);
		Assert.NotNull(Drawn("el_levelScreen_point_stage2"));
		Do("drag 300 300 800 300", "wait 8");
		Assert.InRange(Drawn("el_levelScreen_stage1_active").rect.x, stage1 - 2, stage1 + 2);
		Assert.NotNull(Drawn("el_levelScreen_point_stage1"));
	}

	[Fact]
	public void AStoredTargetStageIsHonouredAndStageFourLinksOut()
	{
		PlayerPrefs.SetInt("menuNo", 4);
		PlayerPrefs.SetInt("LevelSelectTargetPosition", 4);
		Play("02_menues");
		Do("wait 0.05");
		Assert.Equal(4, Find<_guiMenuManager>().i_activeMenu);
		// The stored target 4 brings stage 4 to this x within 12 seconds, shown with its page
		// point and social text.
		float stage1 = 221;
		Do("wait 12");
		Assert.InRange(Drawn("el_levelScreen_stage4").rect.x, stage1 - 2, stage1 + 2);
		Assert.NotNull(Drawn("el_levelScreen_point_stage4"));
		Assert.NotNull(Drawn("Want more?\\nFollow us on\\nFacebook and Twitter!"));
		ClickOn("but_levelScreen_facebook");
		ClickOn("but_levelScreen_twitter");
		Assert.Contains("OpenURL: https://twitter.com/ExampleGameStudio", Logs);
		Assert.Contains(Logs, l => l.StartsWith("OpenURL: http://www.gamestudio.example/"));
		ClickOn("but_shared_home_small_dark");
		Assert.Equal(1, Find<_guiMenuManager>().i_activeMenu);
	}
}
