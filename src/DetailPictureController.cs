/*
 * Runs a picture puzzle in a detail view. Each tap on one of four corners plays a sound and
 * briefly tilts the "Base" transform. Once the cheese fondue flag is set, each tap also records
 * its corner number in a sequence. After six recorded taps the sequence is compared with a fixed
 * answer, in the end stage only: a match shows the clear text and sets the clear flag, and a miss
 * empties the sequence. OnActiveLayout must run first, because it fills roomGO, pictureTF and
 * gameManager, which every other method uses.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class DetailPictureController : LayoutController
{
    private GameManager gameManager;
    /// <summary>
    /// Slots 1 to 6 hold the corners in tap order. Slot 0 is never written and stays 0, which
    /// matches correctAnswer[0].
    /// </summary>
    private int[] answer = new int[7];
    private int[] correctAnswer = { 0, 2, 3, 3, 1, 4, 1 };
    private bool isEpual = true;
    private Transform pictureTF;
    /// <summary>
    /// Count of recorded taps, and so also the index of the last filled slot in answer.
    /// </summary>
    private int pushCount;
    private float rotateZ;
    private static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    public override IEnumerator OnActiveLayout()
    {
        UserData.isDetail = true;
        ObjectController.GetAllGameObject(gameObject);
        roomGO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();

        pictureTF = roomGO["Base"].transform;

        gameManager.SetArrow("");

        // ×
        ClickEvent.SetOnClickEvent(roomGO["ButtonBatsu"], () => 
        { 
            gameManager.HideDetail();
            Sound.PlaySE("pyoko", 1.0f);
        });

        for (int i = 1; i <= 4; i++)
        {
            // A for-loop variable is shared by every closure, so each corner needs its own copy.
            // Without it, all four corners would call OnClickCorner(5), the value i has after the
            // loop.
            int i_Copy = i;
            ClickEvent.SetOnClickEvent(roomGO["Corner" + i], () =>
            {
                OnClickCorner(i_Copy);
            }, true);
        }

        Reset();
        ChangeImagesByFlag();
        yield return null;
    }

    void ChangeImagesByFlag()
    {

    }

    void Reset()
    {
        for (int i = 1; i <= 6; i++)
        {
            answer[i] = 0;
        }
        pushCount = 0;
        isEpual = true;
    }

    void OnClickCorner(int cornerNumber)
    {
        if(FlagModel.GetFlag(FlagModel.Key.PictureQuestClear)) return;

        // Before this flag is set, taps still play the sound and tilt the picture but add nothing
        // to the sequence.
        if(FlagModel.GetFlag(FlagModel.Key.UseItemCheeseFondue))
        {
            pushCount++;
            answer[pushCount] = cornerNumber;
        }

        Sound.PlaySE("pyoko", 1.0f);

        if(cornerNumber == 1)
        {
            rotateZ = -5f;
        }
        else if(cornerNumber == 2)
        {
            rotateZ = 5f;
        }
        else if(cornerNumber == 3)
        {
            rotateZ = 5f;
        }
        else if(cornerNumber == 4)
        {
            rotateZ = -5f;
        }

        PictureAnimation(rotateZ);

        if(pushCount == 6)
        {
            AnswerCheck();
        }
    }

    void PictureAnimation(float _direction)
    {
        // Tilts to the given Z angle over 0.2 s, then back to 0 over another 0.2 s. Corners 1 and
        // 4 tilt by -5 and corners 2 and 3 by +5.
        DOTween.Sequence()
            .OnStart(() => { return; })
            .Append(pictureTF.DORotate(new Vector3(0,0,_direction), 0.2f))
            .Append(pictureTF.DORotate(new Vector3(0,0,0), 0.2f))
            .OnComplete(() => { return; })
            .Play();
    }

    void AnswerCheck()
    {
        // Outside the end stage this returns with no feedback, and the recorded taps are kept.
        if(UserData.nowStageNumber != Const.End_StageNumber) return;

        isEpual = true;
        // Example: tapping corners 2, 3, 3, 1, 4, 1 gives answer {0,2,3,3,1,4,1}, which equals
        // correctAnswer slot by slot, so the quest clears.
        for (int i = 0; i <= answer.Length - 1; i++)
        {
            if(!correctAnswer[i].Equals(answer[i]))
            {
                isEpual = false;
                break;
            }
        }

        if(!isEpual)
        {
            Debug.Log("不正解");
            Reset();
        }else
        {
            Debug.Log("正解");
            gameManager.ShowTapText("QuestClear");
            FlagModel.SetFlag(FlagModel.Key.PictureQuestClear, true);
            // Unity calls the named method on this component after 0.5 s.
            Invoke("ChangeImagesByFlag", 0.5f);
        }
    }
}
