/*
 * Runs one timed level: Start fills the objective labels from targetName and targetAmount, and
 * Update counts kills against the target while ticking the timer down. Reaching the target leads
 * to Win, and running out of time leads to Lose. Both switch the HUD off, release the cursor and
 * show their end panel, and Win also stores the score in PlayerPrefs. levelStarted, levelComplete,
 * timer and targetKills are the shared state; the timer runs only once levelStarted is true.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	/// <summary>
	/// Set in Awake by the first instance only; later instances leave it unchanged.
	/// </summary>
	public static GameController Instance;
	public bool isV2;

	[HideInInspector]
	public bool levelStarted = false;

	[HideInInspector]
	public bool levelComplete = false;

	[HideInInspector]
	public bool win = false;

	[HideInInspector]
	public bool lose = false;

	public string targetName;
	public int targetAmount;
	public AudioClip completeMusic;

	[HideInInspector]
	public int targetKills = 0;

	/// <summary>
	/// Seconds left, counted down in Update and rounded to give the score in Win.
	/// </summary>
	public float timer;
	bool playingSound = false;

	UILabel timerUI;
	UILabel levelUI;
	UILabel objectiveUI;

	GameObject levelWinGUI;
	GameObject levelLoseGUI;

	/// <summary>
	/// Stops Win from running more than once, since Update can queue it on many frames.
	/// </summary>
	private bool isWon;

	void Awake()
	{
		// A second controller does not replace the first.
		if (Instance == null)
			Instance = this;
	}

	// Use this for initialization
	void Start()
	{
		Application.targetFrameRate = 30;

		timerUI = GameObject.Find("TimerLabel").GetComponent<UILabel>();
		levelUI = GameObject.Find("LevelLabel").GetComponent<UILabel>();
		objectiveUI = GameObject.Find("ObjectiveLabel").GetComponent<UILabel>();

		levelWinGUI = GameObject.Find("LevelWinGUI");
		levelLoseGUI = GameObject.Find("LevelLoseGUI");

		//Find objective:
		UILabel animalName = GameObject.Find("AnimalNameLabel").GetComponent<UILabel>();
		UILabel animalBio = GameObject.Find("AnimalBio").GetComponent<UILabel>();
		UILabel objective = GameObject.Find("ObjectiveTitle").GetComponent<UILabel>();

		objective.text = "Objective: ";
		string objectiveDesc;

		// Every branch other than "endless" gives the same drone text, so targetAmount is the only
		// value that changes the description.
		if (!isV2)
        {
			if (targetName.Equals("endless"))
			{
				objectiveDesc = "Destroy fishes endlessly.";
				animalName.text = "Endless Mode";
				animalBio.text = "Shoot the fishes till you run out of ammo, try to kill as many as you can.";
			}
			else if (targetName == "wolf")
			{
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}
			else if (targetName == "koran angel")
			{
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}
			else
            {
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}

		}
        else
        {
			if (targetName.Equals("endless"))
			{
				objectiveDesc = "Destroy fishes endlessly.";
				animalName.text = "Endless Mode";
				animalBio.text = "Shoot the fishes till you run out of ammo, try to kill as many as you can.";
			}
			else if (targetName == "wolf")
			{
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}
			else if (targetName == "bear")
			{
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}
			else
			{
				objectiveDesc = "Destroy " + targetAmount + " drones";
				animalName.text = "Drone";
				animalBio.text = "Drones are scurrying in your backyard, shoot them down";
			}
		}
		

		// The title becomes "Objective:" plus a space plus the name, so "Drone" gives "Objective:
		// Drone" with two spaces.
		if (targetName.Equals("endless"))
			objective.text = "Endless Mode";
		else
			objective.text += " " + animalName.text;

		//objectiveDesc for level goal
		GameObject.Find("ObjectiveLabel").GetComponent<UILabel>().text = objectiveDesc + " as fast as you can";
	}

	public void IncrementKills()
	{
		targetKills++;
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetKey(KeyCode.Escape))
		{
		}
		//Places to put code you want to execute only if the level still needs to start or needs to end    
		if (targetName.Equals("endless"))
		{
			timerUI.text = "Points: " + targetKills;
		}
		else
		{
			// Checks only exact equality, and runs every frame while it holds, so Win is queued
			// again and again; isWon lets only the first call act.
			if (targetKills == targetAmount)
			{
				//passed level!
				levelComplete = true;
				Invoke("Win", .6f);
			}

			// After levelComplete is set the timer stops, which keeps the remaining seconds that
			// Win scores.
			if (!levelComplete && levelStarted)
			{
				if(targetName.Equals("endless"))
				{
					levelUI.text = "Infinite";
				}
				else
					levelUI.text = Application.loadedLevelName.Remove(0, 6);

				if (timer > 0)
				{
					timer -= Time.deltaTime;
					timerUI.text = "Time: " + Mathf.Round(timer).ToString();
				}

			}

			if (levelStarted && timer <= 0)
			{
				// A won level ends at zero time without calling Lose; setting levelComplete below
				// keeps Lose from running twice.
				if (levelComplete) return;

				levelComplete = true;
				Lose();
			}
		}
	}

	private void showPromotions()
	{
		if(PlayerPrefs.GetInt(DHConstants.PREF_REMOVE_ADS, 0) == 1)
		{
			//Not much point in showing ads if the player has paid to remove them
		}
	}


	void Win()
	{
		if (isWon)
			return;

		isWon = true;

		StartLevel.Instance.gunControls.SetActive(false);
		StartLevel.Instance.gunListing.SetActive(false);

		//unlock next level
		int currentLevel = int.Parse(Application.loadedLevelName.Remove(0, 6));
		Debug.Log("Level unlocked: " + currentLevel);
		// The key uses the current level number, such as "LOCK_4" for level 4.
		PlayerPrefs.SetInt("LOCK_" + currentLevel, 1);
		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = false;

		GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = false;
		GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = false;

		// Turns off colliders under the lose panel, so its controls cannot be clicked while the
		// win panel is showing.
		Collider[] cs = GameObject.Find("LevelLoseGUI").GetComponentsInChildren<Collider>();

		foreach (Collider c in cs)
			c.enabled = false;

		// With 12.4 seconds left and a target of 10 this is 12 × 10 × 2 = 240.
		float pointTally = Mathf.Round(timer) * targetAmount * 2;
		Debug.Log("Total score: " + pointTally);
		string explanationTally = GameObject.Find("LevelWinDescription").GetComponent<UILabel>().text;
		// The placeholders in the description are replaced with the rounded seconds, the kill
		// target and the score.
		explanationTally = explanationTally.Replace("{num_seconds}", Mathf.Round(timer).ToString());
		explanationTally = explanationTally.Replace("{num_kills}", targetAmount.ToString());
		explanationTally = explanationTally.Replace("{point_value}", pointTally.ToString());

		GameObject.Find("LevelWinDescription").GetComponent<UILabel>().text = explanationTally;
        int points = PlayerPrefs.GetInt(DHConstants.PREF_COINS, 0);
        // The score is added to the saved coin total, so coins build up over levels.
        points += (int)pointTally;
        Debug.Log("Points to save: " + points);
        PlayerPrefs.SetInt(DHConstants.PREF_COINS, points);

		Screen.lockCursor = false;

		//Set zoom to false

		GameObject.Find("Player").GetComponent<GunHanddle>().CurrentGun.Zooming = false;
		win = true;

		levelWinGUI.GetComponent<UIPanel>().enabled = true;

		// Makes sure the completion music plays only once.
		if (!playingSound)
		{
			GetComponent<AudioSource>().PlayOneShot(completeMusic);
			playingSound = true;
		}

		showPromotions();
	}

	void Lose()
	{
		StartLevel.Instance.gunControls.SetActive(false);
		StartLevel.Instance.gunListing.SetActive(false);

		GameObject.Find("TimerPanel").GetComponent<UIPanel>().enabled = false;
		GameObject.Find("LevelObjectivePanel").GetComponent<UIPanel>().enabled = false;

		GameObject.Find("Bottom Left Anchor").GetComponentInChildren<UIPanel>().enabled = false;
		GameObject.Find("Bottom Right Anchor").GetComponentInChildren<UIPanel>().enabled = false;

		// Mirrors Win by turning off colliders under the win panel.
		Collider[] cs = GameObject.Find("LevelWinGUI").GetComponentsInChildren<Collider>();

		foreach (Collider c in cs)
			c.enabled = false;


		Screen.lockCursor = false;

		//Set zoom to false

		GameObject.Find("Player").GetComponent<GunHanddle>().CurrentGun.Zooming = false;
		lose = true;

		levelLoseGUI.GetComponent<UIPanel>().enabled = true;

		showPromotions();
	}
}
