using UnityEngine;

public class Dont_Destroy : MonoBehaviour {

		// Use this for initialization
		void Start () {
				// Keeps this object, and its children, alive when a new scene loads.
				DontDestroyOnLoad(gameObject);
		}
}
