using UnityEngine;

/// <summary>
/// Draws the energy, 0 to 10, as the width of the bar's fill.
/// </summary>
public class EnergyBar : MonoBehaviour
{
	public Transform fill;

	public void updateBar(float energy)
	{
		fill.localScale = new Vector3(energy / 10f, 1f, 1f);
	}
}
