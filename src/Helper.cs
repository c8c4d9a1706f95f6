/*
 * Scales immediate-mode GUI drawing to a fixed virtual resolution and positions rects inside that
 * space. It also keeps the screen awake and shows a scene rotator. ResizeGUI must run before
 * CenterRect or OffsetRect, since both divide by the ratio it sets, and ResetGUI restores the
 * matrix it saved.
 */
using UnityEngine;

public class Helper : MonoBehaviour
{
	public static Vector2 resizeRatio		= new Vector2(0, 0);
	private static Matrix4x4 defaultMatrix 	= new Matrix4x4();

	private static GameRotator rotator;
	
	public static Rect CenterRect( int width, int height )
	{
		// For example, a 1920x1080 screen after ResizeGUI(960, 540) gives a ratio of (2, 2), so
		// CenterRect(200, 100) lands at (380, 220).
		return new Rect(Screen.width 	/ resizeRatio.x / 2 - width 	/ 2,
						Screen.height 	/ resizeRatio.y / 2 - height 	/ 2,
						width, height);
	}
	
	public static Rect OffsetRect( int offsetX, int offsetY, int width, int height )
	{
		return new Rect(Screen.width 	/ resizeRatio.x / 2 + offsetX ,
						Screen.height 	/ resizeRatio.y / 2 + offsetY,
						width, height);
	}
	
	public static void ResizeGUI( int width, int height )
	{
		defaultMatrix = GUI.matrix;
		resizeRatio = new Vector2((float)Screen.width / width, (float)Screen.height / height);
		
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity,
			new Vector3(resizeRatio.x, resizeRatio.y, 1.0f));
	}

	public static void ResetGUI()
	{
		GUI.matrix = defaultMatrix;
	}

	public static void Setup ()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}


	public static void ShowRotator (int x, int y, int width, int height)
	{
		GameObject rotatorObj = GameObject.Find("GameRotator");
		if (rotatorObj)
		{
			rotator = rotatorObj.GetComponent<GameRotator>();
			rotator.Show(x, y, width, height);
		}
	}
}
