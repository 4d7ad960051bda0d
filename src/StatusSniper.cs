using UnityEngine;

public class StatusSniper : MonoBehaviour
{
	public int health = 100;

	public void ApplyDamage(int damage, Vector3 force, int dieType)
	{
		// A dead enemy takes no more damage, so each enemy is counted once.
		if(health <= 0)
		{
			return;
		}
		health -= damage;
		if(health <= 0)
		{
			GameManager.enemyCount++;
			GameObject.Find("GameManager").SendMessage("CheckLevelComplete");
		}
	}
}
