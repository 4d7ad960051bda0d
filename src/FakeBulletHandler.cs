/*
 * Each frame, moves this bullet toward the slow-motion camera's shared hit point, speeding up as
 * it goes, and pulls the camera's shared distance and height toward close-up values. Within range
 * it spawns a blood effect, damages the target's StatusSniper if present, asks GameManager to
 * focus, and destroys itself. If no hit point exists before the first tracked frame, it sends the
 * camera back and destroys itself at once.
 */
using UnityEngine;
using System.Collections;

public class FakeBulletHandler : MonoBehaviour 
{
	private GameObject slowMHitPointObj;

	private GameObject GameM;
	


	void Start () 
	{

		slowMHitPointObj = SlowMotionCam.hitPointObj;	
		StartCoroutine(IncreaseSpeed());
		GameM = GameObject.Find("GameManager");
	}

	private IEnumerator IncreaseSpeed()
	{
		yield return new WaitForSeconds(0.5f);
	}

	float followspeed = 0.01f;
	 
	float dis;

	bool firstcheck;

	bool hitDone;

	void Update () 
	{
		if(SlowMotionCam.hitPointObj == null && firstcheck == false)
		{
			GameObject.FindWithTag("SlowMotionCam").SendMessage("SwitchToPrePos");
			Destroy(this.gameObject);
			GameManager.stopZoomingGui = false;
		}




		if(SlowMotionCam.hitPointObj)
		{
			
			firstcheck = true;

			GameManager.stopZoomingGui = true;
			// Eases the speed toward 2 by 0.3% of the gap each frame; the hit branch later sets it
			// to 8.
			followspeed = Mathf.Lerp(followspeed,2,0.003f);
			Vector3 Bpoint = this.transform.position;
			Vector3 Hpoint = slowMHitPointObj.transform.position;

			this.transform.LookAt(SlowMotionCam.hitPointObj.transform);


			this.transform.position = Vector3.Lerp(this.transform.position,SlowMotionCam.hitPointObj.transform.position, Time.deltaTime * followspeed);
			dis = Vector3.Distance(Bpoint , Hpoint);

			// Distance runs from the position before this frame's move to the hit point cached in
			// Start; hitDone limits the hit branch to one run.
			if( dis > 0.5f && dis <= 1f && hitDone == false)
			{
				hitDone = true;
				GameObject bloodEffect = Instantiate(Resources.Load("WhiteBlood")) as GameObject;
				bloodEffect.transform.position = SlowMotionCam.hitPointObj.transform.position;

				if(SlowMotionCam.rootObj.GetComponent<StatusSniper>())
				{
					SlowMotionCam.rootObj.GetComponent<StatusSniper>().ApplyDamage(100,
					                                                               this.transform.forward * Random.Range(50,150),Random.Range(0,2));
				}

				followspeed = 8f;
				GameM.SendMessage("SwitchToFocus");
				Destroy(this.gameObject,0.12f);
			}

			if( dis > 0.5 && dis <= 3f)
			{
				SlowMotionCam.distance = Mathf.Lerp(SlowMotionCam.distance, 3.8f, 0.01f);
			}
			else
			{
				SlowMotionCam.height = Mathf.Lerp(SlowMotionCam.height,-1.5f, 0.0005f);
				SlowMotionCam.distance = Mathf.Lerp(SlowMotionCam.distance, 1.5f, 0.01f);
			}



		}
	}
}
