/*
 * Shows the synopsis popup: OnActiveLayout collects the popup's objects and fills the Text object
 * with a Japanese or English synopsis, chosen by Initializer.language. Hide destroys the popup's
 * GameObject. SetImageOverseas swaps the Image sprite for the atlas sprite and resizes it to the
 * sprite's native size.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class SynopsisController : LayoutController
{
	static Dictionary<string, GameObject> popupGO = new Dictionary<string, GameObject>();

	private AtlasSprite atlasSprite;

    public SynopsisController()
    {
        
    }

    public void View()
    {
    }

    /// <summary>
    /// 閉じる
    /// </summary>
    public void Hide()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 表示時の関数
    /// </summary>
    /// <returns></returns>
    public override IEnumerator OnActiveLayout()
    {
        ObjectController.GetAllGameObject(gameObject);
        popupGO = ObjectController.ObjectGO;
		TextMeshProUGUI descriptionText = popupGO["Text"].GetComponent<TextMeshProUGUI>();
		// Any language value other than exactly "Japanese" gets the English text.
		if (Initializer.language != "Japanese") {
			descriptionText.text = "A white cat that was misunderstood by the pirates and caught.\n\nThe white cat escaped safely from the pirate ship,With Mr.Mouse you met there If I were wandering the sea to go home on a boat.";
		} else {
			descriptionText.text = "海賊たちに勘違いをされ捕まってしまった白ねこ。 \n\n海賊船から無事に脱出したが、そこで出会ったねずみくんと一緒にボートで帰ろうと海を彷徨っていたら・・。";
		}
        yield return null;
    }
		
	private void SetImageOverseas()
	{
		popupGO["Image"].GetComponent<Image>().sprite = atlasSprite.GetSprite("PreviousImage");
		// SetNativeSize resizes the RectTransform to the new sprite's pixel size, so a sprite of a
		// different size is not stretched.
		popupGO["Image"].GetComponent<Image>().SetNativeSize();
	}
}
