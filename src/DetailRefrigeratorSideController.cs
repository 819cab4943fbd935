/*
 * Shows the refrigerator side detail view. A close button hides the detail with a sound, and
 * tapping the picture only shows the "OnClickPicture" text; no flags are read or set here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DetailRefrigeratorSideController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Static, so every instance shares one dictionary, which is refilled from ObjectController on
    /// each activation.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow("");

        // ×
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => 
        { 
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        // 絵
        ClickEvent.SetOnClickEvent(roomGO["Picture"], () => { gameManager.ShowTapText("OnClickPicture"); } );

        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {
    }
}
