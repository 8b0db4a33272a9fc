using UnityEngine;

/// <summary>
/// The player's game over event, which the HUD subscribes to.
/// </summary>
public class PlayerScript : MonoBehaviour
{
	public static event System.Action OnGameOver;
}
