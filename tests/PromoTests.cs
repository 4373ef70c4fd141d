using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PromoTests : Harness, IDisposable
{
	readonly string table = Path.GetTempFileName();
	readonly PromoServer server;

	public PromoTests()
	{
		// Going by the parser checks in SetupTests, the SPRING payload adds 500 coins and 5 bombs
		// and opens stage 2.
		File.WriteAllLines(table, new[] { "SPRING C.500#B.5#L.2", "PROMO_CODE_PLACEHOLDER PROMO_SECRET_PLACEHOLDER" });
		server = new PromoServer(table);
		WWW.AddressMap[Program.PromoService] = server.Address;
	}

	public void Dispose()
	{
		WWW.AddressMap.Remove(Program.PromoService);
		server.Dispose();
		File.Delete(table);
	}

	void Redeem(string code)
	{
		Do("wait 0.05");
		ClickOn("el_shop_code_input");
		// Thirteen backspaces clear earlier input before the code is typed.
		Do("type \\b\\b\\b\\b\\b\\b\\b\\b\\b\\b\\b\\b\\b" + code);
		ClickOn("but_menu_requester_ok");
		Do("wait 0.1");
	}

	void PromoTab(int language)
	{
		PlayerPrefs.SetInt("language", language);
		PlayerPrefs.SetInt("itemCoins", 100);
		Play("02_menues");
		Find<_guiMenuManager>().i_activeMenu = 3;
		Do("wait 0.1");
		ClickOn("but_menu_shop_cat_codes");
	}

	[Fact]
	public void AValidCodeAppliesItsPayloadOnce()
	{
		PromoTab(1);
		Redeem("SPRING");
		// SPRING adds to the stored totals: 100 coins become 600, and the 2 first-start bombs
		// become 7. Stage 2 opens with its first level. A second redeem is refused and the coins
		// stay at 600.
		Assert.Equal(600, PlayerPrefs.GetInt("itemCoins"));
		Assert.Equal(7, PlayerPrefs.GetInt("itemBomb"));
		Assert.Equal(1, PlayerPrefs.GetInt("stage2Active"));
		Assert.Equal(0, PlayerPrefs.GetInt("S2L1_stars", -1));
		Assert.Contains("Promocode used: SPRING", Apsalar.Events);
		Assert.NotNull(Drawn("Code Valid!"));

		Redeem("SPRING");
		Assert.Equal(600, PlayerPrefs.GetInt("itemCoins"));
		Assert.NotNull(Drawn("Invalid Code"));
	}

	[Fact]
	public void AnUnknownCodeChangesNothing()
	{
		PromoTab(2);
		// An unknown code shows the German error and creates no key named after the code.
		Redeem("WINTER");
		Assert.Equal(100, PlayerPrefs.GetInt("itemCoins"));
		Assert.False(PlayerPrefs.HasKey("WINTER"));
		Assert.NotNull(Drawn("Falscher Code"));
	}

	[Fact]
	public void AnUnreachableServiceChangesNothing()
	{
		// Nothing listens on port 1 of the loopback address, so the request fails and is shown as
		// Invalid Code with nothing applied.
		WWW.AddressMap[Program.PromoService] = "http://127.0.0.1:1";
		PromoTab(1);
		Redeem("SPRING");
		Assert.Equal(100, PlayerPrefs.GetInt("itemCoins"));
		Assert.False(PlayerPrefs.HasKey("SPRING"));
		Assert.NotNull(Drawn("Invalid Code"));
	}

	[Fact]
	public void PromoCodeTestPrintsTheUnlockOnlyForItsSecret()
	{
		Play("02_menues");
		// promoCodeTest always logs that it finished, but it logs the unlock line only while the
		// table holds its expected secret line. After the table is rewritten without that line,
		// the unlock line is gone.
		Do("add promoCodeTest", "wait 0.1");
		Assert.Contains("Promo code check finished", Logs);
		Assert.Contains("GC2013-Promo Unlocked", Logs);

		File.WriteAllLines(table, new[] { "PROMO_CODE_PLACEHOLDER C.5" });
		Logs.Clear();
		Do("add promoCodeTest", "wait 0.1");
		Assert.Contains("Promo code check finished", Logs);
		Assert.DoesNotContain("GC2013-Promo Unlocked", Logs);
	}
}
