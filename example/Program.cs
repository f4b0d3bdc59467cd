// The host's part: runs the exhibit on the Unity stand-in from commands on standard input, one a
// line, and after each prints what a visitor would see.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Program {

	/// <summary>The fixed length of a frame, in seconds.</summary>
	public const float step = 0.05f;

	public static void Main (){
		start ();
		Console.WriteLine (describe ());
		for (string line; (line = Console.ReadLine ()) != null;) {
			run (line);
			Console.WriteLine ("> " + line + "\n" + describe ());
		}
	}

	public static void start (){
		Scenes.register ();
		SceneManager.LoadScene ("Menu");
	}

	/// <summary>
	/// touch NAME, press NAME, release NAME, key KEYCODE, click or wait SECONDS; each but wait runs
	/// one frame after its input.
	/// </summary>
	public static void run (string line){
		string[] words = line.Trim ().Split (' ', 2);
		string argument = words.Length > 1 ? words [1].Trim () : "";
		GameObject button;
		switch (words [0]) {
		case "touch":
			if (button = visible (argument, Scenes.clicks.ContainsKey)) {
				Engine.pointerOver = button;
				Engine.PressMouse ();
				Scenes.clicks [button] ();
				Engine.Frame (step);
			}
			break;
		case "press":
			if (button = visible (argument, g => g.GetComponent<IPointerDownHandler> () != null)) {
				Engine.pointerOver = button;
				Engine.PressMouse ();
				button.GetComponent<IPointerDownHandler> ().OnPointerDown (new PointerEventData (EventSystem.current));
				Engine.Frame (step);
			}
			break;
		case "release":
			if (button = visible (argument, g => g.GetComponent<IPointerUpHandler> () != null)) {
				button.GetComponent<IPointerUpHandler> ().OnPointerUp (new PointerEventData (EventSystem.current));
				Engine.Frame (step);
			}
			break;
		case "key":
			if (Enum.TryParse (argument, out KeyCode key)) {
				Engine.PressKey (key);
				Engine.Frame (step);
			} else {
				Console.Error.WriteLine ("unknown key: " + argument);
			}
			break;
		case "click":
			Engine.pointerOver = null;
			Engine.PressMouse ();
			Engine.Frame (step);
			break;
		case "wait":
			if (float.TryParse (argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) {
				for (int frames = (int) Math.Round (seconds / step); frames > 0; frames--) {
					Engine.Frame (step);
				}
			} else {
				Console.Error.WriteLine ("not a number of seconds: " + argument);
			}
			break;
		case "":
			break;
		default:
			Console.Error.WriteLine ("unknown command: " + line);
			break;
		}
	}

	private static GameObject visible (string name, Predicate<GameObject> kind){
		GameObject found = Scenes.made.Find (g => g && g.activeInHierarchy && g.name == name && kind (g));
		if (!found) {
			Console.Error.WriteLine ("no visible button " + name);
		}
		return found;
	}

	/// <summary>The visible buttons and, in the exhibit, the table, screen, lights, view and overlays.</summary>
	public static string describe (){
		List<string> lines = new List<string> { "buttons: " + string.Join (", ", Scenes.clicks.Keys.Where (g => g && g.activeInHierarchy).Select (g => g.name)) };
		TouchTable table = UnityEngine.Object.FindObjectOfType<TouchTable> ();
		if (table) {
			List<string> panels = new List<string> (), images = new List<string> (), artefacts = new List<string> ();
			for (int i = 0; i < table.transform.childCount; i++) {
				Transform panel = table.transform.GetChild (i);
				if (panel.gameObject.activeSelf) {
					panels.Add (panel.gameObject.name + " " + vector (panel.localPosition) + " alpha " + number (panel.GetComponent<CanvasGroup> ().alpha));
					for (int j = 0; j < panel.childCount; j++) {
						Transform child = panel.GetChild (j);
						Image image = child.GetComponent<Image> ();
						if (image && child.gameObject.activeSelf) {
							images.Add (child.gameObject.name + " " + nameOf (image.sprite) + " at x " + number (child.localPosition.x));
						}
					}
					Transform model = panel.Find ("artefact")?.Find ("artefact");
					if (model && model.gameObject.activeInHierarchy) {
						artefacts.Add (panel.gameObject.name + " " + model.GetComponent<Animator> ().state + " " + vector (model.localEulerAngles));
					}
				}
			}
			VideoPlayer video = UnityEngine.Object.FindObjectOfType<VideoPlayer> ();
			AudioSource audio = video.GetComponent<AudioSource> ();
			Canvas canvas = table.GetComponent<Canvas> ();
			lines.Add ("panels: " + string.Join ("; ", panels));
			lines.Add ("images: " + string.Join ("; ", images));
			lines.Add ("artefacts: " + string.Join ("; ", artefacts));
			lines.Add ("screen: video " + nameOf (video.clip) + ", audio " + nameOf (audio.clip) + (audio.isPlaying ? " playing" : "") + ", volume " + number (audio.volume));
			lines.Add ("lights: " + (UnityEngine.Object.FindObjectOfType<LightsManager> ().GetComponent<Animator> ().state ?? "-"));
			lines.Add ("view: " + UnityEngine.Object.FindObjectOfType<Camera> ().gameObject.name + ", event camera " + canvas.worldCamera.gameObject.name
				+ ", cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden") + ", esc message " + onOff ("EscMessage"));
			lines.Add ("overlays: screen " + onOff ("ScreenSaverOverlay") + ", table " + onOff ("TableScreenSaverOverlay"));
		}
		return string.Join ("\n", lines);
	}

	private static string vector (Vector3 v){
		return "(" + number (v.x) + ", " + number (v.y) + ", " + number (v.z) + ")";
	}

	private static string number (float value){
		return value.ToString ("0.##", CultureInfo.InvariantCulture);
	}

	private static string nameOf (UnityEngine.Object asset){
		return asset ? asset.name : "-";
	}

	private static string onOff (string name){
		return Scenes.find (name).activeSelf ? "on" : "off";
	}
}
