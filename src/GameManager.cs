/*
 * Runs the game screen of a room-by-room puzzle. OnActiveLayout collects the UI objects into GO,
 * loads the sprite atlases, wires the six item-bag buttons and builds the current room prefab
 * under room. Player input then swaps content inside BlackOutController.ToBlack callbacks, which
 * destroy and re-instantiate the children of room, detail and detail2 from Resources paths built
 * from UserData.nowRoomNumber. Item slots 1 to 6 live in UserData, and SetItemBagImage redraws
 * them after each change. Tap text follows numbered Continuation ids until an entry without
 * continuation closes it, while isPushReload and UserData flags gate the navigation buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using SocialConnector;

public class GameManager : LayoutController
{
    public GameObject room;		//部屋を入れる
    public GameObject detail;	//詳細画面を入れる
    public GameObject detail2;	//複数画面が出る時
    public GameObject popup;		//ポップアップを入れる
    /// <summary>
    /// Indexed by slot number from 1, so it needs at least maxItemCount + 1 entries; element 0 is
    /// never wired.
    /// </summary>
    public Button[] itemButton;		//アイテム画像
    /// <summary>
    /// Filled from ObjectController.ObjectGO in OnActiveLayout; every lookup here, such as NText or
    /// Item_3, needs that name to be present under CanvasUI.
    /// </summary>
    public Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    public ItemSetting itemSetting;	//アイテムのデータベース
    public ItemSettingBase itemData;	//アイテムのデータベースから出す時
    public TapTextSetting tapTextSetting;	//タップで文字送りのデータベース
    public TapTextSettingBase tapTextData;	//タップで文字送りのデータベースから出す時
    private TextMeshProUGUI normalTapTM;
    private TextMeshProUGUI iconTapTM;
    private Image roomNameIM;
    /// <summary>
    /// Static, so shared across instances, and recreated each time OnActiveLayout runs.
    /// </summary>
    public static AtlasSprite atlasSprite0;
    public static AtlasSprite atlasSprite1;
    public static AtlasSprite atlasSprite2;
    public static AtlasSprite atlasSprite3;
    public static AtlasSprite atlasSprite4;
    public static AtlasSprite uiAtlasSprite;
    public static AtlasSprite iconAtlasSprite;
    /// <summary>
    /// Set true by each navigation button and cleared by Update after 0.7 seconds, so a second
    /// press inside that window is dropped.
    /// </summary>
    public static bool isPushReload = false;
    /// <summary>
    /// Scratch copy of the stored ItemCount; GetItem and LostItem reread it before each change.
    /// </summary>
    private int itemCount = 0;
    /// <summary>
    /// Item number for the get-item popup, set by GetItem and by tapping an already selected slot.
    /// </summary>
    public int popItemNumber = 0;
    public bool notShowPopup = false;		//アイテムゲットポップアップを出して欲しくない時
    /// <summary>
    /// Tap-text id from ShowTapText; ChangeTapText appends Continuation and tapTextCount to it.
    /// </summary>
    private string baseId;
    /// <summary>
    /// Index of the current continuation part, reset to 0 when a chain ends.
    /// </summary>
    private int tapTextCount = 0;
    private int openStage = 0;
    /// <summary>
    /// Seconds left in the isPushReload lockout, refilled to 0.7 each time it runs out.
    /// </summary>
    private float pastTime = 0.7f;
    /// <summary>
    /// Number of bag slots, numbered 1 to 6 in every loop here.
    /// </summary>
    private int maxItemCount = 6;

    public override IEnumerator OnActiveLayout()
    {
        UserData.SetFlag("GameStart",true);
        // A new game screen has no popup open, whatever the last one left.
        UserData.showPopup = false;
        Sound.StopAllSound();
        Sound.PlayBGM("game");
		// GO must be filled before the text and image lookups below and before SetRoom,
		// SetItemBagImage and SetArrow read it.
		ObjectController.GetAllGameObject(GameObject.Find("CanvasUI"));
		GO = ObjectController.ObjectGO;
        ObjectController.HideDictionary();
        atlasSprite0 = new AtlasSprite("Images/Common_Texture");
        atlasSprite1 = new AtlasSprite("Images/Room_Texture1");
        atlasSprite2 = new AtlasSprite("Images/Room_Texture2");
        atlasSprite3 = new AtlasSprite("Images/Room_Texture3");
        atlasSprite4 = new AtlasSprite("Images/Room_Texture4");
        uiAtlasSprite = new AtlasSprite("Images/GameUI_Texture");
        iconAtlasSprite = new AtlasSprite("Images/Item_Texture");
        normalTapTM = GO["NText"].GetComponent<TextMeshProUGUI>();
        iconTapTM = GO["IText"].GetComponent<TextMeshProUGUI>();
        roomNameIM = GO["RoomName"].GetComponent<Image>();
        // Each call hands the slot number over as a parameter, so each listener keeps its own
        // slot.
        for (int i = 1; i <= maxItemCount; i++)
        {
            AddButtonEvent(itemButton[i], i);
        }
        if (!UserData.GetFlag("TutorialFinish"))
        {
            OpenPopupTutorial();
        }
        // Once showHintCount reaches 3, an interstitial shows and the count restarts at 0.
        if (UserData.GetInt("showHintCount") >= 3)
        {
            AdController.ShowInterstitial();
            UserData.SetInt("showHintCount",0);
            Debug.Log("動画流れたよ"+UserData.GetInt("showHintCount"));
        }

        // FirstRoom runs before SetRoom because it may change the nowRoomNumber that SetRoom
        // loads.
        FirstRoom();
        SetRoom();
        SetItemBagImage();
        AdController.ShowBottomBanner();
        AdController.HideRectangleBanner();
        AdController.HideCompanyBanner();
        yield return null;}


    private void Update()
    {
        // ボタンの連打防止レイアウトロードバグ解消
        if (isPushReload)
        {
            // Counts down the lockout. With 0.7 s and frames of about 0.0167 s at 60 fps, it
            // clears after roughly 42 frames.
            pastTime -= Time.deltaTime;
            if (pastTime < 0)
            {
                pastTime = 0.7f;
                isPushReload = false;
            }
        }
        // When the pause flag is raised, an interstitial shows if PausedCount is 3 or more and the
        // count resets. The flag is then lowered so this runs once per pause.
        if(UserData.GetFlag("pause")){
            if (UserData.GetInt("PausedCount") >= 3)
            {
                AdController.ShowInterstitial();
                UserData.SetInt("PausedCount", 0);
            }
            UserData.SetFlag("pause", false);
        }
    }
    // レイアウト開始時に何の部屋だったかの処理
    private void FirstRoom(){
        Debug.Log("ステージ\n"+UserData.nowStageNumber);
        // Returning from the hint scene, or continuing after game over, keeps the stored room.
        // Both flags are one-shot and are cleared here.
        if (UserData.GetFlag("IsHint"))
        {
            UserData.SetFlag("IsHint", false);
            return;
        }
        // ゲームオーバーでやり直しの時
        if(UserData.GetFlag("GameOverContinue")){
            UserData.SetFlag("GameOverContinue", false);
            return;
        }
        // 部屋を指定する
		switch (UserData.nowStageNumber)
		{
			// Otherwise the stage picks its starting room; for example, stage 3 starts in room 4.
			// A stage not listed leaves nowRoomNumber unchanged.
			case 1:
				UserData.nowRoomNumber = 2;
				break;
			case 2:
            case 3:
            case 4:
				UserData.nowRoomNumber = 4;
				break;
			case 5:
            case Const.StartChallenge_StageNumber:
            case Const.End_StageNumber:
				UserData.nowRoomNumber = 8;
				break;
		}
    }
	// 部屋を設定
	private void SetRoom()
	{
        Debug.Log("部屋\n" + UserData.nowRoomNumber);
		// Loads Prefabs/RoomN/RoomN, so room 4 gives Prefabs/Room4/Room4, and parents it under
		// room without keeping world position. The sprite named RoomN comes from the UI atlas.
		var g = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Room"+UserData.nowRoomNumber)) as GameObject;
		g.transform.SetParent(room.transform, false);
        roomNameIM.sprite = uiAtlasSprite.GetSprite("RoomName"+ UserData.nowRoomNumber);
        roomNameIM.SetNativeSize();
    }
    // 部屋を入れ替える
    public void ChangeRoom(int _roomNumber)
    {
        // ブラックアウトメソッド
        BlackOutController.ToBlack(() => { 
			// childCount is read first. Unity's Destroy takes effect at the end of the frame, so
			// indexing forward by j still reaches every old child; the other clearing loops here
			// work the same way.
			for (int i = room.transform.childCount, j = 0; j < i; j++)
			{
				Transform child = room.transform.GetChild(j);
				Destroy(child.gameObject);
			}
            // The number is written again inside the callback, so callers that already changed it,
            // such as the arrow buttons, end up with the same value.
            UserData.nowRoomNumber = _roomNumber;
            // ゲームオーバーの処理
            UserData.isAnimation = false;
            SetRoom();
            BlackOutController.FromBlack();
        });

    }

	// 詳細表示
	public void ShowDetail(string _detailName)
	{
        // ブラックアウトメソッド
        BlackOutController.ToBlack(() => { 
			for (int i = detail.transform.childCount, j = 0; j < i; j++)
			{
				Transform child = detail.transform.GetChild(j);
				Destroy(child.gameObject);
			}
			// Replaces the shown detail with Prefabs/RoomN/Detail_name; for example,
			// ShowDetail("Box") in room 2 loads Prefabs/Room2/Detail_Box.
			var g = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/Detail_" + _detailName)) as GameObject;
			g.transform.SetParent(detail.transform, false);
            BlackOutController.FromBlack();
        });

    }
	// 詳細表示（ポップアップ表示）
	public void ShowDetailPop(string _detailName)
	{
        // ブラックアウトメソッド
        BlackOutController.ToBlack(() => { 
			// Unlike ShowDetail, this keeps the current detail and stacks the new prefab under
			// detail2 without destroying anything first.
			var g = Instantiate(Resources.Load("Prefabs/Room"+UserData.nowRoomNumber+"/Detail_" + _detailName)) as GameObject;
			g.transform.SetParent(detail2.transform, false);
            BlackOutController.FromBlack();
        });

    }

    // 詳細非表示
    public void HideDetail()
    {
        // ブラックアウトメソッド
        BlackOutController.ToBlack(() => { 

            // Leaving a detail clears it and rebuilds the room from its prefab instead of reusing
            // the old room object.
            for (int i = detail.transform.childCount, j = 0; j < i; j++)
            {
                Transform child = detail.transform.GetChild(j);
                Destroy(child.gameObject);
            }


            for (int i = room.transform.childCount, j = 0; j < i; j++)
            {
                Transform child = room.transform.GetChild(j);
                Destroy(child.gameObject);
            }
            // 部屋を開いた時
            SetRoom();

            // HideTapText only acts while the text area is visible, so any tap text left from the
            // detail is advanced or closed.
            UserData.isDetail = false;
            HideTapText();
            BlackOutController.FromBlack();
        });

    }

    // 詳細非表示２
    public void HideDetail2()
	{
        // ブラックアウトメソッド
        BlackOutController.ToBlack(() => { 
			for (int i = detail2.transform.childCount, j = 0; j < i; j++)
			{
				Transform child = detail2.transform.GetChild(j);
				Destroy(child.gameObject);
			}
			// Needs a child under detail. The clone name is cut at the first '(' so the prefab can
			// be reloaded: Detail_Box(Clone) becomes Detail_Box and loads Prefabs/Room2/Detail_Box
			// in room 2.
			string name = detail.transform.GetChild(0).name;
			var names = name.Split('(');
			name = names[0];
			for (int i = detail.transform.childCount, j = 0; j < i; j++)
			{
				Transform child = detail.transform.GetChild(j);
				Destroy(child.gameObject);
			}
			// Rebuilding the first-level detail from its prefab resets it, just as HideDetail
			// resets the room.
			var g = Instantiate(Resources.Load("Prefabs/Room" + UserData.nowRoomNumber + "/" + name)) as GameObject;
			g.transform.SetParent(detail.transform, false);
			UserData.isDetail2 = false;
			HideTapText();
			BlackOutController.FromBlack();
        });

    }

    // 矢印を作る（LRBAN）
    public void SetArrow(string _arrow = "")
    {
        // 部屋の移動時
        if (!UserData.isDetail)
        {
            switch (_arrow)
            {
                case "L":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;
                case "R":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(false);
                    break;
                case "LR":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(false);
                    break;
                case "BL":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;
                case "BR":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(true);
                    break;
                case "A":
                    GO["LeftButton"].SetActive(true);
                    GO["RightButton"].SetActive(true);
                    GO["DownButton"].SetActive(true);
                    break;
                case "B":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;
                case "N":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;
            }
        }
        // 詳細の移動時
        else if (UserData.isDetail)
        {
            switch (_arrow)
            {
                case "N":
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(false);
                    break;
                default:
                    GO["LeftButton"].SetActive(false);
                    GO["RightButton"].SetActive(false);
                    GO["DownButton"].SetActive(true);
                    break;
            }
        }
        else if (UserData.isDetail2)
        {
            GO["LeftButton"].SetActive(false);
            GO["RightButton"].SetActive(false);
            GO["DownButton"].SetActive(true);
        }
        GO["ArrowButton"].SetActive(true);
    }

    // アイテムをゲットする
    public void GetItem(int _itemNumber, bool _showPopup = true)
	{
        // Recorded before any popup opens.
        popItemNumber = _itemNumber;
        // Stores the item in the first empty slot only; with slots 1 and 2 full it goes to slot 3.
        // With all six full, nothing is stored, counted or shown.
        for (int i = 1; i <= maxItemCount; i++)
        {
            if (UserData.GetItemNumber(i) == 0)
            {
                UserData.SetItemNumber(i, _itemNumber);
                itemCount = UserData.GetInt("ItemCount");
                itemCount++;
                UserData.SetInt("ItemCount", itemCount);
                // ポップアップを出すかどうかの処理
                if(_showPopup){
                    OpenPopup();
                }
                SetItemBagImage();
                break;
            }
        }
        // Cleared after every call, so setting notShowPopup suppresses the popup for one GetItem
        // only; OpenPopup checks the same field.
        notShowPopup = false;

        // Reaching 6 held items raises ItemMax; LostItem lowers it.
        if(UserData.GetInt("ItemCount")==maxItemCount){
            FlagModel.SetFlag(FlagModel.Key.ItemMax, true);
        }
    }

    // アイテム欄が最大の時
    public void IsItemMax()
    {
        // Unlike OpenPopup, this neither clears the popup root first nor sets showPopup.
        var g = Instantiate(Resources.Load("Prefabs/Popup/Popup_ItemMax")) as GameObject;
        g.transform.SetParent(popup.transform, false);
    }

    // アイテムを使用する
    public void UseItem(bool keepItem = false)
    {
        // アイテムを持っていない時は戻る
        if (UserData.selectedItem == 0)
        {
            return;
        }
        // false (the default, and what every caller passes) uses the item up; true only deselects it
        if (!keepItem)
        {
            LostItem(UserData.selectedItem);
        }
        else
        {
            UserData.selectedItem = 0;
            SetItemBagImage();
        }
    }

    // アイテムをロストする
    public void LostItem(int itemNumber)
	{
        // Clears only the first slot holding this number. If no slot holds it, ItemCount is left
        // alone, but ItemMax is still lowered and the selection cleared.
        for (int i = 1; i <= maxItemCount; i++)
        {
            if (itemNumber == UserData.GetItemNumber(i))
            {
                UserData.SetItemNumber(i, 0);
                itemCount = UserData.GetInt("ItemCount");
                itemCount--;
                UserData.SetInt("ItemCount", itemCount);
                break;
            }
        }
        FlagModel.SetFlag(FlagModel.Key.ItemMax, false);
        UserData.selectedItem = 0;
        SetItemBagImage();
    }

    // アイテムを入れ替える
    private void SetItemBagImage()
	{
        // Empty slots hide both icon and highlight. Filled slots load their atlas icon at native
        // size and highlight when their number equals selectedItem, so two slots with the same
        // number both highlight.
        for (int i = 1; i < (maxItemCount+1); i++)
        {
            if (UserData.GetItemNumber(i) == 0)
            {
                GO["Item_" + i].SetActive(false);
                GO["ItemSelect_" + i].SetActive(false);
            }
            else
            {
                itemData = itemSetting.GetItemData(UserData.GetItemNumber(i));
                GO["Item_" + i].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(itemData.itemImage);
                GO["Item_" + i].GetComponent<Image>().SetNativeSize();
                GO["Item_" + i].SetActive(true);
                // 選択されていたらtrue
				if (UserData.GetItemNumber(i) == UserData.selectedItem)
				{
					GO["ItemSelect_" + i].SetActive(true);
				}
				else
				{
					GO["ItemSelect_" + i].SetActive(false);
				}
            }
        }
    }

	//ボタンにイベントを設置してアイテムバックのイベント
	private void AddButtonEvent(Button _button, int _buttonNumber)
	{
		// The listener captures _buttonNumber, a per-call copy, so each button reports its own
		// slot.
		_button.onClick.AddListener(() => {
			OnClickItemBag(_buttonNumber);
		});
	}

	//ボタンを押した時のアイテムバックの処理
	private void OnClickItemBag(int _buttonNumber)
	{
        // Ignored during animations. Tapping an empty slot clears the selection, tapping the
        // selected item again opens its popup, and tapping another item selects it; each path
        // redraws the bag.
        if(UserData.isAnimation)return;
		//ボタンの番号からアイテムナンバーの呼び出し
		if (UserData.GetItemNumber(_buttonNumber) == 0)
		{
            UserData.selectedItem = 0;
			SetItemBagImage();
			return;
		}
		if (UserData.GetItemNumber(_buttonNumber) == UserData.selectedItem)
		{
            popItemNumber = UserData.selectedItem;
			OpenPopup();
		}
		else
		{
			UserData.selectedItem = UserData.GetItemNumber(_buttonNumber); //押しているアイテムを入れる
		}
		SetItemBagImage();
	}

    // ポップアップを開く
    public void OpenPopup(){
        // HidePopup runs first so only this popup stays under the popup root.
        if(!notShowPopup){
            HidePopup();
		    var g = Instantiate(Resources.Load("Prefabs/Popup/Popup_GetItem")) as GameObject;
		    g.transform.SetParent(popup.transform, false);
		    UserData.showPopup = true;
        }
    }

    // チュートリアル用
    public void OpenPopupTutorial()
	{
        // Shown when TutorialFinish is unset; earlier popups are not cleared.
        var g = Instantiate(Resources.Load("Prefabs/Popup/Popup_Tutorial1")) as GameObject;
        g.transform.SetParent(popup.transform, false);
        UserData.showPopup = true;
    }

    // ポップアップを閉じる
    public void HidePopup(){
		// showPopup is cleared even when there was nothing to destroy, which unblocks the
		// navigation buttons.
		for (int i = popup.transform.childCount, j = 0; j < i; j++)
		{
			Transform child = popup.transform.GetChild(j);
			Destroy(child.gameObject);
		}
        UserData.showPopup = false;
    }

    // タップテキストを表示
    public void ShowTapText(string _textId)
	{
        // The id is kept in baseId so HideTapText can step to baseId + Continuation + n. An empty
        // iconImage picks the plain text panel; otherwise the icon panel shows that item sprite.
        tapTextData = tapTextSetting.GetTapTextData(_textId);
        baseId = _textId;

		if (tapTextData.iconImage == string.Empty)
		{
            normalTapTM.text = tapTextData.text;
            GO["NormalText"].SetActive(true);
            GO["IconText"].SetActive(false);
            GO["TextArea"].SetActive(true);
		}
		else
		{
            iconTapTM.text = tapTextData.text;
            GO["Icon"].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(tapTextData.iconImage);
            GO["Icon"].GetComponent<Image>().SetNativeSize();
            GO["IconText"].SetActive(true);
            GO["NormalText"].SetActive(false);
            GO["TextArea"].SetActive(true);
		}
        // 音が指定してあるなら
		if(tapTextData.se != string.Empty){
            Sound.PlaySE(tapTextData.se);
		}
    }
    // タップテキストを非表示
    public void HideTapText()
	{
		//マスクがない時は処理を行わない
		if (!GO["TextArea"].activeSelf)
		{
			// Returning here while TextArea is hidden lets HideDetail and HideDetail2 call this
			// whether or not text is showing.
			return;
		}
		// Each tap first closes any popup. A continued entry then advances tapTextCount and loads
		// the next part; an entry whose continuation is false resets the count and hides the area.
		HidePopup();
		//続きがある時
        if(tapTextData.continuation){
            tapTextCount++;
            ChangeTapText(baseId);
		}
		//続きがないとき
		else
		{
            tapTextCount = 0;
            GO["TextArea"].SetActive(false);
        }
    }

    // タップテキストを切り替え
    public void ChangeTapText(string _baseId)
	{
        // Builds the next id from the base: GetItemBait with count 2 gives
        // GetItemBaitContinuation2. Unlike ShowTapText, this leaves TextArea as it is.
        string id = _baseId + "Continuation" + tapTextCount;
        tapTextData = tapTextSetting.GetTapTextData(id);
		if (tapTextData.iconImage == string.Empty)
		{
            normalTapTM.text = tapTextData.text;
            GO["NormalText"].SetActive(true);
            GO["IconText"].SetActive(false);
		}
		else
		{
            iconTapTM.text = tapTextData.text;
            GO["Icon"].GetComponent<Image>().sprite = iconAtlasSprite.GetSprite(tapTextData.iconImage);
            GO["Icon"].GetComponent<Image>().SetNativeSize();
            GO["IconText"].SetActive(true);
            GO["NormalText"].SetActive(false);
		}
        // 音が指定してあるなら
		if(tapTextData.se != string.Empty){
            Sound.PlaySE(tapTextData.se);
		}

        // 特定のid状で別のメソッドを使いたい時
		if (tapTextData.id == "GetItemBaitContinuation2")
		{
            // Item 10 is given and GetItemBait is set when GetItemBaitContinuation2 appears. The
            // branches below likewise set the boss flag and call ShowStageClear after 1 second, or
            // start GameClear for EpilogueContinuation3.
            GetItem(10);
            FlagModel.SetFlag(FlagModel.Key.GetItemBait, true);
		}
		else if (tapTextData.id == "OnClickBossR9St6Continuation1")
		{
            FlagModel.SetFlag(FlagModel.Key.OnClickBossR9St6, true);
            Invoke("ShowStageClear", 1.0f);
		}
		else if (tapTextData.id == "EpilogueContinuation3"){
            GameClear();
        }
    }

    // ステージクリア時の処理
	public void ShowStageClear()
	{
		DOTween.Sequence().OnStart(() => {
			// isAnimation blocks item and navigation input from the start until the sequence
			// completes; the clear popup follows at 0.5 seconds.
			UserData.isAnimation = true;
			// クリアステージを解放
			if (UserData.nowStageNumber == UserData.GetInt("OpenStage"))
			{
				// Unlocks the next stage only when this one is the newest open stage. Playing
				// stage 3 with OpenStage 3 sets it to 4, while replaying stage 1 changes nothing.
				openStage = UserData.nowStageNumber + 1;
				UserData.SetInt("OpenStage", openStage);
			}
		}).InsertCallback(0.5f,()=>{
			ShowStageClearPopup();
		}).OnComplete(() => {
			UserData.isAnimation = false;
		}).Play();
	}

	// ステージクリア時のポップアップ
	public void ShowStageClearPopup()
	{
		// Setting showPopup keeps the navigation buttons blocked while the clear screen shows.
		var g = Instantiate(Resources.Load("Prefabs/Clear")) as GameObject;
		g.transform.SetParent(popup.transform, false);
        UserData.showPopup = true;
		Sound.PlaySE("fanfare");
	}

	// 全ステージクリア時の処理
	public void GameClear()
	{
		// GameClear and the Ending manga status are set at once; the MangaScene load follows 1
		// second later.
		DOTween.Sequence().OnStart(() => {
			// ゲームクリア時のフラグを実行
			FlagModel.SetFlag(FlagModel.Key.GameClear, true);
			// アウトロ開始前のセリフを再生
			UserData.mangaStatus = "Ending";
		}).InsertCallback(1.0f,()=>{
			LayoutController.ChangeScene("MangaScene");
		}).OnComplete(() => {
		}).Play();
	}

    // ヒントボタンが押された時
    public void OnClickHintButton(){
        // Every navigation button has the same four guards: an open popup, the lockout, an
        // animation or a blackout in progress each drop the press. The lockout is set before the
        // scene changes.
        if(UserData.showPopup)return;
        if(isPushReload)return;
        if(UserData.isAnimation)return;
        if(BlackOutController.isBlackOuting)return;
        // シーン遷移の音
        isPushReload = true;
        Sound.PlaySE("pyoko");
        ChangeScene("HintScene");
    }


    // 左ボタンが押された時
    public void OnClickLeftButton(){
        if(UserData.showPopup)return;
        if(isPushReload)return;
        if(UserData.isAnimation)return;
        if(BlackOutController.isBlackOuting)return;
        // シーン遷移の音
        isPushReload = true;
        Sound.PlaySE("pyoko");
        // Left moves to the room numbered one lower, for example 5 to 4; the new number is saved
        // before the blackout starts.
        UserData.nowRoomNumber--;
		ChangeRoom(UserData.nowRoomNumber);
    }

    // 右ボタンが押された時
    public void OnClickRightButton(){
        if(UserData.showPopup)return;
        if(isPushReload)return;
        if(UserData.isAnimation)return;
        if(BlackOutController.isBlackOuting)return;
        // シーン遷移の音
        isPushReload = true;
        Sound.PlaySE("pyoko");
        UserData.nowRoomNumber++;
		ChangeRoom(UserData.nowRoomNumber);

    }

    // 下ボタンが押された時
    public void OnClickDownButton()
	{
		if (UserData.showPopup) return;
        if(isPushReload)return;
        if(UserData.isAnimation)return;
        if(BlackOutController.isBlackOuting)return;
        // シーン遷移の音
        isPushReload = true;
        Sound.PlaySE("pyoko"); 
		// 詳細が出され、ポップアップが出ているときは戻る
		if (UserData.isDetail && !UserData.isDetail2)
		{
			// With only a detail open, down closes it and any popup; with detail2 open, that
			// closes first. With no detail open, rooms 4, 5 and 6 step back one and room 10 goes
			// to 8. Any other room gets only the sound and the lockout.
			HideDetail();
            HidePopup();
		}
        // 詳細2が出ている
        else if (UserData.isDetail2)
		{
			HideDetail2();
		}
        else if(UserData.nowRoomNumber ==4)
		{
			UserData.nowRoomNumber = 3;
			ChangeRoom(UserData.nowRoomNumber);
		}
        else if(UserData.nowRoomNumber==5)
		{
			UserData.nowRoomNumber = 4;
			ChangeRoom(UserData.nowRoomNumber);
        }
		else if (UserData.nowRoomNumber == 6)
		{
			UserData.nowRoomNumber = 5;
			ChangeRoom(UserData.nowRoomNumber);
        }else if (UserData.nowRoomNumber == 10)
		{
			UserData.nowRoomNumber = 8;
			ChangeRoom(UserData.nowRoomNumber);
		}
    }
}
