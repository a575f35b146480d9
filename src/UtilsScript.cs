/*
 * Static helper that turns hex colour strings into Unity colours.
 */
using UnityEngine;

public class UtilsScript {

	/// <summary>
	/// Strips "0x" and "#", then reads two hex digits each for red, green and blue, plus alpha when
	/// eight digits remain. For example, "#2b6fc4" gives r=43, g=111, b=196 and a=255.
	/// </summary>
	public static Color hexToColor (string hex)
	{
		hex = hex.Replace ("0x", string.Empty);
		hex = hex.Replace ("#", string.Empty);
		
		// These are in the 0-255 range
		byte a = 255;
		byte r = byte.Parse (hex.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse (hex.Substring (2, 2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse (hex.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
		if (hex.Length == 8)
			a = byte.Parse (hex.Substring (6, 2), System.Globalization.NumberStyles.HexNumber);
		
		return new Color32 (r, g, b, a);
	}


}
