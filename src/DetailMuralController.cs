/*
 * Shows a mural close-up whose only control is a close button that hides the close-up and plays a
 * sound; activation marks the game as in detail view and clears the navigation arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DetailMuralController : LayoutController
{
    private GameManager gameManager;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        gameManager.SetArrow(string.Empty);
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE(Sound.Key.pyoko.ToString(), 1f); }, false);
        ChangeImagesByFlag();
        yield return null;
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag()
    {
    }

    /// <summary>
    /// Rebuilt from ObjectController.ObjectGO each time the layout activates.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
