// Stand-in for Unity's immediate-mode GUI (UnityEngine.GUI): it draws nothing, answers the frame's tap and typed
// text, and keeps what the last frame drew so that the example can list the screen.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public class GUIStyle
	{
		public string name { get; set; }
	}

	public class GUISkin
	{
		public Font font;
	}

	/// <summary>
	/// A control that the last frame drew: its kind, its place on screen, its text or texture name and its value.
	/// </summary>
	public record Control(string kind, Rect rect, string content, object value);

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static GUISkin skin = new GUISkin();
		public static readonly List<Control> drawn = new List<Control>();
		static float offsetX, offsetY;
		static bool tapTaken;
		static int control, focus = -1;

		internal static void BeginFrame()
		{
			drawn.Clear();
			tapTaken = false;
			control = 0;
		}

		public static bool Button(Rect position, string text) => Pressed(position, text);
		public static bool Button(Rect position, Texture image) => Pressed(position, image.name);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Pressed(position, image.name);

		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style)
		{
			if (Tapped(ref position)) value = !value;
			drawn.Add(new Control("Toggle", position, image.name, value));
			return value;
		}

		public static int SelectionGrid(Rect position, int selected, Texture[] images, int xCount, GUIStyle style)
		{
			if (Tapped(ref position))
			{
				int rows = (images.Length + xCount - 1) / xCount;
				int cell = (int)((Input.tap.Value.y - position.y) * rows / position.height) * xCount + (int)((Input.tap.Value.x - position.x) * xCount / position.width);
				if (cell < images.Length) selected = cell;
			}
			drawn.Add(new Control("SelectionGrid", position, string.Join(" | ", images.Select(image => image.name)), selected));
			return selected;
		}

		/// <summary>
		/// A tap gives the field the focus; text typed while it has the focus replaces its own, cut to maxLength.
		/// </summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			if (Tapped(ref position)) focus = control;
			if (focus == control && Input.inputString != "")
				text = Input.inputString.Length > maxLength ? Input.inputString.Substring(0, maxLength) : Input.inputString;
			drawn.Add(new Control("TextField", position, text, null));
			return text;
		}

		public static void Label(Rect position, string text) => drawn.Add(new Control("Label", Placed(position), text, null));

		/// <summary>
		/// Calls the window's function at once, its controls placed relative to the window.
		/// </summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			drawn.Add(new Control("Window", clientRect, text, null));
			offsetX = clientRect.x;
			offsetY = clientRect.y;
			func(id);
			offsetX = offsetY = 0;
			return clientRect;
		}

		static bool Pressed(Rect position, string content)
		{
			bool pressed = Tapped(ref position);
			drawn.Add(new Control("Button", position, content, null));
			return pressed;
		}

		static Rect Placed(Rect position) => new Rect(position.x + offsetX, position.y + offsetY, position.width, position.height);

		/// <summary>
		/// Places the control on screen and tells whether it takes the frame's tap: the first control drawn that holds it does.
		/// </summary>
		static bool Tapped(ref Rect position)
		{
			position = Placed(position);
			control++;
			if (tapTaken || !(Input.tap is Vector3 tap) || tap.x < position.x || tap.y < position.y
				|| tap.x >= position.x + position.width || tap.y >= position.y + position.height) return false;
			return tapTaken = true;
		}
	}
}
