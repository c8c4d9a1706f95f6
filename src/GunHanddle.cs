using UnityEngine;

public class GunHanddle : MonoBehaviour {

	// The gun the player holds.
	public Gun CurrentGun;
}
