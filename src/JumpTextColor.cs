/*
 * Static color constants; the two custom entries give red, green and blue as fractions from 0 to
 * 1, with alpha 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class JumpTextColor {
    public static Color Green = Color.green;
    public static Color Red = Color.red;
    public static Color Yellow = Color.yellow;
    public static Color Yellow2 = new Color(1,0.46666666666f,0);
    public static Color White = Color.white;
    public static Color Blue = new Color(0,0.7411764705882f,0.89803921568f);
}
