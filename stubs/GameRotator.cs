// Stands in for the cross-promotion rotator, an ad service that is not rebuilt: it keeps the area
// it is shown at and shows itself.
using UnityEngine;

public class GameRotator : MonoBehaviour
{
	public Rect area;
	public bool showing;

	public void Show (int x, int y, int width, int height)
	{
		area = new Rect(x, y, width, height);
		showing = true;
	}
}
