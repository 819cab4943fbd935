/*
 * Shows a screen before a movie ad. On activation it stops sounds, plays a sound effect and hides
 * a banner. The OK button requests the movie ad, and Update polls AdController.watchMovie; once
 * the flag turns true, the game-over scene loads and the flag is cleared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MovieAdBeforeManager : LayoutController{

	AtlasSprite atlasSprite; // Atlasスプライト
    public GameObject popup;

    Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
		GameObject canvasGO = GameObject.Find ("CanvasMovieAdBefore");
        ObjectController.GetAllGameObject(canvasGO);
		GO = ObjectController.ObjectGO;

        Sound.StopAllSound();
        Sound.PlaySE("Thinking", 1f);

        AdController.HideAdXBottomBanner();

        yield return null;
    }
    private void Update () {
        if (AdController.watchMovie) {
            MovieFinishAction();
        }
    }

    void MovieFinishAction() {
        // Clears the shared flag so that the next screen that polls it does not react to this same
        // movie.
        ChangeScene("GameOverScene");
        AdController.watchMovie = false;
    }

    public void OnClickButtonOk () {
        AdController.ShowMovieAd();
    }

    void OpenPopupNoMovie () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_NoMovie")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }

}
