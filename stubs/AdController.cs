// Stand-in for the ad service: logs the full-screen ad request and shows no ad.
using UnityEngine;

public class AdController : MonoBehaviour
{
	private void RequestJAdFullScreen()
	{
		Debug.Log("Full-screen ad requested");
	}
}
