/*
 * Draws a frame-time and FPS readout in the top-left corner. Frame time is smoothed over recent
 * frames in Update and drawn each GUI pass.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    float deltaTime;

    void Update()
    {
        // This is an exponential moving average with weight 0.1. For example, an average of 0.016
        // s followed by a 0.026 s frame gives 0.016 + 0.001 = 0.017 s. Unscaled time keeps the
        // readout correct while the game is paused or slowed.
        deltaTime += (Time.unscaledDeltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width;
        int h = Screen.height;
        GUIStyle style = new GUIStyle();
        // The height uses integer division, so a 1080-pixel screen gives 2160 / 100 = 21 pixels
        // for both the rect and the font.
        Rect rect = new Rect(0f, 0f, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = h * 2 / 100;
        style.normal.textColor = new Color(0f, 0f, 0.5f, 1f);
        float msec = deltaTime * 1000f;
        float fps = 1f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
