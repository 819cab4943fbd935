/*
 * Runs the lake-hole close-up. OnActiveLayout collects the child objects into roomGO, wires the
 * close, ripple, fish and key clicks, may start the looping fish-shadow tween, and then restores
 * the scene from saved flags. The ripple click branches on the stage number: stage 3 uses the
 * fishing set and stage 4 the mold key, each setting a flag and playing a DOTween sequence.
 * ChangeImagesByFlag maps flags to visible objects and runs again after the key sequence and after
 * the key pickup. While the ItemMax flag is set, picking up the fish or key calls IsItemMax
 * instead of granting the item.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DetailLakeHoleController : LayoutController
{	
	private GameManager gameManager;

    public DetailLakeHoleController()
    {
        
    }

    /// <summary>
    /// Shared by every instance of this class and replaced with ObjectController.ObjectGO on each
    /// activation; a lookup by a name that isn't there throws KeyNotFoundException.
    /// </summary>
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();

	private SpriteRenderer fish1;
	private SpriteRenderer fish2;
	private SpriteRenderer fish3;

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;

        //オブジェクト取得
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
		ObjectController.HideDictionary();

		gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
		gameManager.SetArrow(string.Empty);

		// Cached once per activation so FishShadowAnimation can fade them without more dictionary
		// lookups.
		fish1 = roomGO["FishShadow1"].GetComponent<SpriteRenderer>();
		fish2 = roomGO["FishShadow2"].GetComponent<SpriteRenderer>();
		fish3 = roomGO["FishShadow3"].GetComponent<SpriteRenderer>();

		//xボタン
		ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => { 
			gameManager.HideDetail();
			Sound.PlaySE("pyoko", 1f);
		});

		//釣り竿を使う
		ClickEvent.SetOnClickEvent(roomGO["Ripple"], () => { 
			// Stage 3 treats the ripple as the fishing spot and stage 4 as the place for the mold
			// key; in any other stage the click does nothing.
			if(UserData.nowStageNumber == 3)
				UseItemFishingSet();
			else if(UserData.nowStageNumber == 4)
				UseItemMoldKey();
		});

		//魚をゲットする
		ClickEvent.SetOnClickEvent(roomGO["Fish"], () => { 
			GetItemFish();
		});

		//6ページ目の鍵をゲットする
		ClickEvent.SetOnClickEvent(roomGO["MoldKey3"], () => { 
			GetItemKey();
		});

		// The shadows only swim after the scarf was used and until the padlock quest is cleared.
		if(FlagModel.GetFlag(FlagModel.Key.UseItemScarf) && !FlagModel.GetFlag(FlagModel.Key.PadlockQuestClear))
			FishShadowAnimation();

		// Runs last, after HideDictionary, so the objects the flags call for are switched back on
		// when the view is reopened.
		ChangeImagesByFlag();
        yield return null;
    }

	//フラグに応じて画像を変更する
	private void ChangeImagesByFlag()
	{
		//釣り竿を使用した
		if(FlagModel.GetFlag(FlagModel.Key.UseItemFishingSet))
		{
			// Shows the end state of FishingAnimation directly, without replaying it.
			roomGO["Fishing"].SetActive(true);
			roomGO["FishingRod1"].SetActive(false);
			roomGO["Hit"].SetActive(true);
		}
		//魚を獲得した
		if(FlagModel.GetFlag(FlagModel.Key.GetItemFish))
			roomGO["Fishing"].SetActive(false);

		//6ページ目の鍵
		if(UserData.nowStageNumber == 4)
		{
			// In stage 4 the key object is always shown, and the mold-key flags then choose
			// between MoldKey3 (made, not taken) and MoldKey4 (taken).
			roomGO["Key"].SetActive(true);

			//モデルキーを使用した
			if(FlagModel.GetFlag(FlagModel.Key.UseItemMoldKey))
				roomGO["MoldKey3"].SetActive(true);

			// Checked after UseItemMoldKey so that once the key is taken MoldKey4 wins even though
			// both flags are set.
			if(FlagModel.GetFlag(FlagModel.Key.GetItemKey))
			{
				roomGO["MoldKey3"].SetActive(false);
				roomGO["MoldKey4"].SetActive(true);
			}
		}					
	}

	//魚の影が出てくる
	private void FishShadowAnimation()
	{
		// Fades all three shadows in and out, then fish1 and fish3 together, then all three again,
		// then fish2 alone; Join makes a tween run alongside the one appended before it.
		Sequence shadowSequence = DOTween.Sequence()
			.OnStart(() => 
				{
					roomGO["FishShadow"].SetActive(true);
				})	
			.Append(fish1.DOFade(1,0.5f).SetDelay(0.2f))
			.Join(fish2.DOFade(1,0.5f))
			.Join(fish3.DOFade(1,0.5f))
			.Append(fish1.DOFade(0,0.5f).SetDelay(1))
			.Join(fish2.DOFade(0,0.5f))
			.Join(fish3.DOFade(0,0.5f))
			.Append(fish1.DOFade(1,0.5f).SetDelay(1))
			.Join(fish3.DOFade(1,0.5f))
			.Append(fish1.DOFade(0,0.5f).SetDelay(1))
			.Join(fish3.DOFade(0,0.5f))
			.Append(fish1.DOFade(1,0.5f).SetDelay(1))
			.Join(fish2.DOFade(1,0.5f))
			.Join(fish3.DOFade(1,0.5f))
			.Append(fish1.DOFade(0,0.5f).SetDelay(1))
			.Join(fish2.DOFade(0,0.5f))
			.Join(fish3.DOFade(0,0.5f))
			.Append(fish2.DOFade(1,0.5f).SetDelay(1))
			.Append(fish2.DOFade(0,0.5f).SetDelay(1))
			.OnComplete(() => 
				{
				});

		shadowSequence.SetDelay(2f);
		// A loop count of -1 repeats the sequence without end.
		shadowSequence.Play().SetLoops(-1);
	}

	//釣り竿を使用する
	private void UseItemFishingSet()
	{
		// Item 11 is consumed and starts the catch; item 9 only shows a hint text, and any other
		// selection does nothing.
		if(UserData.selectedItem == 11)
		{
			gameManager.UseItem(false);
			FlagModel.SetFlag(FlagModel.Key.UseItemFishingSet, true);
			FishingAnimation();
		}else if(UserData.selectedItem == 9)
			gameManager.ShowTapText("UseItemFishingSetBefore");
	}

	//魚が釣れる
	private void FishingAnimation()
	{
		// The three callbacks share the 1-second mark, so the rod swap, the hit image and the
		// splash sound happen together, one second after the drop sound.
		Sequence fishingSequence = DOTween.Sequence()
			.OnStart(() => 
				{
					Sound.PlaySE("water-drop", 1f);
					// Set here and cleared in OnComplete; Room1Controller ignores several clicks
					// while it is true.
					UserData.isAnimation = true;
					roomGO["Fishing"].SetActive(true);
				})	
			.InsertCallback(1, () => 
				{
					roomGO["FishingRod1"].SetActive(false);
				})
			.InsertCallback(1, () => 
				{
					roomGO["Hit"].SetActive(true);
				})
			.InsertCallback(1f, () => 
				{
					Sound.PlaySE("sakana-haneru", 1f);
				})
			.OnComplete(() => 
				{
					UserData.isAnimation = false;
				});

		fishingSequence.Play();
	}

	//魚を手に入れる
	private void GetItemFish()
	{
		// When ItemMax is set, the fish stays and no flag changes, so the player can try again
		// later.
		if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
			gameManager.IsItemMax();
		else
		{
			gameManager.GetItem(12, true);
			// The flag makes ChangeImagesByFlag hide the fishing view on later visits.
			FlagModel.SetFlag(FlagModel.Key.GetItemFish, true);
			gameManager.ShowTapText("GetItemFish");
			roomGO["Fish"].SetActive(false);
		}
	}

	//モデルキーを使用する
	private void UseItemMoldKey()
	{
		// Only item 13 reacts; no hint is shown for other items.
		if(UserData.selectedItem != 13)
			return;
		
		gameManager.UseItem(false);
		FlagModel.SetFlag(FlagModel.Key.UseItemMoldKey, true);
		KeyModelAnimation();
		
	}

	//モデルキーを使用し、鍵を生成する
	private void KeyModelAnimation()
	{
		// MoldKey1 shows at start, is swapped for MoldKey2 at 1 second with a sound, and MoldKey2
		// is swapped for MoldKey3 at 2 seconds.
		Sequence keyModelSequence = DOTween.Sequence()
			.OnStart(() => 
				{
					Sound.PlaySE("water-drop", 1f);
					UserData.isAnimation = true;
					roomGO["MoldKey1"].SetActive(true);
				})	
			.InsertCallback(1, () => 
				{
					roomGO["MoldKey1"].SetActive(false);
				})
			.InsertCallback(1, () => 
				{
					roomGO["MoldKey2"].SetActive(true);
				})
			.InsertCallback(1f, () => 
				{
				Sound.PlaySE("holy", 1f);
				})
			.InsertCallback(2, () => 
				{
					roomGO["MoldKey2"].SetActive(false);
				})
			.InsertCallback(2, () => 
				{
					roomGO["MoldKey3"].SetActive(true);
				})
			.OnComplete(() => 
				{
					UserData.isAnimation = false;
					// Reapplies the flags so the view matches what reopening it would show.
					ChangeImagesByFlag();
				});

		keyModelSequence.Play();
	}

	//鍵を手に入れる
	private void GetItemKey()
	{
		if(FlagModel.GetFlag(FlagModel.Key.ItemMax))
			gameManager.IsItemMax();
		else
		{
			gameManager.GetItem(14, true);
			FlagModel.SetFlag(FlagModel.Key.GetItemKey, true);
			gameManager.ShowTapText("GetItemKey");
			// With GetItemKey now set, this hides MoldKey3 and shows MoldKey4.
			ChangeImagesByFlag();
		}
	}
}
