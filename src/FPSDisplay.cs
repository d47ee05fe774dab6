/*
 * A single persistent instance that keeps the screen from sleeping and draws the smoothed frame
 * time and frame rate in the top-left corner on every GUI pass. Later copies destroy themselves.
 */
using UnityEngine;

public class FPSDisplay : MonoBehaviour
{
    //****** script pentru ca pe telefon sa ramana eccranul pornit non return

    float deltaTime = 0.0f;
    public static FPSDisplay instance = null;

    private void Awake()
    {
        MakeSingleton();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }

    private void MakeSingleton()
    {
        if (instance != null)
        {
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }


    void Update()
    {
        // Exponential average that moves a tenth of the way each frame. Starting from 0.020 s, a
        // 0.030 s frame gives 0.021 s.
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
    }

    void OnGUI()
    {
        int w = Screen.width, h = Screen.height;
        GUIStyle style = new GUIStyle();

        // The height uses integer math, so a 1080-pixel screen gives a label 21 pixels high.
        Rect rect = new Rect(0, 0, w, h * 2 / 100);
        style.alignment = TextAnchor.UpperLeft;
        style.fontSize = 50;
        style.normal.textColor = new Color(1, 1, 1);
        float msec = deltaTime * 1000.0f;
        // Both readouts come from the same smoothed value: 0.020 s shows as 20.0 ms and 50 fps.
        float fps = 1.0f / deltaTime;
        string text = string.Format("{0:0.0} ms ({1:0.} fps)", msec, fps);
        GUI.Label(rect, text, style);
    }
}
