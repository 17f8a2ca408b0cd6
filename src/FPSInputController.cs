using UnityEngine;

/// <summary>
/// The player's input; the bears read gunfire to know that the player is shooting.
/// </summary>
public class FPSInputController : MonoBehaviour 
{
	//true while the fire button is held
	public static bool gunfire=false;

	void Update()
	{
		gunfire=Input.GetButton("Fire1");
	}
}
