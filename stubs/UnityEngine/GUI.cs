// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (IMGUI) that records what is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Draws nothing, unlike Unity's IMGUI. Button, Label, Box and DrawTexture each append a
    /// GUIRecord that holds the text or texture name and the rect cut to the innermost scroll view.
    /// A Button returns true only when the frame's one queued tap lands in it, and that tap is then
    /// used up.
    /// </summary>
    public class GUIStyleState
    {
        public Texture2D background;
        public Color textColor = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public GUIStyleState active = new GUIStyleState();
        public Font font;
        public TextAnchor alignment = TextAnchor.UpperLeft;
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle button = new GUIStyle { alignment = TextAnchor.MiddleCenter };
        public GUIStyle label = new GUIStyle();
        public GUIStyle box = new GUIStyle { alignment = TextAnchor.UpperCenter };
    }

    public static class GUI
    {
        static GUISkin skinSet, defaultSkin;
        public static GUISkin skin
        {
            get => skinSet ?? (defaultSkin ??= new GUISkin());
            set => skinSet = value;
        }
        /// <summary>
        /// Only stored here, and nothing drawn reads it, whereas Unity tints later GUI drawing with
        /// it.
        /// </summary>
        public static Color color = Color.white;

        struct ScrollView { public Rect position; public Vector2 offset; }
        static readonly Stack<ScrollView> views = new Stack<ScrollView>();
        internal static List<Host.GUIRecord> records = new List<Host.GUIRecord>();
        internal static bool clickPending, dragPending;
        internal static Vector2 clickPoint, dragPoint;
        internal static float dragDy;

        internal static void BeginFrame()
        {
            records = new List<Host.GUIRecord>();
            views.Clear();
            clickPending = Input.tapped; clickPoint = Input.tapPoint;
            dragPending = Host.dragQueued; dragPoint = Host.dragPoint; dragDy = Host.dragDy;
        }

        internal static void ResetAll()
        {
            skinSet = null; defaultSkin = null; color = Color.white; views.Clear();
            records = new List<Host.GUIRecord>(); clickPending = dragPending = false;
        }

        // Maps a rect to the screen, cut to the part the current scroll view shows; false when none shows.
        static bool Place(Rect r, out Rect screen)
        {
            screen = r;
            if (views.Count == 0) return true;
            var v = views.Peek();
            screen = new Rect(r.x + v.offset.x, r.y + v.offset.y, r.width, r.height);
            if (!v.position.Overlaps(screen)) return false;
            float xMin = Mathf.Max(screen.xMin, v.position.xMin), yMin = Mathf.Max(screen.yMin, v.position.yMin);
            float xMax = System.Math.Min(screen.xMax, v.position.xMax), yMax = System.Math.Min(screen.yMax, v.position.yMax);
            screen = new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
            return true;
        }

        static void Record(string kind, string text, Rect r)
        {
            if (Place(r, out Rect s)) records.Add(new Host.GUIRecord(kind, text ?? "", s));
        }

        public static bool Button(Rect position, string text)
        {
            if (!Place(position, out Rect s)) return false;
            Texture2D background = skin.button.normal.background;
            records.Add(new Host.GUIRecord("Button", text ?? "", s, background == null ? null : background.name));
            if (!clickPending || !s.Contains(clickPoint)) return false;
            clickPending = false;
            return true;
        }
        public static void Label(Rect position, string text) => Record("Label", text, position);
        public static void Box(Rect position, string text) => Record("Box", text, position);
        public static void DrawTexture(Rect position, Texture image) => Record("Texture", image == null ? "" : image.name, position);

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect,
            bool alwaysShowHorizontal, bool alwaysShowVertical)
        {
            if (dragPending && position.Contains(dragPoint))
            {
                dragPending = false;
                scrollPosition.y = Mathf.Clamp(scrollPosition.y + dragDy, 0, Mathf.Max(0, viewRect.height - position.height));
                scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
            }
            views.Push(new ScrollView
            {
                position = position,
                offset = new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y)
            });
            return scrollPosition;
        }
        public static void EndScrollView() { if (views.Count > 0) views.Pop(); }
    }
}
