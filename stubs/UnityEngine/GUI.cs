// Stand-in for the Unity engine's immediate-mode GUI. Each frame records the controls drawn with
// their screen rects, groups and scroll views applied; a click that the host sets goes to the first
// button or slider drawn that contains it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectOffset
    {
        public int left, right, top, bottom;

        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = new Color(0, 0, 0);
        public Texture2D background;
    }

    [Serializable]
    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public RectOffset padding = new RectOffset();
        public Font font;
        public int fontSize;
        public TextAnchor alignment;
        public bool wordWrap;
        public float fixedWidth, fixedHeight;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal = new GUIStyleState { textColor = other.normal.textColor, background = other.normal.background };
            active = new GUIStyleState { textColor = other.active.textColor, background = other.active.background };
            padding = new RectOffset(other.padding.left, other.padding.right, other.padding.top, other.padding.bottom);
            font = other.font;
            fontSize = other.fontSize;
            alignment = other.alignment;
            wordWrap = other.wordWrap;
            fixedWidth = other.fixedWidth;
            fixedHeight = other.fixedHeight;
        }

        public static GUIStyle none
        {
            get { return new GUIStyle(); }
        }
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();
        public GUIStyle verticalScrollbar = new GUIStyle();
        public GUIStyle horizontalSlider = new GUIStyle();
        public GUIStyle horizontalSliderThumb = new GUIStyle();
    }

    public static class GUI
    {
        /// <summary>A control drawn in a frame: its kind, its text or texture name, its screen rect.</summary>
        public sealed class Control
        {
            public string kind;
            public string text;
            public Rect rect;

            public override string ToString()
            {
                return string.Format("{0} \"{1}\" {2}", kind, text.Replace("\n", "\\n"), rect);
            }
        }

        static readonly GUISkin defaultSkin = new GUISkin { name = "default" };
        static readonly Stack<Tuple<Vector2, Rect>> areas = new Stack<Tuple<Vector2, Rect>>();
        static GUISkin currentSkin;
        static List<Control> drawing = new List<Control>();
        static Vector2 offset;
        static Rect clip;

        /// <summary>
        /// These are stored but never read here, so they change neither draw order nor tint, unlike
        /// Unity.
        /// </summary>
        public static int depth;
        public static Color color = Color.white;
        public static Color backgroundColor = Color.white;

        /// <summary>The controls of the last frame.</summary>
        public static List<Control> drawn = new List<Control>();

        /// <summary>A point in GUI pixels (y down) that the next frame clicks.</summary>
        public static Vector2? click;

        public static GUISkin skin
        {
            get { return currentSkin ?? defaultSkin; }
            set { currentSkin = value; }
        }

        internal static void BeginFrame()
        {
            drawing = new List<Control>();
        }

        internal static void BeginCall()
        {
            currentSkin = null;
            areas.Clear();
            offset = Vector2.zero;
            clip = new Rect(0, 0, Screen.width, Screen.height);
        }

        internal static void EndFrame()
        {
            drawn = drawing;
            click = null;
        }

        static Rect Record(string kind, Rect rect, string text, Texture image, GUIStyle style)
        {
            var shown = new Rect(rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
            var name = !string.IsNullOrEmpty(text) ? text : image != null ? image.name : style != null && style.normal.background != null ? style.normal.background.name : "";
            drawing.Add(new Control { kind = kind, text = name, rect = shown });
            return shown;
        }

        /// <summary>
        /// Unlike Unity's mouse events, a control is pressed only when the host's click lies inside
        /// both the current clip and its rect; the click is then cleared, so at most one control
        /// takes it per frame.
        /// </summary>
        static bool Takes(Rect shown)
        {
            if (click.HasValue && clip.Contains(click.Value) && shown.Contains(click.Value))
            {
                click = null;
                return true;
            }
            return false;
        }

        public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
        public static bool Button(Rect position, Texture image) { return Button(position, image, skin.button); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Takes(Record("button", position, text, null, style)); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Takes(Record("button", position, null, image, style)); }
        public static void Label(Rect position, string text) { Record("label", position, text, null, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("label", position, text, null, style); }
        public static void Label(Rect position, Texture image, GUIStyle style) { Record("label", position, null, image, style); }
        public static void DrawTexture(Rect position, Texture image) { Record("texture", position, null, image, null); }

        /// <summary>A click takes the value at its point.</summary>
        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
        {
            var shown = Record("slider", position, value.ToString("0.00"), null, null);
            var point = click.GetValueOrDefault();
            // Unlike Unity's dragged thumb, a click sets the value by where it falls: over x 100
            // to 300, a click at 150 with a range of 0 to 10 gives 2.5.
            return Takes(shown) ? leftValue + (rightValue - leftValue) * Mathf.Clamp01((point.x - shown.x) / shown.width) : value;
        }

        static void Enter(Rect shown, Vector2 contentOffset)
        {
            areas.Push(Tuple.Create(offset, clip));
            offset = contentOffset;
            clip = clip.Intersect(shown);
        }

        static void Leave()
        {
            var area = areas.Pop();
            offset = area.Item1;
            clip = area.Item2;
        }

        public static void BeginGroup(Rect position)
        {
            Enter(new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height), offset + new Vector2(position.x, position.y));
        }

        public static void EndGroup()
        {
            Leave();
        }

        /// <summary>The scroll position is kept within the view; the contents move up by it.</summary>
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            // The alwaysShow flags are ignored and no scrollbars are drawn, unlike Unity; a scroll
            // y of 400 with a view 500 high in a 200-high area clamps to 300.
            var scroll = new Vector2(
                Math.Max(0, Math.Min(scrollPosition.x, viewRect.width - position.width)),
                Math.Max(0, Math.Min(scrollPosition.y, viewRect.height - position.height)));
            var shown = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            Enter(shown, new Vector2(shown.x, shown.y) - scroll);
            return scroll;
        }

        public static void EndScrollView()
        {
            Leave();
        }
    }
}
