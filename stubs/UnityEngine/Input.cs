// Stand-in for Unity's Input and Camera: keys, mouse, touches and axes set by the host, mouse
// messages to the collider under the mouse, and screen rays.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode { None, Alpha1, Alpha2, P, R, S, X, UpArrow, DownArrow, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        internal static bool mouseHeld, mousePressed, mouseReleased;
        static bool mouseWas;
        static Collider hover, pressedOn;

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>
        /// Only the left button exists here: GetMouseButton(1) or GetMouseButton(2) is always
        /// false, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        /// <summary>
        /// An axis the host never set reads 0 here and a set value applies at once. Unity throws
        /// for an axis name missing from its input settings, and it smooths keyboard axes over
        /// time.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
            mousePressed = mouseHeld && !mouseWas;
            mouseReleased = !mouseHeld && mouseWas;
            mouseWas = mouseHeld;
        }

        internal static void Reset()
        {
            held.Clear(); pressed.Clear(); down.Clear(); axes.Clear();
            mouseHeld = mouseWas = false;
            hover = pressedOn = null;
            mousePosition = Vector3.zero;
            touches = new Touch[0];
        }

        /// <summary>OnMouseDown, OnMouseUpAsButton and OnMouseExit for the collider seen from Camera.main.</summary>
        internal static void SendMouseEvents()
        {
            // Only OnMouseDown, OnMouseUpAsButton and OnMouseExit are sent. Unity also sends
            // OnMouseEnter, OnMouseOver, OnMouseDrag and OnMouseUp.
            Camera cam = Camera.main;
            Collider over = null;
            if (cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit hit)) over = hit.collider;
            if (hover != null && hover != over) Engine.Send(hover.gameObject, "OnMouseExit", null);
            hover = over;
            if (mousePressed && over != null) { pressedOn = over; Engine.Send(over.gameObject, "OnMouseDown", null); }
            if (mouseReleased && pressedOn != null)
            {
                if (pressedOn == over) Engine.Send(over.gameObject, "OnMouseUpAsButton", null);
                pressedOn = null;
            }
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public bool orthographic;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public int pixelWidth => Screen.width;
        public int pixelHeight => Screen.height;

        public Ray ScreenPointToRay(Vector3 p)
        {
            float aspect = (float)pixelWidth / pixelHeight;
            float nx = 2f * p.x / pixelWidth - 1f, ny = 2f * p.y / pixelHeight - 1f;
            if (orthographic)
                return new Ray(transform.position + transform.rotation * new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, 0), transform.forward);
            float tan = Mathf.Sin(fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(fieldOfView * Mathf.Deg2Rad / 2);
            return new Ray(transform.position, transform.rotation * new Vector3(nx * tan * aspect, ny * tan, 1f));
        }
    }
}
