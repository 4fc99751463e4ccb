// Stand-in for Unity's engine (UnityEngine): immediate-mode GUI that records what each call drew
// this frame (kind, text, screen rect with group offsets, style) and answers the host's mouse
// click. Not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static GUISkin skin;
        public static Color color = Color.white;
        public static bool enabled = true;
        static Stack<Vector2> groups = new Stack<Vector2>();
        static Vector2 offset;

        // (host) What was drawn on the last frame, in order.
        public static List<Drawn> drawn = new List<Drawn>();

        public sealed class Drawn
        {
            public string kind;
            public string text;
            public Rect rect;
            public GUIStyle style;
            public float alpha;
            public Texture texture;
        }

        internal static void Reset() { skin = null; BeginFrame(); }

        internal static void BeginFrame()
        {
            drawn.Clear();
            groups.Clear();
            offset = Vector2.zero;
            color = Color.white;
            enabled = true;
        }

        static Drawn Record(string kind, Rect position, string text, GUIStyle style)
        {
            var d = new Drawn { kind = kind, text = text, style = style, alpha = color.a };
            d.rect = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
            drawn.Add(d);
            return d;
        }

        static bool Clicked(Drawn d)
        {
            Vector3 mouse = Input.mousePosition;
            return enabled && Input.clicked && d.rect.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }

        public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Record("Button", position, text, style)); }
        public static void Label(Rect position, string text) { Record("Label", position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Record("Label", position, text, style); }
        public static void Box(Rect position, string text) { Record("Box", position, text, null); }
        public static void Box(Rect position, string text, GUIStyle style) { Record("Box", position, text, style); }
        public static string TextField(Rect position, string text) { Record("TextField", position, text, null); return text; }
        public static string TextField(Rect position, string text, GUIStyle style) { Record("TextField", position, text, style); return text; }
        public static string TextArea(Rect position, string text) { Record("TextArea", position, text, null); return text; }
        public static string TextArea(Rect position, string text, GUIStyle style) { Record("TextArea", position, text, style); return text; }

        public static bool Toggle(Rect position, bool value, string text, GUIStyle style)
        {
            return Clicked(Record("Toggle", position, text, style)) ? !value : value;
        }

        public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
        {
            Record("HorizontalSlider", position, value.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture), slider);
            return value;
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("Texture", position, image ? image.name : null, null).texture = image;
        }

        public static void BeginGroup(Rect position)
        {
            groups.Push(offset);
            offset = new Vector2(offset.x + position.x, offset.y + position.y);
        }

        public static void EndGroup() { offset = groups.Pop(); }
    }

    public class GUIStyle
    {
        public string name = "";
        public GUIStyle(string name) { this.name = name; }
    }

    public class GUISkin : Object
    {
        public GUIStyle button = new GUIStyle("button");
        public GUIStyle toggle = new GUIStyle("toggle");
        public GUIStyle textField = new GUIStyle("textfield");
        public GUIStyle horizontalSlider = new GUIStyle("horizontalslider");
        public GUIStyle horizontalSliderThumb = new GUIStyle("horizontalsliderthumb");
        public GUIStyle[] customStyles = new GUIStyle[0];

        // Null when the skin holds no style of that name.
        public GUIStyle FindStyle(string styleName)
        {
            foreach (GUIStyle s in customStyles)
                if (s.name == styleName) return s;
            foreach (GUIStyle s in new[] { button, toggle, textField, horizontalSlider, horizontalSliderThumb })
                if (s.name == styleName) return s;
            return null;
        }
    }

    // A blank placeholder: no pixels.
    public class Texture : Object { }
}
