using UnityEngine;

public class Loading_Manager : MonoBehaviour {

	public static Loading_Manager Instance;
	// Shown while a level loads; the scene may leave it unset.
	public GameObject loadingScreen;
	int level;

	void Awake () {
		if (Instance == null)
			Instance = this;
	}

	public void Load_Level (int level, float delay, bool showLoading) {
		this.level = level;
		if (showLoading && loadingScreen)
			loadingScreen.SetActive(true);
		Invoke("Load_Now", delay);
	}

	void Load_Now () {
		if (loadingScreen)
			loadingScreen.SetActive(false);
		Application.LoadLevel(level);
	}
}
