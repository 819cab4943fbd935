/*
 * Runs the snow-clearing close-up on the stump. Each of the four Snow objects calls SnowShoveling,
 * which steps UserData.snowShovelingCount up by one until it reaches 4 and shows only the matching
 * Snow object. ChangeImagesByFlag shows the object for the saved count, so progress survives
 * reopening the view, and Room1Controller swaps the stump image once the count is 4.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailStumpController : LayoutController
{
	private GameManager gameManager;
	
    public DetailStumpController()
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
		//雪かきをする
		for(int i = 1; i <= 4; i++)
		{
			int i_Copy = i;
			ClickEvent.SetOnClickEvent(roomGO["Snow"+i_Copy], () => { 
				SnowShoveling();
			});
		}

		ChangeImagesByFlag();
        yield return null;
    }

	//フラグに応じて画像を変更する
	private void ChangeImagesByFlag()
	{
		roomGO["Snow"+UserData.snowShovelingCount].SetActive(true);
	}

	//雪かきを行う
	private void SnowShoveling()
	{
		// Example: at count 2 a click makes it 3, shows Snow3 and hides Snow2; at 4, clicks are
		// ignored and no sound plays.
		if(UserData.snowShovelingCount == 4)
			return;

		Sound.PlaySE("Dig_in", 1f);
		UserData.snowShovelingCount++;
		roomGO["Snow"+UserData.snowShovelingCount].SetActive(true);
		roomGO["Snow"+(UserData.snowShovelingCount - 1)].SetActive(false);
	}
}
