/*
 * Abstract serializable base for game data elements, built on ModelBase. Each subclass must
 * implement Init, and may override Reset, which does nothing by default. The helper methods hand
 * formatting, prefix parsing and enum-name lookup to RootGame.Instance or BaseBehaviour.
 * HexToColor32 turns a hex color string into a Color.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using System;

//  Abstract data class for FBD Elements
[Serializable]
public abstract class GameElement : ModelBase
{
    #region Methods
    public abstract void Init();

    public virtual void Reset()
    {

    }

    protected GameElement() { }

    #region Helpers
    public string ChangeResourceAmountFormat(double amount)
    {
        return RootGame.Instance.ChangeResourceAmountFormat(amount, "0.00");
    }

    public double GetAmountFromPrefix(string prefix)
    {
        return BaseBehaviour.GetAmountFromPrefix(prefix);
    }

    public string GetElementNameFromEnum(string enumNameStr, bool toUpper = true)
    {
        return RootGame.Instance.GetElementNameFromEnum(enumNameStr, toUpper);
    }

    public static Color HexToColor32(string hex)
    {
        // Both prefixes are removed wherever they appear, not only at the start, before the
        // fixed-offset parsing below.
        hex = hex.Replace("0x", string.Empty);
        hex = hex.Replace("#", string.Empty);
        byte a = 255;
        // The first six digits are read as red, green and blue, so "#FF8000" gives 255, 128, 0. A
        // string shorter than six digits makes Substring throw, and a non-hex digit makes
        // byte.Parse throw.
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        // Alpha is read only when exactly eight digits remain; otherwise it stays opaque at 255.
        if (hex.Length == 8)
        {
            a = byte.Parse(hex.Substring(6, 2), System.Globalization.NumberStyles.HexNumber);
        }

        // The Color32 converts implicitly to Color, so 128 becomes about 0.502.
        return new Color32(r, g, b, a);
    }

    #endregion Helpers
    #endregion Methods
}
