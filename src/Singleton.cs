/*
 * Generic base that gives a component one shared instance, which lives on across scene loads.
 * Instance finds or creates that object the first time it is needed. Awake keeps the first
 * instance and destroys the GameObject of any later copy.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	private static T _instance;

	public static T Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<T> ();
				if (_instance == null) {
					_instance = new GameObject (typeof(T).Name)
						.AddComponent<T> ();
				}
			}
			return _instance;
		}
	}

	public virtual void Awake(){
		// Instance may have found this object already, before it woke.
		if (_instance == null || _instance == this) {
			_instance = this as T;
			DontDestroyOnLoad (gameObject);
		} else {
			Destroy (gameObject);
		}
	}
}
