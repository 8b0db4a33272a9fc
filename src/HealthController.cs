using UnityEngine;
using System;

/// <summary>
/// Health of the player or an enemy, lowered by the ApplyDamage message that weapons send.
/// </summary>
public class HealthController : MonoBehaviour
{
	public float health = 100f;
	public float TotalHealth = 100f;
	public event Action<GameObject> onDeath;

	/// <summary>
	/// Health goes down to 0 and no lower; once at 0 it takes no more. The player's hits reach
	/// the HUD, and the death is raised once.
	/// </summary>
	void ApplyDamage(float damage)
	{
		if (health <= 0f)
			return;
		health = Mathf.Max(health - damage, 0f);
		if (tag == Constants.TANK3D_TAG_PLAYER)
			FindObjectOfType<HudScript>().onPlayerHit(health, TotalHealth);
		if (health <= 0f && onDeath != null)
			onDeath(gameObject);
	}
}
