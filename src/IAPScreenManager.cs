using UnityEngine;

/// <summary>
/// The in-app purchase screen: coin offers, or cash offers after onGetCash.
/// </summary>
public class IAPScreenManager : MonoBehaviour
{
	public GameObject coinOffers;
	public GameObject cashOffers;

	void onGetCash()
	{
		coinOffers.SetActive(false);
		cashOffers.SetActive(true);
	}

	/// <summary>
	/// One back step: from the cash offers to the coin offers, else the screen moves out. Returns
	/// whether the screen is still open.
	/// </summary>
	public bool onBACK()
	{
		if (cashOffers.activeSelf)
		{
			cashOffers.SetActive(false);
			coinOffers.SetActive(true);
			return true;
		}
		GetComponent<AnimateTweenUsingPositionArray>().MoveToPostion(1, false, 0f);
		return false;
	}
}
