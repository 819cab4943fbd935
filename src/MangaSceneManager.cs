/*
 * Plays the opening or the ending manga as a horizontal strip of pages, chosen by
 * UserData.mangaStatus. Next and Return tween the strip's local x to clickCount times
 * moveDistance, and SetButtonReturn hides Return on the first page. Past the last page, Next loads
 * the game scene at stage 1 after the opening, or the clear scene after the ending.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MangaSceneManager : LayoutController{

    Transform moveTF;

    int clickCount;
    public GameObject popup;

    /// <summary>
    /// Each page is 1000 units wide and the strip moves left, so page 2 sits at x = -2000.
    /// </summary>
    float moveDistance = -1000f;

    float movePosition;

    /// <summary>
    /// These count page moves, not pages. With openingMax 5, the opening scrolls through six
    /// positions from 0 to -5000, and the sixth Next press changes scene. The ending has two
    /// positions.
    /// </summary>
    int openingMax = 5;
    int endingMax = 1;


    public Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    // OnActiveLayoutはcoroutineにするとゲームオブジェクトが切り替わらない問題の対策でIEnumeratorにしている。
    public override System.Collections.IEnumerator OnActiveLayout()
    {
		GameObject canvasGO = GameObject.Find ("CanvasManga");
        ObjectController.GetAllGameObject(canvasGO);
		GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();


		Sound.StopAllSound();
        Sound.PlayBGM("manga", 1f);

        // ボタンアクションセット
        ClickEvent.SetOnClickEvent(GO["ButtonNext"], () => { OnClickButtonNext(); }, true, 0);
        ClickEvent.SetOnClickEvent(GO["ButtonReturn"], () => { OnClickButtonReturn(); }, true, 0);

        Debug.Log("UserData.mangaStatus_" + UserData.mangaStatus);

        if (UserData.mangaStatus == "Opening") {
            GO["Opening"].SetActive(true);
            GO["Ending"].SetActive(false);
            moveTF = GO["Opening"].transform;
        } else if (UserData.mangaStatus == "Ending") {
            GO["Opening"].SetActive(false);
            GO["Ending"].SetActive(true);
            moveTF = GO["Ending"].transform;
        }
        // moveTF is assigned only for the statuses "Opening" and "Ending". The strip and the
        // counter restart from the first page each time the layout activates.
        moveTF.localPosition = new Vector3(0,0,0);
        clickCount = 0;

        AdController.HideBottomBanner();
        AdController.HideRectangleBanner();
        AdController.HideCompanyBanner();
        yield return null;

    }
    
    public void OnClickButtonNext () {
        Sound.PlaySE("pyoko", 1f);

        if (UserData.mangaStatus == "Opening") {
            // The limit is tested before incrementing, so a press made on the last page leaves the
            // scene instead of scrolling.
            if (clickCount >= openingMax) {
                UserData.nowStageNumber = 1;
                ChangeScene("GameScene");                
                return;
            }
        }
        else if (UserData.mangaStatus == "Ending") {
            if (clickCount >= endingMax) {
                ChangeScene("ClearScene");
                return;
            }
        }

        clickCount++;
        movePosition = moveDistance * clickCount;
        moveTF.DOLocalMove(new Vector3(movePosition,0,0), 0.5f);
        SetButtonReturn();

    }

    public void OnClickButtonReturn () {
        Sound.PlaySE("pyoko", 1f);
        // Does nothing on the first page, which keeps clickCount from going negative.
        if (clickCount==0) return;
        clickCount--;
        movePosition = moveDistance * clickCount;
        moveTF.DOLocalMove(new Vector3(movePosition,0,0), 0.5f);
        SetButtonReturn();

    }

    void SetButtonReturn () {
        if (UserData.mangaStatus == "Opening") {
            if (clickCount==0) {
                GO["ButtonReturn"].SetActive(false);
            }
            else {
                GO["ButtonReturn"].SetActive(true);    
            }
        }
        else if (UserData.mangaStatus == "Ending") {
            if (clickCount==0) {
                GO["ButtonReturn"].SetActive(false);
            }
            else {
                GO["ButtonReturn"].SetActive(true);    
            }
        }

    }

    public void OpenPopupSynopsis () {
        GameObject instance = Instantiate(Resources.Load("Prefabs/Popup/Popup_Synopsis")) as GameObject;
        instance.transform.SetParent(popup.transform, false);
    }

}
