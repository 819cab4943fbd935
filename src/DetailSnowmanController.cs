/*
 * Opens the snowman close-up: it collects the child objects, marks the detail view as open, hides
 * the arrow and wires the close button to HideDetail with a sound. ChangeImagesByFlag has no body,
 * so no flag changes what is shown.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailSnowmanController : LayoutController
{
	private GameManager gameManager;

    public DetailSnowmanController()
    {
        
    }

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

    public override IEnumerator OnActiveLayout()
    {
		UserData.isDetail = true;

        //オブジェクト取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
		ObjectController.HideDictionary();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.SetArrow(string.Empty);

		//xボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { 
			gameManager.HideDetail();
			Sound.PlaySE("pyoko", 1f);
		});	

		ChangeImagesByFlag();
        yield return null;
    }

	//フラグに応じて画像を変更する
	private void ChangeImagesByFlag()
	{	
	}
}
