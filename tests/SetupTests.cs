/*
 * Loads single components with Load, optionally setting up the GameObject first, and checks what
 * they write into PlayerPrefs. The components are the appType editions, gameType test builds, the
 * promoCodeParser payload, guiTextLocalisazion texts and _audioMaster volumes. Each grant test
 * loads twice and changes a value in between, to show the grant happens only once. Localisation
 * and audio changes are checked after stepping Engine.Frame or Engine.Run.
 */
using UnityEngine;
using Xunit;

public class SetupTests : Harness
{
	[Fact]
	public void FreeEditionGrantsTwoOfEachOnceAndSetsDropRates()
	{
		// The default edition is free: two bombs and two portals, drop rates 40 and 10, and stage
		// 2 closed.
		Load(null, typeof(appType));
		Assert.Equal(0, PlayerPrefs.GetInt("ProVersion"));
		Assert.Equal(0, PlayerPrefs.GetInt("iOSGui"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(2, PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(40, PlayerPrefs.GetInt("DropRateUniques"));
		Assert.Equal(10, PlayerPrefs.GetInt("DropRateCoins"));
		Assert.Equal(0, PlayerPrefs.GetInt("stage2Active"));

		// The second load keeps the spent bomb count at 0.
		PlayerPrefs.SetInt("itemBomb", 0);
		Load(null, typeof(appType));
		Assert.Equal(0, PlayerPrefs.GetInt("itemBomb"));
	}

	[Theory]
	[InlineData(appType.appTypeList.appAndroidPro, 0, 0)]
	[InlineData(appType.appTypeList.appAndroidProSamsung, 0, 1)]
	[InlineData(appType.appTypeList.appiOSPro, 1, 0)]
	public void ProEditionsUnlockStagesAndGrantTenOfEachOnce(appType.appTypeList edition, int iosGui, int samsung)
	{
		// Stars already earned in stage 2 are kept. Stage 3 opens with its first level, ten of
		// each item are granted, and the drop rates become 20 and 30. The edition decides iOSGui
		// and SamsungVersion.
		PlayerPrefs.SetInt("S2L1_stars", 3);
		PlayerPrefs.SetInt("stage2Active", 1);
		Load(go => go.GetComponent<appType>().gameType = edition, typeof(appType));
		Assert.Equal(1, PlayerPrefs.GetInt("ProVersion"));
		Assert.Equal(iosGui, PlayerPrefs.GetInt("iOSGui"));
		Assert.Equal(samsung, PlayerPrefs.GetInt("SamsungVersion"));
		Assert.Equal(3, PlayerPrefs.GetInt("S2L1_stars"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage3Active"));
		Assert.Equal(0, PlayerPrefs.GetInt("S3L1_stars", -1));
		Assert.Equal(10, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(20, PlayerPrefs.GetInt("DropRateUniques"));
		Assert.Equal(30, PlayerPrefs.GetInt("DropRateCoins"));

		PlayerPrefs.SetInt("itemTeleport", 1);
		Load(go => go.GetComponent<appType>().gameType = edition, typeof(appType));
		Assert.Equal(1, PlayerPrefs.GetInt("itemTeleport"));
	}

	[Fact]
	public void TestflightGrantsOnceAndOtherPlatformsChangeNothing()
	{
		// gameType with its default appType writes nothing. appiOSTestflight opens stages 2 and 3
		// and grants ten bombs and ten portals, only on the first load.
		Load(null, typeof(gameType));
		Assert.False(PlayerPrefs.HasKey("itemBomb"));

		Load(go => go.GetComponent<gameType>().appType = gameType.appTypeList.appiOSTestflight, typeof(gameType));
		Assert.Equal(1, PlayerPrefs.GetInt("stage2Active"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage3Active"));
		Assert.Equal(10, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(10, PlayerPrefs.GetInt("itemTeleport"));
		PlayerPrefs.SetInt("itemBomb", 4);
		Load(go => go.GetComponent<gameType>().appType = gameType.appTypeList.appiOSTestflight, typeof(gameType));
		Assert.Equal(4, PlayerPrefs.GetInt("itemBomb"));
	}

	[Fact]
	public void PromoPayloadAddsToStoredTotalsAndUnlocksStage()
	{
		PlayerPrefs.SetInt("itemCoins", 100);
		PlayerPrefs.SetInt("itemBomb", 2);
		// Each #-separated part is a letter and a count. C adds coins, B adds bombs, P adds
		// portals and L opens that stage with its first level. The unknown X part changes nothing,
		// and stage 2 stays untouched.
		promoCodeParser.m_parseCode("C.500#B.5#P.3#L.3#X.9");
		Assert.Equal(600, PlayerPrefs.GetInt("itemCoins"));
		Assert.Equal(7, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(3, PlayerPrefs.GetInt("itemTeleport"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage3Active"));
		Assert.Equal(0, PlayerPrefs.GetInt("S3L1_stars", -1));
		Assert.False(PlayerPrefs.HasKey("stage2Active"));
	}

	[Fact]
	public void MalformedPromoCountThrowsAndSavesNothing()
	{
		// The count "lots" is not a number and throws. The L.2 part before it also leaves
		// stage2Active unset.
		Assert.Throws<System.FormatException>(() => promoCodeParser.m_parseCode("L.2#C.lots"));
		Assert.False(PlayerPrefs.HasKey("stage2Active"));
		Assert.False(PlayerPrefs.HasKey("itemCoins"));
	}

	[Theory]
	[InlineData(1, "Buy", "English")]
	[InlineData(2, "Kaufen", "Deutsch")]
	[InlineData(3, "Acquérir", "Francais")]
	[InlineData(4, "Compra", "Italiano")]
	[InlineData(5, "購入する", "日本語")]
	public void LocalisationWritesTheChosenLanguagesTexts(int language, string buy, string name)
	{
		PlayerPrefs.SetInt("language", language);
		Load(null, typeof(guiTextLocalisazion));
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(buy, PlayerPrefs.GetString("txtBuy"));
		Assert.Equal(name, PlayerPrefs.GetString("txtLanguage"));
	}

	[Fact]
	public void UnknownLanguageKeepsThePreviousTexts()
	{
		PlayerPrefs.SetInt("language", 2);
		Load(null, typeof(guiTextLocalisazion));
		Engine.Run(0.1f);
		// Language 9 sets no texts, so the texts written for language 2 remain.
		PlayerPrefs.SetInt("language", 9);
		Engine.Run(0.1f);
		Assert.Equal("Kaufen", PlayerPrefs.GetString("txtBuy"));
	}

	[Fact]
	public void AudioMasterTakesStoredVolumesAndFallsBackToFullWhenUnsetOrOutsideTheRange()
	{
		// A vol_sfx of 3 lies outside the accepted range and becomes 1. Speech volume has no
		// stored key and is 1. New stored values are picked up within two frames, and -1 again
		// falls back to 1.
		PlayerPrefs.SetFloat("vol_music", 0.2f);
		PlayerPrefs.SetFloat("vol_sfx", 3f);
		var master = Load(null, typeof(_audioMaster)).GetComponent<_audioMaster>();
		Assert.Equal(0.2f, master.f_volMusic);
		Assert.Equal(1f, master.f_volSFX);
		Assert.Equal(1f, master.f_volSpeach);

		PlayerPrefs.SetFloat("vol_music", 0.7f);
		PlayerPrefs.SetFloat("vol_sfx", -1f);
		Engine.Frame();
		Engine.Frame();
		Assert.Equal(0.7f, master.f_volMusic);
		Assert.Equal(1f, master.f_volSFX);
	}
}
