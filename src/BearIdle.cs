using UnityEngine;
using System.Collections;

/// <summary>
/// Idle bear that stands still until the player fires, then charges; two bullet collisions kill it
/// and add one to the shared kill count.
/// </summary>
public class BearIdle : MonoBehaviour 
{
	/// <summary>
	/// Static, so every bear shares one flag; a bullet touching any bear's trigger sets it.
	/// </summary>
	public static bool triggerenter=false;
	//angle of rotation
	public float rotationSpeed = 3.0f;
	//distance to go before stopping
	float distance;
	//move speed
	public float movespeed = 10f;

	//set targets
	public Transform target;
	public Transform myTransform;

	//scale for skin layout
	public Vector3 scale;
	public float originalWidth = 1024;
	public float originalHeight = 768;

	public string transformname=string.Empty;
	public bool death=false;
	bool animstatus=true;
	bool idlestate=true;
	public int count = 0;
	public bool hitstatus=false;
	
	//audio clips
	public AudioClip deathsound;
	public AudioClip roarsound;
	public AudioClip playersound;
	bool roar=true;
	bool playersoundtest=true;


	bool bloodtextshow=false;
	public Texture bloodtext;


	void Start()
	{
		playersoundtest=true;
		bloodtextshow=false;
		idlestate=true;
		roar=true;
		count = 0;
		hitstatus=false;
		triggerenter = false;
		death=false;
		animstatus=true;
		transformname = myTransform.name;
	}


	void Update()
	{
		//positioning character on terrain
		Vector3 position=myTransform.position;
		// Lifts the bear by an eighth of its height above the sampled terrain height, so a bear
		// scaled 8 high sits 1 unit up.
		float offset=myTransform.localScale.y/8;
		myTransform.position=new Vector3(position.x,Terrain.activeTerrain.SampleHeight(position)+offset,position.z);
		
		//idle state of bear enemy
		if(idlestate)
		{
			// Gun fire switches the bear out of idle; without it the idle clip replays each frame.
			if(!FPSInputController.gunfire)
			myTransform.animation.Play("idle4Legs");

			if(FPSInputController.gunfire)		
			{
				// The name comparison decides whether this shot counted against this bear; any
				// other shot makes it roar and charge.
				if(Hit_Body.killedname==myTransform.name)
				{
					// Checked before hitstatus so the second hit plays death rather than the hit
					// reaction.
					if(count >= 2)
					{
						// animstatus keeps the kill counted and the death sound played once, even
						// though count stays at 2 or more on later frames.
						if(animstatus)
						{
							if(PlayerPrefs.GetInt("sound")==1)
							audio.PlayOneShot(deathsound);

							myTransform.animation.Play("4LegsDeath");
							death=true;
							animstatus=false;
							BearCounter.killedBear+=1;
						}
					}
					else if(hitstatus)
					{
						StartCoroutine(waithit());
						if(roar)
						{
							if(PlayerPrefs.GetInt("sound")==1)
							audio.PlayOneShot(roarsound);
						
							roar=false;
						}
					}
				}
				else
				{
					myTransform.animation.Play("2LegsRoar");
					// Started on every frame while gunfire holds, so several of these can run; the
					// first to finish leaves idle.
					StartCoroutine(waitfire());
				}
			}
		}
		
		//bear enemy on walk state
		if(!idlestate&&GUI_Controller.start)
		{	
			     if(count >= 2)
				  {
					if(animstatus)
					{
						myTransform.animation.Play("4LegsDeath");
						death=true;
						animstatus=false;
						BearCounter.killedBear+=1;
					}
				  }
		      else if(hitstatus)
              {
                   StartCoroutine(waithit());
               }
			
			// A bear that is dead or playing its hit reaction neither moves nor attacks.
			if(!death&&!hitstatus)
			{
				 //get the distance between bear and player
				 distance=(target.position - myTransform.position).magnitude;
				
				if(distance>10)
				{
					myTransform.animation.Play("run");
					//bear rotation code
			  		Vector3 targetdir=target.position-myTransform.position;
					// Flattening the direction keeps the bear upright and turning only around the
					// vertical axis.
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
						
					//forword trasformation of bear
					myTransform.position += myTransform.forward*movespeed*Time.deltaTime;
				}
				
				//if distance less then condition then its show attack state
				if(distance < 10 && !death && GUI_Controller.gamegui)
				{
						if(playersoundtest)
						{
						if(PlayerPrefs.GetInt("sound")==1)
						audio.PlayOneShot(playersound);
						
						playersoundtest=false;
						}
						
					//bear attack animation
					myTransform.animation.Play("2LegsBiteAttack");
						
					// Started on every attack frame; each running copy fails the mission after two
					// seconds unless the bear has died by then.
					StartCoroutine(Waitattack(2.0f));
				}
			}
		}
	}
	
	//show blood effect at player eye for attacking
	void OnGUI()
	{
		// The overlay is laid out for 1024x768 and scaled to the screen, so at 2048x1536 both
		// factors are 2.
		scale.x = Screen.width / originalWidth;
		scale.y = Screen.height / originalHeight;
		scale.z = 1;
		var svMat = GUI.matrix; // save current matrix
		// substitute matrix - only scale is altered from standard
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
		
		//condition to display blood
		if(bloodtextshow)
		GUI.DrawTexture(new Rect(originalWidth/2-300,originalHeight/2-250,600,500),bloodtext);
		
		//restore matrix before returning
		GUI.matrix = svMat; // restore matrix 
	}
	
	//get hit by bullet and destorying the bullet
	void OnTriggerEnter(Collider col)
	{
		// A bullet in the trigger fails the mission one second later.
		if(col.tag=="Bullet")
		{
			Destroy(col.gameObject);
			triggerenter=true;
			StartCoroutine(Wait(1.0f));
			
		}
	}

	//get hit by bullet
	void OnCollisionEnter(Collision collision)
    { 
        if(collision.gameObject.tag=="Bullet")
        {  
			Destroy(collision.gameObject);
			// Count rises on every bullet collision, hit reaction or not; two collisions reach the
			// death threshold.
			hitstatus=true;
			count=count+1;
			
			
		 }
    }
	
	IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
		GUI_Controller.missioncomplete=false;
		GUI_Controller.missionfailed=true;
	}
	IEnumerator Waitattack(float waitTime)
	{
		bloodtextshow=true;
		
		 yield return new WaitForSeconds(waitTime);
		bloodtextshow=false;
		if(!death)
		{
		GUI_Controller.missioncomplete=false;
		GUI_Controller.missionfailed=true;
		}
	}
	
	IEnumerator waithit()
	{
		 myTransform.animation.Play("4LegsGetHit");
		
		// The hit reaction blocks movement for 0.3 seconds before hitstatus clears.
		yield return new WaitForSeconds(0.3f);
		
		hitstatus=false;
		
	}
	 IEnumerator waitfire()
	{
		yield return new WaitForSeconds(1.6f);
		idlestate=false;
	}
}
