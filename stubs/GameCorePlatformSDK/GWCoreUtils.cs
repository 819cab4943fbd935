// Stand-in for the maker's GameCorePlatformSDK (native platform utilities and the anti-tamper
// check). Only the members the game calls. Dialogs and sharing are written to the log; the
// anti-tamper check always refuses.
using System.IO;
using System.Text;
using UnityEngine;

namespace GameCorePlatformSDK
{
    public class GWCoreUtils
    {
        public static void ShowAlertDialog(string title, string message)
        {
            Debug.Log("[GWCoreUtils] alert: " + title + ": " + message);
        }

        public static void SocialShare(string title, string desc, string url, string imagePath)
        {
            Debug.Log("[GWCoreUtils] share: " + title + " | " + desc + " | " + url + " | " + imagePath);
        }

        /// <summary>CRC32 of this machine's name, standing in for the device id.</summary>
        public static uint GetDeviceCRC()
        {
            uint crc = 0xFFFFFFFF;
            foreach (byte b in Encoding.UTF8.GetBytes(System.Environment.MachineName))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            return ~crc;
        }

        /// <summary>Text of a file shipped in the assets (streamingAssetsPath); empty when missing.</summary>
        public static string ReadTextFileFromAssets(string fileName)
        {
            string path = Path.Combine(Application.streamingAssetsPath, fileName);
            if (!File.Exists(path))
            {
                Debug.LogWarning("[GWCoreUtils] asset not found: " + fileName);
                return string.Empty;
            }
            return File.ReadAllText(path);
        }

        public static void ExecApplicationQuit()
        {
            Application.Quit();
        }

        public class GWSafeGuard
        {
            public enum VFCODE
            {
                ZONGHY_VF_FAIL = -1,
                ZONGHY_VF_GAME_IS_NOT_START = -2
            }

            /// <summary>The package cannot be verified here, so the check always refuses.</summary>
            public int VerifyAddon()
            {
                Debug.LogWarning("[GWSafeGuard] addon verification refused");
                return (int)VFCODE.ZONGHY_VF_FAIL;
            }

            public void Dispose()
            {
            }
        }
    }
}

namespace GameCorePlatformSDK.Business
{
    // The game imports this namespace but uses nothing from it; a namespace needs a type to exist.
    internal static class NamespaceMarker
    {
    }
}

/// <summary>
/// Lets the game's files that call GWCoreUtils without importing GameCorePlatformSDK compile.
/// </summary>
public class GWCoreUtils : GameCorePlatformSDK.GWCoreUtils
{
}
