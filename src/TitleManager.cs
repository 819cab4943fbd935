/*
 * Drives the title screen. Activation clears the hint and game-over animation flags, records a
 * play, sets the manga to the opening, gives OpenStage a first value, syncs the sound icon and
 * switches to the company banner. Start and Continue both send a first-time player, whose
 * GameStart flag is unset, to the opening manga. Otherwise Start opens a continue popup and
 * Continue goes to stage select.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class TitleManager : LayoutController{

    public GameObject soundON;
    public GameObject soundOFF;
    public GameObject popup;

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
        UserData.SetFlag("IsHint",false);
        UserData.SetFlag("StartGameOverAnimation",false);

        Sound.StopAllSound();
        Sound.PlayBGM("Title", 1f);

        UserData.SetPlayCount();
        // Start leads to MangaScene, which reads this status to play the opening.
        UserData.mangaStatus = "Opening";

        // UserData.OpenStage初回設定
        if (UserData.GetInt("OpenStage")==0) {
            UserData.SetInt("OpenStage", 1);
        }

        SoundSwitchImageChange();

        AdController.ShowCompanyBanner();
        AdController.HideBottomBanner();
        AdController.HideRectangleBanner();
        yield return null;
    }
    private void Update () {

    }

    public void OnClickStart () {
        Sound.PlaySE("pyoko", 1f);
        if (UserData.GetFlag("GameStart") == false) {
            ChangeScene("MangaScene");
        }
        else {
            OpenPopupContinue ();
        }
    }

    public void OnClickContinue () {
        Sound.PlaySE("pyoko", 1f);
        if (UserData.GetFlag("GameStart") == false) {
            ChangeScene("MangaScene");
        }
        else {
            ChangeScene("StageSelectScene");
        }

    }

    public void OnClickOtherApp () {
        Sound.PlaySE("pyoko", 1f);
        Analytics.CustomEvent("OnClickOtherApp");
        Application.OpenURL(URL.OtherAppURL());
    }

    public void OnClickBanner () {
        Sound.PlaySE("pyoko", 1f);
        Application.OpenURL(URL.HelpTheCat1URL());
    }

    public void OnClickPrivacyPolicy () {
        Sound.PlaySE("pyoko", 1f);
        Application.OpenURL(URL.PrivacyPolicyURL());
    }

    /// <summary>
    /// Toggles sound and then redraws the icons, so soundON and soundOFF match Sound.isEnable
    /// afterwards.
    /// </summary>
    public void SoundSwitchChange () {
        if (Sound.isEnable==true) {
            Sound.SetSoundDisable();
        }
        else {
            Sound.SetSoundEnable();
        }
        SoundSwitchImageChange();
    }

    void SoundSwitchImageChange () {
        if (Sound.isEnable==false) {
            soundON.gameObject.SetActive(false);
            soundOFF.gameObject.SetActive(true);
        }
        else {
            soundON.gameObject.SetActive(true);
            soundOFF.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Popups are placed under the popup container without keeping their world position.
    /// </summary>
    public void OpenPopupContinue () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_Continue")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }
    public void OpenPopupReview () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_Review")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }

}
