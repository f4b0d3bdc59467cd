// The host's part: builds the Menu and Exhibit scenes in code, as the engine would load them from
// their scene files, and sets the serialized fields as the inspector would. Clips and sprites are
// named placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Scenes {

	/// <summary>Every object the scenes made, and what each button's onClick calls.</summary>
	public static readonly List<GameObject> made = new List<GameObject> ();
	public static readonly Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action> ();

	/// <summary>The build settings.</summary>
	public static void register (){
		Engine.AddScene ("Menu", buildMenu);
		Engine.AddScene ("Exhibit", buildExhibit);
	}

	/// <summary>The last made object of that name that is still there.</summary>
	public static GameObject find (string name){
		return made.FindLast (g => g && g.name == name);
	}

	/// <summary>Sets serialized fields as the inspector would, from pairs of name and value.</summary>
	public static void set (Component component, params object[] fields){
		for (int i = 0; i < fields.Length; i += 2) {
			FieldInfo field = component.GetType ().GetField ((string) fields [i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			field.SetValue (component, field.FieldType.IsEnum ? Enum.Parse (field.FieldType, (string) fields [i + 1]) : fields [i + 1]);
		}
	}

	private static void buildMenu (){
		UIManager manager = make ("UIManager", null).AddComponent<UIManager> ();
		GameObject info = make ("InfoPanel", null, false);
		button ("Start", null, manager.starExhibition);
		button ("Info", null, () => manager.openPanel (info));
		button ("Close", info, () => manager.closePanel (info));
	}

	private static void buildExhibit (){
		make ("EventSystem", null).AddComponent<EventSystem> ();
		GameObject screen = make ("Screen", null);
		VideoPlayer videoPlayer = screen.AddComponent<VideoPlayer> ();
		AudioSource audioSource = screen.AddComponent<AudioSource> ();
		VideoClip loop = asset<VideoClip> ("loop"), empty = asset<VideoClip> ("empty");
		videoPlayer.clip = loop;
		GameObject lights = make ("HouseLights", null);
		Animator lightsAnimator = lights.AddComponent<Animator> ();
		LightsManager lightsManager = lights.AddComponent<LightsManager> ();
		set (lightsManager, "lightAnimator", lightsAnimator);

		GameObject table = make ("TouchTable", null);
		Canvas tableCanvas = table.AddComponent<Canvas> ();
		TouchTable touchTable = table.AddComponent<TouchTable> ();
		GameObject intro = panel ("Intro", table, true);
		GameObject skipIntro = panel ("SkipIntro", table, false);
		GameObject selection = panel ("Selection", table, false);
		set (touchTable, "screenVideoPlayer", videoPlayer, "screenAudioSource", audioSource, "houseLightsAnimator", lightsAnimator,
			"defaultPanel", intro, "defaultVideo", loop, "emptyVideo", empty);

		GameObject slideshow = make ("Slideshow", intro);
		slideshow.AddComponent<Image> ();
		set (slideshow.AddComponent<UIPanels> (), "animatedImages", true, "images", new[] { asset<Sprite> ("intro1"), asset<Sprite> ("intro2"), asset<Sprite> ("intro3") });
		GameObject begin = tableButton (touchTable, "Begin", intro, "currentPanel", intro, "switchPanel", true, "hideMethode", "alpha", "hidePanelDuration", 1f,
			"nextPanel", selection, "showMethode", "fromTop", "showPanelDelay", 10f, "showPanelDuration", 1f,
			"toScreen", asset<VideoClip> ("introFilm"), "toScreenDelay", 1f, "audioToScreen", asset<AudioClip> ("introMusic"), "audioToScreenDelay", 1f,
			"skipOption", true, "skipPanel", skipIntro);
		clicks [begin] += lightsManager.introduction;
		tableButton (touchTable, "Skip", skipIntro, "currentPanel", skipIntro, "switchPanel", true, "hideMethode", "toTop", "hidePanelDuration", 1f,
			"nextPanel", selection, "showMethode", "alpha", "showPanelDuration", 1f, "isSkipPanel", true, "emptyVideo", empty, "lightsAnimator", lightsAnimator);

		GameObject[] images = new GameObject[3];
		GameObject[] artefactPanels = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			images [i] = make ("Image" + (i + 1), selection, i == 0);
			images [i].AddComponent<Image> ();
			artefactPanels [i] = panel ("Artefact" + (i + 1), table, false);
			GameObject holder = make ("artefact", artefactPanels [i]);
			ArtefactPanel artefactPanel = holder.AddComponent<ArtefactPanel> ();
			GameObject model = make ("artefact", holder);
			model.AddComponent<Animator> ();
			button ("RotateLeft", holder, artefactPanel.rotateLeft);
			button ("RotateRight", holder, artefactPanel.rotateRight);
			foreach ((string name, string direction, string axis) in new[] { ("TurnLeft", "left", "y"), ("TurnRight", "right", "y"), ("TiltBack", "left", "x"), ("TiltForward", "right", "x") }) {
				set (make (name, holder).AddComponent<ArtefactRotationButtons> (), "artefact", model, "direction", direction, "axis", axis);
			}
			tableButton (touchTable, "Back", artefactPanels [i], "currentPanel", artefactPanels [i], "switchPanel", true, "hideMethode", "toRight", "hidePanelDuration", 1f,
				"nextPanel", selection, "showMethode", "fromLeft", "showPanelDuration", 1f);
		}
		ArtefactSelectionPanel selectionPanel = selection.AddComponent<ArtefactSelectionPanel> ();
		set (selectionPanel, "artefactsImages", images, "artefactPanels", artefactPanels);
		button ("Next", selection, selectionPanel.nextArtefact);
		button ("Previous", selection, selectionPanel.previousArtefact);
		tableButton (touchTable, "Open", selection, "currentPanel", selection, "switchPanel", true, "hideMethode", "toLeft", "hidePanelDuration", 1f,
			"isNextPanelDynamic", true, "showMethode", "fromRight", "showPanelDuration", 1f, "panelAudio", asset<AudioClip> ("narration"),
			"lightsAnimator", lightsAnimator, "lightsAnimationToPlay", asset<AnimationClip> ("spotlight"));

		GameObject[] cams = new GameObject[4];
		Camera[] cameras = new Camera[4];
		for (int i = 0; i < 4; i++) {
			cams [i] = make (i == 3 ? "FPSController" : "Cam" + (i + 1), null, i == 0);
			cameras [i] = cams [i].AddComponent<Camera> ();
		}
		tableCanvas.worldCamera = cameras [0];
		set (make ("UICameras", null).AddComponent<UICameras> (), "cams", cams, "eventCams", cameras, "cameras", cameras,
			"tableCanvas", table, "escMessage", make ("EscMessage", null, false));
		set (make ("GameManager", null).AddComponent<GameManager> (), "touchTable", table,
			"screenScreenSaverOverlay", make ("ScreenSaverOverlay", null, false), "tableScreenSaverOverlay", make ("TableScreenSaverOverlay", null, false));
	}

	private static GameObject make (string name, GameObject parent, bool active = true){
		GameObject gameObject = new GameObject (name);
		gameObject.transform.SetParent (parent?.transform);
		gameObject.SetActive (active);
		made.Add (gameObject);
		return gameObject;
	}

	private static void button (string name, GameObject parent, Action onClick){
		clicks [make (name, parent)] = onClick;
	}

	/// <summary>A table button: its TouchTablePanel settings, and a click that hands it to the table.</summary>
	private static GameObject tableButton (TouchTable touchTable, string name, GameObject parent, params object[] settings){
		GameObject button = make (name, parent);
		set (button.AddComponent<TouchTablePanel> (), settings);
		clicks [button] = () => touchTable.toucheTable (button);
		return button;
	}

	/// <summary>A table panel at rest at (0, -54).</summary>
	private static GameObject panel (string name, GameObject table, bool active){
		GameObject panel = make (name, table, active);
		panel.AddComponent<CanvasGroup> ();
		panel.transform.localPosition = new Vector3 (0, -54, 0);
		return panel;
	}

	private static T asset<T> (string name) where T : UnityEngine.Object, new(){
		return new T { name = name };
	}
}
