/*
 * Drives the clear screen: on activation it logs a "Clear" analytics event and swaps the bottom
 * banner for another banner. Its button handlers play a sound effect where shown and either return
 * to TitleScene or open URLs supplied by URL.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClearManager : LayoutController {

    public override IEnumerator OnActiveLayout() {

        UnityEngine.Analytics.Analytics.CustomEvent("Clear");

		AdController.HideBottomBanner ();
		AdController.ShowCompanyBanner ();
		yield return null;
    }

    public void OnClickButtonTop() {
        Sound.PlaySE("pyoko");
        LayoutController.ChangeScene("TitleScene");
    }

    public void OnClickButtonReview() {
        Sound.PlaySE("pyoko");
        // Logged before the store page opens, because opening the URL may take the user out of the
        // app.
        UnityEngine.Analytics.Analytics.CustomEvent("OnClickButtonReview");
        //レビューページに飛ぶ--
        Application.OpenURL(URL.GetStoreURL());
    }


    public void OnClickOtherApp() {
        Sound.PlaySE("pyoko");
        Application.OpenURL(URL.OtherAppURL());
    }

    public void OnClickBanner() {
        UnityEngine.Analytics.Analytics.CustomEvent("OnClickBanner");
        Application.OpenURL(URL.HelpTheCat1URL());
    }

    public void OnClickButtonTwitter() {
        Application.OpenURL(URL.GetTwitterURL());
    }


}
