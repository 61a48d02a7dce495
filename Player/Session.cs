/*
 * Drives Host for one run: the constructor resets Host on the data folder and registers the
 * scenes, Load starts a scene and runs a frame, and Run parses each typed line. Input commands set
 * mouse, touch or key state on Host and then step frames so the game reads that state; Wait turns
 * seconds into frames of Time.step. Locate and Screen read the live objects, the first to turn a
 * name into a tap point, the second to print what is shown.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's part of the engine for one run: registers the scenes and prefabs, runs frames and turns typed commands
/// into the input of the next frames.
/// </summary>
public class Session {
	public const string help =
		"commands:\n" +
		"  tap NAME | tap X Y        tap a UI element, a GUI button or a world object by name, or a screen point\n" +
		"  drag X1 Y1 X2 Y2          drag one finger from one screen point to another\n" +
		"  pinch DELTA               move two fingers apart (DELTA > 0) or together, in pixels\n" +
		"  key KEYCODE               press a key (Escape is the phone's back key)\n" +
		"  type TEXT                 type text into the focused text field\n" +
		"  send OBJECT METHOD [ARG]  a native callback: the message the phone sends to a game object\n" +
		"  wait SECONDS              let time pass\n" +
		"  pause on|off              the app goes to the background or comes back\n" +
		"  online on|off             the device's network\n" +
		"  screen                    what the screen shows\n" +
		"  quit";

	public Session(string _dataPath) {
		Host.Reset(_dataPath);
		Scenes.Register();
	}

	public void Load(int _scene) {
		Host.LoadScene(_scene);
		Host.Frame();
	}

	public void Wait(float _seconds) {
		// Runs frames until the added steps reach _seconds; with a step of 0.25, a wait of 0.5
		// runs 2 frames, and zero or less runs none.
		for (float t = 0; t < _seconds; t += Time.step) {
			Host.Frame();
		}
	}

	/// <summary>
	/// Runs one command; false when the player should end.
	/// </summary>
	public bool Run(string _line) {
		// Empty entries are dropped, so repeated spaces between words do not matter.
		string[] w = _line.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return true;
		}
		switch (w[0]) {
		case "tap":
			float x, y;
			// Exactly two numbers make a screen point; anything else is treated as a name.
			if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
				Tap(new Vector2(x, y));
			} else {
				// The name is taken from the trimmed line after tap, so a name with spaces stays
				// whole.
				Vector2? p = Locate(_line.Trim().Substring(4).Trim());
				if (p == null) {
					Console.WriteLine("nothing called " + w[1] + " on the screen");
				} else {
					Tap(p.Value);
				}
			}
			break;
		case "drag":
			Drag(new Vector2(F(w[1]), F(w[2])), new Vector2(F(w[3]), F(w[4])));
			break;
		case "pinch":
			Pinch(F(w[1]));
			break;
		case "key":
			// Parsing ignores case, so escape and Escape are the same key.
			Host.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true));
			Host.Frame();
			break;
		case "type":
			Host.TypeText(_line.Trim().Substring(4).Trim());
			Host.Frame();
			break;
		case "send":
			GameObject target = GameObject.Find(w[1]);
			if (target == null) {
				Console.WriteLine("no object called " + w[1]);
			} else {
				// The optional argument is null when none is given, and RequireReceiver makes a
				// missing method be reported.
				target.SendMessage(w[2], w.Length > 3 ? w[3] : null, SendMessageOptions.RequireReceiver);
			}
			Host.Frame();
			break;
		case "wait":
			Wait(F(w[1]));
			break;
		case "pause":
			Host.Pause(w[1] == "on");
			Host.Frame();
			break;
		case "online":
			Host.SetReachability(w[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
			Host.Frame();
			break;
		case "screen":
			Console.Write(Screen());
			break;
		case "help":
			Console.WriteLine(help);
			break;
		case "quit":
			return false;
		default:
			Console.WriteLine("unknown command, try help");
			break;
		}
		// After any command but quit, a quit asked for by the game ends the loop too.
		return !Host.quitRequested;
	}

	private static float F(string _s) {
		return float.Parse(_s, CultureInfo.InvariantCulture);
	}

	public void Tap(Vector2 _p) {
		// The press lasts one frame, and the half second after the release lets the game react
		// before the next command.
		Host.SetMouse(_p, true);
		Host.Frame();
		Host.SetMouse(_p, false);
		Wait(0.5f);
	}

	private void Drag(Vector2 _from, Vector2 _to) {
		for (int i = 0; i <= 10; i++) {
			// Eleven frames move the finger from start to end in tenths, pressed all the way,
			// before the release at the end.
			Host.SetMouse(_from + (_to - _from) * (i / 10f), true);
			Host.Frame();
		}
		Host.SetMouse(_to, false);
		Wait(0.5f);
	}

	private void Pinch(float _delta) {
		Vector2 c = new Vector2(UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2);
		for (int i = 0; i <= 11; i++) {
			// the fingers stop short of each other: a negative DELTA past -200 does not cross them
			Vector2 d = new Vector2(Math.Max(1, 100 + _delta / 2 * Math.Min(i, 10) / 10f), 0);
			// The last pass repeats the end spacing with Ended, so the fingers lift where they
			// stopped.
			TouchPhase phase = i == 0 ? TouchPhase.Began : (i == 11 ? TouchPhase.Ended : TouchPhase.Moved);
			Host.SetTouches(new Touch[] { Finger(0, c - d, phase), Finger(1, c + d, phase) });
			Host.Frame();
		}
		// An empty touch list afterwards leaves no finger down for the following frames.
		Host.SetTouches(new Touch[0]);
		Host.Frame();
	}

	private static Touch Finger(int _id, Vector2 _p, TouchPhase _phase) {
		Touch t = new Touch();
		t.fingerId = _id;
		t.position = _p;
		t.phase = _phase;
		return t;
	}

	/// <summary>
	/// The screen point of a UI element (the last one of that name, which is drawn on top), a GUI control or a world
	/// object's collider.
	/// </summary>
	public Vector2? Locate(string _name) {
		Vector2? found = null;
		foreach (UIElement e in UnityEngine.Object.FindObjectsOfType(typeof(UIElement))) {
			if (e.name == _name && e.enabled) {
				found = e.GetScreenRect().center;
			}
		}
		foreach (KeyValuePair<Rect, string> control in Host.guiControls) {
			// GUI controls match by a part of their text, and only when no UI element matched.
			if (found == null && control.Value.Contains(_name)) {
				// The y is flipped because GUI rects count from the top, while screen points count
				// from the bottom.
				found = new Vector2(control.Key.center.x, UnityEngine.Screen.height - control.Key.center.y);
			}
		}
		GameObject go = GameObject.Find(_name);
		if (found == null && go != null) {
			BoxCollider box = go.GetComponentInChildren<BoxCollider>();
			// The world point is the collider's centre, or the object's own position when it has
			// none.
			Vector3 world = box != null ? box.transform.position + box.transform.rotation * box.center : go.transform.position;
			// The cast drops the depth, keeping only the screen x and y.
			found = (Vector2)Camera.main.WorldToScreenPoint(world);
		}
		return found;
	}

	/// <summary>
	/// What a person would see: the open popup, every shown UI element with its rect and text, the GUI controls and
	/// where the camera is.
	/// </summary>
	public string Screen() {
		StringBuilder sb = new StringBuilder();
		MenuController mc = (MenuController)UnityEngine.Object.FindObjectOfType(typeof(MenuController));
		if (mc != null) {
			sb.AppendLine("popup: " + (mc.GetPopup() != null ? mc.GetPopup().type.ToString() : "none") + (mc.isIngame ? "  (in game)" : "  (main menu)") + (Game.storeVisible ? "  [store open]" : ""));
		}
		GameObject last = null;
		foreach (UIElement e in UnityEngine.Object.FindObjectsOfType(typeof(UIElement))) {
			UITextField text = e as UITextField;
			// last only remembers the previous element, so only back-to-back elements on one
			// object are merged; empty or unrendered texts are skipped.
			if (!e.enabled || e.gameObject == last || (text != null && (!text.render || text.text.Length == 0))) {
				continue;
			}
			last = e.gameObject;
			Rect r = e.GetScreenRect();
			sb.AppendLine("  " + e.name + " " + r + (text != null ? " \"" + text.text.Replace("\n", "\\n") + "\"" : ""));
		}
		// RectTransforms are listed by world position, which covers the options UI's objects.
		foreach (RectTransform t in UnityEngine.Object.FindObjectsOfType(typeof(RectTransform))) {
			UnityEngine.UI.Text label = t.GetComponent<UnityEngine.UI.Text>();
			sb.AppendLine("  " + t.name + " at " + (Vector2)t.position + (label != null ? " \"" + label.text + "\"" : ""));
		}
		foreach (KeyValuePair<Rect, string> control in Host.guiControls) {
			sb.AppendLine("  gui " + control.Key + " " + control.Value);
		}
		CameraControl cam = CameraControl.GetInstance();
		if (cam != null) {
			sb.AppendLine("camera: target " + cam.currentTarget.name + (cam.nextTarget != null ? " -> " + cam.nextTarget.name : "") + " at " + cam.transform.position);
		}
		return sb.ToString();
	}
}
