/*
 * Gives a sprite button its press and release feedback. Awake chooses the behaviour once from the
 * serialized actionType: 0 shrinks the scale and restores it with a sound, 1 darkens the sprite
 * color and restores it, 2 swaps between two atlas sprites, and 3 registers no handlers. The
 * choice is made in Awake, so actionType must already be set on the component before the object
 * activates; changing it later has no effect.
 */
using UnityEngine;
using DG.Tweening;

public class ButtonAction : MonoBehaviour{
	
    public int actionType;//処理タイプ
    public float scale;//大きさ
    public string buttonName;//ボタン名

	void Awake () {
        if (actionType == 0) {
            ActionType0();
        }
        else if (actionType == 1) {
            ActionType1();
        }
        else if (actionType == 2) {
            ActionType2();
        }
        else if (actionType == 3) {
            ActionType3();
        }
    }

    void ActionType0 () {
        // Shrinks by a fixed 10 units, not by a ratio. For example, a scale of 100 presses down to
        // 90 and tweens back to 100 on release, each over 0.2 seconds.
        float smallScale = scale - 10f;
        ClickEvent.SetOnPressEvent(gameObject, () => {
            Sound.PlaySE("pyoko", 1f);
            gameObject.transform.DOScale(new Vector3(smallScale, smallScale, 1f), 0.2f);
        }, false, 0);
        ClickEvent.SetOnReleaseEvent(gameObject, () => {
            gameObject.transform.DOScale(new Vector3(scale, scale, 1f), 0.2f);
        }, false, 0);
    }

    void ActionType1 () {
        actionType = 1;
        ClickEvent.SetOnPressEvent(gameObject, () => {
            // Halves the sprite's brightness while it is held; release sets full white rather than
            // the color it had before.
            gameObject.GetComponent<SpriteRenderer> ().color = new Color(0.5f, 0.5f, 0.5f, 1f);
        }, true, 0);
        ClickEvent.SetOnReleaseEvent(gameObject, () => {
            gameObject.GetComponent<SpriteRenderer> ().color = new Color(1f, 1f, 1f, 1f);
        }, true, 0);
    }

    void ActionType2 () {
        // ボタン初期化
        actionType = 2;
        ClickEvent.SetOnPressEvent(gameObject, () => {
            gameObject.GetComponent<SpriteRenderer> ().sprite = GameManager.atlasSprite3.GetSprite("DetailPowerPlantQuest_ButtonPush");
        }, true, 0);
        ClickEvent.SetOnReleaseEvent(gameObject, () => {
            gameObject.GetComponent<SpriteRenderer> ().sprite = GameManager.atlasSprite3.GetSprite("DetailPowerPlantQuest_Button");
        }, true, 0);
    }

    void ActionType3 () {
        actionType = 3;
    }

}
