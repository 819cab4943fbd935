/*
 * Starts two endless one-second yoyo tweens that move cubeA and cubeB by (-2,2,0) from their
 * current positions and back. The second uses DOTween's generic getter/setter form.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {

    // Use this for initialization
    public Transform cubeA;
    public Transform cubeB;
	void Start () {
        // Initialize using custom settings
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        DOTween.To(()=> cubeB.position, x=>cubeB.position = x, new Vector3(-2,2,0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);
	}
}
