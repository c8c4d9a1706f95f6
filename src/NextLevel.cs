/*
 * When clicked, loads the level after the current one, parsing the number from the scene name
 * after its first six characters.
 */
using UnityEngine;

public class NextLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick ()
	{
		int currentLevel;

		currentLevel = int.Parse(Application.loadedLevelName.Remove(0, 6));

		if(currentLevel<12){
			Loading_Manager.Instance.Load_Level(currentLevel + 1, 0.5f, true);
		}

	}
}
