/*
 * Runs the main room view for stages 2 to 4. OnActiveLayout collects objects, caches the boss
 * transforms and renderers and wires the clicks. FirstRoomImage then turns on the objects for the
 * current stage, and ChangeImagesByFlag applies the flags on top. Most clicks are ignored while
 * UserData.isAnimation is set. Using the ax marks the tree as cut and grants firewood one second
 * later; using the scarf sets a flag and plays BossAnimation, which reveals LakeHole2, the click
 * target that opens the lake detail.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Room1Controller : LayoutController
{
	private GameManager gameManager;

    public Room1Controller()
    {
        
    }

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

	/// <summary>
	/// Cached for BossAnimation; boss1SR belongs to LakeHole1, which fades out there.
	/// </summary>
	private Transform boss2TF;
	private Transform boss3TF;
	private SpriteRenderer boss1SR;
	private SpriteRenderer boss2SR;
	private SpriteRenderer boss3SR;

    public override IEnumerator OnActiveLayout()
    {
		UserData.isDetail = false;
		
        //オブジェクト取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

		boss2TF = roomGO["Boss2"].transform;
		boss3TF = roomGO["Boss3"].transform;
		boss1SR = roomGO["LakeHole1"].GetComponent<SpriteRenderer>();
		boss2SR = boss2TF.gameObject.GetComponent<SpriteRenderer>();
		boss3SR = boss3TF.gameObject.GetComponent<SpriteRenderer>();

		gameManager.SetArrow("R");
		// Sets a global default ease, so later tweens that set none use OutCubic.
		DOTween.Init();
		DOTween.defaultEaseType = Ease.OutCubic;

		//古池をクリック
		ClickEvent.SetOnClickEvent(roomGO["LakeHole2"], () => { 
			if(UserData.isAnimation)
				return;
			
			gameManager.ShowDetail("LakeHole");
		});

		//雪だるまをクリック
		ClickEvent.SetOnClickEvent(roomGO["SnowmanCollider"], () => { 
			if(UserData.isAnimation)
				return;
			
			gameManager.ShowDetail("Snowman");
		});

		//切り株をクリック
		ClickEvent.SetOnClickEvent(roomGO["StumpCollider"], () => { 
			if(UserData.isAnimation)
				return;

			// The stump detail opens only in stage 2.
			if(UserData.nowStageNumber != 2)
				return;
			
			gameManager.ShowDetail("Stump");
		});

		//枯れ木に斧を使う
		ClickEvent.SetOnClickEvent(roomGO["DeadTree1"], () => { 
			UseItemAx();
		});

		//古池にスカーフを使う
		ClickEvent.SetOnClickEvent(roomGO["LakeHole1"], () => { 
			if(UserData.isAnimation)
				return;
			
			UseItemScarf();
		});

		FirstRoomImage(UserData.nowStageNumber);
		
        yield return null;
    }

	//初期画像を表示
	private void FirstRoomImage(int _stageNumber)
	{
		//ページ画像
		switch(_stageNumber)
		{
			// Each stage enables its own set; any other stage number enables nothing here, though
			// ChangeImagesByFlag still runs.
			case 2:
			roomGO["Snowman2"].SetActive(true);
			roomGO["DeadTree1"].SetActive(true);
			roomGO["Stump1"].SetActive(true);
			break;
			case 3:
			roomGO["LakeHole1"].SetActive(true);
			roomGO["Snowman2"].SetActive(true);
			roomGO["Snowman3"].SetActive(true);
			roomGO["DeadTree2"].SetActive(true);
			roomGO["Stump2"].SetActive(true);
			break;
			case 4:
			roomGO["LakeHole2"].SetActive(true);
			roomGO["Snowman2"].SetActive(true);
			roomGO["Snowman3"].SetActive(true);
			roomGO["Snowman4"].SetActive(true);
			roomGO["DeadTree2"].SetActive(true);
			roomGO["Stump2"].SetActive(true);
			break;
		}
		ChangeImagesByFlag(UserData.nowStageNumber);
	}

	//フラグに応じて画像を変更する
	private void ChangeImagesByFlag(int _stageNumber)
	{
		//ページ画像
		switch(_stageNumber)
		{
			// A count of 4 means all snow was cleared in DetailStumpController.
			case 2:
			//切り株
			if(UserData.snowShovelingCount == 4)
			{
				roomGO["Stump1"].SetActive(false);
				roomGO["Stump2"].SetActive(true);
			}

			//枯れ木
			if(FlagModel.GetFlag(FlagModel.Key.UseItemAx1))
			{
				roomGO["DeadTree1"].SetActive(false);
				roomGO["DeadTree2"].SetActive(true);	
			}
			break;
			case 3:
			//古池
			if(FlagModel.GetFlag(FlagModel.Key.UseItemScarf))
			{
				// Once the scarf flag is set, LakeHole1 gives way to LakeHole2; stage 4 enables
				// LakeHole2 directly in FirstRoomImage.
				roomGO["LakeHole1"].SetActive(false);
				roomGO["LakeHole2"].SetActive(true);
			}
			break;
		}
	}

	//斧を使用する
	private void UseItemAx()
	{
		// Any other selection shows a hint and leaves the flags unchanged.
		if(UserData.selectedItem != Const.ITEM_AX)
		{
			gameManager.ShowTapText("UseItemAxBefore");
			return;
		}

		gameManager.UseItem(false);
		FlagModel.SetFlag(FlagModel.Key.UseItemAx1, true);
		// Runs before the delay so the tree image changes at once.
		ChangeImagesByFlag(UserData.nowStageNumber);
		Sound.PlaySE("tonkachi", 1f);
		UserData.isAnimation = true;
		// Invoke finds GetItemFireWood by name, so renaming that method stops the firewood grant;
		// isAnimation blocks the pond and snowman clicks in the meantime.
		Invoke("GetItemFireWood", 1f);
	}

	//斧を使用し、木を入手する
	private void GetItemFireWood()
	{
		if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
			gameManager.IsItemMax();
		else
		{
			gameManager.GetItem(Const.ITEM_FIREWOOD_2, true);
			FlagModel.SetFlag(FlagModel.Key.GetItemFireWood1, true);
			gameManager.ShowTapText("GetItemFireWood");
			UserData.isAnimation = false;
		}
	}

	//スカーフを使用する
	private void UseItemScarf()
	{
		// Item 6 is the only one accepted; any other selection shows a hint.
		if(UserData.selectedItem != 6)
		{
			gameManager.ShowTapText("UseItemScarfBefore");
			return;
		}

		gameManager.UseItem(false);
		FlagModel.SetFlag(FlagModel.Key.UseItemScarf, true);
		gameManager.ShowTapText("UseItemScarf");
		BossAnimation();
	}

	//雪だるまが逃げる
	private void BossAnimation()
	{
		Sequence bossSequence = DOTween.Sequence()
			.OnStart(() => 
				{
					UserData.isAnimation = true;
					// LakeHole2 is shown at the start, and LakeHole1 then fades out over it.
					roomGO["LakeHole2"].SetActive(true);
					boss2TF.gameObject.SetActive(true);
					boss3TF.gameObject.SetActive(true);
				})	
			.Append(boss1SR.DOFade(0, 1).SetDelay(0.5f))
			.Append(boss2SR.DOFade(1, 1))
			.Append(boss2TF.DOLocalMove(new Vector3(0, -149f, -10f), 1.5f).SetDelay(0.5f))
			.Append(boss2TF.DOLocalMove(new Vector3(200, -149f, -10f), 1.5f).SetDelay(0.5f))
			.Append(boss2TF.DOLocalMove(new Vector3(450, -149f, -10f), 1.5f).SetDelay(0.5f))
			.OnComplete(() => 
				{
					UserData.isAnimation = false;
					// Reapplies the stage flags, which in stage 3 swaps LakeHole1 for LakeHole2
					// now that the scarf flag is set.
					ChangeImagesByFlag(UserData.nowStageNumber);
				});

		bossSequence.Play();
	}
}
