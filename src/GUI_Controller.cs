using UnityEngine;

/// <summary>
/// The game's screen flags: play started, the game screen up, and how the mission ended.
/// </summary>
public class GUI_Controller : MonoBehaviour 
{
	public static bool start=false;
	public static bool gamegui=false;
	public static bool missioncomplete=false;
	public static bool missionfailed=false;

	void Start()
	{
		start=true;
		gamegui=true;
		missioncomplete=false;
		missionfailed=false;
	}
}
