/*
 * When clicked, reloads the active scene by its build index through the loading manager.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RetryLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnClick ()
	{
		Loading_Manager.Instance.Load_Level(SceneManager.GetActiveScene().buildIndex, 0.5f, true);
	}
}
