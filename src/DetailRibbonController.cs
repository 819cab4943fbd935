/*
 * Opens a detail view whose only interaction is the close button, which hides the detail and plays
 * a sound. ChangeImagesByFlag is empty, so the view keeps the layout as built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailRibbonController : LayoutController
{
    GameManager gameManager;

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        // シーン上のゲームオブジェクトを　OBJECT_GO　に取得
        ObjectController.GetAllGameObject(gameObject);
        // roomGO is static, so this replaces the object map left by any earlier opening.
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow(string.Empty);
        
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { gameManager.HideDetail(); Sound.PlaySE("pyoko"); });
  
        ChangeImagesByFlag();

        yield return null;
    }

    void ChangeImagesByFlag()
    {
    }

}
