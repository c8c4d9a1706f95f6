// Stands in for NGUI, outside code that can't be had: a label's text, and a panel whose enabled
// shows its widgets.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UIPanel : MonoBehaviour {}
