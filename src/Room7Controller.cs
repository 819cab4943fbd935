/*
 * Runs one room layout whose contents depend on the current stage number, reading scene objects by
 * name from the dictionary ObjectController collects. OnActiveLayout must run before any click,
 * because it fills roomGO and the transform and renderer fields that every handler uses. Each
 * handler follows the same path: check or consume the selected item through GameManager, set a
 * FlagModel flag, then either redraw through ChangeImagesByFlag or play a DOTween sequence. The
 * flags persist, so ChangeImagesByFlag, run on entry, rebuilds each scene's finished state without
 * replaying animations. Sequences that set UserData.isAnimation keep it true until they complete,
 * and two of the click handlers return early while it is true.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Room7Controller : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Per-stage child transforms found under names suffixed with the stage number, plus the shared
    /// boss transform.
    /// </summary>
    private Transform childBlueTF,childYellowTF,childGreenTF,childRedTF,bossTF;
    /// <summary>
    /// Assigned only on the start-challenge stage; ChangeImagesByFlag's meat branch and
    /// ChildAnimation use them and run only on that stage.
    /// </summary>
    private SpriteRenderer childBlueSR,childYellowSR,childGreenSR,childRedSR;
    private bool ReindeerEscape;

    /// <summary>
    /// Static, so it is shared by every instance of this class. OnActiveLayout reassigns it to
    /// ObjectController.ObjectGO on each activation.
    /// </summary>
    private static Dictionary<string,GameObject> roomGO = new Dictionary<string,GameObject>();

    /// <summary>
    /// Order matters: objects are collected first, then transforms are looked up, handlers are
    /// wired, and finally the stage images and flags are applied. A missing name makes the
    /// Dictionary indexer throw KeyNotFoundException. For example, on stage 5 the lookup key is
    /// "ChildBlue5".
    /// </summary>
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = false;
        ObjectController.GetAllGameObject(this.gameObject);
        roomGO = ObjectController.ObjectGO;

        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        childBlueTF = roomGO["ChildBlue" + UserData.nowStageNumber].transform;
        childYellowTF = roomGO["ChildYellow" + UserData.nowStageNumber].transform;
        childGreenTF = roomGO["ChildGreen" + UserData.nowStageNumber].transform;
        childRedTF = roomGO["ChildRed" + UserData.nowStageNumber].transform;
        bossTF = roomGO["BossSnow"].transform;

        // On other stages these renderers are not assigned here.
        if (UserData.nowStageNumber == Const.StartChallenge_StageNumber)
        {
            childBlueSR = childBlueTF.gameObject.GetComponent<SpriteRenderer>();
            childYellowSR = childYellowTF.gameObject.GetComponent<SpriteRenderer>();
            childGreenSR = childGreenTF.gameObject.GetComponent<SpriteRenderer>();
            childRedSR = childRedTF.gameObject.GetComponent<SpriteRenderer>();
        }

        gameManager.SetArrow("R");

        // Before the fondue is used, a click tries to use the selected item. After it is used, the
        // click opens the "Ribbon" detail instead.
        ClickEvent.SetOnClickEvent(roomGO["ReindeerCollider"],() =>
        {
            if (UserData.isAnimation){return;}
            if(!FlagModel.GetFlag(FlagModel.Key.UseItemCheeseFondue)){
                UseItemCheeseFondue();
            }
            else
            {
                gameManager.ShowDetail("Ribbon");
            }
        });

        ClickEvent.SetOnClickEvent(roomGO["Nuts"],() =>
        {
            GetItemNut();
        });
        
        ClickEvent.SetOnClickEvent(roomGO["ChildCollider"],() =>
        {
            UseItemMeat();
        });
        
        ClickEvent.SetOnClickEvent(roomGO["Log"],() =>
        {
            GetItemLog();
        });

        ClickEvent.SetOnClickEvent(roomGO["Sled"],() =>
        {
            OnClickSled();
        });

        ClickEvent.SetOnClickEvent(roomGO["Kago"],() =>
        {
            UseItemKnit();
        });

        ClickEvent.SetOnClickEvent(roomGO["BossSnow"],() =>
        {
            gameManager.ShowTapText("OnClickBoss");
        });

        // Three states in order: before the meat is used, after the meat is used but before the
        // bath statue quest is cleared, and after both. Only the last state reaches OnClickSled.
        ClickEvent.SetOnClickEvent(roomGO["BossSnowSt6"],() =>
        {
            if (UserData.isAnimation){return;}
            if (!FlagModel.GetFlag(FlagModel.Key.UseItemMeat))
            {
                gameManager.ShowTapText("OnClickBossBefore");
            }
            else if (!FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear))
            {
                gameManager.ShowTapText("OnClickBossAfter");
            }
            else
            {
                OnClickSled();
            }
        });


        // Compared against the literal 5, the same value as the first case in FirstRoomImage and
        // ChangeImagesByFlag.
        if (UserData.nowStageNumber == 5)
        {
            BossRotateAnimation();
        }

        FirstRoomImage(UserData.nowStageNumber);
        yield return null;
    }

    /// <summary>
    /// Turns on one stage image group and then applies flags. The switch cases are constants, so
    /// the language requires 5, StartChallenge_StageNumber and End_StageNumber to be three
    /// different values. Any other stage number shows no group, but flags are still checked.
    /// </summary>
    private void FirstRoomImage(int _stageNumber)
    {
        switch (_stageNumber)
        {
            case 5:
                roomGO["Stage5"].SetActive(true);
                break;
            case Const.StartChallenge_StageNumber:
                roomGO["Stage6"].SetActive(true);
                // Starts the meat speech bubble hidden, so the first wrong-item click in
                // UseItemMeat shows it.
                roomGO["FukidashiMeat"].SetActive(false);
                break;
            case Const.End_StageNumber:
                roomGO["Stage7"].SetActive(true);
                break;
            default:
                break;
        }

        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// Sets visibility from flags alone, so calling it again gives the same result. It runs on
    /// entry and again after each pickup or use.
    /// </summary>
    private void ChangeImagesByFlag(int _stageNumber)
    {
        switch (_stageNumber)
        {
            case 5:
                if (FlagModel.GetFlag(FlagModel.Key.GetItemNut))
                {
                    roomGO["Nuts"].SetActive(false);
                }
                break;
            case Const.StartChallenge_StageNumber:
                // Snaps the children to the final pose of ChildAnimation. Blue and yellow end at
                // rotation 0, and green and red at y 180, matching that sequence's last rotations.
                if (FlagModel.GetFlag(FlagModel.Key.UseItemMeat))
                {
                    roomGO["ChildCollider"].SetActive(false);
                    roomGO["Sled"].SetActive(true);
                    childBlueSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildBlue");
                    childYellowSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildYellow");
                    childGreenSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildGreen");
                    childRedSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildRed");

                    childBlueTF.eulerAngles = new Vector3(0,0,0);
                    childYellowTF.eulerAngles = new Vector3(0,0,0);
                    childGreenTF.eulerAngles = new Vector3(0,180,0);
                    childRedTF.eulerAngles = new Vector3(0,180,0);
                }
                if (FlagModel.GetFlag(FlagModel.Key.GetItemLog))
                {
                    roomGO["Log"].SetActive(false);
                }
                // Checked after the meat branch, so a clicked sled overrides the Sled activation
                // above.
                if (FlagModel.GetFlag(FlagModel.Key.OnClickSled))
                {
                    roomGO["Sled"].SetActive(false);
                    roomGO["BossSnowSt6"].SetActive(false);
                }
                break;
            case Const.End_StageNumber:
                if (FlagModel.GetFlag(FlagModel.Key.UseItemKnit))
                {
                    roomGO["Kago"].SetActive(false);
                    roomGO["Knit"].SetActive(true);
                }
                if (FlagModel.GetFlag(FlagModel.Key.UseItemCheeseFondue))
                {
                    roomGO["Cheese"].SetActive(true);
                    roomGO["Leg1"].SetActive(false);
                    roomGO["Leg2"].SetActive(true);
                    roomGO["Face"].SetActive(true);
                    // The same end position and Leg/Face state that ReindeerApproachAnimation
                    // reaches.
                    roomGO["Reindeer"].transform.localPosition = new Vector3(55,-144,4);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Each Append starts after the previous step ends, and each Join runs alongside the step just
    /// appended. Yellow and blue step in, then the boss moves to x 75 tilted z -40 while they are
    /// pushed out. Yellow goes from -178 to -251 and blue from -152 to -241. Then the boss returns
    /// to x 0. Red and green mirror this with the boss at x -75 tilted +40, red going from 188 to
    /// 283 and green from 152 to 236. The swings run in the order +75, -75, +75, -75, -75, with a
    /// return to centre after each.
    /// </summary>
    private void BossRotateAnimation()
    {
        Sequence sequence = DOTween.Sequence()
            .OnStart(() => 
            {
            })
            .Append(childYellowTF.DOLocalMove(new Vector3(-178,-183,-6), 0.3f).SetDelay(0.8f))
            .Join(childBlueTF.DOLocalMove(new Vector3(-152,-303,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(75,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,-40),0.5f))
            .Join(childYellowTF.DOLocalMove(new Vector3(-251,-183,-6), 0.3f)) 
            .Join(childBlueTF.DOLocalMove(new Vector3(-241,-327,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(0,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,0),0.5f))
            .Append(childRedTF.DOLocalMove(new Vector3(188,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(152,-298,-6), 0.3f))
            .Append(bossTF.DOLocalMove(new Vector3(-75,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,40),0.5f))
            .Join(childRedTF.DOLocalMove(new Vector3(283,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(236,-322,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(0,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,0),0.5f))
            .Append(childYellowTF.DOLocalMove(new Vector3(-178,-183,-6), 0.3f)) 
            .Join(childBlueTF.DOLocalMove(new Vector3(-152,-303,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(75,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,-40),0.5f))
            .Join(childYellowTF.DOLocalMove(new Vector3(-251,-183,-6), 0.3f)) 
            .Join(childBlueTF.DOLocalMove(new Vector3(-241,-327,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(0,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,0),0.5f))
            .Append(childRedTF.DOLocalMove(new Vector3(188,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(152,-298,-6), 0.3f))
            .Append(bossTF.DOLocalMove(new Vector3(-75,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,40),0.5f))
            .Join(childRedTF.DOLocalMove(new Vector3(283,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(236,-322,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(0,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,0),0.5f))
            .Append(childRedTF.DOLocalMove(new Vector3(188,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(152,-298,-6), 0.3f))
            .Append(bossTF.DOLocalMove(new Vector3(-75,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,40),0.5f))
            .Join(childRedTF.DOLocalMove(new Vector3(283,-195,-6), 0.3f)) 
            .Join(childGreenTF.DOLocalMove(new Vector3(236,-322,-6), 0.3f)) 
            .Append(bossTF.DOLocalMove(new Vector3(0,-222,-6), 0.5f))
            .Join(bossTF.DORotate(new Vector3(0,0,0),0.5f))
            .OnComplete(() =>
            {
            });
            // SetLoops(-1) makes the sequence repeat without end.
            sequence.Play();
            sequence.SetLoops(-1);
        }

    /// <summary>
    /// A full item list stops everything here: no item is given and no flag or image changes. Only
    /// a successful pickup sets GetItemNut, which hides Nuts on later entries.
    /// </summary>
    private void GetItemNut()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        
        gameManager.GetItem(17 , true);
        FlagModel.SetFlag(FlagModel.Key.GetItemNut, true);
        gameManager.ShowTapText("GetItemNut");
        
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// With the wrong item selected, each click toggles the bubble, and the hint text appears only
    /// when the bubble opens. With the meat selected, the item is consumed, the flag is set, and
    /// the animation replaces the redraw.
    /// </summary>
    private void UseItemMeat()
    {
        if (UserData.selectedItem != Const.ITEM_MEAT)
        {
            if(!roomGO["FukidashiMeat"].activeInHierarchy){
                roomGO["FukidashiMeat"].SetActive(true);
                gameManager.ShowTapText("UseItemMeatBefore");
            }else{
                roomGO["FukidashiMeat"].SetActive(false);
            }
            return;
        }

        gameManager.UseItem(false);
        Sound.PlaySE("eat",1.0f);
        FlagModel.SetFlag(FlagModel.Key.UseItemMeat, true);

        ChildAnimation();
    }

    /// <summary>
    /// The InsertCallback times are absolute positions on the sequence timeline, not relative to
    /// the previous step. Sprites swap at 0.5 s and the sled appears at 2.9 s. OnStart hides the
    /// collider, so the meat cannot be used twice.
    /// </summary>
    private void ChildAnimation()
    {
        Sequence sequence = DOTween.Sequence()
            .OnStart(() => 
            {
                UserData.isAnimation = true;
                roomGO["FukidashiMeat"].SetActive(false);
                roomGO["ChildCollider"].SetActive(false);
            })
            .Append(childYellowTF.DORotate(new Vector3(0,0,0), 0.1f).SetDelay(1.0f)) 
            .Join(childBlueTF.DORotate(new Vector3(0,0,0), 0.1f)) 
            .InsertCallback(0.5f, ()=>childYellowSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildYellow"))
            .InsertCallback(0.5f, ()=>childRedSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildRed"))
            .InsertCallback(0.5f, ()=>childBlueSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildBlue"))
            .InsertCallback(0.5f, ()=>childGreenSR.sprite = GameManager.atlasSprite2.GetSprite("Room7_ChildGreen"))
            .Append(childYellowTF.DOLocalMove(new Vector3(26,-233,-6), 0.8f))
            .Join(childRedTF.DOLocalMove(new Vector3(75,-185,-6), 0.8f))
            .Join(childBlueTF.DOLocalMove(new Vector3(284,-306,-16), 0.8f))
            .Join(childGreenTF.DOLocalMove(new Vector3(72,-311,-16), 0.8f))
            .Append(childBlueTF.DORotate(new Vector3(0,180,0), 0.1f))
            .Append(childYellowTF.DOLocalMove(new Vector3(26,-213,-6), 0.2f).SetDelay(0.5f))
            .Join(childRedTF.DOLocalMove(new Vector3(75,-165,-6), 0.2f))
            .Join(childBlueTF.DOLocalMove(new Vector3(284,-286,-16), 0.2f))
            .Join(childGreenTF.DOLocalMove(new Vector3(72,-291,-16), 0.2f))
            .Append(childYellowTF.DOLocalMove(new Vector3(26,-233,-6), 0.2f))
            .Join(childRedTF.DOLocalMove(new Vector3(75,-185,-6), 0.2f))
            .Join(childBlueTF.DOLocalMove(new Vector3(284,-306,-16), 0.2f))
            .Join(childGreenTF.DOLocalMove(new Vector3(72,-311,-16), 0.2f))
            .InsertCallback(2.9f, ()=>roomGO["Sled"].SetActive(true))
            .Append(childYellowTF.DORotate(new Vector3(0,180,0), 0.1f).SetDelay(0.5f))
            .Join(childRedTF.DORotate(new Vector3(0,0,0), 0.1f)) 
            .Join(childGreenTF.DORotate(new Vector3(0,0,0), 0.1f))
            .Append(childYellowTF.DOLocalMove(new Vector3(-110,-185,-6), 0.8f))
            .Join(childRedTF.DOLocalMove(new Vector3(-247,-185,-6), 0.8f))
            .Join(childBlueTF.DOLocalMove(new Vector3(-105,-290,-16), 0.8f))
            .Join(childGreenTF.DOLocalMove(new Vector3(-247,-290,-16), 0.8f))
            .Append(childRedTF.DORotate(new Vector3(0,180,0), 0.1f))
             .Join(childGreenTF.DORotate(new Vector3(0,180,0), 0.1f))
            .Join(childYellowTF.DORotate(new Vector3(0,0,0), 0.1f))
            .Join(childBlueTF.DORotate(new Vector3(0,0,0), 0.1f))            
            .OnComplete(() =>
            {
                UserData.isAnimation = false;
                gameManager.ShowTapText("ChildAnimationEnd");
            });
            sequence.Play();
    }
    
    /// <summary>
    /// Same rules as GetItemNut: a full item list means no item and no flag.
    /// </summary>
    private void GetItemLog()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        
        gameManager.GetItem(Const.ITEM_RATTANROD, true);
        FlagModel.SetFlag(FlagModel.Key.GetItemLog, true);
        gameManager.ShowTapText("GetItemLog");
        
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// Does nothing until the bath statue quest is cleared. The flag is set before the animation
    /// runs, so on re-entry ChangeImagesByFlag hides the sled and the boss.
    /// </summary>
    private void OnClickSled()
    {
        if (!FlagModel.GetFlag(FlagModel.Key.BathStatueQuestClear))
        {
            return;
        }
        
        FlagModel.SetFlag(FlagModel.Key.OnClickSled, true);

        SledAnimation();
    }

    /// <summary>
    /// Yellow and blue move in together for 0.5 s. Then BossSled moves to local x 400 over 1 s. The
    /// explosion sound plays only when the sequence completes.
    /// </summary>
    private void SledAnimation()
    {
        Sequence sequence = DOTween.Sequence()
            .OnStart(() => 
            {
                UserData.isAnimation = true;
            })
            .Append(childYellowTF.DOLocalMove(new Vector3(19,-238,-6), 0.5f))
            .Join(childBlueTF.DOLocalMove(new Vector3(-5,-320,-16), 0.5f))
            .Append(roomGO["BossSled"].transform.DOLocalMove(new Vector3(400,0,0), 1.0f))
            .OnComplete(() =>
            {
                UserData.isAnimation = false;
                Sound.PlaySE("explosion",1.0f);
            });
            sequence.Play();
    }

    /// <summary>
    /// A wrong item is ignored without any message.
    /// </summary>
    private void UseItemKnit()
    {
        if (UserData.selectedItem != Const.ITEM_KNIT)
        {
            return;
        }

        gameManager.UseItem(false);
        Sound.PlaySE("kira1",1.0f);
        FlagModel.SetFlag(FlagModel.Key.UseItemKnit, true);

        // ChildFace is shown here and hidden again in GetItemKago.
        roomGO["ChildFace"].SetActive(true);
        ChangeImagesByFlag(UserData.nowStageNumber);
        // MonoBehaviour.Invoke finds the method by its string name, so renaming GetItemKago breaks
        // this call without a compile error.
        this.Invoke("GetItemKago", 0.5f);
    }

    /// <summary>
    /// If the item list is full, the method returns before ChildFace is hidden and before
    /// GetItemKago is set. UseItemKnit has already set its flag and hidden Kago by then.
    /// </summary>
    private void GetItemKago()
    {
        if (FlagModel.GetFlag(FlagModel.Key.ItemMax))
        {
            gameManager.IsItemMax();
            return;
        }
        
        gameManager.GetItem(28 , true);
        FlagModel.SetFlag(FlagModel.Key.GetItemKago, true);
        roomGO["ChildFace"].SetActive(false);
        gameManager.ShowTapText("GetItemKago");
        
        ChangeImagesByFlag(UserData.nowStageNumber);
    }

    /// <summary>
    /// Any selection other than the cheese fondue makes the reindeer escape instead.
    /// </summary>
    private void UseItemCheeseFondue()
    {
        if (UserData.selectedItem != Const.ITEM_CHEESE_FONDUE)
        {
            ReindeerEscapeAnimation();
            return;
        }

        gameManager.UseItem(false);
        Sound.PlaySE("Katudon",1.0f);
        FlagModel.SetFlag(FlagModel.Key.UseItemCheeseFondue, true);
        ReindeerApproachAnimation();
    }

    /// <summary>
    /// A single tween that moves the reindeer to (257, 50, 9) in 0.3 s. It does not set
    /// UserData.isAnimation, so further clicks are still accepted while it plays.
    /// </summary>
    private void ReindeerEscapeAnimation()
    {
        if (ReindeerEscape){return;}
        roomGO["Reindeer"].transform.DOLocalMove(new Vector3(257,50,9), 0.3f)
            .OnComplete(()=>
            {
                gameManager.ShowTapText("ReindeerEscape");
            });
    }

    /// <summary>
    /// Two position steps bring the reindeer to (55, -144, 4). The leg swap at 2.0 s and the face
    /// at 3.0 s are absolute inserts, so the sequence lasts at least 3.0 s. UserData.isAnimation
    /// stays true until then.
    /// </summary>
    private void ReindeerApproachAnimation()
    {
        Sequence sequence = DOTween.Sequence()
            .OnStart(() => 
            {
                UserData.isAnimation = true;
                roomGO["Cheese"].SetActive(true);
            })
            .Append(roomGO["Reindeer"].transform.DOLocalMove(new Vector3(207,37,4), 0.2f).SetDelay(0.5f))
            .Append(roomGO["Reindeer"].transform.DOLocalMove(new Vector3(55,-144,4), 0.8f))
            .InsertCallback(2.0f, ()=>roomGO["Leg1"].SetActive(false))
            .InsertCallback(2.0f, ()=>roomGO["Leg2"].SetActive(true))
            .InsertCallback(3.0f, ()=>roomGO["Face"].SetActive(true))
            .OnComplete(() =>
            {
                UserData.isAnimation = false;
            });
            sequence.Play();
    }
}
