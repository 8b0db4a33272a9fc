using UnityEngine;

/// <summary>
/// Receives the player's attack animation events; weapon is the player's weapon object.
/// </summary>
public class AttackAnimationEventReciever : MonoBehaviour
{
	public GameObject weapon;
}
