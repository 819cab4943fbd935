/*
 * Drives the snow mountain room across stages 1 to 4. FirstRoomImage turns on the objects each
 * stage starts with, then ChangeImagesByFlag applies saved progress flags on top; item pickups
 * call ChangeImagesByFlag again to refresh the scene. The shared UserData.isAnimation flag blocks
 * the hole click while BossMoveAnimation plays. The BossMoveAnimation flag that the animation sets
 * at its end gates the stage 1 clear.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

public class Room3Controller : LayoutController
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
        gameManager.SetArrow("L");
        ClickEvent.SetOnClickEvent(roomGO["SnowMountainHole"], () =>
        {
            //演出中は押せないようにする
            if (UserData.isAnimation) return;
            
            // In stage 1 the hole ends the stage, once the boss has moved; in any other stage it
            // moves the player to room 4.
            if (UserData.nowStageNumber == 1)
            {
                StageClear1();
            }
            else
            {
                UserData.nowRoomNumber = 4;
                gameManager.ChangeRoom(UserData.nowRoomNumber);
            }
        }, false);
        ClickEvent.SetOnClickEvent(roomGO["Quest1"], () => { gameManager.ShowDetail("SnowmanQuest"); }, false);
        ClickEvent.SetOnClickEvent(roomGO["Shovel2"], () => { GetItemShovel(); }, false);
        // The scarf pickup is only clickable in stage 3, although the scarf object is also shown
        // in stages 1 and 2.
        if (UserData.nowStageNumber == 3) ClickEvent.SetOnClickEvent(roomGO["Scarf"], () => { GetItemScarf(); }, false);

        FirstRoomImage(UserData.nowStageNumber);
        // Plays the boss scene the first time the room opens after UseItemShovel1 is set; on later
        // visits the flag branch in ChangeImagesByFlag places the boss and snowman directly.
        if (FlagModel.GetFlag(FlagModel.Key.UseItemShovel1) && FlagModel.GetFlag(FlagModel.Key.BossMoveAnimation) == false) BossMoveAnimation();
        yield return null;
    }

    //初期画面のObject表示
    private void FirstRoomImage(int _stageNumber)
    {
        switch (_stageNumber)
        {
            case 1:
                roomGO["SnowDrop"].SetActive(true);
                roomGO["Scarf"].SetActive(true);
                roomGO["Quest1"].SetActive(true);
                roomGO["Shovel1"].SetActive(true);
                break;
            case 2:
                roomGO["Scarf"].SetActive(true);
                roomGO["Quest2"].SetActive(true);
                roomGO["ShovelHole"].SetActive(true);
                // From stage 2 on, the snowman already sits at x 210, the position the boss scene
                // moves it to.
                roomGO["Snowman"].transform.localPosition = new Vector3(210, 0, 0);
                break;
            case 3:
                roomGO["Scarf"].SetActive(true);
                roomGO["Quest2"].SetActive(true);
                roomGO["ShovelHole"].SetActive(true);
                roomGO["Snowman"].transform.localPosition = new Vector3(210, 0, 0);
                break;
            case 4:
                roomGO["Quest2"].SetActive(true);
                roomGO["ShovelHole"].SetActive(true);
                roomGO["Snowman"].transform.localPosition = new Vector3(210, 0, 0);
                break;
            default:
                break;
        }
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    //現在のFlagによって、表示するImageを変更する。
    private void ChangeImagesByFlag(int _stageNumber)
    {
        // Only stages 1 and 3 have flag-dependent changes; other stages keep the FirstRoomImage
        // layout.
        switch (_stageNumber)
        {
            case 1:
                if (FlagModel.GetFlag(FlagModel.Key.SnowmanQuestClear))
                {
                    roomGO["Shovel1"].SetActive(false);
                    roomGO["Shovel2"].SetActive(true);
                    roomGO["ShovelHole"].SetActive(true);
                    roomGO["Quest1"].SetActive(false);
                    roomGO["Quest2"].SetActive(true);
                }
                // Checked after the quest-clear block, which shows Shovel2, so a collected shovel
                // stays hidden.
                if (FlagModel.GetFlag(FlagModel.Key.GetItemShovel1))
                {
                    roomGO["Shovel2"].SetActive(false);
                }
                if (FlagModel.GetFlag(FlagModel.Key.BossMoveAnimation))
                {
                    // Matches the end positions of BossMoveAnimation, so a revisit shows the
                    // finished scene.
                    roomGO["Snowman"].transform.localPosition = new Vector3(210, 0, 0);
                    roomGO["Boss"].SetActive(true);
                    roomGO["Boss"].transform.localPosition = new Vector3(0, 0, 0);
                }
                break;
            case 3:
                if (FlagModel.GetFlag(FlagModel.Key.GetItemScarf))
                {
                    roomGO["Scarf"].SetActive(false);
                }
                break;
            default: break;
        }
    }

    private void GetItemShovel()
    {
        // With the ItemMax flag set, the pickup is refused and the shovel stays in place.
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        gameManager.GetItem(1, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemShovel1, true);
        gameManager.ShowTapText("GetItemShovel1");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    private void StageClear1()
    {
        //　ボスが動いてからしか、ステージを切り替えられない
        if (FlagModel.GetFlag(FlagModel.Key.BossMoveAnimation) == false) return;

        gameManager.ShowStageClear();
    }

    /// <summary>
    /// Builds a DOTween sequence. The boss moves right in two steps, then the snowman slides to x
    /// 210. A joined tween returns the boss to the origin, starting with the snowman's slide. A
    /// punch sound fires at 2 s and the speech bubble appears at 5 s. isAnimation stays true from
    /// OnStart to OnComplete, and only OnComplete records the flag.
    /// </summary>
    private void BossMoveAnimation()
    {
        Sequence sequence = DOTween.Sequence()
        .OnStart(() => { 
            //演出中は押せないようにする
            UserData.isAnimation = true;
            roomGO["Boss"].SetActive(true); 
        })
        .Append(roomGO["Boss"].transform.DOLocalMove(new Vector3(90, 0, 0), 1f).SetDelay(0.5f))
        .Append(roomGO["Boss"].transform.DOLocalMove(new Vector3(300, 0, 0), 1f).SetDelay(0.5f))
        .Append(roomGO["Snowman"].transform.DOLocalMove(new Vector3(210, 0, 0), 1f))
        .InsertCallback(2f,()=> { Sound.PlaySE(Sound.Key.punch.ToString(), 1f); })
        .Join(roomGO["Boss"].transform.DOLocalMove(new Vector3(0, 0, 0), 1f).SetDelay(0.5f))
        .InsertCallback(5f,()=> { roomGO["BossCatFukidashi"].SetActive(true); })
        .OnComplete(()=> { 
            UserData.isAnimation = false;
            FlagModel.SetFlag(FlagModel.Key.BossMoveAnimation, true);
        });
        sequence.Play();
    }

    private void GetItemScarf()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        // Adds item 6; in stage 3 the refresh below then hides the Scarf object.
        gameManager.GetItem(6, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemScarf, true);
        gameManager.ShowTapText("GetItemScarf");
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
}
