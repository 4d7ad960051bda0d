/*
 * A camera that follows a target each LateUpdate from the static distance and height, between
 * ActiveCam and SwitchToPrePos. It follows the bullet until SwitchToFocus and then rootObj. These
 * statics are shared with the code that sets them, and SwitchToPrePos returns the camera to where
 * ActiveCam found it.
 */
using UnityEngine;

public class SlowMotionCam : MonoBehaviour
{
	public static GameObject hitPointObj;
	public static GameObject rootObj;
	public static GameObject bulletObj;
	public static float distance = 3f;
	public static float height = 1f;

	private Vector3 prePos;
	private bool isFollowing;
	private bool isFocused;

	private void ActiveCam()
	{
		prePos = transform.position;
		isFollowing = true;
		isFocused = false;
	}

	private void SwitchToFocus()
	{
		isFocused = true;
	}

	private void SwitchToPrePos()
	{
		isFollowing = false;
		transform.position = prePos;
	}

	void LateUpdate()
	{
		// The camera stays distance behind and height above the bullet, or the enemy once focused.
		GameObject target = isFocused ? rootObj : bulletObj;
		if(isFollowing && target)
		{
			transform.position = target.transform.position - target.transform.forward * distance + new Vector3(0, height, 0);
			transform.LookAt(target.transform);
		}
	}
}
