// Stand-in for the Unity engine, not the engine itself: the values, assets, media, input and UI
// types that the scripts use, holding state that the host reads and nothing that renders or plays.
using System;

namespace UnityEngine {

	[AttributeUsage (AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	public struct Vector3 {

		public float x, y, z;

		public Vector3 (float x, float y, float z){
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public static class Mathf {

		public static float Lerp (float a, float b, float t){
			return a + (b - a) * Math.Clamp (t, 0, 1);
		}
	}

	public static class Time {

		internal static double now;
		internal static int frameCount;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape, Alpha1, Alpha2, Alpha3, Alpha4 }

	public static class Input {

		public static bool GetKeyDown (KeyCode key){
			return Engine.keysDown.Contains (key);
		}

		public static bool GetMouseButtonDown (int button){
			return button == 0 && Engine.mouseDown;
		}
	}

	public enum CursorLockMode { None, Locked }

	public static class Cursor {

		public static CursorLockMode lockState = CursorLockMode.None;
		public static bool visible = true;
	}

	public class AnimationClip : Object {
	}

	public class AudioClip : Object {
	}

	public class Sprite : Object {
	}

	public class Animator : Behaviour {

		/// <summary>The state the animator was last told to play.</summary>
		public string state { get; private set; }

		public void Play (string stateName){
			state = stateName;
		}
	}

	public class AudioSource : Behaviour {

		private AudioClip audioClip;
		private bool playing;
		public float volume = 1;
		public bool isPlaying => playing && audioClip != null;

		public AudioClip clip {
			get { return audioClip; }
			set { audioClip = value; playing = false; }
		}

		public void Play (){
			playing = true;
		}
	}

	public class Camera : Behaviour {
	}

	public class Canvas : Behaviour {
		public Camera worldCamera;
	}

	public class CanvasGroup : Component {
		public float alpha = 1;
	}
}

namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}
}

namespace UnityEngine.Video {

	public class VideoClip : Object {
	}

	public class VideoPlayer : Behaviour {
		public VideoClip clip;
	}
}

namespace UnityEngine.EventSystems {

	public class EventSystem : MonoBehaviour {

		public static EventSystem current;

		private void OnEnable (){
			current = this;
		}

		/// <summary>True while the pointer is over an active object that the host named.</summary>
		public bool IsPointerOverGameObject (){
			return Engine.pointerOver && Engine.pointerOver.activeInHierarchy;
		}
	}

	public class PointerEventData {

		public PointerEventData (EventSystem eventSystem){
		}
	}

	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp (PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {

		/// <summary>
		/// Destroys every root object that DontDestroyOnLoad does not keep, builds the scene, then
		/// wakes what it holds; a scene not in the build settings changes nothing.
		/// </summary>
		public static void LoadScene (string sceneName){
			if (!Engine.scenes.TryGetValue (sceneName, out Action build)) {
				Console.Error.WriteLine ("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
				return;
			}
			foreach (GameObject root in Engine.objects.ToArray ()) {
				if (root.transform.parent == null && !root.kept) {
					Object.Destroy (root);
				}
			}
			Engine.loading = true;
			build ();
			Engine.loading = false;
			foreach (GameObject root in Engine.objects.ToArray ()) {
				if (root.transform.parent == null) {
					Engine.refresh (root);
				}
			}
		}
	}
}
