// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUISkin, GUIStyle, GUIContent, Event).
// Nothing is drawn: each OnGUI pass records the texts it shows, and a control whose text the host
// "clicked", or a TextField after a Label (or at a place, "#N") the host "typed" into, answers for one
// pass; the host focuses a field as a click into it does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GUIContent
    {
        public string text = "", tooltip = "";
        public Texture image;
        public GUIContent() { }
        public GUIContent(string text) { this.text = text; }
        public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
        public GUIContent(Texture image) { this.image = image; }
        public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
        public override string ToString() => text != "" ? text : tooltip != "" ? tooltip : image != null ? image.name : "";
    }

    public class GUIStyle
    {
        public string name = "";
        public static implicit operator GUIStyle(string name) => new GUIStyle { name = name };
    }

    public class GUISkin : Object { }
    public class GUILayoutOption { }
    public enum EventType { Repaint, Layout, MouseDown, MouseUp, KeyDown, KeyUp }

    public class Event
    {
        /// <summary>
        /// One shared Event stands for every event, and its type stays Repaint unless code assigns
        /// it, whereas Unity supplies a current event that changes with each OnGUI call.
        /// </summary>
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
        public Vector2 mousePosition => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);
        public static bool enabled = true;
        public static int depth;
        public static GUISkin skin;
        public static string tooltip = "";
        public static Color color = Color.white;
        // What the last finished pass drew, one entry per control.
        public static List<string> Drawn = new List<string>();
        static List<string> pass = new List<string>();
        static readonly HashSet<string> clicks = new HashSet<string>();
        static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
        static string lastLabel = "", nextName = "", focused = "", focusWanted;
        static int fields;

        // Host side: the next pass answers a control showing this text as clicked.
        public static void Click(string text) => clicks.Add(text);
        // Host side: the next TextField drawn after the Label with this text, or the Nth of the pass
        // ("#N"), returns value; it takes the focus, as does a field the host only focuses.
        public static void Type(string label, string value) => typed[focusWanted = label] = value;
        public static void Focus(string label) => focusWanted = label;
        public static bool Pending => clicks.Count > 0 || typed.Count > 0;

        internal static void BeginPass() { pass = new List<string>(); lastLabel = nextName = ""; fields = 0; enabled = true; }
        internal static void ClearFocus() => focused = "";
        internal static void EndPass()
        {
            Drawn = pass;
            // A click is one event: it lasts a single pass, hit or not.
            clicks.Clear();
        }

        internal static string Text(object content) => content switch
        {
            null => "",
            string s => s,
            Texture t => "[" + t.name + "]",
            _ => content.ToString()
        };
        internal static void Record(string kind, object content)
        {
            string t = Text(content);
            if (t != "") pass.Add(kind + t + (enabled ? "" : " (disabled)"));
        }
        internal static void Label(object content)
        {
            Record("", content);
            lastLabel = Text(content);
        }
        internal static bool Pressed(string kind, object content)
        {
            Record(kind, content);
            return enabled && clicks.Contains(Text(content));
        }
        internal static string Field(string value)
        {
            string key = typed.ContainsKey("#" + ++fields) || focusWanted == "#" + fields ? "#" + fields : lastLabel;
            if (focusWanted == key) { focused = nextName; focusWanted = null; }
            if (typed.TryGetValue(key, out var v)) { typed.Remove(key); value = v; }
            nextName = "";
            pass.Add("[" + lastLabel + ": " + value + "]");
            return value;
        }
        internal static int Grid(int selected, object texts)
        {
            var items = ((System.Collections.IEnumerable)texts).Cast<object>().Select(Text).ToList();
            pass.Add("{" + string.Join(" | ", items.Select((s, i) => i == selected ? "*" + s : s)) + "}");
            for (int i = 0; i < items.Count; i++)
                if (enabled && clicks.Contains(items[i])) return i;
            return selected;
        }

        public static Rect Window(int id, Rect rect, WindowFunction func, object text, params object[] style)
        {
            pass.Add("== " + Text(text) + " ==");
            func(id);
            pass.Add("== end ==");
            return rect;
        }
        public static void Label(Rect r, object content, params object[] style) => Label(content);
        public static void Box(Rect r, object content, params object[] style) => Label(content);
        public static bool Button(Rect r, object content, params object[] style) => Pressed("<", content);
        public static bool RepeatButton(Rect r, object content, params object[] style) => Pressed("<", content);
        public static bool Toggle(Rect r, bool value, object content, params object[] style) => GUILayout.Toggle(value, content);
        /// <summary>
        /// Both overloads do nothing here; in Unity they let the user drag the window.
        /// </summary>
        public static void DragWindow() { }
        public static void DragWindow(Rect r) { }
        public static void BringWindowToFront(int id) { }
        public static void FocusWindow(int id) { }
        public static void SetNextControlName(string name) => nextName = name;
        public static string GetNameOfFocusedControl() => focused;
    }

    public static class GUILayout
    {
        /// <summary>
        /// The width and height given are dropped: every option is an empty GUILayoutOption, while
        /// Unity's options carry the size into layout.
        /// </summary>
        public static GUILayoutOption Width(float w) => new GUILayoutOption();
        public static GUILayoutOption Height(float h) => new GUILayoutOption();
        public static void Label(object content, params object[] options) => GUI.Label(content);
        public static void Box(object content, params object[] options) => GUI.Label(content);
        public static bool Button(object content, params object[] options) => GUI.Pressed("<", content);
        public static bool Toggle(bool value, object content, params object[] options) => GUI.Pressed(value ? "[x]" : "[ ]", content) ? !value : value;
        public static string TextField(string text, params object[] options) => GUI.Field(text);
        /// <summary>
        /// xCount is ignored, so all items are recorded as one row; Unity lays them out xCount to a
        /// row.
        /// </summary>
        public static int SelectionGrid(int selected, object texts, int xCount, params object[] options) => GUI.Grid(selected, texts);
        public static void Space(float pixels) { }
        public static void FlexibleSpace() { }
        public static void BeginHorizontal(params object[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params object[] options) { }
        public static void EndVertical() { }
        public static void BeginArea(Rect r, params object[] options) { }
        public static void EndArea() { }
        /// <summary>
        /// The position comes back unchanged, as nothing scrolls here; in Unity it returns the
        /// scroll position after the user's input.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 pos, params object[] options) => pos;
        public static void EndScrollView() { }
    }
}
