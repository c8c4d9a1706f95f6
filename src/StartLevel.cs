/*
 * Pre-level start button that hides the gun UI at start. On click it switches from the objective
 * camera to the player cameras, shows the HUD panels, disables the briefing's box colliders and
 * locks the cursor. The game controller is flagged as started half a second later. Instance keeps
 * whichever copy wakes first.
 */
using UnityEngine;

public class StartLevel : MonoBehaviour {

	public static StartLevel Instance;
	
	GameController game;
	GameObject ui;
	public GameObject gunControls;
	public GameObject gunListing;
	public UILabel lblAmmoRemaining;
	
	void Awake ()
	{
		 if(Instance==null){
		  Instance = this;
			
		}
	}
	
	// Use this for initialization
	void Start () {
		game = GameObject.Find("GameController").GetComponent<GameController>();
		ui = GameObject.Find("PreLevelGUI");
		gunControls = GameObject.Find("GunControls");
		gunListing = GameObject.Find("GunListing");
		lblAmmoRemaining = GameObject.Find("lblAmmoRemaining").GetComponent<UILabel>();
		// The gun UI stays hidden until OnClick turns it on.
		gunControls.SetActive(false);
		gunListing.SetActive(false);
	}
	
	void OnClick ()
	{
		GameObject.Find("PreLevelGUI").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("PreLevelGUI").SetActive(false);
		GameObject.Find("FPSCamera").GetComponent<Camera>().enabled = true;
		GameObject.Find("GunView").GetComponent<Camera>().enabled = true;
		GameObject.Find("ObjectiveCamera").GetComponent<Camera>().enabled = false;
		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = true;
		GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = true;
		gunControls.SetActive(true);
		gunListing.SetActive(true);		
		Collider[] boxColliders = ui.GetComponentsInChildren<BoxCollider>();
		foreach(Collider col in boxColliders)
		{
		  col.enabled = false;	
		}  
		Screen.lockCursor = true;
		// The delay keeps levelStarted false for 0.5 seconds after the click.
		Invoke("StartTimeout", 0.5f);
	}
	
	 void StartTimeout(){
		game.levelStarted = true;
	}
}
