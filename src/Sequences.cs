using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {

	public Transform target;
	// Use this for initialization
	void Start () {
        // Most tween shortcuts and/or plugins can be integrated into sequences,
        // so you can Append a transform.DOPath, a DOMoveX, a DOVector, etc
	    
        Sequence seq = DOTween.Sequence();
        seq.Append(target.DOMoveY(2, 1));
        // Join runs the rotation during the Y move. The scale that is appended after starts at 1
        // second.
        seq.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        seq.Append(target.DOScaleY(0.2f, 1));
        // Placed at time 0 across the whole length so far, which is 2 seconds, so it spans both
        // steps.
        seq.Insert(0, target.DOMoveX(4, seq.Duration()).SetRelative());
        // Four yoyo loops: forward, back, forward, back.
        seq.SetLoops(4, LoopType.Yoyo);

	}	
	
}
