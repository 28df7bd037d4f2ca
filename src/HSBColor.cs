using UnityEngine;

/// <summary>
/// A colour as hue, saturation and brightness, each in 0..1.
/// </summary>
public struct HSBColor
{
    readonly float h, s, b;

    public HSBColor(float h, float s, float b)
    {
        this.h = h;
        this.s = s;
        this.b = b;
    }

    public static Color ToColor(HSBColor hsb)
    {
        // The hue circle has six sectors; in each one channel rises or falls while the others hold.
        float sector = hsb.h % 1 * 6, f = sector - (int)sector;
        float v = hsb.b, p = v * (1 - hsb.s), q = v * (1 - hsb.s * f), t = v * (1 - hsb.s * (1 - f));
        var (r, g, bl) = (int)sector switch
        {
            0 => (v, t, p),
            1 => (q, v, p),
            2 => (p, v, t),
            3 => (p, q, v),
            4 => (t, p, v),
            _ => (v, p, q),
        };
        return new Color(r, g, bl, 1);
    }
}
