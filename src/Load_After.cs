/*
 * Counts F seconds down on T, then has the Loading_Manager load level 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class Load_After : MonoBehaviour 
{
	public Text T;
	public float F;


	void Start()
	{
	
		Invoke ("Load_Now",F);
	}

	void Load_Now()
	{
		FindObjectOfType<Loading_Manager>().Load_Level (2,1f,true);
	}

	void Update ()
	{
		F -= Time.deltaTime;
		// The cast truncates, so 2.7 seconds shows as 2.
		T.text = "Loading Next Level after : " + ((int)F).ToString () + " seconds";
	}

}
