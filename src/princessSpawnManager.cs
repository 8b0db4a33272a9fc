using UnityEngine;

/// <summary>
/// Holds the level's enemies until the mission starts, and the arrow that guides the player.
/// </summary>
public class princessSpawnManager : MonoBehaviour
{
	public GameObject guidingArrow;
	public GameObject[] enemies;

	public static princessSpawnManager GetInstance()
	{
		return FindObjectOfType<princessSpawnManager>();
	}

	public void EnableEnemies()
	{
		foreach (GameObject enemy in enemies)
			enemy.SetActive(true);
	}
}
