/*
 * Runs the hint screen for the current stage. It works out which hint applies from the stage
 * number and progress flags, then shows a menu of three tiers: a free first hint, a second hint
 * and an answer. The later tiers unlock per hint number through stored flags, which are set only
 * after a rewarded movie; the class detects the movie by polling AdController.watchMovie in
 * Update. Each panel opens through a Show method that toggles the four panels, then a Set method
 * that fills the text, switches banners and logs an analytics event carrying the hint number.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.Analytics;

public class HintManager : LayoutController{

	AtlasSprite atlasSprite; // Atlasスプライト

    /// <summary>
    /// Reloaded from hintSetting on every Set call, so it reflects the hint number at the moment of
    /// that call.
    /// </summary>
    HintSettingBase hintData;
    HintSetting hintSetting;

    /// <summary>
    /// Remembers which tier, "Hint" or "Answer", opened the movie popup, so that MovieFinishAction
    /// knows which flag to set after the ad.
    /// </summary>
    string buttonName;

    Image hintIM;
    Image hintButtonIM;
    Image answerButtonIM;
    Image hintKeyIM;
    Image answerKeyIM;

    public GameObject popup;

    /// <summary>
    /// Scene objects looked up by name, such as "HintMenu" or "TextAnswer". It is filled in
    /// OnActiveLayout, so every other method depends on that running first.
    /// </summary>
    Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    int hintCount = 18;

    /// <summary>
    /// Indexed directly by UserData.nowStageNumber, so slot 0 is empty and only stages 1 to 7 have
    /// titles.
    /// </summary>
    string[] stageTitle = {string.Empty,"快躲进洞穴喵！","快生火喵！","快找食物喵！","快逃离洞穴喵！","快进入山间小屋喵！","快泡温泉取暖喵！","快用无线电发SOS喵！"};

    /// <summary>
    /// Maps the stage and its progress flags to a hint number. Each stage owns a consecutive range,
    /// and within it the milestones are tested in play order, so the first missing milestone picks
    /// the hint. For example, in stage 3 with UseItemScarf set but CaveQuestClear not set, the
    /// result is 6. Stage 1 has a single hint and returns 1 without checking flags, and a stage
    /// number that matches no branch gives 0.
    /// </summary>
    private int showHintNumber() {
        if (UserData.nowStageNumber == 1) return 1;
        if (UserData.nowStageNumber == 2) {
            if (FlagModel.GetFlag(FlagModel.Key.GetItemMatch) == false) {
                return 2;
            }
            if (FlagModel.GetFlag(FlagModel.Key.GetItemMatch) && FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear) == false) {          
                return 3;
            }
            if (FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear)) {          
                return 4;
            }
        }
        if (UserData.nowStageNumber == 3) {
            if (FlagModel.GetFlag(FlagModel.Key.UseItemScarf) == false) {
                return 5;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemScarf) && FlagModel.GetFlag(FlagModel.Key.CaveQuestClear) == false) {          
                return 6;
            }
            if (FlagModel.GetFlag(FlagModel.Key.CaveQuestClear) && FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear) == false) {          
                return 7;
            }
            if (FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear)) {          
                return 8;
            }
        }
        if (UserData.nowStageNumber == 4) {
            if (FlagModel.GetFlag(FlagModel.Key.StatueQuestClear) == false) {
                return 9;
            }
            if (FlagModel.GetFlag(FlagModel.Key.StatueQuestClear) && FlagModel.GetFlag(FlagModel.Key.GetItemJewel) == false) {          
                return 10;
            }
            if (FlagModel.GetFlag(FlagModel.Key.GetItemJewel)) {          
                return 11;
            }
        }
        if (UserData.nowStageNumber == 5) {
            if (FlagModel.GetFlag(FlagModel.Key.GetItemButton) == false) {
                return 12;
            }
            if (FlagModel.GetFlag(FlagModel.Key.GetItemButton) && FlagModel.GetFlag(FlagModel.Key.UseItemShovel2) == false) {          
                return 13;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemShovel2)) {          
                return 14;
            }
        }
        // The last two stages are matched through Const values rather than literals, and their
        // numbering continues at 15 and 19.
        if (UserData.nowStageNumber == Const.StartChallenge_StageNumber) {
            if (FlagModel.GetFlag(FlagModel.Key.SlideQuestClear) == false) {
                return 15;
            }
            if (FlagModel.GetFlag(FlagModel.Key.SlideQuestClear) && FlagModel.GetFlag(FlagModel.Key.UseItemMeat) == false) {          
                return 16;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemMeat) && FlagModel.GetFlag(FlagModel.Key.UseItemLighter) == false) {          
                return 17;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemLighter)) {          
                return 18;
            }
        }
        if (UserData.nowStageNumber == Const.End_StageNumber) {
            if (FlagModel.GetFlag(FlagModel.Key.UseItemSledBreak) == false) {
                return 19;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemSledBreak) && FlagModel.GetFlag(FlagModel.Key.RaccoonDogQuestClear) == false) {          
                return 20;
            }
            if (FlagModel.GetFlag(FlagModel.Key.RaccoonDogQuestClear) && FlagModel.GetFlag(FlagModel.Key.UseItemEgg) == false) {          
                return 21;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemEgg) && FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear) == false) {          
                return 22;
            }
            if (FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear) && FlagModel.GetFlag(FlagModel.Key.UseItemCheeseFondue) == false) {          
                return 23;
            }
            if (FlagModel.GetFlag(FlagModel.Key.UseItemCheeseFondue)) {          
                return 24;
            }
        }
        return 0;
    }

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
		// The name-to-object dictionary must be built before any of the GO lookups below.
		GameObject canvasGO = GameObject.Find ("Canvas");
        ObjectController.GetAllGameObject(canvasGO);
		GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        // Marks that the hint screen is open; TitleManager clears this flag again when it
        // activates.
        UserData.SetFlag("IsHint",true);

		atlasSprite = new AtlasSprite("Images/GameUI_Texture");

        hintIM = GO["Image"].GetComponent<Image>();
        hintButtonIM = GO["ButtonHintSecond"].GetComponent<Image>();
        answerButtonIM = GO["ButtonAnswer"].GetComponent<Image>();
        hintKeyIM = GO["KeyHint"].GetComponent<Image>();
        answerKeyIM = GO["KeyAnswer"].GetComponent<Image>();

        // Counts how many times the hint screen has been opened, kept in UserData across visits.
        int showHintCount = UserData.GetInt("showHintCount");
        showHintCount++;
        UserData.SetInt("showHintCount",showHintCount);

        // hintSetting must be found before SetHintMenu, which reads hint data from it.
        hintSetting = GameObject.Find("HintSetting").GetComponent<HintSetting>();

        SetHintMenu();

        AdController.HideCompanyBanner();

        yield return null;
    }
    /// <summary>
    /// Polls the shared ad flag each frame. MovieFinishAction clears the flag, so each finished
    /// movie is handled once.
    /// </summary>
    private void Update () {
        if (AdController.watchMovie) {
            MovieFinishAction();
        }
    }

    /// <summary>
    /// Each tier's button and key show the After sprites once that tier's unlock flag for the
    /// current hint number is set, for example "AnswerOpen_6", and the Before sprites otherwise.
    /// </summary>
    void SetHintMenu() {
        hintData = hintSetting.GetHintData(showHintNumber());

        if (UserData.GetFlag("HintSecondOpen_" + showHintNumber()) == false) {
            hintButtonIM.sprite = atlasSprite.GetSprite("HintMenuBaseBefore");
            hintKeyIM.sprite = atlasSprite.GetSprite("HintMenuKeyBefore");
        }
        else {
            hintButtonIM.sprite = atlasSprite.GetSprite("HintMenuBaseAfter");
            hintKeyIM.sprite = atlasSprite.GetSprite("HintMenuKeyAfter");            
        }

        if (UserData.GetFlag("AnswerOpen_" + showHintNumber()) == false) {
            answerButtonIM.sprite = atlasSprite.GetSprite("HintMenuBaseBefore");
            answerKeyIM.sprite = atlasSprite.GetSprite("HintMenuKeyBefore");            
        }
        else {
            answerButtonIM.sprite = atlasSprite.GetSprite("HintMenuBaseAfter");
            answerKeyIM.sprite = atlasSprite.GetSprite("HintMenuKeyAfter");     
        }
        // Builds the heading from a fixed prefix, the stage number and the matching stageTitle
        // entry.
        GO["StageTitle"].GetComponent<TextMeshProUGUI>().text = "章节 " + UserData.nowStageNumber + ": " + stageTitle[UserData.nowStageNumber];
        AdController.ShowRectangleBanner();
    }

    /// <summary>
    /// The first hint has no unlock check. Its text panel replaces the rectangle banner with the
    /// bottom banner, and the analytics event records which hint number was read.
    /// </summary>
    void SetHintFirst() {

        hintData = hintSetting.GetHintData(showHintNumber());
        GO["TextFirst"].GetComponent<TextMeshProUGUI>().text = hintData.hintFirst;

        AdController.HideRectangleBanner();
        AdController.ShowBottomBanner();

        string eventName = "HintFirst";
        var analyticsTestdDictionary = new Dictionary<string, object>();
        analyticsTestdDictionary.Add("HintFirst", showHintNumber());
        Analytics.CustomEvent(eventName , analyticsTestdDictionary);
        Debug.Log("Tester SetHintFirst" + hintData.hintFirst);
    }

    void SetHintSecond() {
        hintData = hintSetting.GetHintData(showHintNumber());
        GO["TextSecond"].GetComponent<TextMeshProUGUI>().text = hintData.hintSecond;

        AdController.HideRectangleBanner();
        AdController.ShowBottomBanner();

        string eventName = "HintSecond";
        var analyticsTestdDictionary = new Dictionary<string, object>();
        analyticsTestdDictionary.Add("HintSecond", showHintNumber());
        Analytics.CustomEvent(eventName , analyticsTestdDictionary);

        Debug.Log("Tester SetHintSecond" + hintData.hintSecond);
    }

    void SetAnswer() {
        hintData = hintSetting.GetHintData(showHintNumber());
        GO["TextAnswer"].GetComponent<TextMeshProUGUI>().text = hintData.answer;

        // Only hints 9 and 13 add a picture. Its name is built by appending the hint number, such
        // as "HintAnswerImage9", and the image is resized to the sprite's own pixel size.
        if (showHintNumber() == 9 || showHintNumber() == 13) {
            GO["Image"].SetActive(true);
            hintIM.sprite = atlasSprite.GetSprite("HintAnswerImage" + showHintNumber());
            hintIM.SetNativeSize();
        }

        AdController.HideRectangleBanner();
        AdController.ShowBottomBanner();

        string eventName = "Answer";
        var analyticsTestdDictionary = new Dictionary<string, object>();
        analyticsTestdDictionary.Add("Answer", showHintNumber());
        Analytics.CustomEvent(eventName , analyticsTestdDictionary);

        Debug.Log("Tester SetAnswer" + hintData.answer);
    }

    /// <summary>
    /// Both popups are parented under the popup container without keeping their world position, so
    /// they follow its layout.
    /// </summary>
    void OpenPopupShowMovie () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_ShowMovie")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }
    void OpenPopupNoMovie () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_NoMovie")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }

    /// <summary>
    /// Applies the unlock for whichever button opened the ad popup, redraws the menu sprites, then
    /// shows the unlocked panel.
    /// </summary>
    void MovieFinishAction() {
        if (buttonName == "Hint") {
            UserData.SetFlag("HintSecondOpen_" + showHintNumber(), true);
            SetHintMenu();
            ShowHintSecond();
        }
        else if (buttonName == "Answer") {
            UserData.SetFlag("AnswerOpen_" + showHintNumber(), true);
            SetHintMenu();
            ShowAnswer();
        }

        Debug.Log("Tester MovieFinishAction" + UserData.GetFlag("HintSecondOpen_" + showHintNumber()));

        // Cleared last so that Update does not run the unlock again on the next frame.
        AdController.watchMovie = false;
    }

    /// <summary>
    /// Returns to the menu and refreshes its sprites, so newly unlocked tiers show as unlocked.
    /// </summary>
    public void ShowHintMenu() {
        GO["HintMenu"].SetActive(true);
        GO["HintFirst"].SetActive(false);
        GO["HintSecond"].SetActive(false);
        GO["Answer"].SetActive(false);

        SetHintMenu();
    }

    public void ShowHintFirst() {
        GO["HintMenu"].SetActive(false);
        GO["HintFirst"].SetActive(true);
        GO["HintSecond"].SetActive(false);
        GO["Answer"].SetActive(false);

        SetHintFirst();
    }

    /// <summary>
    /// While the second hint is still locked, the movie popup opens instead, and the panel appears
    /// later through MovieFinishAction.
    /// </summary>
    public void ShowHintSecond() {
        if (UserData.GetFlag("HintSecondOpen_" + showHintNumber()) == false) {
            buttonName = "Hint";
            OpenPopupShowMovie ();
        }
        else {
            GO["HintMenu"].SetActive(false);
            GO["HintFirst"].SetActive(false);
            GO["HintSecond"].SetActive(true);
            GO["Answer"].SetActive(false);
            SetHintSecond();
        }
    }

    /// <summary>
    /// The answer is gated behind the second hint. If the second hint is still locked, the no-movie
    /// popup opens. If it is open but the answer is locked, the movie popup opens for the answer.
    /// The answer is shown only when both flags are set.
    /// </summary>
    public void ShowAnswer() {
        if (UserData.GetFlag("HintSecondOpen_" + showHintNumber()) == false) {
            OpenPopupNoMovie();
        } else {
            if (UserData.GetFlag("AnswerOpen_" + showHintNumber()) == false) {
                buttonName = "Answer";
                OpenPopupShowMovie ();
            }
            else {
                GO["HintMenu"].SetActive(false);
                GO["HintFirst"].SetActive(false);
                GO["HintSecond"].SetActive(false);
                GO["Answer"].SetActive(true);
                SetAnswer();
            }
        }
    }

    /// <summary>
    /// Returns to the game scene, while OnClickButtonBackSelect leaves for the title scene.
    /// </summary>
    public void OnClickButtonBack() {
        Sound.PlaySE("pyoko", 1f);
        ChangeScene("GameScene");
    }

    public void OnClickButtonBackSelect() {
        Sound.PlaySE("pyoko", 1f);
        ChangeScene("TitleScene");

    }

    public void OpenPopupTutorial () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }

}
