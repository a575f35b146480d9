// Stand-in for Unity's UI package (UnityEngine.UI: Text, Image, Button, ColorBlock): the components keep
// the values the scripts set; the host shows them. No drawing.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public struct ColorBlock
	{
		public Color normalColor, highlightedColor, pressedColor, disabledColor;
		public float colorMultiplier;
	}

	public class Button : Behaviour
	{
		public ColorBlock colors;
	}
}
