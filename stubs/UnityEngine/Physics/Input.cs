// Stand-in for the Unity engine: Input (mouse, touches and keys fed by the host or tests, and the OnMouse* messages).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52,
		Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		RightShift = 303,
		LeftShift = 304,
		RightControl = 305,
		LeftControl = 306,
		RightAlt = 307,
		LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329
	}

	/// <summary>
	/// Input as the scripts read it: a state that changes only at the start of a frame. The host and tests
	/// feed it through Set*/BeginTouch/MoveTouch/EndTouch/Pointer*/Tap; what they feed is queued and applied
	/// in order at the next frames, one press or release per button, key or finger per frame, and a release
	/// fed after a drag move waits for the next frame. So a press and release fed together give a down frame
	/// and then an up frame, and down-move-up gives down, drag, up.
	/// </summary>
	public static partial class Input
	{
		// ---- The state scripts read ----

		static Vector3 s_MousePosition;
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static readonly List<Touch> s_Touches = new List<Touch>();
		static Vector3 s_Acceleration;
		static bool s_MultiTouch = true;

		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static Vector3 acceleration { get { return s_Acceleration; } }

		public static bool multiTouchEnabled
		{
			get { return s_MultiTouch; }
			set { s_MultiTouch = value; }
		}

		public static bool GetMouseButton(int button) { return s_Held.Contains(MouseKey(button)); }
		public static bool GetMouseButtonDown(int button) { return s_Down.Contains(MouseKey(button)); }
		public static bool GetMouseButtonUp(int button) { return s_Up.Contains(MouseKey(button)); }

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }

		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool anyKey { get { return s_Held.Count > 0; } }

		/// <summary>The default buttons: Fire1 is the left mouse button or left control.</summary>
		public static bool GetButton(string name)
		{
			switch (name)
			{
				case "Fire1": return GetKey(KeyCode.Mouse0) || GetKey(KeyCode.LeftControl);
				case "Jump": return GetKey(KeyCode.Space);
				default: throw new ArgumentException("Input Button " + name + " is not setup.");
			}
		}

		/// <summary>The default axes from the arrow and WASD keys, -1, 0 or 1 (no smoothing).</summary>
		public static float GetAxis(string name)
		{
			switch (name)
			{
				case "Horizontal": return KeyAxis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
				case "Vertical": return KeyAxis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
				default: throw new ArgumentException("Input Axis " + name + " is not setup.");
			}
		}

		static float KeyAxis(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2)
		{
			float v = 0f;
			if (GetKey(neg1) || GetKey(neg2))
				v -= 1f;
			if (GetKey(pos1) || GetKey(pos2))
				v += 1f;
			return v;
		}

		/// <summary>With multi-touch off only the first finger is reported, as in Unity.</summary>
		public static Touch[] touches
		{
			get
			{
				if (!s_MultiTouch && s_Touches.Count > 1)
					return new Touch[] { s_Touches[0] };
				return s_Touches.ToArray();
			}
		}

		public static int touchCount { get { return !s_MultiTouch && s_Touches.Count > 1 ? 1 : s_Touches.Count; } }

		public static Touch GetTouch(int index)
		{
			if (index < 0 || index >= touchCount)
				throw new ArgumentException("Index out of bounds.");
			return s_Touches[index];
		}

		static KeyCode MouseKey(int button)
		{
			if (button < 0 || button > 6)
				throw new ArgumentException("Invalid mouse button index.");
			return KeyCode.Mouse0 + button;
		}

		/// <summary>Unity's key names: "a", "1", "space", "escape", "f5", "left", "mouse 0", "left shift"...</summary>
		static KeyCode KeyFromName(string name)
		{
			string n = (name ?? "").Trim().ToLowerInvariant();
			if (n.Length == 1)
			{
				char ch = n[0];
				if (ch >= 'a' && ch <= 'z')
					return KeyCode.A + (ch - 'a');
				if (ch >= '0' && ch <= '9')
					return KeyCode.Alpha0 + (ch - '0');
			}
			if (n.StartsWith("mouse ") && n.Length == 7 && n[6] >= '0' && n[6] <= '6')
				return KeyCode.Mouse0 + (n[6] - '0');
			if (n.Length >= 2 && n.Length <= 3 && n[0] == 'f')
			{
				int f;
				if (int.TryParse(n.Substring(1), out f) && f >= 1 && f <= 12)
					return KeyCode.F1 + (f - 1);
			}
			switch (n)
			{
				case "backspace": return KeyCode.Backspace;
				case "tab": return KeyCode.Tab;
				case "return": case "enter": return KeyCode.Return;
				case "escape": return KeyCode.Escape;
				case "space": return KeyCode.Space;
				case "delete": return KeyCode.Delete;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "right": return KeyCode.RightArrow;
				case "left": return KeyCode.LeftArrow;
				case "right shift": return KeyCode.RightShift;
				case "left shift": return KeyCode.LeftShift;
				case "right ctrl": return KeyCode.RightControl;
				case "left ctrl": return KeyCode.LeftControl;
				case "right alt": return KeyCode.RightAlt;
				case "left alt": return KeyCode.LeftAlt;
			}
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		// ---- Stand-in feed (host and tests) ----

		enum EventKind { MousePosition, Key, TouchBegin, TouchMove, TouchEnd }

		struct InputEvent
		{
			public EventKind kind;
			public KeyCode key;
			public bool down;
			public int finger;
			public Vector3 position;
		}

		static readonly List<InputEvent> s_Queue = new List<InputEvent>();
		static readonly object s_Lock = new object();

		static void Enqueue(InputEvent e)
		{
			lock (s_Lock)
				s_Queue.Add(e);
		}

		/// <summary>Stand-in: moves the mouse (screen pixels, origin bottom-left) from the next frame.</summary>
		public static void SetMousePosition(Vector3 position)
		{
			Enqueue(new InputEvent { kind = EventKind.MousePosition, position = new Vector3(position.x, position.y, 0f) });
		}

		/// <summary>Stand-in: presses or releases a mouse button (0 left, 1 right, 2 middle).</summary>
		public static void SetMouseButton(int button, bool down)
		{
			SetKey(MouseKey(button), down);
		}

		/// <summary>Stand-in: presses or releases a key.</summary>
		public static void SetKey(KeyCode key, bool down)
		{
			Enqueue(new InputEvent { kind = EventKind.Key, key = key, down = down });
		}

		/// <summary>Stand-in: the device tilt that Input.acceleration reports.</summary>
		public static void SetAcceleration(Vector3 value)
		{
			s_Acceleration = value;
		}

		/// <summary>Stand-in: a finger touches the screen (Began next frame, then Stationary).</summary>
		public static void BeginTouch(int fingerId, Vector2 position)
		{
			Enqueue(new InputEvent { kind = EventKind.TouchBegin, finger = fingerId, position = position });
		}

		/// <summary>Stand-in: a finger moves (Moved for a frame, deltaPosition from where it was).</summary>
		public static void MoveTouch(int fingerId, Vector2 position)
		{
			Enqueue(new InputEvent { kind = EventKind.TouchMove, finger = fingerId, position = position });
		}

		/// <summary>Stand-in: a finger lifts (Ended for a frame, then gone).</summary>
		public static void EndTouch(int fingerId)
		{
			Enqueue(new InputEvent { kind = EventKind.TouchEnd, finger = fingerId });
		}

		/// <summary>Stand-in: the pointer goes down at a screen point, both as mouse button 0 and as finger 0.</summary>
		public static void PointerDown(Vector2 position)
		{
			SetMousePosition(position);
			SetMouseButton(0, true);
			BeginTouch(0, position);
		}

		/// <summary>Stand-in: the pointer (mouse and finger 0) moves to a screen point.</summary>
		public static void PointerMove(Vector2 position)
		{
			SetMousePosition(position);
			MoveTouch(0, position);
		}

		/// <summary>Stand-in: the pointer (mouse button 0 and finger 0) is released.</summary>
		public static void PointerUp()
		{
			SetMouseButton(0, false);
			EndTouch(0);
		}

		/// <summary>Stand-in: a tap at a screen point: down in the next frame, up in the one after.</summary>
		public static void Tap(Vector2 position)
		{
			PointerDown(position);
			PointerUp();
		}

		/// <summary>Stand-in: true while fed input waits for frames to apply it.</summary>
		public static bool pending
		{
			get { lock (s_Lock) return s_Queue.Count > 0; }
		}

		/// <summary>Stand-in (tests): clears every state, the queue and the mouse-over tracking.</summary>
		public static void Reset()
		{
			lock (s_Lock)
				s_Queue.Clear();
			s_MousePosition = Vector3.zero;
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			s_Touches.Clear();
			s_Acceleration = Vector3.zero;
			s_MultiTouch = true;
			s_MouseOver = null;
			s_MouseDownTarget = null;
		}

		// ---- Frame start ----

		static partial void OnEngineFrame()
		{
			s_Down.Clear();
			s_Up.Clear();
			AgeTouches();
			ApplyQueue();
			SendMouseEvents();
		}

		// Ended/Canceled touches leave, Began/Moved ones become Stationary.
		static void AgeTouches()
		{
			float dt = Time.deltaTime;
			for (int i = s_Touches.Count - 1; i >= 0; i--)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
				{
					s_Touches.RemoveAt(i);
					continue;
				}
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				t.deltaTime = dt;
				s_Touches[i] = t;
			}
		}

		// Applies fed events in order, stopping at the first one that must wait for a later frame.
		static void ApplyQueue()
		{
			List<InputEvent> events;
			lock (s_Lock)
				events = new List<InputEvent>(s_Queue);
			HashSet<KeyCode> changedKeys = new HashSet<KeyCode>();
			HashSet<int> changedFingers = new HashSet<int>();
			bool mouseButtonChanged = false, draggedMouse = false;
			int applied = 0;
			foreach (InputEvent e in events)
			{
				bool ok = true;
				switch (e.kind)
				{
					case EventKind.MousePosition:
						if (mouseButtonChanged)
						{
							ok = false;
							break;
						}
						if (e.position != s_MousePosition && HoldsMouseButton())
							draggedMouse = true;
						s_MousePosition = e.position;
						break;
					case EventKind.Key:
						bool mouseKey = e.key >= KeyCode.Mouse0 && e.key <= KeyCode.Mouse6;
						// A frame with a drag keeps its buttons: a release fed after the move waits a frame.
						if (changedKeys.Contains(e.key) || (mouseKey && draggedMouse))
						{
							ok = false;
							break;
						}
						if (e.down != s_Held.Contains(e.key))
						{
							changedKeys.Add(e.key);
							if (mouseKey)
								mouseButtonChanged = true;
							if (e.down)
							{
								s_Held.Add(e.key);
								s_Down.Add(e.key);
							}
							else
							{
								s_Held.Remove(e.key);
								s_Up.Add(e.key);
							}
						}
						break;
					default:
						ok = ApplyTouch(e, changedFingers);
						break;
				}
				if (!ok)
					break;
				applied++;
			}
			lock (s_Lock)
				s_Queue.RemoveRange(0, applied);
		}

		static bool HoldsMouseButton()
		{
			for (KeyCode k = KeyCode.Mouse0; k <= KeyCode.Mouse6; k++)
			{
				if (s_Held.Contains(k))
					return true;
			}
			return false;
		}

		static int FindTouch(int finger)
		{
			for (int i = 0; i < s_Touches.Count; i++)
			{
				if (s_Touches[i].fingerId == finger)
					return i;
			}
			return -1;
		}

		static bool ApplyTouch(InputEvent e, HashSet<int> changedFingers)
		{
			int index = FindTouch(e.finger);
			Touch t;
			switch (e.kind)
			{
				case EventKind.TouchBegin:
					if (changedFingers.Contains(e.finger))
						return false;
					if (index >= 0)
					{
						// The finger is still down: it lifts this frame and touches again in the next.
						t = s_Touches[index];
						if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
						{
							t.phase = TouchPhase.Ended;
							s_Touches[index] = t;
						}
						changedFingers.Add(e.finger);
						return false;
					}
					changedFingers.Add(e.finger);
					t = new Touch();
					t.fingerId = e.finger;
					t.position = e.position;
					t.deltaTime = Time.deltaTime;
					t.tapCount = 1;
					t.phase = TouchPhase.Began;
					s_Touches.Add(t);
					return true;
				case EventKind.TouchMove:
					if (index < 0)
						return true;
					t = s_Touches[index];
					if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Ended)
						return false;
					Vector2 p = e.position;
					t.deltaPosition = t.deltaPosition + (p - t.position);
					t.position = p;
					if (t.deltaPosition != Vector2.zero)
						t.phase = TouchPhase.Moved;
					changedFingers.Add(e.finger);
					s_Touches[index] = t;
					return true;
				default:
					if (index < 0)
						return true;
					t = s_Touches[index];
					if (changedFingers.Contains(e.finger))
						return false;
					t.phase = TouchPhase.Ended;
					changedFingers.Add(e.finger);
					s_Touches[index] = t;
					return true;
			}
		}

		// ---- OnMouse* messages ----

		static GameObject s_MouseOver;
		static GameObject s_MouseDownTarget;

		/// <summary>
		/// As in Unity: the object under the mouse is the one whose collider the main camera's ray through
		/// the mouse hits first. OnMouseDown goes to it; OnMouseDrag and OnMouseUp go to the object that got
		/// OnMouseDown (OnMouseUpAsButton too when the release is over it); Enter/Over/Exit follow the hover.
		/// </summary>
		static void SendMouseEvents()
		{
			GameObject target = null;
			Camera cam = Camera.main;
			if (cam != null)
			{
				RaycastHit hit;
				Ray ray = cam.ScreenPointToRay(s_MousePosition);
				if (Physics.Raycast(ray, out hit, cam.farClipPlane, Physics.DefaultRaycastLayers))
					target = hit.collider.gameObject;
			}

			if (GetMouseButtonDown(0))
			{
				s_MouseDownTarget = target;
				Send(target, "OnMouseDown");
			}
			else if (GetMouseButtonUp(0))
			{
				GameObject down = s_MouseDownTarget;
				s_MouseDownTarget = null;
				if (down != null && down == target)
					Send(down, "OnMouseUpAsButton");
				Send(down, "OnMouseUp");
			}
			else if (GetMouseButton(0))
			{
				Send(s_MouseDownTarget, "OnMouseDrag");
			}

			if (target != s_MouseOver)
			{
				Send(s_MouseOver, "OnMouseExit");
				s_MouseOver = target;
				Send(target, "OnMouseEnter");
			}
			Send(target, "OnMouseOver");
		}

		static void Send(GameObject go, string message)
		{
			if (go != null)
				go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		}
	}
}
