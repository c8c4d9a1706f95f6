/*
 * Waits two seconds after starting, then asks the loading manager for level 13.
 */
using UnityEngine;

public class InitScene : MonoBehaviour {
	

	void Start () {
		Invoke("afterSplashInit", 2);
	}
	
	void afterSplashInit()
	{
		Loading_Manager.Instance.Load_Level(13, 0.5f, false);
	} 

}
