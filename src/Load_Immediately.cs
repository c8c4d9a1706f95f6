/*
 * Loads build scene index 1 a tenth of a second after this object wakes.
 */
using UnityEngine;

public class Load_Immediately : MonoBehaviour 
{


	void Awake()
	{
		Invoke ("Load_Now", 0.1f);
	}

	void Load_Now()
	{
		Application.LoadLevel (1);
	}
}
