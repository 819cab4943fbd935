/*
 * Performs one-time startup for the whole run. It resets the time scale and reads the system
 * language. It then creates the ad and video controllers and a blackout overlay, all of which
 * persist across scene loads, initializes sound and destroys itself.
 */
using UnityEngine;
using UnityEngine.Analytics;

public class Initializer : MonoBehaviour
{
    public enum PlatformMode
    {
        Auto,
        Editor,
        Android,
        iOS
    }

    public static string language;
    private static PlatformMode _platformMode;
    public static bool isInitialized = false;  // ゲーム起動中に一度だけ呼ばれるように

    void Start()
    {

        // isInitialized is static, so when a scene holding this object loads again, the new copy
        // destroys itself instead of creating duplicate persistent objects.
        if(isInitialized == true){
			Destroy(gameObject);
			return;
        }

		Time.timeScale = 1;

		// 言語取得
        language = Application.systemLanguage.ToString();


        isInitialized = true;
        
		GameObject adController = new GameObject("AdController");
		adController.AddComponent<AdController>();
		DontDestroyOnLoad(adController);

        GameObject videoScript = new GameObject("VideoScript");
		videoScript.AddComponent<VideoScript>();
		DontDestroyOnLoad(videoScript);

        
        GameObject blackOut = Instantiate(Resources.Load("Prefabs/BlackOut")) as GameObject;
  		DontDestroyOnLoad(blackOut);


        Sound.Initialize();

        Destroy(gameObject);
    }

	public static PlatformMode platformMode
    {
        get
        {
            // プラットフォームモードをAndroidに固定
            return PlatformMode.Android;
        }
        set
        {
            _platformMode = value;
        }
    }
}
