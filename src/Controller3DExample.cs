using UnityEngine;

/// <summary>
/// The player's movement controller; the HUD enables and disables it.
/// </summary>
public class Controller3DExample : MonoBehaviour
{
	public Animator playerAnim;
	public bool isDead;

	void Start()
	{
		GetComponent<HealthController>().onDeath += onDeath;
	}

	void onDeath(GameObject go)
	{
		isDead = true;
	}
}
