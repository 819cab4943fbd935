/*
 * A static key-value store modelled on PlayerPrefs, backed by one in-memory save model that is
 * loaded on first use from a file in the Android app's files directory. Every read, write and save
 * first runs the lazy load. Setters only change memory, and data reaches disk when Save runs: the
 * app listener calls it on quit and when the app is both paused and unfocused, and DeleteAll calls
 * it itself. The Try setters report failure as false and log it, while the plain setters drop that
 * result.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

namespace com.norriria.gameworks
{
    public class XPlayerPrefs
    {

        const string SaveFileName = "xplayerprefs.sav";
        static XPlayerPrefsSaveModel saveModel;

        static bool isLoaded = false;

        /// <summary>
        /// The path comes from the current Android activity's getFilesDir through JNI, resolved to
        /// its canonical form; it is fetched again on every load and save rather than cached.
        /// </summary>
        public static string GetSaveDirectory()
        {
            string FilesDir;
            using (AndroidJavaClass UnityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject currentActivity = UnityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    FilesDir = currentActivity.Call<AndroidJavaObject>("getFilesDir").Call<string>("getCanonicalPath");
                }
            }
            return FilesDir;
        }

        public static string GetSavePath()
        {
            return Path.Combine(GetSaveDirectory(), SaveFileName);
        }

        public static void Init()
        {
            PreCheckSaveData();
        }

        /// <summary>
        /// On the first call it touches the app listener singleton so its save hooks exist, then
        /// builds and loads the model. isLoaded is set last, so if the directory lookup throws, the
        /// next call starts over with a fresh model.
        /// </summary>
        private static void PreCheckSaveData()
        {
            if (!isLoaded)
            {
                SingletonMono<XPlayerPrefsAppListener>.Instance.HookListener();
                saveModel = new XPlayerPrefsSaveModel();
                saveModel.LoadFromData(GetSaveDirectory(), SaveFileName);
                isLoaded = true;
            }

        }

        /// <summary>
        /// A null key makes the model's dictionary lookup throw, which is caught here, logged, and
        /// returned as false.
        /// </summary>
        public static bool TrySetInt(string key, int value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetInt(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }

        }

        public static bool TrySetFloat(string key, float value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetFloat(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetBool(string key, bool value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetBool(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetString(string key, string value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetString(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetVector2(string key, Vector2 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector2(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        public static bool TrySetVector3(string key, Vector3 value)
        {
            PreCheckSaveData();
            try
            {
                saveModel.SetVector3(key, value);
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// The success flag is discarded; call TrySetInt to learn of a failure.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            TrySetInt(key, value);
        }

        /// <summary>
        /// Getters are not wrapped in try/catch, so a null key throws to the caller.
        /// </summary>
        public static int GetInt(string key, int defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, defaultValue);
        }

        public static int GetInt(string key)
        {
            PreCheckSaveData();
            return saveModel.GetInt(key, 0);
        }

        public static void SetFloat(string key, float value)
        {
            TrySetFloat(key, value);
        }

        public static void SetBool(string key, bool value)
        {
            TrySetBool(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetFloat(key, defaultValue);
        }

        public static float GetFloat(string key)
        {
            return GetFloat(key, 0.0f);
        }

        public static void SetString(string key, string value)
        {
            TrySetString(key, value);
        }

        /// <summary>
        /// GetString(key) passes string.Empty as the default, so an absent key and a stored empty
        /// string look the same.
        /// </summary>
        public static string GetString(string key, string defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetString(key, defaultValue);
        }

        public static string GetString(string key)
        {
            return GetString(key, string.Empty);
        }


        public static void SetVector2(string key, Vector2 value)
        {
            TrySetVector2(key, value);
        }

        public static Vector2 GetVector2(string key, Vector2 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, defaultValue);
        }

        public static Vector2 GetVector2(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector2(key, Vector2.zero);
        }

        public static void SetVector3(string key, Vector3 value)
        {
            TrySetVector3(key, value);
        }

        public static Vector3 GetVector3(string key, Vector3 defaultValue)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, defaultValue);
        }

        public static Vector3 GetVector3(string key)
        {
            PreCheckSaveData();
            return saveModel.GetVector3(key, Vector3.zero);
        }

        /// <summary>
        /// Each value type has its own pool, so one key can hold an int and a string at once; after
        /// SetInt("a", 1) and SetString("a", "x"), GetInt gives 1, GetString gives "x", and HasKey
        /// is true if any pool has the key.
        /// </summary>
        public static bool HasKey(string key)
        {
            PreCheckSaveData();
            return saveModel.HasKey(key);
        }

        /// <summary>
        /// Removes the key from every pool; the removal reaches disk only after the next Save.
        /// </summary>
        public static void DeleteKey(string key)
        {
            PreCheckSaveData();
            saveModel.RemoveKey(key);
        }

        /// <summary>
        /// Unlike the other mutators this saves immediately, so the cleared state is written right
        /// away.
        /// </summary>
        public static void DeleteAll()
        {
            PreCheckSaveData();
            saveModel.DeleteAll();
            Save();
        }

        public static void Save()
        {
            PreCheckSaveData();
            // The model skips the write when nothing changed since the last save or when its
            // payload checksum matches the last one written; the callback only logs.
            saveModel.Save(GetSaveDirectory(), SaveFileName, () => { Debug.Log("XPlayerPref Data saved."); });
        }
    }
}
