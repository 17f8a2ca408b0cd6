using UnityEngine;

/// <summary>
/// Sits on each bear and records the name of the bear that a bullet last hit.
/// </summary>
public class Hit_Body : MonoBehaviour 
{
	public static string killedname=string.Empty;

	//get hit by bullet
	void OnCollisionEnter(Collision collision)
	{
		if(collision.gameObject.tag=="Bullet")
		killedname=name;
	}
}
