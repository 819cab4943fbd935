/*
 * Drives the cave room for stages 2 to 4, where items are picked up or used on scene objects.
 * OnActiveLayout binds every clickable object and calls FirstRoomImage, which enables each stage's
 * starting objects before ChangeImagesByFlag layers saved flags on top. Every pickup or use sets a
 * flag and calls ChangeImagesByFlag again. Many handlers return early while UserData.isAnimation
 * is true. Stage 2 ends with item 3 on Wood, stage 3 with item 12 on the fire.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class Room4Controller : LayoutController
{
    #region//Variables
    private GameManager gameManager;
    #endregion

    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;

        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The way to room 5 is only through HoleShine, which FirstRoomImage enables in stage 4 and
        // ChangeImagesByFlag enables once the torch is used in stages 3 and 4.
        gameManager.SetArrow("B");
        ClickEvent.SetOnClickEvent(roomGO["HoleShine"], () => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation)return;

            UserData.nowRoomNumber = 5;
            gameManager.ChangeRoom(UserData.nowRoomNumber);
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Mural"], () => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            gameManager.ShowDetail("Mural"); 
        },false);
        ClickEvent.SetOnClickEvent(roomGO["StatueQuest1"], () => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            //ステージ4でしか押せない
            if (UserData.nowStageNumber != 4) return;

            gameManager.ShowDetail("StatueQuest"); 
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["WoodBoxQuest1"], () => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            gameManager.ShowDetail("WoodBoxQuest"); 
        }, false);
        // These four item handlers have no isAnimation guard, unlike the handlers around them.
        ClickEvent.SetOnClickEvent(roomGO["WoodBoxQuest2"], () => { GetItemAx(); }, false);
        ClickEvent.SetOnClickEvent(roomGO["BonfireAfter"], () => { UseItemFireWood(); }, false);
        ClickEvent.SetOnClickEvent(roomGO["Wood"], () => { UseItemMatch(); }, false);
        ClickEvent.SetOnClickEvent(roomGO["Hole"], () => { UseItemTorch(); }, false);
        ClickEvent.SetOnClickEvent(roomGO["Fire"], () => {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            // The fire has two roles: the first click gives the torch, only in stage 3, and once
            // GetItemTorch is set later clicks try item 12 on it.
            if (!FlagModel.GetFlag(FlagModel.Key.GetItemTorch))
            {
                GetItemTorch();
            }
            else
            {
                UseItemFish();
            }
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Boss1"],() => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;

            UseItemBlanket(); 
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Boss2"],() => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;

            GetItemBait(); 
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["StatueQuest2"], () => 
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;

            GetItemMoldKey(); 
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Cat1"], () =>
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;

            gameManager.ShowTapText("OnClickWhiteCatR4S2");
        }, false);
        // Picks the cat's line from the scarf and blanket flags; with the blanket flag set but not
        // the scarf flag, none of the three branches matches and nothing is shown.
        ClickEvent.SetOnClickEvent(roomGO["Cat2"], () =>
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            //暖かいマフラーを取っていなく、暖かいマフラーを使っていない時
            //暖かいマフラーを取ったが、まだ使っていない時
            //暖かいマフラーを使い、あったかしている時
            if (!FlagModel.GetFlag(FlagModel.Key.UseItemScarf) && !FlagModel.GetFlag(FlagModel.Key.UseItemBlanket))
            {
                gameManager.ShowTapText("OnClickWhiteCatR4S3_1");
            }
            else if(FlagModel.GetFlag(FlagModel.Key.UseItemScarf) && !FlagModel.GetFlag(FlagModel.Key.UseItemBlanket))
            {
                gameManager.ShowTapText("OnClickWhiteCatR4S3_2");
            }
            else if(FlagModel.GetFlag(FlagModel.Key.UseItemScarf) && FlagModel.GetFlag(FlagModel.Key.UseItemBlanket))
            {
                gameManager.ShowTapText("OnClickWhiteCatR4S3_3");
            }
        }, false);

        UserData.caveNumber = 0;

        FirstRoomImage(UserData.nowStageNumber);
        yield return null;
    }

    //初期画面のObject表示
    private void FirstRoomImage(int _stageNumber)
    {
        switch (_stageNumber)
        {
            // Stage 2 starts with WoodBoxQuest1, the statue, BonfireAfter and the first cat face;
            // ChangeImagesByFlag swaps these as flags are set.
            case 2:
                roomGO["WoodBoxQuest1"].SetActive(true);
                roomGO["StatueQuest1"].SetActive(true);
                roomGO["BonfireAfter"].SetActive(true);
                roomGO["Cat1"].SetActive(true);
                roomGO["Face1"].SetActive(true);
                break;
            case 3:
                roomGO["WoodBoxQuest3"].SetActive(true);
                roomGO["StatueQuest1"].SetActive(true);
                roomGO["Wood"].SetActive(true);
                roomGO["Fire"].SetActive(true);
                roomGO["Cat2"].SetActive(true);
                roomGO["Cat2Face1"].SetActive(true);
                break;
            case 4:
                roomGO["WoodBoxQuest3"].SetActive(true);
                roomGO["StatueQuest1"].SetActive(true);
                roomGO["Wood"].SetActive(true);
                roomGO["Fire"].SetActive(true);
                // Stage 4 starts with the hole already shining, so the room 5 entrance is open
                // without using the torch.
                roomGO["Hole"].SetActive(false);
                roomGO["HoleShine"].SetActive(true);
                break;
            default:
                break;
        }
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag(int _stageNumber)
    {
        switch (_stageNumber)
        {
            case 2:
                // The stage 2 blocks run in progress order, and later ones override earlier ones:
                // with both WoodBoxQuestClear and GetItemAx1 set, WoodBoxQuest2 is shown and then
                // hidden, leaving WoodBoxQuest3.
                if (FlagModel.GetFlag(FlagModel.Key.WoodBoxQuestClear))
                {
                    roomGO["WoodBoxQuest1"].SetActive(false);
                    roomGO["WoodBoxQuest2"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.GetItemAx1))
                {
                    roomGO["WoodBoxQuest2"].SetActive(false);
                    roomGO["WoodBoxQuest3"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.UseItemFireWood1))
                {
                    roomGO["BonfireAfter"].SetActive(false);
                    roomGO["Wood"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.UseItemMatch))
                {
                    roomGO["Fire"].SetActive(true);
                    roomGO["Face1"].SetActive(false);
                    roomGO["Face2"].SetActive(true);
                }
                break;
            case 3:
                if (FlagModel.GetFlag(FlagModel.Key.UseItemTorch))
                {
                    roomGO["Hole"].SetActive(false);
                    roomGO["HoleShine"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.UseItemScarf))
                {
                    roomGO["Boss1"].SetActive(true);
                }
                // Checked after the scarf block, so the blanket replaces Boss1 with Boss2 and
                // switches the cat's face.
                if (FlagModel.GetFlag(FlagModel.Key.UseItemBlanket))
                {
                    roomGO["Boss1"].SetActive(false);
                    roomGO["Boss2"].SetActive(true);
                    roomGO["Cat2Face1"].SetActive(false);
                    roomGO["Cat2Face2"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.UseItemFish))
                {
                    roomGO["Fish1"].SetActive(true);
                    roomGO["Fish2"].SetActive(true);
                }
                break;
            case 4:
                if (FlagModel.GetFlag(FlagModel.Key.UseItemTorch))
                {
                    roomGO["Hole"].SetActive(false);
                    roomGO["HoleShine"].SetActive(true);
                }
                // StatueQuestClear is set by the statue close-up; StatueQuest2 then offers the
                // item 13 pickup until GetItemMoldKey hides it.
                if (FlagModel.GetFlag(FlagModel.Key.StatueQuestClear))
                {
                    roomGO["StatueQuest1"].SetActive(false);
                    roomGO["StatueQuest2"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.GetItemMoldKey))
                {
                    roomGO["StatueQuest2"].SetActive(false);
                }
                break;
            default:
                break;
        }
    }

    private void GetItemAx()
    {
        // A full inventory (ItemMax flag) refuses the axe and leaves WoodBoxQuest2 clickable.
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(Const.ITEM_AX, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemAx1, true);
        gameManager.ShowTapText("GetItemAx");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }
    
    private void UseItemFireWood()
    {
        // Only Const.ITEM_FIREWOOD_2 is accepted; any other selection shows a hint text, a
        // different one when item 3 is selected, and nothing changes.
        if (UserData.selectedItem != Const.ITEM_FIREWOOD_2)
        {
            if (UserData.selectedItem == 3) // マッチを持ってるとき
            {
                gameManager.ShowTapText("UseItemFireWoodBeforeMatch");
            }
            else //他
            {
                gameManager.ShowTapText("UseItemFireWoodBefore");
            }

            return;
        }

        // Consumes the selected item; the refresh then swaps BonfireAfter for Wood, the click
        // target UseItemMatch needs.
        gameManager.UseItem(false);
        Sound.PlaySE(Sound.Key.pyoko.ToString(),1f);
        FlagModel.SetFlag(FlagModel.Key.UseItemFireWood1, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// Requires item 3 on Wood; it sets the flag, shows the fire, then locks input through
    /// isAnimation and runs StageClear2 one second later.
    /// </summary>
    private void UseItemMatch()
    {
        if (UserData.selectedItem != 3) return;

        gameManager.UseItem(false);
        Sound.PlaySE(Sound.Key.match.ToString(), 1f);
        FlagModel.SetFlag(FlagModel.Key.UseItemMatch, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
        //演出中は操作不可にする
        UserData.isAnimation = true;
        // Invoke finds the method by its string name, so renaming StageClear2 without updating
        // this string stops the stage clear from running.
        Invoke("StageClear2", 1f);  //演出を１秒待ってから遷移
    }

    private void StageClear2()
    {
        gameManager.ShowStageClear();
    }

    /// <summary>
    /// Works only in stage 3 and with a non-full inventory; it gives item 7, the item UseItemTorch
    /// expects on Hole.
    /// </summary>
    private void GetItemTorch()
    {
        //Stage3ではない時
        if (UserData.nowStageNumber != 3) return;
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(7, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemTorch, true);
        gameManager.ShowTapText("GetItemTorch");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    private void UseItemTorch()
    {
        // Any other selection shows a hint and leaves the hole dark.
        if (UserData.selectedItem != 7)
        {
            gameManager.ShowTapText("UseItemTorchBefore");
            return;
        }
        
        gameManager.UseItem(false);
        // In stages 3 and 4 the refresh replaces Hole with HoleShine, opening the way to room 5.
        FlagModel.SetFlag(FlagModel.Key.UseItemTorch, true);
        gameManager.ShowTapText("UseItemTorch");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }
    
    private void UseItemBlanket()
    {
        // Boss1 only appears after UseItemScarf is set; item 8 on it sets UseItemBlanket, which
        // makes Boss2 the clickable boss.
        if (UserData.selectedItem != 8)
        {
            gameManager.ShowTapText("UseItemBlanketBefore");
            return;
        }
        
        gameManager.UseItem(false);
        gameManager.ShowTapText("UseItemBlanket");
        FlagModel.SetFlag(FlagModel.Key.UseItemBlanket, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// The already-taken check runs before the ItemMax check, so once GetItemBait is set even a
    /// full inventory gets the after-text.
    /// </summary>
    private void GetItemBait()
    {
        //Room4Stage3でしか取れない
        if (FlagModel.GetFlag(FlagModel.Key.GetItemBait))
        {
            gameManager.ShowTapText("GetItemBaitAfter");
            return;
        }
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.ShowTapText("GetItemBait");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    private void UseItemFish()
    {
        //つり竿を持ってる時
        if (UserData.selectedItem != 12) return;

        // Consumes item 12, shows Fish1 and Fish2 in stage 3, and clears the stage right away,
        // without the input lock or delay used by UseItemMatch.
        gameManager.UseItem(false);
        FlagModel.SetFlag(FlagModel.Key.UseItemFish, true);
        ChangeImagesByFlag(UserData.nowStageNumber);
        gameManager.ShowStageClear();
    }

    private void GetItemMoldKey()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        // The refresh then hides StatueQuest2 in stage 4, so the item cannot be taken twice.
        gameManager.GetItem(13, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemMoldKey, true);
        gameManager.ShowTapText("GetItemMoldKey");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// Each activation replaces it with ObjectController.ObjectGO; handlers index it by object
    /// name, and a missing name makes the indexer throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
