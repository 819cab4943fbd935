/*
 * Lets the player pick any stage up to the stored OpenStage value, resetting progress before
 * loading the game scene, or go back to the title.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageSelectManager : LayoutController{

	AtlasSprite atlasSprite; // Atlasスプライト
    public GameObject popup;

    Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    int stageCount = 7;

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
		GameObject canvasGO = GameObject.Find ("StageSelectCanvas");
        ObjectController.GetAllGameObject(canvasGO);
		GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

		Sound.StopAllSound();
        Sound.PlayBGM("manga", 1f);

		atlasSprite = new AtlasSprite("Images/GameUI_Texture");

        UserData.showMovieFlag = true;

        AdController.ShowBottomBanner();
        AdController.HideRectangleBanner();
        AdController.HideCompanyBanner();

        Debug.Log("開放______" + UserData.GetInt("OpenStage"));
        yield return null;
    }

    public void OnClickList (int _listNumber) {
        // Locked stages are ignored silently, with no sound. For example, with OpenStage 3,
        // tapping stage 4 does nothing.
        if (_listNumber > UserData.GetInt("OpenStage")) return;

        Sound.PlaySE("pyoko", 1f);
        FlagModel.AllDelete();
        UserData.Initialization();
        // UserData.Initialization runs before this assignment, so the chosen stage number is the
        // last value written before the scene changes.
        UserData.nowStageNumber = _listNumber;
        ChangeScene("GameScene");
    }
    public void OnClickButtonBack() {
        Sound.PlaySE("pyoko", 1f);
        ChangeScene("TitleScene");
        
    }

}
