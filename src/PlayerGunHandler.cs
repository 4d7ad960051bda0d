/*
 * Turns the player's gun object off or back on; nothing else.
 */
using UnityEngine;

public class PlayerGunHandler : MonoBehaviour
{
	public GameObject gunObj;

	private void HideGunForGP()
	{
		gunObj.SetActive(false);
	}

	private void ShwoGunForGP()
	{
		gunObj.SetActive(true);
	}
}
