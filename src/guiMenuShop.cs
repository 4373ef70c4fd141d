/*
 * Draws the in-game shop menu with Unity's immediate-mode GUI while the menu manager's active menu
 * is 3, and lets the player switch between coin, bomb, portal and promo-code tabs. Each OnGUI call
 * first recomputes every size and then every rectangle from the current screen, so the layout
 * follows resolution changes; positions are built from sizes, so that order must hold. Bombs and
 * portals are bought with the coin balance kept in PlayerPrefs, coin packs go to the Android
 * billing plugin, and promo codes are checked by a coroutine against a web service. The
 * PlayerPrefs flags "ProVersion" and "iOSGui" hide the coin tab and the promo tab and pick one of
 * four upper-row layouts.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Must sit on the same GameObject as _guiMenuManager, because Start fetches it with
/// gameObject.GetComponent and OnGUI reads it on every call.
/// </summary>
public class guiMenuShop : MonoBehaviour {
	public GUISkin guiSkin;
	public GUISkin guiSkinPromo;
	public Font fontJelly;
	public Font fontRockwell;
	/// <summary>
	/// Set in Start; OnGUI reads its i_activeMenu to decide whether to draw and writes it to leave
	/// the shop, and the item shops set its b_requesterActive when coins run short.
	/// </summary>
	private _guiMenuManager menuManager;
	/// <summary>
	/// Holds the request of the most recent promo check; each OK click replaces it with a new
	/// request.
	/// </summary>
	private WWW web_receivedCode;
	
	// which shop to display
	private int i_activeShop = 1;
	
	// textures for backgrounds, headers and lower rows
	private Texture2D tex_elShop;
	private Texture2D tex_elShopHeader;
	private Texture2D tex_elLowerRow_coins;
	private Texture2D tex_elLowerRow_bombs;
	private Texture2D tex_elLowerRow_portals;
	private Texture2D tex_elLowerRow_promo;
	private Texture2D tex_elLowerRow_promoInput;
	
	// textures for upper row and home and options button
	private Texture2D tex_butHome;
	private Texture2D tex_butOptions;
	private Texture2D tex_butBuyItem;
	
	// textures for category buttons
	private Texture2D tex_butCoins;
	private Texture2D tex_butCoinsActive;
	private Texture2D tex_butBombs;
	private Texture2D tex_butBombsActive;
	private Texture2D tex_butPortals;
	private Texture2D tex_butPortalsActive;
	private Texture2D tex_butPromo;
	private Texture2D tex_butPromoActive;
	private Texture2D tex_butPromoOK;
	
	// promo code
	private string s_promoCode = string.Empty;
	
	// rectangle positions
	private Rect r_textCountBombs;
	private Rect r_textCountPortals;
	private Rect r_elShop;
	private Rect r_elShopHeader;
	private Rect r_elLowerRow;
	private Rect r_butHome;
	private Rect r_butOptions;
	private Rect r_butBuyItem_1;
	private Rect r_butBuyItem_2;
	private Rect r_butBuyItem_3;
	private Rect r_butBuyItem_4;
	private Rect r_elLowerRowPromoIcon;
	private Rect r_elLowerRowPromoText;
	private Rect r_elLowerRowPromoInput;
	private Rect r_elLowerRowPromoOk;
	private Rect r_butCoins;
	private Rect r_butBombs;
	private Rect r_butPortals;
	private Rect r_butPromo;
	
	// size vectors for all rects
	private Vector2 v2_sizeElShop = new Vector2(0f, 0f);
	private Vector2 v2_sizeElShopHeader = new Vector2(0f, 0f);
	private Vector2 v2_sizeElLowerRow = new Vector2(0f, 0f);
	private Vector2 v2_sizeButSmall = new Vector2(0f, 0f);
	private Vector2 v2_sizeButUpperRow = new Vector2(0f, 0f);
	private Vector2 v2_sizeButBuyItem = new Vector2(0f, 0f);
	private Vector2 v2_sizeTextCount = new Vector2(0f, 0f);
	private Vector2 v2_sizePromoCodeInput = new Vector2(0f, 0f);
	private Vector2 v2_sizePromoCodeText = new Vector2(0f, 0f);
	private Vector2 v2_sizePromoCodeIcon = new Vector2(0f, 0f);
	
	// method: start
	void Start() {
		
		// check for prior in-app purchase
		if (PlayerPrefs.GetInt("ProVersion") == 1) {
			// The coin tab is not drawn for pro players, so the default has to be a tab that is
			// visible for them.
			i_activeShop = 2; // this makes the bomb shop the default
		} else {
			i_activeShop = 1; // this makes the coins shop the default
		}
		
		// setup in-app purchases shop
		m_IAPSetup();
		
		// load textures
		m_loadTextures();
		
		// grab a reference to the menuManager
		menuManager = gameObject.GetComponent<_guiMenuManager>();
	}
	
	// method: setup in-app-billing (android)
	void m_IAPSetup() {
		// Billing is set up only for non-pro players; m_inAppBillingBuyItem checks ProVersion as
		// well, so a pro player never reaches the plugin's purchase call.
		if (PlayerPrefs.GetInt("ProVersion") == 0) {
			string publicKey = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(publicKey);
		}
	}
	
	// method: draw gui
	void OnGUI() {
		
		// draw if active
		if (menuManager.i_activeMenu == 3) {
			
			// calc sizes and positions
			m_calcSize();
			// Must follow m_calcSize, since every rectangle is built from the size vectors;
			// swapped, the rectangles would use the previous call's sizes, or zeros on the first
			// call.
			m_calcPositions();
			
			// draw generic gui stuff
			guiSkin.label.fontSize = (int)(v2_sizeButBuyItem.y * 0.47f);
			GUI.skin = guiSkin;
			GUI.DrawTexture(r_elShop, tex_elShop);
			GUI.DrawTexture(r_elShopHeader, tex_elShopHeader);
			
			// draw + react upper row (only if user hasn't upgraded to pro)
			if (PlayerPrefs.GetInt("ProVersion") == 0) {
				
				// coins
				if (i_activeShop == 1) {
					// The active tab is drawn as a button with its highlighted texture and the
					// click result is ignored, so clicking the current tab does nothing and plays
					// no sound.
					GUI.Button(r_butCoins, tex_butCoinsActive);
				} else if (GUI.Button(r_butCoins, tex_butCoins)) {
					i_activeShop = 1;
					m_playButtonSoundType_2();
				}
				
			}
			
			// bombs
			if (i_activeShop == 2) {
				GUI.Button(r_butBombs, tex_butBombsActive);
			} else if (GUI.Button(r_butBombs, tex_butBombs)) {
				i_activeShop = 2;
				m_playButtonSoundType_2();
			}
			
			// portals
			if (i_activeShop == 3) {
				GUI.Button(r_butPortals, tex_butPortalsActive);
			} else if (GUI.Button(r_butPortals, tex_butPortals)) {
				i_activeShop = 3;
				m_playButtonSoundType_2();
			}
			
			// draw + react upper row (only if we don't have iOS gui)
			if (PlayerPrefs.GetInt("iOSGui") == 0) {
				
				// promo (codes)
				if (i_activeShop == 4) {
					GUI.Button(r_butPromo, tex_butPromoActive);
				} else if (GUI.Button(r_butPromo, tex_butPromo)) {
					i_activeShop = 4;
					m_playButtonSoundType_2();
				}
				
			}
			
			// draw + react lower row 
			switch(i_activeShop) {
				case 1: m_shopCoins(); break;
				case 2: m_shopBombs(); break;
				case 3: m_shopPortals(); break;
				case 4: m_shopPromo(); break;
			}
			
			// draw text for counters
			GUI.skin.label.font = fontJelly;
			// Counters use a larger font, 0.8 of the buy-button height, 61 on a 1000-pixel-high
			// screen; font and size are set back to Rockwell and 0.47 right after, so the buy
			// labels below use the normal style.
			guiSkin.label.fontSize = (int)(v2_sizeButBuyItem.y * 0.8f);
			// Counts are read from PlayerPrefs on every call, so a purchase made earlier in the
			// same call already shows; a missing key reads as 0 and shows "x0".
			GUI.Label(r_textCountBombs, "x" + PlayerPrefs.GetInt("itemBomb").ToString());
			GUI.Label(r_textCountPortals, "x" + PlayerPrefs.GetInt("itemTeleport").ToString());
			GUI.skin.label.font = fontRockwell;
			guiSkin.label.fontSize = (int)(v2_sizeButBuyItem.y * 0.47f);
			
			// draw text for buy buttons (not in the promo shop)
			if (i_activeShop != 4) {
				// Drawn after the buy buttons in the shop methods so the text sits on top of their
				// textures; all four read the same localised "txtBuy" string.
				GUI.Label(r_butBuyItem_1, PlayerPrefs.GetString("txtBuy"));
				GUI.Label(r_butBuyItem_2, PlayerPrefs.GetString("txtBuy"));
				GUI.Label(r_butBuyItem_3, PlayerPrefs.GetString("txtBuy"));
				GUI.Label(r_butBuyItem_4, PlayerPrefs.GetString("txtBuy"));
			}
			
			// react on home and options button
			if (GUI.Button(r_butHome, tex_butHome)) {
				m_playButtonSoundType_1();
				// Changing the active menu makes the check at the top of OnGUI fail from the next
				// call on, so the shop stops drawing.
				menuManager.i_activeMenu = 1; // show the home menu
			}
			if (GUI.Button(r_butOptions, tex_butOptions)) {
				m_playButtonSoundType_1();
				menuManager.i_activeMenu = 2; // show the options menu
			}
		}
	}
	
	// METHOD: coins shop
	void m_shopCoins() {
		
		// draw background
		GUI.DrawTexture(r_elLowerRow, tex_elLowerRow_coins);
		
			// buyCoins_1
			if (GUI.Button(r_butBuyItem_1, tex_butBuyItem)) {
				m_playButtonSoundType_2();
				// The same product id goes to both purchase methods; the Android one calls the
				// billing plugin only when iOSGui and ProVersion are both 0, and this method
				// itself never changes the coin balance.
				m_inAppPurchaseBuyItem("3000_jelly");
				m_inAppBillingBuyItem("3000_jelly");
			}
			
			// buyCoins_2
			if (GUI.Button(r_butBuyItem_2, tex_butBuyItem)) {
				m_playButtonSoundType_2();
				m_inAppPurchaseBuyItem("7000_jelly");
				m_inAppBillingBuyItem("7000_jelly");
			}
			
			// buyCoins_3
			if (GUI.Button(r_butBuyItem_3, tex_butBuyItem)) {
				m_playButtonSoundType_2();
				m_inAppPurchaseBuyItem("12000_jelly");
				m_inAppBillingBuyItem("12000_jelly");
			}
			
			// buyCoins_4
			if (GUI.Button(r_butBuyItem_4, tex_butBuyItem)) {
				m_playButtonSoundType_2();
				m_inAppPurchaseBuyItem("25000_jelly");
				m_inAppBillingBuyItem("25000_jelly");
			}
		
	}
	
	// METHOD: bomb shop
	void m_shopBombs() {
		
		// draw background
		GUI.DrawTexture(r_elLowerRow, tex_elLowerRow_bombs);
		
		// buyBomb_1
		if (GUI.Button(r_butBuyItem_1, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			// Tiers cost 600, 1100, 2100 and 4000 coins for 5, 10, 25 and 50 bombs. The balance is
			// checked before anything is written, so with 1000 coins the first tier leaves 400
			// coins and adds 5 bombs, while the second tier changes nothing and raises the
			// requester.
			if (PlayerPrefs.GetInt("itemCoins") >= 600) {
				PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb") + 5);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 600);
				// Reports the bundle only after both PlayerPrefs writes are done.
				apsalarEventCollection.apsalarSend5BombsBought();
			} else {
				// On a short balance only the menu manager's requester flag is set; coins and
				// bombs stay as they are.
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyBomb_2
		if (GUI.Button(r_butBuyItem_2, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 1100) {
				PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb") + 10);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 1100);
				apsalarEventCollection.apsalarSend10BombsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyBomb_3
		if (GUI.Button(r_butBuyItem_3, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 2100) {
				PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb") + 25);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 2100);
				apsalarEventCollection.apsalarSend25BombsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyBomb_4
		if (GUI.Button(r_butBuyItem_4, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 4000) {
				PlayerPrefs.SetInt("itemBomb", PlayerPrefs.GetInt("itemBomb") + 50);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 4000);
				apsalarEventCollection.apsalarSend50BombsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
	}
	
	// METHOD: portal shop
	void m_shopPortals() {
		
		// draw background
		GUI.DrawTexture(r_elLowerRow, tex_elLowerRow_portals);
		
		// buyTele_1
		if (GUI.Button(r_butBuyItem_1, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			// Same four price tiers and quantities as the bomb shop, credited to "itemTeleport",
			// which the portal counter in OnGUI shows.
			if (PlayerPrefs.GetInt("itemCoins") >= 600) {
				PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport") + 5);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 600);
				apsalarEventCollection.apsalarSend5PortalsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyTele_2
		if (GUI.Button(r_butBuyItem_2, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 1100) {
				PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport") + 10);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 1100);
				apsalarEventCollection.apsalarSend10PortalsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyTele_3
		if (GUI.Button(r_butBuyItem_3, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 2100) {
				PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport") + 25);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 2100);
				apsalarEventCollection.apsalarSend25PortalsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
		
		// buyTele_4
		if (GUI.Button(r_butBuyItem_4, tex_butBuyItem)) {
			m_playButtonSoundType_2();
			if (PlayerPrefs.GetInt("itemCoins") >= 4000) {
				PlayerPrefs.SetInt("itemTeleport", PlayerPrefs.GetInt("itemTeleport") + 50);
				PlayerPrefs.SetInt("itemCoins", PlayerPrefs.GetInt("itemCoins") - 4000);
				apsalarEventCollection.apsalarSend50PortalsBought();
			} else {
				menuManager.b_requesterActive = true;
			}
		}
	}
		
	// METHOD: code shop
	void m_shopPromo() {
		
		// use the promo skin
		guiSkinPromo.label.fontSize = (int)(v2_sizeButBuyItem.y * 0.52f);
		guiSkinPromo.textField.fontSize = (int)(r_elLowerRowPromoInput.height * 0.7f);
		GUI.skin = guiSkinPromo;
		
		// get the right text
		string s_text = string.Empty;
		// Language values 1 to 5 pick a text; any other value leaves the label empty.
		switch(PlayerPrefs.GetInt("language")) {
			case 1: s_text = guiTextCollection.s_promoCodeText_en; break;
			case 2: s_text = guiTextCollection.s_promoCodeText_de; break;
			case 3: s_text = guiTextCollection.s_promoCodeText_fr; break;
			case 4: s_text = guiTextCollection.s_promoCodeText_it; break;
			case 5: s_text = guiTextCollection.s_promoCodeText_jp; break;
		}
		
		// draw stuff
		GUI.Label(r_elLowerRowPromoText, s_text);
		GUI.DrawTexture(r_elLowerRowPromoIcon, tex_elLowerRow_promo);
		// The input background is drawn first and the text field goes into the same rectangle on
		// top of it.
		GUI.DrawTexture(r_elLowerRowPromoInput, tex_elLowerRow_promoInput);
		// GUI.TextField returns the edited string on each call, so assigning it back is what keeps
		// the typed characters.
		s_promoCode = GUI.TextField(r_elLowerRowPromoInput, s_promoCode);
		
		// check input
		if (GUI.Button(r_elLowerRowPromoOk, tex_butPromoOK)) {
			// Each click starts its own check coroutine; the result arrives later and is written
			// into s_promoCode.
			StartCoroutine(m_checkCode());
		}
		
		// reset skin
		GUI.skin = guiSkin;
	}
	
	// METHOD:  check promocode
	IEnumerator m_checkCode() {
		
		// remember the entered code
		string s_usedCode = s_promoCode;
		
		// define the www object
		web_receivedCode = new WWW("http://www.promo-service.example/jellyjiggle/app_promocheck.php?code=" + WWW.EscapeURL(s_promoCode.ToString()));
					
		// wait for the response
		yield return web_receivedCode;
		
		// react on the received code (false or set of content)
		if (string.IsNullOrEmpty(web_receivedCode.error) && (web_receivedCode.text != "false") && (PlayerPrefs.GetInt(s_promoCode, -1) == -1)) {
			
			// parse the result
			promoCodeParser.m_parseCode(web_receivedCode.text);
			
			// add code to local list so it can't be used again
			PlayerPrefs.SetInt(s_promoCode, 1);
			
			// success msg
			switch(PlayerPrefs.GetInt("language")) {
				// Reached when the request had no error, the body was not "false" and the code had
				// no PlayerPrefs entry yet, which GetInt reports as the default -1; once stored
				// with 1, the same code fails next time. The success text replaces s_promoCode so
				// the field shows it, while s_usedCode keeps the typed code for the event report.
				case 1: s_promoCode = guiTextCollection.s_promoCodeSuccess_en; break;
				case 2: s_promoCode = guiTextCollection.s_promoCodeSuccess_de; break;
				case 3: s_promoCode = guiTextCollection.s_promoCodeSuccess_fr; break;
				case 4: s_promoCode = guiTextCollection.s_promoCodeSuccess_it; break;
				case 5: s_promoCode = guiTextCollection.s_promoCodeSuccess_jp; break;
			}
			
			// apsalar
			apsalarEventCollection.apsalarSendPromocodeUsed(s_usedCode);
			
		} else {
			
			// failed
			switch(PlayerPrefs.GetInt("language")) {
				// A request error, a "false" body or an already stored code all land here; the
				// failure text replaces the typed code in the field, and a language value outside
				// 1 to 5 leaves the field as it is.
				case 1: s_promoCode = guiTextCollection.s_promoCodeFailed_en; break;
				case 2: s_promoCode = guiTextCollection.s_promoCodeFailed_de; break;
				case 3: s_promoCode = guiTextCollection.s_promoCodeFailed_fr; break;
				case 4: s_promoCode = guiTextCollection.s_promoCodeFailed_it; break;
				case 5: s_promoCode = guiTextCollection.s_promoCodeFailed_jp; break;
			}
				
		}
		
		// end coroutine
			yield break;
	}
	
	// method: in-app purchase (IOS)
	void m_inAppPurchaseBuyItem(string s_item) {
		// nothing here so far
	}
	
	// method: in-app purchase (android)
	void m_inAppBillingBuyItem(string s_item) {
		// Both flags must be 0 before the plugin is called; GoogleIAB was initialised in Start
		// only when ProVersion was 0, and on the iOS GUI a buy click just plays its sound.
		if (PlayerPrefs.GetInt("iOSGui") == 0 && PlayerPrefs.GetInt("ProVersion") == 0) {
			GoogleIAB.purchaseProduct(s_item);
		}
	}
	
	// method: load textures
	void m_loadTextures() {
		
		// load shop images
		tex_elShop = Resources.Load("el_shop_bg") as Texture2D;
		// Resources.Load returns null for a missing asset and the as cast gives null for a
		// non-texture, so a wrong name leaves the field null.
		tex_elLowerRow_coins = Resources.Load("el_shop_items_coins") as Texture2D;
		tex_elLowerRow_bombs = Resources.Load("el_shop_items_bombs") as Texture2D;
		tex_elLowerRow_portals = Resources.Load("el_shop_items_portals") as Texture2D;
		tex_elShopHeader = Resources.Load("el_shop_header") as Texture2D;
		tex_elLowerRow_promo = Resources.Load("el_shop_items_codes") as Texture2D;
		tex_butPromo = Resources.Load("but_menu_shop_cat_codes") as Texture2D;
		tex_butPromoActive = Resources.Load("but_menu_shop_cat_codes_active") as Texture2D;
		// The promo OK button reuses the requester's OK texture.
		tex_butPromoOK = Resources.Load("but_menu_requester_ok") as Texture2D;
		tex_elLowerRow_promoInput = Resources.Load("el_shop_code_input") as Texture2D;
		
		// load button images
		tex_butHome = Resources.Load("but_shared_home_small_dark") as Texture2D;
		tex_butOptions = Resources.Load("but_shared_options_small_dark") as Texture2D;
		tex_butCoins = Resources.Load("but_menu_shop_cat_coins") as Texture2D;
		tex_butCoinsActive = Resources.Load("but_menu_shop_cat_coins_active") as Texture2D;
		tex_butBombs = Resources.Load("but_menu_shop_cat_bombs") as Texture2D;
		tex_butBombsActive = Resources.Load("but_menu_shop_cat_bombs_active") as Texture2D;
		tex_butPortals = Resources.Load("but_menu_shop_cat_portals") as Texture2D;
		tex_butPortalsActive = Resources.Load("but_menu_shop_cat_portals_active") as Texture2D;
		tex_butBuyItem = Resources.Load("but_menu_shop_buy") as Texture2D;
	}
	
	// method: calc dynamic sizes for all rects
	void m_calcSize() {
		// Sizes scale from Screen.height only, except the phone check below; on a 1000-pixel-high
		// screen the panel is 1288 by 700, the header 325.5 by 150 and the small buttons 100
		// square.
		v2_sizeElShop.x = Screen.height * 1.84f * 0.7f;
		v2_sizeElShop.y = Screen.height * 0.7f;
		v2_sizeElShopHeader.x = Screen.height * 0.15f * 2.17f;
		v2_sizeElShopHeader.y = Screen.height * 0.15f;
		v2_sizeButSmall.x = Screen.height * 0.10f;
		v2_sizeButSmall.y = Screen.height * 0.10f;
		v2_sizeElLowerRow.x = v2_sizeElShop.x * 0.9f;
		// The lower row keeps a 5.37 aspect: 0.9 of the panel wide, 1159.2, and 1159.2 / 5.37,
		// about 215.9, high on a 1000-pixel-high screen.
		v2_sizeElLowerRow.y = v2_sizeElShop.x * 0.9f / 5.37f;
		v2_sizeButUpperRow.x = v2_sizeElShop.y * 0.45f * 0.87f;
		v2_sizeButUpperRow.y = v2_sizeElShop.y * 0.45f;
		// Buy buttons are 0.22 of the lower row wide with a 0.3 height ratio, about 255 by 76.5 at
		// that height; several font sizes are derived from this height.
		v2_sizeButBuyItem.x = v2_sizeElLowerRow.x * 0.22f;
		v2_sizeButBuyItem.y = v2_sizeElLowerRow.x * 0.22f * 0.3f;
		v2_sizeTextCount.x = v2_sizeButUpperRow.x / 2;
		v2_sizeTextCount.y = v2_sizeButUpperRow.y * 0.2f;
		v2_sizePromoCodeInput.x = v2_sizeElShop.x * 0.35f;
		v2_sizePromoCodeInput.y = v2_sizeElLowerRow.y * 0.25f;
		v2_sizePromoCodeText.x = v2_sizePromoCodeInput.x * 1.5f;
		v2_sizePromoCodeText.y = v2_sizePromoCodeInput.y * 4f;
		// The promo icon is as wide as the lower row is high.
		v2_sizePromoCodeIcon.x = v2_sizeElLowerRow.y;
		v2_sizePromoCodeIcon.y = v2_sizeElLowerRow.y * 0.9f;

		// correct size of buttons on phones
		if (Screen.width < guiTextCollection.i_maxPhoneScreenWidth) {
			// Screens narrower than the phone limit get larger home and options buttons, 0.13
			// instead of 0.10 of the screen height; only these two buttons change.
			v2_sizeButSmall.x = Screen.height * 0.13f;
			v2_sizeButSmall.y = Screen.height * 0.13f;
		}	
	}
	
	// method: calc dynamic positions for all rects
	void m_calcPositions() {
		// The panel is centred horizontally with its top at 0.13 of the height; at 1920 by 1000 it
		// spans x 316 to 1604 from y 130.
		r_elShop = new Rect((Screen.width * 0.5f) - (v2_sizeElShop.x * 0.5f), Screen.height * 0.13f, v2_sizeElShop.x, v2_sizeElShop.y);
		// The header's bottom edge sits at 0.15 of the height, so at 1000 pixels high it fills y 0
		// to 150, left-aligned with the panel.
		r_elShopHeader = new Rect(((Screen.width * 0.5f) - (v2_sizeElShop.x * 0.5f)), (Screen.height * 0.15f) - v2_sizeElShopHeader.y, v2_sizeElShopHeader.x, v2_sizeElShopHeader.y);
		// Home starts 1.5 widths left of centre and options 0.5 right, leaving one button width
		// between them: at 1920 wide with 100-pixel buttons they occupy x 810 to 910 and 1010 to
		// 1110.
		r_butHome = new Rect(((Screen.width * 0.5f) - (v2_sizeButSmall.x * 1.5f)), Screen.height * 0.85f, v2_sizeButSmall.x, v2_sizeButSmall.y);
		r_butOptions = new Rect(((Screen.width * 0.5f) + (v2_sizeButSmall.x * 0.5f)), Screen.height * 0.85f, v2_sizeButSmall.x, v2_sizeButSmall.y);
		r_elLowerRow = new Rect((Screen.width * 0.5f) - (v2_sizeElLowerRow.x * 0.5f), Screen.height * 0.51f, v2_sizeElLowerRow.x, v2_sizeElLowerRow.y);
		
		// react on iOs / non-iOS
		if (PlayerPrefs.GetInt("iOSGui") == 0) {
			
			// upper row (with promo button on the right)
			if (PlayerPrefs.GetInt("ProVersion") == 0) {
				
				// layout with coins
				r_butCoins = new Rect(r_elShop.center.x - ((2f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butBombs = new Rect(r_elShop.center.x - ((1f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPortals = new Rect(r_elShop.center.x - ((0f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPromo = new Rect(r_elShop.center.x + ((1f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				
				// set counter positions
				r_textCountBombs = new Rect(r_butBombs.center.x + (r_butBombs.width / 5f), r_butBombs.center.y + (r_butBombs.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				r_textCountPortals = new Rect(r_butPortals.center.x + (r_butPortals.width / 5f), r_butPortals.center.y + (r_butPortals.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				
			} else {
				
				// layout without coins
				r_butCoins = new Rect(0f, 0f, 0f, 0f);
				// The three remaining tabs move half a slot right of the four-tab layout: bombs,
				// portals and promo start at x 477, 799 and 1121 on the same 1920 by 1000 screen.
				r_butBombs = new Rect(r_elShop.center.x - ((1.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPortals = new Rect(r_elShop.center.x + ((-0.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPromo = new Rect(r_elShop.center.x + ((0.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				
				// set counter positions
				r_textCountBombs = new Rect(r_butBombs.center.x + (r_butBombs.width / 5f), r_butBombs.center.y + (r_butBombs.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				r_textCountPortals = new Rect(r_butPortals.center.x + (r_butPortals.width / 5f), r_butPortals.center.y + (r_butPortals.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
			}
			
		} else {
			
			// upper row (without promo button)
			if (PlayerPrefs.GetInt("ProVersion") == 0) {
				
				// layout with coins
				r_butCoins = new Rect(r_elShop.center.x - ((1.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butBombs = new Rect(r_elShop.center.x - ((0.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPortals = new Rect(r_elShop.center.x + ((0.5f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				
				// set counter positions
				r_textCountBombs = new Rect(r_butBombs.center.x + (r_butBombs.width / 5f), r_butBombs.center.y + (r_butBombs.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				r_textCountPortals = new Rect(r_butPortals.center.x + (r_butPortals.width / 5f), r_butPortals.center.y + (r_butPortals.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				
			} else {
				
				// layout without coins
				r_butCoins = new Rect(0f, 0f, 0f, 0f);
				// With only two tabs, bombs starts one slot left of centre and portals at the
				// centre.
				r_butBombs = new Rect(r_elShop.center.x - ((1f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				r_butPortals = new Rect(r_elShop.center.x + ((0f*(r_elShop.width/4f))), r_elShop.y + (r_elShop.height*0.005f), v2_sizeButUpperRow.x, v2_sizeButUpperRow.y);
				
				// set counter positions
				r_textCountBombs = new Rect(r_butBombs.center.x + (r_butBombs.width / 5f), r_butBombs.center.y + (r_butBombs.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
				r_textCountPortals = new Rect(r_butPortals.center.x + (r_butPortals.width / 5f), r_butPortals.center.y + (r_butPortals.height * 0.3f), v2_sizeTextCount.x, v2_sizeTextCount.y);
			}
			
		}
		
		// lower row position
		r_elLowerRowPromoInput = new Rect(r_elShop.center.x - (v2_sizePromoCodeInput.x * 0.5f), r_elLowerRow.center.y + (v2_sizePromoCodeInput.y * 1.2f), v2_sizePromoCodeInput.x, v2_sizePromoCodeInput.y);
		r_elLowerRowPromoOk = new Rect(r_elShop.center.x + (v2_sizePromoCodeInput.x * 0.55f), r_elLowerRow.center.y + (v2_sizePromoCodeInput.y * 1f), v2_sizeButBuyItem.x, v2_sizeButBuyItem.y);
		r_elLowerRowPromoIcon = new Rect(r_elShop.center.x - (v2_sizePromoCodeIcon.x * 2.5f), r_elLowerRow.center.y - (v2_sizePromoCodeIcon.y * 0.3f), v2_sizePromoCodeIcon.x, v2_sizePromoCodeIcon.y);
		r_elLowerRowPromoText = new Rect(r_elLowerRowPromoInput.x, r_elLowerRowPromoIcon.y, v2_sizePromoCodeText.x, v2_sizePromoCodeText.y);
		// Buy buttons hang directly under the lower row: the first flush with its left edge, the
		// last with its right, the middle two 0.1 button widths either side of centre; at 1920 by
		// 1000 they start at x about 380, 680, 986 and 1285, all at y about 726.
		r_butBuyItem_1 = new Rect((Screen.width * 0.5f) - (v2_sizeElLowerRow.x * 0.5f), r_elLowerRow.y + r_elLowerRow.height, v2_sizeButBuyItem.x, v2_sizeButBuyItem.y);
		r_butBuyItem_2 = new Rect(r_elShop.center.x - (v2_sizeButBuyItem.x * 1.1f), r_elLowerRow.y + r_elLowerRow.height, v2_sizeButBuyItem.x, v2_sizeButBuyItem.y);
		r_butBuyItem_3 = new Rect(r_elShop.center.x + (v2_sizeButBuyItem.x * 0.1f), r_elLowerRow.y + r_elLowerRow.height, v2_sizeButBuyItem.x, v2_sizeButBuyItem.y);
		r_butBuyItem_4 = new Rect((Screen.width * 0.5f) + (v2_sizeElLowerRow.x * 0.5f) - v2_sizeButBuyItem.x, r_elLowerRow.y + r_elLowerRow.height, v2_sizeButBuyItem.x, v2_sizeButBuyItem.y);
	}
	
	// method: play type_1_sound 
	void m_playButtonSoundType_1() {
		// Looks the sound object up by name on each click, so the scene needs a GameObject with
		// exactly this name carrying an AudioSource.
		GameObject.Find("_buttonSoundType_1").GetComponent<AudioSource>().Play();
	}
	
	// method: play type_2_sound
	void m_playButtonSoundType_2() {
		GameObject.Find("_buttonSoundType_2").GetComponent<AudioSource>().Play();
	}
}
