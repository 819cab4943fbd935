/*
 * Shows the stage clear result. On activation it decrements the stored PausedCount, plays the
 * manga music and shows a manga picture for the following stage. It then offers buttons to go to
 * stage select, continue to the next stage, retry or share.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ResultManager : LayoutController{

	AtlasSprite stageStartSprite; // Atlasスプライト

    Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
		GameObject canvasGO = GameObject.Find ("CanvasClear");
        ObjectController.GetAllGameObject(canvasGO);
		GO = ObjectController.ObjectGO;

		stageStartSprite = new AtlasSprite("Images/Manga3_Texture");
        
        int pausedCount = UserData.GetInt("PausedCount");
        pausedCount--;
        UserData.SetInt("PausedCount",pausedCount);

        // リザルトBGM再生
        Sound.StopAllSound();
        Sound.PlayBGM("manga", 1f);

        Image resultIM = GO["Image"].GetComponent<Image>();
        // The picture belongs to the next stage, so after clearing stage 2 the sprite name is
        // "StageManga_3".
        resultIM.sprite = stageStartSprite.GetSprite("StageManga_" + (UserData.nowStageNumber + 1));
        resultIM.SetNativeSize();

        UserData.showMovieFlag = true;

        AdController.HideBottomBanner();
        AdController.ShowRectangleBanner();

        yield return null;
    }
    
    public void OnClickButtonSelect () {
        Sound.PlaySE("pyoko", 1f);
        ChangeScene("StageSelectScene");
    }

    public void OnClickButtonNext () {
        Sound.PlaySE("pyoko", 1f);
        // Advances the stage, then clears the progress flags and user data so the game scene
        // starts that stage fresh. Retry does the same without advancing.
        UserData.nowStageNumber++;
        FlagModel.AllDelete();
        UserData.Initialization();
        ChangeScene("GameScene");
    }

    public void OnClickButtonRetry () {
        Sound.PlaySE("pyoko", 1f);
        FlagModel.AllDelete();
        UserData.Initialization();
        ChangeScene("GameScene");
    }
    public void OnClickButtonTwitter () {
        Sound.PlaySE("pyoko", 1f);
        GO["ButtonTwitter"].GetComponent<SocialConnector.ShareController>().OnClickShare();
    }


}
