/*
 * Returns link strings for outside pages and store listings, chosen by Initializer.platformMode.
 * Most methods start from a fallback link and replace it when the mode is iOS or Android, while
 * GetTwitterURL and PrivacyPolicyURL return one fixed link. The fallback is what any other
 * platform mode receives. No state is kept; each call rebuilds its string from constants inside
 * the method.
 */
using UnityEngine;

/// <summary>
/// All members are static and keep nothing between calls, so callers use the class without an
/// instance.
/// </summary>
public class URL {

	/// <summary>
	/// The first assignment is the fallback returned for any platformMode other than iOS or
	/// Android; the if and else-if branches overwrite it for those two modes.
	/// </summary>
	public static string GetStoreURL(){
		string sUrl = "https://www.games-portal.example/";
		if ( Initializer.platformMode == Initializer.PlatformMode.iOS ) {
			sUrl = "https://www.games-portal.example/";
		}else if ( Initializer.platformMode == Initializer.PlatformMode.Android ) {
			sUrl = "https://www.games-portal.example/";
		}
		return sUrl;
	}

	/// <summary>
	/// Uses the same fallback-then-override shape as GetStoreURL, with its own three constants.
	/// </summary>
	public static string OtherAppURL(){
		string sUrl = "https://www.games-portal.example/";
		if ( Initializer.platformMode == Initializer.PlatformMode.iOS ) {
			sUrl = "https://www.games-portal.example/";
		} else if ( Initializer.platformMode == Initializer.PlatformMode.Android ) {
			sUrl = "https://www.games-portal.example/";
		}
		return sUrl;
	}

	/// <summary>
	/// No platform check: every mode receives the single link assigned here.
	/// </summary>
	public static string GetTwitterURL(){
		string sUrl = "https://social.example/snowfield-escape";
		return sUrl;
	}

    /// <summary>
    /// From here on, the fallback is the Android store link, so every mode other than iOS ends with
    /// that link and only iOS switches to its own store link. With platformMode set to iOS, the
    /// first branch runs and the iOS link is returned.
    /// </summary>
    public static string DetectiveOfficeURL() {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeDetectiveOffice";
        // Both branches compare the same field against different enum values with ==, so at most
        // one of them runs per call.
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            sUrl = "https://itunes.apple.com/jp/app/-/id1489038538?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeDetectiveOffice";
        }
        return sUrl;
    }

    /// <summary>
    /// A new link of this kind follows the same shape: the Android link as the fallback and in the
    /// else-if branch, and the iOS link in the if branch.
    /// </summary>
    public static string HelpTheCat14URL() {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatTenMinute";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            sUrl = "https://itunes.apple.com/jp/app/-/id1485708184?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatTenMinute";
        }
        return sUrl;
    }

    /// <summary>
    /// platformMode is read on every call, so a change to it at runtime shows up in the next
    /// result.
    /// </summary>
    public static string HelpTheCat13URL() {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatCountryside";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            sUrl = "https://itunes.apple.com/jp/app/-/id1480209972?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatCountryside";
        }
        return sUrl;
    }

    /// <summary>
    /// Same rule as the method above: iOS gets its own link and every other mode gets the Android
    /// one.
    /// </summary>
    public static string HelpTheCat12URL() {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatUFO";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            sUrl = "https://itunes.apple.com/jp/app/-/id1473736087?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatUFO";
        }
        return sUrl;
    }
    /// <summary>
    /// Android and any unlisted mode return the same link here.
    /// </summary>
    public static string HelpTheCat11URL() {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatOldSicknessHall";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
            sUrl = "https://itunes.apple.com/jp/app/-/id1464459204?mt=8";
        } else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatOldSicknessHall";
        }
        return sUrl;
    }

    /// <summary>
    /// Always returns a non-null string, since the fallback is assigned before any check.
    /// </summary>
    public static string HelpTheCat10URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatStrangeMuseum";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1457547058?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatStrangeMuseum";
        }
        return sUrl;
    }

    /// <summary>
    /// If platformMode holds neither enum value, the caller receives the Android link, not the iOS
    /// one.
    /// </summary>
    public static string HelpTheCat9URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatDragonCastle";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1455724847?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatDragonCastle";
        }
        return sUrl;
    }

    /// <summary>
    /// Each branch assigns a literal, so the result depends only on platformMode.
    /// </summary>
    public static string HelpTheCat8URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatIceCastle";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1450659328?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatIceCastle";
        }
        return sUrl;
    }

    /// <summary>
    /// The numeric id in the iOS link and the package name in the Android link are separate
    /// constants, so pointing this method at another title means editing both.
    /// </summary>
    public static string HelpTheCat7URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyanderella";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1447952734?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyanderella";
        }
        return sUrl;
    }

    /// <summary>
    /// Swapping the order of the two branches would not change any result, because both conditions
    /// cannot hold at once.
    /// </summary>
    public static string HelpTheCat6URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyalice";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1443689679?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatNyalice";
        }
        return sUrl;
    }

    public static string HelpTheCat5URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatMysteriousHouse";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1440705182?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatMysteriousHouse";
        }
        return sUrl;
    }

    /// <summary>
    /// Like the numbered methods, this returns the iOS link only for the iOS mode.
    /// </summary>
    public static string EscapeBakeryURL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeCatsBakery";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1435426893?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeCatsBakery";
        }
        return sUrl;
    }

    public static string HelpTheCat4URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPyramid";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1423408500?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPyramid";
        }
        return sUrl;
    }

    public static string HelpTheCat3URL()
    {
        string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest";
        if (Initializer.platformMode == Initializer.PlatformMode.iOS)
        {
            sUrl = "https://itunes.apple.com/jp/app/-/id1414699512?mt=8";
        }
        else if (Initializer.platformMode == Initializer.PlatformMode.Android)
        {
            sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatForest";
        }
        return sUrl;
    }

    /// <summary>
    /// The spacing differs from the methods above, but the fallback-then-override order is the
    /// same.
    /// </summary>
    public static string HelpTheCat2URL() {
		string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate";
		if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
			sUrl = "https://itunes.apple.com/jp/app/-/id1410559618?mt=8";
		}else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
			sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCatPirate";
		}
		return sUrl;
	}

	public static string HelpTheCat1URL() {
		string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat";
		if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
			sUrl = "https://itunes.apple.com/jp/app/-/id1396907693?mt=8";
		}else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
			sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeHelpTheCat";
		}
		return sUrl;
	}

	/// <summary>
	/// Same shape as the methods above, with the Android link as the fallback.
	/// </summary>
	public static string CatHouseURL() {
		string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse";
		if (Initializer.platformMode == Initializer.PlatformMode.iOS) {
			sUrl = "https://itunes.apple.com/jp/app/-/id1387701678?mt=8";
		}else if (Initializer.platformMode == Initializer.PlatformMode.Android) {
			sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromSecretCatHouse";
		}
		return sUrl;
	}

	/// <summary>
	/// Same selection rule: iOS gets its own link, and everything else gets the Android link.
	/// </summary>
	public static string YandereURL(){
		string sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
		if ( Initializer.platformMode == Initializer.PlatformMode.iOS ) {
			sUrl = "https://itunes.apple.com/jp/app/-/id1366842082?mt=8";
		}else if ( Initializer.platformMode == Initializer.PlatformMode.Android ) {
			sUrl = "https://play.google.com/store/apps/details?id=jp.Pelvobex.EscapeFromCrazyGirl2";
		}
		return sUrl;
	}
	/// <summary>
	/// A fixed link with no platform check, like GetTwitterURL.
	/// </summary>
	public static string PrivacyPolicyURL(){
		string sUrl = "https://www.games-portal.example/static/PrivacyPolicy.html";
		return sUrl;
	}
}
