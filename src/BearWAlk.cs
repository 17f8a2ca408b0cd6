using UnityEngine;
using System.Collections;

/// <summary>
/// Bear that walks a loop of waypoints until hit, then charges the player; death and mission
/// failure follow the same rules as the idle bear.
/// </summary>
public class BearWAlk : MonoBehaviour 
{
	//target between bear and its targets
	public Transform starttarget;
	public Transform target2;
	public Transform target3;
	public Transform target4;
	public Transform myTransform;
	public Transform player;
	float distance,distance1,distance2,distance3,distance4;
	/// <summary>
	/// Static and shared by every walking bear, like the idle bear's flag.
	/// </summary>
	public static bool triggerenter=false;
	//angle of rotation
	public float rotationSpeed = 3.0f;
	//move speed
	public float movespeed = 6f;
	
	//scale for skin layout
	public Vector3 scale;
	public float originalWidth = 1024;
	public float originalHeight = 768;
	
	//starttarget bollean
	public bool starttar=true;
	/// <summary>
	/// Selects the current leg: 1 to target2, 2 to target3, 3 to target4, 4 back to starttarget; 0
	/// is the initial state, used while starttar is true.
	/// </summary>
	public float number;
	public string transformname=string.Empty;
	public bool death=false;
	bool animstatus=true;
	
	public int count = 0;
	public bool hitstatus=false;
	bool attackmode=false;
	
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
		bloodtextshow=false;
		playersoundtest=true;
		count = 0;
		hitstatus=false;
		attackmode=false;
		roar=true;
		triggerenter = false;
		death=false;
		animstatus=true;
		transformname = myTransform.name;
	}


	void Update()
	{
		//positioning character on terrain
		Vector3 position=myTransform.position;
		float offset=myTransform.localScale.y/8;
		myTransform.position=new Vector3(position.x,Terrain.activeTerrain.SampleHeight(position)+offset,position.z);
		
		if(GUI_Controller.start)
		{
			// Same two-hit rule as the idle bear: death when count reaches 2, otherwise the hit
			// reaction with a single sound.
			if(Hit_Body.killedname==myTransform.name)
				{
					if(count >= 2)
					{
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
			// The attack block and the patrol block both sit under this check, so a dead bear
			// neither charges nor walks.
			if(!death)
			{
				//bear enemy attack player when its under attackmode
				if(attackmode)
				{
					// Charge speed is fixed at 10 here, not movespeed.
					distance=(player.position-myTransform.position).magnitude;
				
				if(distance>10)
				{
					myTransform.animation.Play("run");
					//bear rotation code
			  		Vector3 targetdir=player.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
						
					//forword trasformation of bear
					myTransform.position += myTransform.forward*10*Time.deltaTime;
				}
				
				//if distance less then condition then its show attack state
				if(distance < 10 && GUI_Controller.gamegui)
				{
						if(playersoundtest)
						{
						if(PlayerPrefs.GetInt("sound")==1)
						audio.PlayOneShot(playersound);
						
						playersoundtest=false;
						}
						
					//bear attack animation
					myTransform.animation.Play("2LegsBiteAttack");
						
					// Starts a new coroutine each frame in range; the mission fails after two
					// seconds unless the bear is dead.
					StartCoroutine(Waitattack(2.0f));
				}
			  }
      //if generic walk state of bear
		   if(!attackmode&&!hitstatus)
		   {
			   //unique target system	
			   if(starttar)
				{
				  //get the distance between bear and target
				 distance=(starttarget.position - myTransform.position).magnitude;
				
				// Waypoints count as reached within 5 units; at exactly 5 neither branch runs and
				// the bear stands still.
				if(distance>5)
				{
					myTransform.animation.Play("walk");
					//bear rotation code
			  		Vector3 targetdir=starttarget.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
						
					//forword trasformation of bear
					myTransform.position += myTransform.forward*movespeed*Time.deltaTime;
				}
				
				//if distance less then condition then its roar state
				if(distance < 5)
				{
						myTransform.animation.Play("4LegsRoar");
						// Cleared at once so the roar path is not taken again while the 2.02
						// second wait moves to leg 1.
						starttar=false;
						StartCoroutine(Waitone(2.02f));
				}
				 
				}
			   
			   // Legs are separate ifs, so a change to number takes effect on the next frame,
			   // never in the middle of this one.
			   if(number==1)
				{
					//get the distance between bear and target
				 distance1=(target2.position - myTransform.position).magnitude;
				
				if(distance1>5)
				{
					myTransform.animation.Play("walk");
					//bear rotation code
			  		Vector3 targetdir=target2.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
						
					//forword trasformation of bear
					myTransform.position += myTransform.forward*movespeed*Time.deltaTime;
				}
				
				//if distance less then condition then go to next target
				if(distance1 < 5 )
				{
						// A zero wait still defers the change to number until at least the next
						// frame, so the coroutine can start more than once.
						StartCoroutine(Waittwo(0));
				}
				 
				}
			   
			   if(number==2)
				{
					//get the distance between bear and target
				 distance2=(target3.position - myTransform.position).magnitude;
				
				if(distance2>5)
				{
					myTransform.animation.Play("walk");
					//bear rotation code
			  		Vector3 targetdir=target3.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
						
					//forword trasformation of bear
					myTransform.position += myTransform.forward*movespeed*Time.deltaTime;
				}
				
				//if distance less then condition then its roar state
				if(distance2 < 5)
				{
						myTransform.animation.Play("4LegsRoar");
						// Restarted each frame inside the radius until number becomes 3, keeping
						// the roar clip on for about 2 seconds.
						StartCoroutine(Waitthree(2.02f));
				}
				 
				}
			   
			    if(number==3)
				{
					//get the distance between bear and target
				 distance3=(target4.position - myTransform.position).magnitude;
				
				if(distance3>5)
				{
					myTransform.animation.Play("walk");
					//bear rotation code
			  		Vector3 targetdir=target4.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
					//forword trasformation of bear
					myTransform.position += myTransform.forward*movespeed*Time.deltaTime;
				}
				
				//if distance less then condition then go to next target
				if(distance3 < 5 )
				{
						StartCoroutine(Waitfour(0));
				}
				 
				}
			   
			    if(number==4)
				{
					//get the distance between bear and target
				 distance=(starttarget.position - myTransform.position).magnitude;
				
				if(distance>5)
				{
					myTransform.animation.Play("walk");
					//bear rotation code
			  		Vector3 targetdir=starttarget.position-myTransform.position;
					targetdir.y = 0;
					var rotation =Quaternion.Slerp(myTransform.rotation,Quaternion.LookRotation(targetdir),rotationSpeed*Time.deltaTime);
					myTransform.rotation=rotation;
					//forword trasformation of bear
					myTransform.position += myTransform.forward*3*Time.deltaTime;
				}
				
				//if distance less then condition then go to next target
				if(distance < 5 )
				{
						// Reaching starttarget sets number back to 1 and the loop repeats;
						// starttar stays false, so the first roar never plays again.
						StartCoroutine(Waitone(0.0f));
				}
				 
				}
		      }
			}
		}
    }
	
	//show blood effect at player eye for attacking
	void OnGUI()
	{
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
			hitstatus=true;
			count=count+1;
		 }
    }
	
	//bear attack time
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
	
	//if player hit the bear
	IEnumerator Wait(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
		GUI_Controller.missioncomplete=false;
		GUI_Controller.missionfailed=true;
	}
	IEnumerator Waitone(float waitTime)
	{
		 yield return new WaitForSeconds(waitTime);
		number=1;
	}
	IEnumerator Waittwo(float waitTime)
	{
		 yield return new WaitForSeconds(waitTime);
		number=2;
	}
	IEnumerator Waitthree(float waitTime)
	{
		 yield return new WaitForSeconds(waitTime);
		number=3;
	}
	IEnumerator Waitfour(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		number=4;
	}
	
	IEnumerator waithit()
	{
		 myTransform.animation.Play("4LegsGetHit");
		yield return new WaitForSeconds(0.3f);
		// attackmode is set only here, after the hit reaction ends, which turns the bear from
		// patrolling to charging the player.
		attackmode=true;
		hitstatus=false;
		
	}
}
