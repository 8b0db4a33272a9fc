using UnityEngine;

public class BonusPickup : MonoBehaviour {
	
	public AudioClip CollectSound;
	public TextMesh CashText;
	
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
		
  	void OnTriggerEnter(Collider hit) 
	{
		if(hit.transform.GetComponent<Bonus>() != null)
		{
			// SendMessage reaches giveBonus even though it is private.
			hit.transform.SendMessage("giveBonus", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	void HideCashText()
	{
		CashText.gameObject.transform.localPosition = new Vector3(-43.9F,5616F,9.82F);
		CashText.gameObject.SetActive(false);
	}
	
	void playSound(AudioClip sound)
	{
		
		// A null clip plays nothing; this object needs an AudioSource.
		if(sound != null)
		{	
			
			gameObject.GetComponent<AudioSource>().PlayOneShot(sound);
		}
	}
}
