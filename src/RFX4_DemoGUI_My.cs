/*
 * Draws a hue slider from 0 to 360 and passes each change to AdapterAttacks.ChangeRealisticColor.
 * Font sizes scale with screen DPI above 200.
 */
using UnityEngine;

public class RFX4_DemoGUI_My : MonoBehaviour
{
	GUIStyle guiStyleHeader = new GUIStyle();
	GUIStyle guiStyleHeaderMobile = new GUIStyle();

	GameObject currentInstance;

	public Texture HUETexture;

	private float dpiScale;

	private float colorHUE = 0;

    public AdapterAttacks ad;

	// Use this for initialization
	void Start()
	{
		//Check DPI for GUI
		if (Screen.dpi < 1) dpiScale = 1;
		// This test overrides the one above it, so any DPI under 200 gives a scale of 1. For
		// example, 400 DPI gives 2, which makes a 30-point header.
		if (Screen.dpi < 200) dpiScale = 1;
		else
			dpiScale = Screen.dpi / 200f;
		//Set GUI style
		guiStyleHeader.fontSize = (int)(15f * dpiScale);
		guiStyleHeader.normal.textColor = new Color(0.15f, 0.15f, 0.15f);
		guiStyleHeaderMobile.fontSize = (int)(17f * dpiScale);
	}

	void OnGUI()
	{
		//Hue color change
        GUI.DrawTexture(new Rect(Screen.width / 2, 10, 285f, 20), HUETexture, ScaleMode.StretchToFill, false, 0);

        float colorOld = colorHUE;
        colorHUE = GUI.HorizontalSlider(new Rect(Screen.width / 2, 50, 285f, 40f), colorHUE, 0.0f, 360f);

        // Small float noise is ignored, so the colour is applied only when the slider actually
        // moves.
        if (Mathf.Abs(colorOld - colorHUE) > 0.001)
        {
            Debug.Log("Culoare noua: " + colorHUE);
            ad.ChangeRealisticColor(colorHUE);
        }
	}
}
