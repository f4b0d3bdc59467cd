using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;
using static Scenes;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Plays the scripts through example/'s scenes and commands, from the Menu scene.</summary>
public class ExhibitTests {

	public ExhibitTests (){
		Object.Destroy (Object.FindObjectOfType<GameManager> ()?.gameObject);
		Program.start ();
	}

	private static void run (params string[] lines){
		foreach (string line in lines) {
			Program.run (line);
		}
	}

	private static Transform model (string artefactPanel){
		return find (artefactPanel).transform.Find ("artefact").Find ("artefact");
	}

	private static (double, double) at (Transform panel){
		return (Math.Round (panel.localPosition.x, 3), Math.Round (panel.localPosition.y, 3));
	}

	private static string sprite (){
		Sprite shown = find ("Slideshow").GetComponent<Image> ().sprite;
		return shown ? shown.name : null;
	}

	/// <summary>To the Selection panel by the intro's skip.</summary>
	private static void selection (){
		run ("touch Start", "touch Begin", "wait 1", "touch Skip", "wait 1.5");
	}

	[Fact]
	public void menuStartLoadsTheExhibit (){
		run ("touch Start");
		Assert.False (find ("Start"));
		Assert.True (Object.FindObjectOfType<TouchTable> ());
	}

	[Fact]
	public void menuInfoOpensAndCloseClosesTheInfoPanel (){
		run ("touch Info");
		Assert.True (find ("InfoPanel").activeSelf);
		run ("touch Close");
		Assert.False (find ("InfoPanel").activeSelf);
	}

	/// <summary>
	/// Intro hides and Selection shows with Begin's methods over two seconds: half way after one,
	/// at their ends after two. No case leaves both panels as they are.
	/// </summary>
	[Theory]
	[InlineData ("alpha", "alpha", 0, -54, 0, -54, 0.5, true)]
	[InlineData ("toRight", "fromRight", 96, -54, 48, -54, 1, true)]
	[InlineData ("toLeft", "fromLeft", -96, -54, -48, -54, 1, true)]
	[InlineData ("toTop", "fromTop", 0, 0, 0, -27, 1, true)]
	[InlineData ("toBottom", "fromBottom", 0, -54, 0, -54, 1, false)]
	public void eachHideAndShowMethodMovesItsPanel (string hide, string show, double hiddenX, double hiddenY, double halfX, double halfY, double halfAlpha, bool moves){
		run ("touch Start");
		set (find ("Begin").GetComponent<TouchTablePanel> (), "hideMethode", hide, "showMethode", show, "skipOption", false,
			"hidePanelDuration", 2f, "showPanelDelay", 0f, "showPanelDuration", 2f);
		run ("touch Begin", "wait 1");
		Transform intro = find ("Intro").transform, selection = find ("Selection").transform;
		Assert.Equal ((hiddenX / 2, (hiddenY - 54) / 2), at (intro));
		Assert.Equal ((halfX, halfY), at (selection));
		Assert.Equal (halfAlpha, selection.GetComponent<CanvasGroup> ().alpha, 0.01);
		run ("wait 1.1");
		Assert.Equal ((!moves, moves), (intro.gameObject.activeSelf, selection.gameObject.activeSelf));
		Assert.Equal ((hiddenX, hiddenY), at (intro));
		Assert.Equal ((0, -54, 1), (at (selection).Item1, at (selection).Item2, selection.GetComponent<CanvasGroup> ().alpha));
	}

	[Fact]
	public void buttonsStartScreenMediaNarrationAndLightsAtTheirDelays (){
		run ("touch Start", "touch Begin", "wait 0.9");
		Assert.Contains ("screen: video loop, audio -,", Program.describe ());
		run ("wait 0.1");
		Assert.Contains ("screen: video introFilm, audio introMusic playing", Program.describe ());
		run ("touch Skip", "wait 1.5", "touch Open");
		Assert.Contains ("lights: spotlight", Program.describe ());
		run ("wait 1.9");
		Assert.DoesNotContain ("narration", Program.describe ());
		run ("wait 0.1");
		Assert.Contains ("audio narration playing", Program.describe ());
	}

	[Theory]
	[InlineData ("fromTop")]
	[InlineData ("alpha")]
	public void skipShowsTheNextPanelAtOnceAndCancelsThePendingShow (string show){
		run ("touch Start");
		set (find ("Begin").GetComponent<TouchTablePanel> (), "showMethode", show);
		run ("touch Begin", "wait 2");
		Assert.Equal (1, find ("SkipIntro").GetComponent<CanvasGroup> ().alpha);
		run ("touch Skip");
		Assert.True (find ("Selection").activeSelf);
		Assert.Contains ("screen: video empty", Program.describe ());
		Assert.Contains ("lights: base", Program.describe ());
		run ("wait 8.5");
		Assert.Equal (-54, find ("Selection").transform.localPosition.y);
		Assert.Equal (1, find ("Selection").GetComponent<CanvasGroup> ().alpha);
		Assert.Contains ("audio -", Program.describe ());
	}

	[Fact]
	public void nextAndPreviousMoveThroughTheImagesAndOpenShowsTheChosenArtefact (){
		selection ();
		run ("touch Next", "wait 1", "touch Next", "wait 1", "touch Previous", "wait 1");
		Assert.Equal (new[] { false, true, false }, new[] { "Image1", "Image2", "Image3" }.Select (n => find (n).activeSelf));
		Assert.Equal (0, find ("Image2").transform.localPosition.x);
		run ("touch Open", "wait 1.1");
		Assert.True (find ("Artefact2").activeSelf);
		Assert.False (find ("Artefact1").activeSelf);
	}

	[Theory]
	[InlineData ("Next", 3, "Image1")]
	[InlineData ("Previous", 1, "Image3")]
	public void theCarouselWrapsBothWays (string button, int touches, string shown){
		selection ();
		for (int i = 0; i < touches; i++) {
			run ("touch " + button, "wait 1");
		}
		Assert.Equal (shown, new[] { "Image1", "Image2", "Image3" }.Single (n => find (n).activeSelf));
	}

	[Fact]
	public void theArtefactRisesTwoSecondsAfterItsPanelOpensAndLowersWhenItCloses (){
		selection ();
		run ("touch Open", "wait 1.9");
		Assert.False (model ("Artefact1").gameObject.activeSelf);
		run ("wait 0.1");
		Assert.Equal ("artefactUp", model ("Artefact1").GetComponent<Animator> ().state);
		Assert.True (model ("Artefact1").gameObject.activeInHierarchy);
		run ("touch Back");
		Assert.Equal ("artefactDown", model ("Artefact1").GetComponent<Animator> ().state);
	}

	[Fact]
	public void theTapButtonsTurnTheModelTenDegreesAboutZ (){
		selection ();
		run ("touch Open", "wait 1", "touch RotateRight");
		Assert.Equal (10, model ("Artefact1").localEulerAngles.z);
		run ("touch RotateLeft", "touch RotateLeft");
		Assert.Equal (-10, model ("Artefact1").localEulerAngles.z);
	}

	/// <summary>
	/// Five degrees every 0.05 s while held, about the button's axis; any other axis is z. Two fingers
	/// on the button turn it no faster (the second one a frame later), and lifting them stops it.
	/// </summary>
	[Theory]
	[InlineData ("TurnLeft", null, 1, 0, -100, 0)]
	[InlineData ("TurnRight", null, 1, 0, 100, 0)]
	[InlineData ("TiltBack", null, 1, -100, 0, 0)]
	[InlineData ("TiltForward", null, 1, 100, 0, 0)]
	[InlineData ("TurnLeft", "z", 1, 0, 0, -100)]
	[InlineData ("TurnRight", "", 1, 0, 0, 100)]
	[InlineData ("TurnRight", null, 2, 0, 105, 0)]
	public void holdingARotationButtonTurnsTheModelUntilRelease (string button, string axis, int fingers, float x, float y, float z){
		selection ();
		run ("touch Open", "wait 1");
		if (axis != null) {
			set (model ("Artefact1").parent.Find (button).GetComponent<ArtefactRotationButtons> (), "axis", axis);
		}
		for (int i = 0; i < fingers; i++) {
			run ("press " + button);
		}
		run ("wait 0.95");
		for (int i = 0; i < fingers; i++) {
			run ("release " + button);
		}
		run ("wait 1");
		Vector3 angles = model ("Artefact1").localEulerAngles;
		Assert.Equal ((x, y, z), (angles.x, angles.y, angles.z));
	}

	[Fact]
	public void theScreenSaverWarnsForTheLastTenSecondsThenRestartsTheExhibit (){
		run ("touch Start", "touch Begin", "wait 110.8");
		Assert.False (find ("TableScreenSaverOverlay").activeSelf);
		run ("wait 0.3");
		Assert.True (find ("TableScreenSaverOverlay").activeSelf);
		run ("wait 10");
		Assert.False (find ("TableScreenSaverOverlay").activeSelf);
		Assert.True (find ("Intro").activeSelf);
		Assert.False (find ("Selection").activeSelf);
		run ("wait 1");
		Assert.Contains ("screen: video loop", Program.describe ());
	}

	[Theory]
	[InlineData ("touch Next", false)]
	[InlineData ("click", true)]
	public void onlyAUiTouchRestartsTheScreenSaverCount (string input, bool warned){
		selection ();
		run ("wait 100", input, "wait 11");
		Assert.Equal (warned, find ("TableScreenSaverOverlay").activeSelf);
	}

	[Fact]
	public void keysOneToFourSwitchTheViewAndEscapeFreesTheCursor (){
		run ("touch Start");
		foreach (string view in new[] { "Cam2", "Cam3", "Cam1", "FPSController" }) {
			run ("key Alpha" + (view == "FPSController" ? 4 : view [3] - '0'));
			Assert.Contains ("view: " + view + ", event camera " + view, Program.describe ());
		}
		Assert.Contains ("cursor Locked hidden, esc message on", Program.describe ());
		run ("key Escape");
		Assert.Contains ("cursor None visible, esc message off", Program.describe ());
	}

	[Fact]
	public void theIntroImageStepsThroughItsSpritesEveryThreeQuartersOfASecond (){
		run ("touch Start", "wait 0.7");
		Assert.Equal ("intro1", sprite ());
		run ("wait 0.05");
		Assert.Equal ("intro2", sprite ());
		run ("wait 1.5");
		Assert.Equal ("intro1", sprite ());
	}

	[Theory]
	[InlineData (true)]
	[InlineData (false)]
	public void theSlideshowStartsAgainWhenShownAndRunsOnlyWhenAnimated (bool animated){
		SceneManager.LoadScene ("Exhibit");
		set (find ("Slideshow").GetComponent<UIPanels> (), "animatedImages", animated);
		run ("wait 0.8");
		Assert.Equal (animated ? "intro2" : null, sprite ());
		Object.FindObjectOfType<TouchTable> ().restartExhibition ();
		Assert.Equal (animated ? "intro1" : null, sprite ());
	}

	[Fact]
	public void theHouseLightsPlayTheIntroduction (){
		run ("touch Start", "touch Begin");
		Assert.Contains ("lights: introduction", Program.describe ());
	}

	[Fact]
	public void loadingTheExhibitAgainKeepsTheFirstGameManager (){
		run ("touch Start");
		GameManager first = Object.FindObjectOfType<GameManager> ();
		SceneManager.LoadScene ("Exhibit");
		Assert.Same (first, Object.FindObjectOfType<GameManager> ());
		Assert.Single (made, g => g && g.name == "GameManager");
	}

	/// <summary>Read before it wakes, as another script's Awake may read it, the GameManager keeps itself.</summary>
	[Fact]
	public void aGameManagerReadBeforeItWakesIsKept (){
		GameManager read = null;
		Engine.AddScene ("ReadEarly", () => {
			new GameObject ("GameManager").AddComponent<GameManager> ();
			read = GameManager.Instance;
		});
		SceneManager.LoadScene ("ReadEarly");
		Assert.True (read);
		Assert.Same (read, Object.FindObjectOfType<GameManager> ());
	}
}
