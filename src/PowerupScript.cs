using UnityEngine;

/// <summary>
/// Energy drink pickup: raises the player's animator speed for powerUPtime seconds, then restores
/// the speed read at Start.
/// </summary>
public class PowerupScript : MonoBehaviour {

	public enum powerUpType {EnergyDrink};
	public powerUpType powerupType;
	public float powerUPtime = 8f;
	bool startTimer;
	public float poweruptimer = 4;
	Animator animator;
	float increasedspeed = 1.5f;
	float initialAnimSpeed ;
	EnergyMode _EnergyEffect;
	// Use this for initialization
	void Start () 
	{
		GameObject	player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER);
		animator = player.GetComponent<Animator>();
		initialAnimSpeed = animator.speed ;
		_EnergyEffect = player.GetComponentInChildren<EnergyMode>() ;
		_EnergyEffect.SetEnergyMode(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(startTimer)
		{
			poweruptimer -= Time.deltaTime;
			if(poweruptimer <= 0)
			{
				startTimer = false;
				animator.speed = initialAnimSpeed; 
				// The effect is shared by every pickup, so it is switched off once, here and at Start.
				_EnergyEffect.SetEnergyMode(false);
			}
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag.Equals(Constants.TANK3D_TAG_PLAYER))
		{

			// Hides the mesh and disables the collider rather than destroying, so Update keeps
			// running the countdown.
			gameObject.GetComponentInChildren<MeshRenderer>().gameObject.SetActive(false);
			this.collider.enabled = false;
			startTimer = true;
			// The countdown always starts from powerUPtime; the field's initial 4 is overwritten
			// here.
			poweruptimer =powerUPtime;
			
			_EnergyEffect.SetEnergyMode(true);

			animator.speed = increasedspeed; 
			animator.SetTrigger("Drinking");
			
		}
	}
}
