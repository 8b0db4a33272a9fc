using UnityEngine;

/// <summary>
/// The store's items, shown as equipped, owned or for sale; item n is itemStatus[n - 1].
/// </summary>
public class NewStoreScript : MonoBehaviour
{
	public TextMesh[] itemStatus;

	public void refreshItems()
	{
		for (int i = 0; i < itemStatus.Length; i++)
		{
			int item = i + 1;
			if (PreferenceManager.getItemEquipped() == item)
				itemStatus[i].text = "EQUIPPED";
			else if (PreferenceManager.isItemBought(item))
				itemStatus[i].text = "OWNED";
			else
				itemStatus[i].text = "BUY";
		}
	}
}
