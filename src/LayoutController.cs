using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Base of every screen, room, close-up and popup controller. A layout sets itself up in
/// OnActiveLayout, which is started as a coroutine when the layout comes up.
/// </summary>
public class LayoutController : MonoBehaviour
{
    /// <summary>
    /// Started from Start, not Awake or OnEnable: by then every object of the scene (or of the
    /// prefab just instantiated) exists and has had its fields set, so a layout can look up
    /// "CanvasUI", "GameManager" and the like. A room instantiated inside GameManager's
    /// OnActiveLayout therefore sets itself up on the next frame, after GameManager has.
    /// No subclass defines Start itself.
    /// </summary>
    void Start()
    {
        StartCoroutine(OnActiveLayout());
    }

    public virtual IEnumerator OnActiveLayout()
    {
        yield break;
    }

    /// <summary>
    /// Moves to the named scene; the load takes effect at the end of the frame.
    /// </summary>
    public static void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }
}
