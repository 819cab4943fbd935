/*
 * Wraps PlayerPrefs under fixed key names for saved progress and also holds static fields for
 * in-session state that is not saved. Each puzzle has a Get/Set pair keyed by a prefix plus a
 * 1-based slot number, and a private Reset that writes a default value to slots 1 through a given
 * count. Initialization calls those resets with each puzzle's slot count and clears the item
 * slots. Booleans are stored as 1 or 0 ints through GetBool and SetBool, and FlagModel's whole
 * flag list is kept as one string under its own key.
 */
using UnityEngine;

public class UserData : MonoBehaviour {

	public static int nowStageNumber;           // 現在のステージNo
	public static int nowRoomNumber;            // 現在のルームNo

	/// <summary>
	/// The static fields here live only in memory and return to their initializers when the process
	/// restarts; Initialization resets this one to 0.
	/// </summary>
	public static int selectedItem = 0;

	public static  bool isDetail = false;
    public static  bool isDetail2 = false;
    public static  bool showPopup = false;
	public static  bool isAnimation = false;
	public static bool showMovieFlag = false;
	public static  int  snowShovelingCount = 1;
	/// <summary>
	/// Five slots, indices 0 to 4, all 0 when created.
	/// </summary>
	public static  int[]  selectDoor = new int[5];

	public static bool showReturnText = false;

	public static string mangaStatus;

	public static string dropObjectName;

	public static int treeNumber;
	public static int windowNumber;
	public static int caveNumber;

	public static int useShovelCount = 0;


 // -------------- アイテムの誘導フラグ -------------- //
 // -------------- アイテムの誘導フラグ -------------- //

    public static bool GetFlag(string progress) {
        // Prefixing "" leaves the text unchanged, so the key is exactly progress and shares the
        // PlayerPrefs namespace with every other key in this class; passing "PlayCount" would read
        // the play count, which counts as true only when it is 1.
        return GetBool("" + progress, false);
    }
    public static void SetFlag(string progress, bool flag = true) {
        SetBool("" + progress, flag);
    }

	// プレイヤーに  intでの数値設定 
	public static int GetInt(string name){
		// Returns 0 for a key that was never set, which is the PlayerPrefs default.
		return PlayerPrefs.GetInt(name);
	}
	public static void SetInt(string name, int number){
		PlayerPrefs.SetInt(name, number);
	}

	public static int GetItemNumber(int itemBagNumber){ //itemBagNumbrt:現在手に持っているアイテムのみ変化 ✖　　アイテムの番号を指定●
		// Keys take the form "Item" plus the slot number; Initialization resets "Item1" through
		// "Item6" to 0.
		return PlayerPrefs.GetInt ("Item" + itemBagNumber);
	}
	public static void SetItemNumber(int itemBagNumber, int itemNumber){
		PlayerPrefs.SetInt ("Item" + itemBagNumber , itemNumber);
	}

	public static int GetPlayCount(){
		return PlayerPrefs.GetInt("PlayCount");
	}
	public static void SetPlayCount(){
		// Reads the count and then writes it plus one, so the first call stores 1, because a
		// missing key reads as 0.
		PlayerPrefs.SetInt("PlayCount",GetPlayCount()+1);
	}
	public static bool IsGetNoReviewPopup(){
		return GetBool("GetNoReviewPopup",false);
	}
	public static void SetGetNoReviewPopup(bool flag = true){
		SetBool("GetNoReviewPopup" ,flag);
	}

	public static int GetSnowmanQuestAnswer(int number){
		return PlayerPrefs.GetInt ("SnowmanQuestNumber" + number);
	}

	public static void SetSnowmanQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("SnowmanQuestNumber" + number, count);
	}

	private static void ResetSnowmanQuestAnswer(int panelCount){
		// This method and ResetWoodBoxQuestAnswer reset to 1, while every other int reset in this
		// class uses 0.
		for (int i = 1; i <= panelCount; ++i) {
			SetSnowmanQuestAnswer (i, 1);
		}
	}

	public static int GetWoodBoxQuestAnswer(int number){
		return PlayerPrefs.GetInt ("WoodBoxQuestNumber" + number);
	}

	public static void SetWoodBoxQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("WoodBoxQuestNumber" + number, count);
	}

	private static void ResetWoodBoxQuestAnswer(int panelCount){
		for (int i = 1; i <= panelCount; ++i) {
			SetWoodBoxQuestAnswer (i, 1);
		}
	}

	public static int GetPadlockQuestAnswer(int number){
		return PlayerPrefs.GetInt ("PadlockQuestNumber" + number);
	}

	public static void SetPadlockQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("PadlockQuestNumber" + number, count);
	}

	private static void ResetPadlockQuestAnswer(int panelCount){
        for (int i = 1; i <= panelCount; ++i)
        {
            // Only slots 1 to panelCount are written here; a slot 0 is never touched.
            SetPadlockQuestAnswer (i, 0);
		}
	}





	public static bool GetStatueQuestAnswer(int number){
		// Reads false for a slot that was never written, through GetBool's default.
		return GetBool ("StatueQuestAnswer" + number, false);
	}

	public static void SetStatueQuestAnswer(int number, bool flag){
		SetBool ("StatueQuestAnswer" + number, flag);
	}

	private static void ResetStatueQuestAnswer(int panelCount){
		for (int i = 1; i <= panelCount; ++i) {
			SetStatueQuestAnswer(i, false);
		}
	}

	public static int GetPowerPlantQuestAnswer(int number){
        // Goes through GetInt instead of calling PlayerPrefs directly; the stored key is the same
        // either way.
        return GetInt("PowerPlantQuestAnswer" + number);
    }

	public static void SetPowerPlantQuestAnswer(int number, int count){
        SetInt("PowerPlantQuestAnswer" + number, count);
    }

	private static void ResetPowerPlantQuestAnswer(int panelCount){
        for (int i = 1; i <= panelCount; ++i)
        {
			SetPowerPlantQuestAnswer(i, 0);
        }
    }






	public static int GetSlideQuestAnswer(int number){
		return PlayerPrefs.GetInt ("SlideQuestNumber" + number);
	}

	public static void SetSlideQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("SlideQuestNumber" + number, count);
	}

	private static void ResetSlideQuestAnswer(int panelCount){
        for (int i = 1; i <= panelCount; ++i)
        {
			SetSlideQuestAnswer(i, 0);
		}
	}

	public static int GetBathStatueQuestAnswer(int number){
		return PlayerPrefs.GetInt ("BathStatueQuestNumber" + number);
	}

	public static void SetBathStatueQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("BathStatueQuestNumber" + number, count);
	}

	private static void ResetBathStatueQuestAnswer(int panelCount){
		for (int i = 1; i <= panelCount; ++i) {
			SetBathStatueQuestAnswer(i, 0);
		}
	}

	public static int GetRaccoonDogQuestAnswer(int number){
		return PlayerPrefs.GetInt ("RaccoonDogQuestNumber" + number);
	}

	public static void SetRaccoonDogQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("RaccoonDogQuestNumber" + number, count);
	}

	private static void ResetRaccoonDogQuestAnswer(int panelCount){
        for (int i = 1; i <= panelCount; ++i)
        {
			SetRaccoonDogQuestAnswer(i, 0);
        }
    }

	public static int GetShelfQuestAnswer(int number){
        return PlayerPrefs.GetInt("ShelfQuestNumber" + number);
    }

	public static void SetShelfQuestAnswer(int number, int count){
        PlayerPrefs.SetInt("ShelfQuestNumber" + number, count);
    }
	
	private static void ResetShelfQuestAnswer(int panelCount){
        for (int i = 1; i <= panelCount; ++i) {
			SetShelfQuestAnswer(i, 0);
        }
    }

	
	public static int GetTransceiverQuestAnswer(int number){
		return PlayerPrefs.GetInt ("TransceiverQuestNumber" + number);
	}

	public static void SetTransceiverQuestAnswer(int number, int count){
		PlayerPrefs.SetInt ("TransceiverQuestNumber" + number, count);
	}

	private static void ResetTransceiverQuestAnswer(int panelCount){
		for (int i = 1; i <= panelCount; ++i) {
			SetTransceiverQuestAnswer(i, 0);
		}
	}



    // -------------- BOOL Key -------------- //
    // -------------- BOOL Key -------------- //

    // プレイヤーに Bool値を設定
    private static bool GetBool(string key, bool defalutValue) {
        // Any stored int other than 1 reads as false, so a value of 2 written under the same key
        // by SetInt would read as false.
        return PlayerPrefs.GetInt(key, defalutValue ? 1 : 0) == 1;
    }
    private static void SetBool(string key, bool value) {
        PlayerPrefs.SetInt(key, (value) ? 1 : 0);
    }


    // -------------- フラグモデル用のデータ -------------- //
    // -------------- フラグモデル用のデータ -------------- //

    // フラグモデルで使用、カンマ区切りの文字列から取得
    public static string GetFlagModelData() {
        // Returns an empty string when nothing has been saved, which FlagModel treats as no flags
        // set.
        return PlayerPrefs.GetString("FlagModelData");
    }
    // フラグモデルで使用、カンマ区切りの文字列で設定
    public static void SetFlagModelData(string saveData) {
        PlayerPrefs.SetString("FlagModelData", saveData);
    }

	//端末初回起動時の処理
	public static void Initialization() {
		// Reset slot counts are 12 bool slots for Statue, 5 for Shelf, 3 for Snowman and
		// RaccoonDog, and 4 for the rest; slots above these counts keep their values. FlagModel
		// data, the play count and the review-popup flag are left untouched.
		selectedItem = 0;
		for(int i = 1; i <= 6; ++i){    
			SetItemNumber (i, 0);
		}
		SetInt("ItemCount", 0);
		ResetSnowmanQuestAnswer(3);
		ResetWoodBoxQuestAnswer(4);
		ResetPadlockQuestAnswer(4);
		ResetStatueQuestAnswer(12);
		ResetPowerPlantQuestAnswer(4);
		ResetSlideQuestAnswer(4);
		ResetBathStatueQuestAnswer(4);
		ResetRaccoonDogQuestAnswer(3);
		ResetShelfQuestAnswer(5);
		ResetTransceiverQuestAnswer (4);
		snowShovelingCount = 1;

		useShovelCount = 0;
	}

}
