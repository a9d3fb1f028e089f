// Stand-in for the Unity engine (not the engine itself): the immediate-mode GUI. Nothing is
// rendered: each draw call made in OnGUI is recorded for the frame so the host can show it.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public TextAnchor alignment;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string _styleName)
		{
			foreach(GUIStyle style in customStyles)
			{
				if(style.name == _styleName)
					return style;
			}
			Debug.LogWarning("Unable to find style '" + _styleName + "' in skin '" + name + "'");
			return new GUIStyle();
		}
	}

	/// <summary>One recorded draw: a texture's name or a text, where, and how opaque.</summary>
	public struct GUIDrawn
	{
		public string kind;
		public string content;
		public Rect rect;
		public float alpha;
		public float rotation;
	}

	public static class GUI
	{
		internal static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
		internal static readonly List<GUIDrawn> drawn = new List<GUIDrawn>();
		internal static float rotation;
		internal static Vector2 groupOffset;
		private static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static Color color = Color.white;
		public static GUISkin skin = defaultSkin;

		internal static void ResetState()
		{
			color = Color.white;
			skin = defaultSkin;
			rotation = 0;
			groupOffset = Vector2.zero;
			groups.Clear();
		}

		private static void Record(string _kind, string _content, Rect _rect)
		{
			_rect.x += groupOffset.x;
			_rect.y += groupOffset.y;
			drawn.Add(new GUIDrawn { kind = _kind, content = _content, rect = _rect, alpha = color.a, rotation = rotation });
		}

		public static void Label(Rect _position, string _text)
		{
			Record("label", _text, _position);
		}

		public static void Label(Rect _position, string _text, GUIStyle _style)
		{
			Record("label", _text, _position);
		}

		public static void DrawTexture(Rect _position, Texture _image)
		{
			DrawTexture(_position, _image, ScaleMode.StretchToFill);
		}

		public static void DrawTexture(Rect _position, Texture _image, ScaleMode _scaleMode)
		{
			if(_image == null)
			{
				Debug.LogWarning("GUI.DrawTexture: the texture is null");
				return;
			}
			Record("texture", _image.name == "" ? "(" + _image.width + "x" + _image.height + ")" : _image.name, _position);
		}

		public static void Box(Rect _position, string _text)
		{
			Record("box", _text, _position);
		}

		// True when a touch ends inside the button this frame (touch y grows upward).
		public static bool Button(Rect _position, string _text)
		{
			Record("button", _text, _position);
			_position.x += groupOffset.x;
			_position.y += groupOffset.y;
			foreach(Touch touch in Input.current)
			{
				if(touch.phase == TouchPhase.Ended && _position.Contains(new Vector2(touch.position.x, Screen.height - touch.position.y)))
					return true;
			}
			return false;
		}

		// Everything drawn until EndGroup is placed relative to the group's top left corner.
		public static void BeginGroup(Rect _position)
		{
			groups.Push(groupOffset);
			groupOffset = new Vector2(groupOffset.x + _position.x, groupOffset.y + _position.y);
		}

		public static void EndGroup()
		{
			groupOffset = groups.Pop();
		}
	}

	public static class GUIUtility
	{
		// The stand-in keeps only the angle, recorded with each draw; the callers turn around
		// the drawn rect's centre and turn back after drawing.
		public static void RotateAroundPivot(float _angle, Vector2 _pivotPoint)
		{
			GUI.rotation += _angle;
		}
	}
}
