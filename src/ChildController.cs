/*
 * Animates a character in a looping DOTween sequence, but only when the current stage is the end
 * stage. Start records the object's local position and a random start delay. moveNumber then picks
 * one of three routines. Each routine hops twice, walks out along x, turns round, crosses back
 * past the start, turns forward and returns to the start before looping forever. The routines
 * differ in which side they walk to first and how fast they cross, and the third also moves bodyTF
 * in z while the object faces away.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChildController : MonoBehaviour
{
    /// <summary>
    /// Selects the routine: 1, 2 or 3. Any other value leaves the object still.
    /// </summary>
    public int moveNumber;
    /// <summary>
    /// Local position captured in Start. Every tween target is an offset from it, so each pass of
    /// the loop comes back to the same spot.
    /// </summary>
    public Vector3 startTF;
    public float waitTime;
    /// <summary>
    /// Only read by Move3, so it must be assigned when moveNumber is 3.
    /// </summary>
    public Transform bodyTF;

    // Start is called before the first frame update
    void Start()
    {
        // On other stages the method returns before any tween is built, so the object stays where
        // the scene placed it.
        if(UserData.nowStageNumber != Const.End_StageNumber) return;

        // Random.Range with floats returns a value from 1 to 5, so objects using this script start
        // their hops at different times.
        waitTime = UnityEngine.Random.Range(1f, 5f);
        startTF = transform.localPosition;
        
        if(moveNumber == 1) Move1();
        else if(moveNumber == 2) Move2();
        else if(moveNumber == 3) Move3();
    }

    /// <summary>
    /// Walks 50 units toward +x, turns to face back (y = 180) and crosses 100 units to -50 over 1
    /// second, then turns forward and returns. The two hops rise 20 units each.
    /// </summary>
    void Move1(){
        // Delays set on appended tweens lengthen the sequence timeline. Because waitTime sits on
        // the first tween, it is replayed at the start of every loop.
        Sequence seq = DOTween.Sequence()
        .OnStart(() =>
        {
            // 処理（Complete前に呼ばれる）
            return;
        }
        )
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f).SetDelay(waitTime))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // 後ろ移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x+50f, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        // 後ろ向く
        .Append(transform.DORotate(new Vector3(0f,180f,0f), 0.1f).SetDelay(0.1f))
        // 横移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x-50f, startTF.y, startTF.z), 1f).SetDelay(0.5f))
        // 前向く
        .Append(transform.DORotate(new Vector3(0f,0f,0f), 0.1f).SetDelay(0.1f))
        // 戻る
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        .OnComplete(() =>
        {
            // 処理（Complete時に呼ばれる）
            return;
        });

        // SetLoops(-1) restarts from the first tween after the return leg, which already ends at
        // startTF, so each loop starts from the same pose.
        seq.SetLoops(-1).Play(); //無限ループ再生
    }

    /// <summary>
    /// Mirror of Move1: walks to -50 first, then crosses 100 units to +50 in 0.5 seconds, twice as
    /// fast as Move1's crossing.
    /// </summary>
    void Move2(){
        Sequence seq = DOTween.Sequence()
        .OnStart(() =>
        {
            // 処理（Complete前に呼ばれる）
            return;
        }
        )
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f).SetDelay(waitTime))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // 後ろ移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x-50f, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        // 後ろ向く
        .Append(transform.DORotate(new Vector3(0f,180f,0f), 0.1f).SetDelay(0.1f))
        // 横移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x+50f, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        // 前向く
        .Append(transform.DORotate(new Vector3(0f,0f,0f), 0.1f).SetDelay(0.1f))
        // 戻る
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        .OnComplete(() =>
        {
            // 処理（Complete時に呼ばれる）
            return;
        });

        seq.SetLoops(-1).Play(); //無限ループ再生
    }

    /// <summary>
    /// Same path as Move2, plus two callbacks that set bodyTF's local z to -14 while the object
    /// faces away and back to -10 when it turns forward.
    /// </summary>
    void Move3(){
        // InsertCallback times are measured from the sequence start. Four 0.2 s hops (0.8), the
        // 0.5 s delay and the 0.5 s walk reach waitTime + 1.8, and the 0.1 s delay puts the first
        // turn at waitTime + 1.9. Another 0.1 s turn, 0.5 s delay, 0.5 s walk and 0.1 s delay put
        // the second turn at waitTime + 3.1.
        Sequence seq = DOTween.Sequence()
        .OnStart(() =>
        {
            // 処理（Complete前に呼ばれる）
            return;
        }
        )
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f).SetDelay(waitTime))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // ジャンプ(上)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y+20f, startTF.z), 0.2f))
        // ジャンプ(下)
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.2f))
        // 後ろ移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x-50f, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        // 後ろ向く
        .Append(transform.DORotate(new Vector3(0f,180f,0f), 0.1f).SetDelay(0.1f))
        .InsertCallback(waitTime+1.9f, () => bodyTF.localPosition = new Vector3(0f,0f,-14f))
        // 横移動
        .Append(transform.DOLocalMove(new Vector3(startTF.x+50f, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        // 前向く
        .Append(transform.DORotate(new Vector3(0f,0f,0f), 0.1f).SetDelay(0.1f))
        .InsertCallback(waitTime+3.1f, () => bodyTF.localPosition = new Vector3(0f,0f,-10f))
        // 戻る
        .Append(transform.DOLocalMove(new Vector3(startTF.x, startTF.y, startTF.z), 0.5f).SetDelay(0.5f))
        .OnComplete(() =>
        {
            // 処理（Complete時に呼ばれる）
            return;
        });

        seq.SetLoops(-1).Play(); //無限ループ再生
    }
}
