/*
 * On enable, sets the CanvasScaler to match width (0) when the screen is at most 0.55 as wide as
 * it is tall, and to match height (1) otherwise. A 1080×2340 portrait screen gives about 0.46, so
 * it matches width.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasSizeAjust : MonoBehaviour
{
    // Use this for initialization
    public CanvasScaler canvas;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        canvas = GetComponent<CanvasScaler>();

        float aspect = (float)Screen.width / Screen.height;
        if (aspect <= 0.55)
        {
            canvas.matchWidthOrHeight = 0.0f;
        }
        else
        {
            canvas.matchWidthOrHeight = 1;
        }


    }





}
