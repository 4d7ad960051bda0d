/*
 * Waits 2.5 seconds, then eases the object up to scale 160.
 */
using UnityEngine;

public class BlootSplatHandler : MonoBehaviour {



	void Start () 
	{
		iTween.ScaleTo(gameObject,iTween.Hash("x",160,"y",160,"z",160,"time",2.0,"delay",2.5,"easetype","easeOutQuint"));
	}
	

	void Update () {
	
	}
}
