/*
 * Drives the game from a text console: Start sets the platform, registers the scenes if none are
 * registered yet and loads the first, then Main reads one command per line. Execute acts on a
 * named object through its UI component, the input tables or SendMessage, then runs a tenth of a
 * second of frames. Screen and Inspect turn what the scene then holds into the text that every
 * command answers with.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Object = UnityEngine.Object;

/// <summary>
/// Plays Unity's part: loads the first scene, then takes the player's commands, runs the frames and
/// tells what the screen shows.
/// </summary>
public static class Host {

	/// <summary>
	/// Registration is skipped when scenes already exist, so Start can run again without adding
	/// each scene twice; scenes[0] is titulo, the first one that Register adds.
	/// </summary>
	public static void Start(bool android) {
		Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
		Application.quitRequested = false;
		if (Engine.scenes.Count == 0) {
			Scenes.Register();
		}
		Engine.Load(Engine.scenes[0].name);
	}

	public static void Main(string[] args) {
		Start(args.Contains("--android"));
		Console.WriteLine(Screen());
		for (string line; !Application.quitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit";) {
			Console.WriteLine(Execute(line));
		}
	}

	/// <summary>
	/// Invariant culture, so "0.5" parses whatever the machine's locale is.
	/// </summary>
	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static Vector3 Vector(string[] w, int i) => new Vector3(Number(w[i]), Number(w[i + 1]), Number(w[i + 2]));

	/// <summary>The first active object of that name.</summary>
	public static GameObject Find(string name) =>
		Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).FirstOrDefault(g => g.name == name)
		?? throw new ArgumentException("no active object " + name);

	/// <summary>Runs one command and a tenth of a second of frames after it, and gives what the screen shows then.</summary>
	public static string Execute(string line) {
		// Empty pieces are dropped, so extra spaces don't shift the arguments; a blank line runs
		// no frames.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return Screen();
		}
		bool android = Application.platform == RuntimePlatform.Android;
		try {
			switch (w[0]) {
			case "click":
				Button button = Find(w[1]).GetComponent<Button>();
				if (button.interactable) { button.onClick.Invoke(); }
				break;
			case "type":
				// At most three pieces, so the typed text keeps its spaces: "type tbNome big red"
				// sets "big red".
				string[] text = line.Split(' ', 3);
				Find(w[1]).GetComponent<InputField>().text = text.Length > 2 ? text[2] : "";
				break;
			case "toggle":
				Find(w[1]).GetComponent<Toggle>().isOn = w[2] == "on";
				break;
			case "pick":
				Find(w[1]).GetComponent<Dropdown>().value = int.Parse(w[2]);
				break;
			case "axis":
				if (android) { CrossPlatformInputManager.SetAxis(w[1], Number(w[2])); } else { Input.axes[w[1]] = Number(w[2]); }
				break;
			case "key":
				// The touch rig has no space key, so on Android space becomes the Jump button.
				string key = android && w[1] == "space" ? "Jump" : w[1];
				if (w[2] == "on") {
					if (android) { CrossPlatformInputManager.SetButtonDown(key); } else { Input.keys.Add(key); }
				} else {
					if (android) { CrossPlatformInputManager.SetButtonUp(key); } else { Input.keys.Remove(key); }
				}
				break;
			case "wait":
				// wait answers right after its own seconds, without the extra tenth that the other
				// commands get.
				Engine.Run(Number(w[1]));
				return Screen();
			case "move":
				Find(w[1]).transform.position = Vector(w, 2);
				break;
			case "push":
				Find(w[1]).GetComponent<Rigidbody>().velocity = Vector(w, 2);
				break;
			case "hit":
			case "part":
				GameObject a = Find(w[1]), b = Find(w[2]);
				string message = w[0] == "hit" ? "OnCollisionEnter" : "OnCollisionExit";
				// The impact speed lies along the forward axis, 0 without a fourth word, and both
				// sides get the same value.
				Vector3 speed = Vector3.forward * (w.Length > 3 ? Number(w[3]) : 0);
				a.SendMessage(message, new Collision { collider = b.GetComponent<Collider>(), relativeVelocity = speed });
				b.SendMessage(message, new Collision { collider = a.GetComponent<Collider>(), relativeVelocity = speed });
				break;
			case "enter":
			case "leave":
				GameObject who = Find(w[1]), zone = Find(w[2]);
				string trigger = w[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
				zone.SendMessage(trigger, who.GetComponent<Collider>());
				who.SendMessage(trigger, zone.GetComponent<Collider>());
				break;
			case "inspect":
				return Inspect(Find(w[1]));
			default:
				return "unknown command: " + w[0];
			}
		} catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is NullReferenceException) {
			// Only these four kinds count as a bad command (an unknown name, a missing word, a
			// component the object lacks); other exceptions reach the caller.
			return "can't: " + e.Message;
		}
		// With 0.02 s frames this is five frames; the 1e-4 margin in Run keeps float rounding from
		// adding a sixth.
		Engine.Run(0.1f);
		return Screen();
	}

	/// <summary>The active scene, each visible Text (a button's label under the button's name) and the GUI labels.</summary>
	public static string Screen() {
		var s = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
		foreach (Text t in Object.FindObjectsOfType<Text>().Where(t => t.enabled)) {
			Transform parent = t.transform.parent;
			// Botao names each button's label Text, so the button's name is shown instead, as in
			// "abrirMenu: Pause".
			string name = parent != null && parent.GetComponent<Button>() != null ? parent.name : t.name;
			s.Append(name + ": " + t.text + "\n");
		}
		foreach (string label in GUI.labels) {
			s.Append("gui: " + label + "\n");
		}
		return s.ToString().TrimEnd();
	}

	/// <summary>The object's position and the public fields of its components, as the inspector shows them.</summary>
	static string Inspect(GameObject g) {
		var s = new StringBuilder(g.name + " at " + g.transform.position + ", turned " + g.transform.eulerAngles + "\n");
		foreach (Component b in g.GetComponents<Component>().Where(c => !(c is Transform))) {
			foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				s.Append(b.GetType().Name + "." + f.Name + " = " + Show(f.GetValue(b)) + "\n");
			}
		}
		return s.ToString().TrimEnd();
	}

	static string Show(object value) {
		switch (value) {
		case null: return "null";
		case Object o: return o ? o.name : "null";
		case string text: return '"' + text + '"';
		case WheelFrictionCurve curve: return "extremumSlip " + curve.extremumSlip;
		// This case comes after the string case, since a string is also IEnumerable and would
		// otherwise print as a list of characters.
		case IEnumerable list: return "[" + string.Join(", ", list.Cast<object>().Select(Show)) + "]";
		default: return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
