/*
 * Menu button that, when clicked, switches from the level-select panel back to the main menu if
 * the scene has one. Otherwise it loads level 13.
 */
using UnityEngine;

public class LoadMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
			// Level-select colliders start disabled so its buttons take no clicks while the panel
			// is hidden.
			if(GameObject.Find("LevelSelect")){
				Collider[] cols = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider> ();
				foreach (Collider col in cols) {
					if(col.enabled){
						col.enabled = false; 
					}
				}
			}
	}
	
	void OnClick () {
		if(GameObject.Find("MainMenu")){ 
				GameObject.Find("MainMenu").GetComponent<UIPanel>().enabled = true;
				GameObject.Find("LevelSelect").GetComponent<UIPanel>().enabled = false;
				Collider[] cols = GameObject.Find("MainMenu").GetComponentsInChildren<Collider> ();
				foreach (Collider col in cols) {
					if(!col.enabled){
						col.enabled = true; 
					}
				}

				Collider[] cols2 = GameObject.Find("LevelSelect").GetComponentsInChildren<Collider> ();
				foreach (Collider col2 in cols2) {
					if(col2.enabled){
						col2.enabled = false; 
					}
				}
		}else{
			// Without a main menu in this scene, reaching it means loading level 13.
			Loading_Manager.Instance.Load_Level(13, 0.5f, false);
		}
	}
}
