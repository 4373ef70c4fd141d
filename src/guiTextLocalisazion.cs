/*
 * Publishes the interface texts for the chosen language. Every physics step it reads the
 * "language" PlayerPrefs value and calls one of five setters. Each setter copies the matching
 * strings from guiTextCollection into PlayerPrefs under the same eight "txt" keys. Code that reads
 * those keys never needs to know the language, and a change of "language" takes effect by the next
 * physics step.
 */
using UnityEngine;

public class guiTextLocalisazion : MonoBehaviour {

	/// <summary>
	/// FixedUpdate runs at the physics rate rather than once per frame, and it rewrites all eight
	/// keys each time even when nothing changed.
	/// </summary>
	void FixedUpdate () {

        // An unset "language" reads as 1, so English is the default.
        int i_language = PlayerPrefs.GetInt("language", 1);

       // Values 1 to 5 map to English, German, French, Italian and Japanese. Any other value
       // writes nothing and leaves the strings stored last.
       switch (i_language) {

            case 1: m_setLanguageEN();
                break;

            case 2: m_setLanguageDE();
                break;

            case 3: m_setLanguageFR();
                break;

            case 4: m_setLanguageIT();
                break;

            case 5: m_setLanguageJP();
                break;
        }
    }


    /// <summary>
    /// Every setter writes the same eight keys in the same order. A new text needs its key in all
    /// five setters, or switching language leaves the previous language's text under that key.
    /// </summary>
    void m_setLanguageEN () {

        PlayerPrefs.SetString("txtBuy", guiTextCollection.s_butShopBuy_en);
        PlayerPrefs.SetString("txtComingSoon", guiTextCollection.s_levelSelectComingSoon_en);
        PlayerPrefs.SetString("txtRequesterNotEnoughCoins", guiTextCollection.s_requesterText_en);
        // "txtLanguage" gets the chosen language's own name, for example "Deutsch" when "language"
        // is 2.
        PlayerPrefs.SetString("txtLanguage", guiTextCollection.s_language_en);
        PlayerPrefs.SetString("txtPromoTitle", guiTextCollection.s_promoCodeText_en);
        PlayerPrefs.SetString("txtPromoSuccess", guiTextCollection.s_promoCodeSuccess_en);
        PlayerPrefs.SetString("txtPromoFail", guiTextCollection.s_promoCodeFailed_en);
        PlayerPrefs.SetString("txtPoints", guiTextCollection.s_points_en);

    }


    void m_setLanguageDE() {

        PlayerPrefs.SetString("txtBuy", guiTextCollection.s_butShopBuy_de);
        PlayerPrefs.SetString("txtComingSoon", guiTextCollection.s_levelSelectComingSoon_de);
        PlayerPrefs.SetString("txtRequesterNotEnoughCoins", guiTextCollection.s_requesterText_de);
        PlayerPrefs.SetString("txtLanguage", guiTextCollection.s_language_de);
        PlayerPrefs.SetString("txtPromoTitle", guiTextCollection.s_promoCodeText_de);
        PlayerPrefs.SetString("txtPromoSuccess", guiTextCollection.s_promoCodeSuccess_de);
        PlayerPrefs.SetString("txtPromoFail", guiTextCollection.s_promoCodeFailed_de);
        PlayerPrefs.SetString("txtPoints", guiTextCollection.s_points_de);

    }


    /// <summary>
    /// French, chosen when "language" is 3.
    /// </summary>
    void m_setLanguageFR () {

        PlayerPrefs.SetString("txtBuy", guiTextCollection.s_butShopBuy_fr);
        PlayerPrefs.SetString("txtComingSoon", guiTextCollection.s_levelSelectComingSoon_fr);
        PlayerPrefs.SetString("txtRequesterNotEnoughCoins", guiTextCollection.s_requesterText_fr);
        PlayerPrefs.SetString("txtLanguage", guiTextCollection.s_language_fr);
        PlayerPrefs.SetString("txtPromoTitle", guiTextCollection.s_promoCodeText_fr);
        PlayerPrefs.SetString("txtPromoSuccess", guiTextCollection.s_promoCodeSuccess_fr);
        PlayerPrefs.SetString("txtPromoFail", guiTextCollection.s_promoCodeFailed_fr);
        PlayerPrefs.SetString("txtPoints", guiTextCollection.s_points_fr);

    }


    void m_setLanguageIT () {

        PlayerPrefs.SetString("txtBuy", guiTextCollection.s_butShopBuy_it);
        PlayerPrefs.SetString("txtComingSoon", guiTextCollection.s_levelSelectComingSoon_it);
        PlayerPrefs.SetString("txtRequesterNotEnoughCoins", guiTextCollection.s_requesterText_it);
        PlayerPrefs.SetString("txtLanguage", guiTextCollection.s_language_it);
        PlayerPrefs.SetString("txtPromoTitle", guiTextCollection.s_promoCodeText_it);
        PlayerPrefs.SetString("txtPromoSuccess", guiTextCollection.s_promoCodeSuccess_it);
        PlayerPrefs.SetString("txtPromoFail", guiTextCollection.s_promoCodeFailed_it);
        PlayerPrefs.SetString("txtPoints", guiTextCollection.s_points_it);

    }


    void m_setLanguageJP () {

        PlayerPrefs.SetString("txtBuy", guiTextCollection.s_butShopBuy_jp);
        PlayerPrefs.SetString("txtComingSoon", guiTextCollection.s_levelSelectComingSoon_jp);
        PlayerPrefs.SetString("txtRequesterNotEnoughCoins", guiTextCollection.s_requesterText_jp);
        PlayerPrefs.SetString("txtLanguage", guiTextCollection.s_language_jp);
        PlayerPrefs.SetString("txtPromoTitle", guiTextCollection.s_promoCodeText_jp);
        PlayerPrefs.SetString("txtPromoSuccess", guiTextCollection.s_promoCodeSuccess_jp);
        PlayerPrefs.SetString("txtPromoFail", guiTextCollection.s_promoCodeFailed_jp);
        PlayerPrefs.SetString("txtPoints", guiTextCollection.s_points_jp);

    }

}
