/*
 * Handles a basket detail view where the player places a toy hot egg (selected item 26) and later
 * collects item 29. The egg can only be collected once EggComplete is set, which needs both
 * UseItemEgg and ShelfQuestClear. That pair is checked when the view opens and again at the moment
 * the egg is placed, so the two can be finished in either order. ChangeImagesByFlag shows or hides
 * the Egg object from the flags after each change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DetailKagoController : LayoutController
{
    //インスタンス
    GameManager gameManager;


    //中身
    public override IEnumerator OnActiveLayout()
    {

        UserData.isDetail = true;

        //オブジェクト情報の取得
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();

        //リファレンスをキャッシュしておく
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        gameManager.SetArrow(string.Empty);

        //閉じるボタン押した時の処理
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => {
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });


        //アイテム使う処理
        ClickEvent.SetOnClickEvent(roomGO["Base"], () => UseItemEgg());

        //アイテム取得
        ClickEvent.SetOnClickEvent(roomGO["Egg"], () => GetItemHotEgg());

        //UseItemEggをやって、棚を直せた場合EggCompleteを有効に
        if (FlagModel.GetFlag(FlagModel.Key.UseItemEgg) && FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear))
        {
            // Covers the case where the shelf was fixed after the egg was placed, because
            // UseItemEgg only checks the shelf at the moment of use.
            FlagModel.SetFlag(FlagModel.Key.EggComplete, true);
        }

        ChangeImagesByFlag();

        yield return null;
    }

    //フラグに応じて表示を変更
    private void ChangeImagesByFlag()
    {
        //使ったら乗せる
        if (FlagModel.GetFlag(FlagModel.Key.UseItemEgg))
        {
            roomGO["Egg"].SetActive(true);
        }

        //卵とったら消す
        if (FlagModel.GetFlag(FlagModel.Key.GetItemHotEgg))
        {
            // Runs after the show check, so once the egg is taken it stays hidden even though
            // UseItemEgg is still set.
            roomGO["Egg"].SetActive(false);
        }
    }

    //アイテム使用：卵
    private void UseItemEgg()
    {
        //オモチャの熱々卵を持っていない
        if (UserData.selectedItem != 26)
        {
            return;
        }

        gameManager.UseItem(false);
        FlagModel.SetFlag(FlagModel.Key.UseItemEgg, true);
        //棚を直してあれば、その場でEggCompleteを有効に
        if (FlagModel.GetFlag(FlagModel.Key.ShelfQuestClear))
        {
            FlagModel.SetFlag(FlagModel.Key.EggComplete, true);
        }
        Sound.PlaySE("pyoko", 1.0f);

        ChangeImagesByFlag();
    }


    //鶏卵を獲得
    private void GetItemHotEgg()
    {
        //棚修理で獲得できるフラグが立っていない
        if (!FlagModel.GetFlag(FlagModel.Key.EggComplete))
        {
            gameManager.ShowTapText("EggCompleteBefore");
            return;
        }


        // Checked only after EggComplete, so a full inventory matters only once the egg can
        // actually be taken.
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }

        gameManager.GetItem(29);
        FlagModel.SetFlag(FlagModel.Key.GetItemHotEgg, true);
        gameManager.ShowTapText("GetItemHotEgg");

        //フラグに応じて置き場の変更
        ChangeImagesByFlag();
    }

    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
