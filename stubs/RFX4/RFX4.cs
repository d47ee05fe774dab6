// Stand-in for the RFX4 effects package: the colour helper and the two effect components whose hue
// and collided instances the game recolours.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class RFX4_ColorHelper
{
    /// <summary>Gives every colour under go the hue (a fraction of a turn), keeping saturation and value.</summary>
    public static void ChangeObjectColorByHUE(GameObject go, float hue)
    {
        foreach (Renderer r in go.GetComponentsInChildren<Renderer>(true))
            if (r.material != null) r.material.color = WithHue(r.material.color, hue);
        foreach (Graphic g in go.GetComponentsInChildren<Graphic>(true)) g.color = WithHue(g.color, hue);
    }

    static Color WithHue(Color c, float hue)
    {
        Color.RGBToHSV(c, out float h, out float s, out float v);
        Color n = Color.HSVToRGB(hue, s, v);
        n.a = c.a;
        return n;
    }
}

public class RFX4_TransformMotion : MonoBehaviour
{
    public float HUE = -1;
    public List<GameObject> CollidedInstances = new List<GameObject>();
}

public class RFX4_RaycastCollision : MonoBehaviour
{
    public float HUE = -1;
    public List<GameObject> CollidedInstances = new List<GameObject>();
}
