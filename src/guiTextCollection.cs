/*
 * Holds the interface strings as static fields, one per text and language, with the suffixes _de,
 * _en, _fr, _it and _jp. guiTextLocalisazion copies the set for the chosen language into
 * PlayerPrefs under fixed "txt" keys.
 */
using UnityEngine;

public class guiTextCollection : MonoBehaviour {

    /// <summary>
    /// Screens narrower than this many pixels get the larger phone layout.
    /// </summary>
    public static int i_maxPhoneScreenWidth = 1500;

    /// <summary>
    /// Shop button label, copied to "txtBuy".
    /// </summary>
    public static string s_butShopBuy_de = "Kaufen";
    public static string s_butShopBuy_en = "Buy";
    public static string s_butShopBuy_fr = "Acquérir";
    public static string s_butShopBuy_it = "Compra";
    public static string s_butShopBuy_jp = "購入する";

    //level selection
    public static string s_levelSelectComingSoon_de = "Du möchtest mehr?\nFolge uns auf\nFacebook und Twitter!";
    /// <summary>
    /// Each "\n" is a line break in the shown text, so every language wraps at its own points.
    /// Copied to "txtComingSoon".
    /// </summary>
    public static string s_levelSelectComingSoon_en = "Want more?\nFollow us on\nFacebook and Twitter!";
    public static string s_levelSelectComingSoon_fr = "Plus d’informations?\nSuis nous sur\nfacebook ou Twitter!";
    public static string s_levelSelectComingSoon_it = "Più informazioni?\nSeguici su\nfacebook e Twitter";
    public static string s_levelSelectComingSoon_jp = "詳細を見る：\nフェースブックやツイッターでフォロー！";

    //important requests
    public static string s_requesterText_de = "Du besitzt nicht genug Jellies. Hole dir jetzt mehr!";
    /// <summary>
    /// Copied to "txtRequesterNotEnoughCoins".
    /// </summary>
    public static string s_requesterText_en = "You dont have enogh Jellies. Get some more!";
    public static string s_requesterText_fr = "Tu n'ai pas assez de Jellies. Acheter plus!";
    public static string s_requesterText_it = "Non hai abastanza di Jellies. Comprar más!";
    public static string s_requesterText_jp = "ジェリーの数量が足りないようですね。今すぐ購入する？";

    //promotion codes
    public static string s_promoCodeText_de = "Du hast einen Promocode?\nGebe ihn jetzt hier ein:";
    /// <summary>
    /// The promo title, success and failure texts go to "txtPromoTitle", "txtPromoSuccess" and
    /// "txtPromoFail".
    /// </summary>
    public static string s_promoCodeText_en = "Got a promo code?\nEnter it here:";
    public static string s_promoCodeText_fr = "Tu as un Promocode?\n Le mets par ici:";
    public static string s_promoCodeText_it = "Hai un Promocode?\nInseriscilo qui:";
    public static string s_promoCodeText_jp = "プロモーションコードお待ちの方は\nこちらで入力して下さい：";

    public static string s_promoCodeSuccess_de = "Code Akzeptiert!";
    public static string s_promoCodeSuccess_en = "Code Valid!";
    public static string s_promoCodeSuccess_fr = "Code accepté";
    public static string s_promoCodeSuccess_it = "Codice accettato!";
    public static string s_promoCodeSuccess_jp = "コードを引き換えました！";

    public static string s_promoCodeFailed_de = "Falscher Code";
    public static string s_promoCodeFailed_en = "Invalid Code";
    public static string s_promoCodeFailed_fr = "Code faux!";
    public static string s_promoCodeFailed_it = "Codice sbagliato!";
    public static string s_promoCodeFailed_jp = "そのコードは利用できません！";

    /// <summary>
    /// Copied to "txtPoints". The English and French texts are the same word.
    /// </summary>
    public static string s_points_de = "Punkte";
    public static string s_points_en = "Points";
    public static string s_points_fr = "Points";
    public static string s_points_it = "Punti";
    public static string s_points_jp = "点数";

    //menu setup
    public static string s_language_de = "Deutsch";
    /// <summary>
    /// Each language's name is written in that language. Only the chosen one is copied to
    /// "txtLanguage", so that key names the current language in its own script.
    /// </summary>
    public static string s_language_en = "English";
    public static string s_language_fr = "Francais";
    public static string s_language_it = "Italiano";
    public static string s_language_jp = "日本語";

}
