/*
 * Holds one AudioSource per Sound value and plays or stops the matching one; the object survives
 * scene loads, and any exception from a source, such as an unassigned one, is logged instead of
 * thrown.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public enum Sound{PanelWhoosh,PanelWhooshFast,BgMusic,M_dialogue1,M_dialogue2,M_dialogue3, PokerChips}
	
	public AudioSource PanelWhoosh;
	public AudioSource PanelWhooshFast;
	public AudioSource BgMusic;
	public AudioSource M_dialogue1;
	public AudioSource M_dialogue2;
	public AudioSource M_dialogue3;
	public AudioSource PokerChips;

	int randomizeFactor = 3;

	// Use this for initialization
	void Start ()
	{
		DontDestroyOnLoad (this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		
		
		
		
		
	}

	public void Play (Sound sound)
	{
		// Play does nothing while sound is turned off in preferences; Stop has no such check, so
		// stopping still works.
		if(!PreferenceManager.getSoundStatus())
			return;
		try{
		if (sound == Sound.PanelWhoosh) {
			// PlayOneShot lets overlapping whooshes and chips stack, while BgMusic.Play restarts
			// its source from the beginning.
			PanelWhoosh.PlayOneShot(PanelWhoosh.clip);
		}
		if (sound == Sound.PanelWhooshFast) {
			PanelWhooshFast.PlayOneShot(PanelWhooshFast.clip);
		}
		if (sound == Sound.BgMusic) {
			BgMusic.Play();
		}
			if (sound == Sound.PokerChips) {
				PokerChips.PlayOneShot(PokerChips.clip);
			}
		if (sound == Sound.M_dialogue1 ) {
			// Range(0,3) gives 0, 1 or 2 and only 1 plays, so about one call in three starts the
			// line, and never while it is already playing.
			int playNow = UnityEngine.Random.Range(0,randomizeFactor);//randomizes the voices, so that one does not become repetitive
			if(!M_dialogue1.isPlaying  && playNow == 1)
				M_dialogue1.Play();
		}
		if (sound == Sound.M_dialogue2) {
			int playNow = UnityEngine.Random.Range(0,randomizeFactor);//randomizes the voices, so that one does not become repetitive
			if(!M_dialogue2.isPlaying  && playNow == 1)
				M_dialogue2.Play();
		}
		if (sound == Sound.M_dialogue3) {
			int playNow = UnityEngine.Random.Range(0,randomizeFactor);//randomizes the voices, so that one does not become repetitive
			if(!M_dialogue3.isPlaying  && playNow == 1)
				M_dialogue3.Play();
		}
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}
	
	public void Stop (Sound sound)
	{
		try{
		if (sound == Sound.PanelWhoosh) {
			PanelWhoosh.Stop();
		}
		if (sound == Sound.PanelWhooshFast) {
			PanelWhooshFast.Stop();
		}
		if (sound == Sound.BgMusic) {
			BgMusic.Stop();
		}
		if (sound == Sound.M_dialogue1) {
			M_dialogue1.Stop();
		}
		if (sound == Sound.M_dialogue2) {
			M_dialogue2.Stop();
		}
		if (sound == Sound.M_dialogue3) {
			M_dialogue3.Stop();
		}
			if (sound == Sound.PokerChips) {
				PokerChips.Stop();
			}
		}catch(System.Exception ex){
			Debug.Log(ex.Message);
		}
	}
	
}
