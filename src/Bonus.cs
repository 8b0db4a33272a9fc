/*
 * Holds pickup data: giveBonus, reached by name through SendMessage, passes value to the HUD
 * handler that matches bonusType, plays the chip sound for cash, then destroys the object.
 */
using UnityEngine;

public class Bonus : MonoBehaviour {

	public enum BonusType{ TIME,HEALTH,CASH,NONE }
	
	public Bonus.BonusType bonusType;
	public int value;
	HudScript hud;
	private bool isBonusAwarded;

	// Use this for initialization
	void Start () {
		hud = FindObjectOfType<HudScript>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void giveBonus(){

		// The flag stops a second award if the message arrives again before Destroy takes effect
		// at the end of the frame.
		if(!isBonusAwarded){
			switch(bonusType)
			{
			case BonusType.CASH:
				hud.onCashPicked(value);
				FindObjectOfType<SoundManager>().Play(SoundManager.Sound.PokerChips);
				
				break;
			case BonusType.HEALTH:
				hud.onHealthPicked(value);
				break;
			case BonusType.TIME:
				hud.onTimePicked(value);
				break;
			default:
				break;
			}
		}
		isBonusAwarded = true;

		Destroy(gameObject);		
	}
}
