// Stand-in for the Unity engine: the 2D, audio and camera components the scripts use
// (Canvas, CanvasGroup, SpriteRenderer, Sprite, Texture2D, ScreenCapture, Collider, BoxCollider,
// AudioSource, AudioClip, Animator, Camera). There is no renderer, physics or sound device:
// they keep the state the scripts set.
using System.Collections.Generic;

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour { }

    public sealed class CanvasGroup : Behaviour
    {
        [SerializeField] float m_Alpha = 1f;
        public float alpha { get { return m_Alpha; } set { m_Alpha = System.Math.Clamp(value, 0f, 1f); } }
    }

    public sealed class Camera : Behaviour { }

    public class Collider : Component { }
    public sealed class BoxCollider : Collider { }

    public sealed class SpriteRenderer : Component
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = new Color(1, 1, 1, 1);
        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public sealed class Sprite : Object { }

    public class Texture2D : Object
    {
        byte[] data;
        public int width { get; private set; }
        public int height { get; private set; }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }

        // reads the size from a PNG or JPEG file's header; false (and the texture unchanged) if
        // the bytes are neither
        public bool LoadImage(byte[] bytes)
        {
            if (bytes == null || bytes.Length < 24) return false;
            if (bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G')
                return Loaded(bytes, Big(bytes, 16, 4), Big(bytes, 20, 4));
            if (bytes[0] != 0xFF || bytes[1] != 0xD8) return false;
            for (int i = 2; i + 9 < bytes.Length && bytes[i] == 0xFF;)
            {
                int marker = bytes[i + 1];
                if (marker >= 0xC0 && marker <= 0xCF && marker != 0xC4 && marker != 0xC8 && marker != 0xCC)
                    return Loaded(bytes, Big(bytes, i + 7, 2), Big(bytes, i + 5, 2));
                i += 2 + Big(bytes, i + 2, 2);
            }
            return false;
        }

        bool Loaded(byte[] bytes, int w, int h) { data = bytes; width = w; height = h; return true; }
        static int Big(byte[] b, int at, int n) { int v = 0; for (int i = 0; i < n; i++) v = v << 8 | b[at + i]; return v; }

        // no pixels are held here: gives back the image file the texture was loaded from (none for a screenshot)
        public byte[] EncodeToJPG() { return data ?? new byte[0]; }
    }

    public static class ScreenCapture
    {
        public static Texture2D CaptureScreenshotAsTexture() { return new Texture2D(Screen.width, Screen.height); }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        [field: SerializeField] public AudioClip clip { get; set; }
        [field: SerializeField] public float volume { get; set; } = 1f;
        [field: SerializeField] public float pitch { get; set; } = 1f;
        [field: SerializeField] public bool loop { get; set; }
        [field: SerializeField] public bool mute { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        // an animator on an inactive object drops what it is given, as the engine's does
        public void SetBool(string name, bool value) { if (isActiveAndEnabled) parameters[name] = value; }
        public void SetTrigger(string name) { if (isActiveAndEnabled) parameters[name] = true; }
    }
}
