/*
 * Shares an image together with a title, description and link: either a JPG of a texture the
 * caller supplies or a fresh screenshot of the game view. Both paths run as coroutines that make a
 * directory under persistent data, write the JPG to one fixed file there, wait briefly, then hand
 * the file path to Share, which calls GWCoreUtils.SocialShare only outside the editor.
 */
using System.IO;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Serialization;


namespace com.norriria.gameworks
{
    [DisallowMultipleComponent]
    public class GameworksNativeShare : SingletonMono<GameworksNativeShare>
    {

        public void ShareTexture(string title, string desc, string url, Texture2D texture)
        {
            // A null texture means a screenshot of the current frame is shared instead.
            if (texture != null)
            {
                string vpath = Application.persistentDataPath + "/datas";
                StartCoroutine(shareCoro(vpath, title, desc, url, texture));
            }
            else
            {
                ShareScreenShot(title, desc, url);
            }
        }

        public void ShareScreenShot(string title, string desc, string url)
        {
            string vpath = Application.persistentDataPath + "/datas";
            StartCoroutine(shareCoro(vpath, title, desc, url));
         
        }

        IEnumerator shareCoro(string vpath, string title, string desc, string url)
        {
            if (!Directory.Exists(vpath))
            {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath); 
            }

            // Capturing waits for the end of the frame so the screenshot holds the fully rendered
            // frame.
            yield return new WaitForEndOfFrame();

            Texture2D t = ScreenCapture.CaptureScreenshotAsTexture();
            byte[] d = t.EncodeToJPG();
            // The captured texture is needed only for its encoded bytes, so it is destroyed at
            // once to free its memory.
            Destroy(t);
            // Both coroutines write the same file name, so a later share replaces the earlier
            // image on disk.
            File.WriteAllBytes(vpath + "/screencapture.jpg", d);
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.2f);
            d = null;
            string shareImagePath = vpath + "/screencapture.jpg";
            SingletonMono<GameworksNativeShare>.Instance.Share(title, desc, url, shareImagePath);
       
        }

        IEnumerator shareCoro(string vpath, string title, string desc, string url,Texture2D texture)
        {
            if (!Directory.Exists(vpath))
            {
                Debug.Log("create temp screenshot directory");
                Directory.CreateDirectory(vpath);
            }

            yield return new WaitForEndOfFrame();

            // EncodeToJPG needs the caller's texture to be readable on the CPU, and the texture is
            // not destroyed here, so the caller still owns it.
            byte[] d = texture.EncodeToJPG();
            File.WriteAllBytes(vpath + "/screencapture.jpg", d);
            yield return new WaitForEndOfFrame();
            yield return new WaitForSeconds(0.2f);
            d = null;
            string shareImagePath = vpath + "/screencapture.jpg";
            SingletonMono<GameworksNativeShare>.Instance.Share(title, desc, url, shareImagePath);
        }



        public void Share(string title, string desc,string url,string imagePath)
        {
            if (!Application.isEditor)
            {
                GWCoreUtils.SocialShare(title, desc, url, imagePath);
            }
        }
    }
}
