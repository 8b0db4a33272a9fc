/*
 * Hides all DummyScript children, then loops forever, flashing them in two alternating sets.
 */
using UnityEngine;
using System.Collections;

public class PanelAnimation : MonoBehaviour {
	DummyScript[] stars;
	// Use this for initialization
	void Start () {
		stars = GetComponentsInChildren<DummyScript>();
		foreach(DummyScript ds in stars)
		{
			ds.gameObject.SetActive(false);
		}
		StartCoroutine("AnimateStars");
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Each 0.6 s cycle turns even-indexed stars (0, 2, 4...) on for 0.2 s, all off for 0.1 s,
	/// odd-indexed on for 0.2 s, then all off for 0.1 s; starting it by name lets
	/// StopCoroutine("AnimateStars") end it.
	/// </summary>
	IEnumerator AnimateStars()
	{
		int i = 0;

		while(true)
		{
			i = 0;
			foreach(DummyScript ds in stars)
			{
				if(i%2==0)
					ds.gameObject.SetActive(true);
				i++;
			}
			yield return new WaitForSeconds(0.2f);
			foreach(DummyScript ds in stars)
			{
				ds.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.1f);
			i = 0;
			foreach(DummyScript ds in stars)
			{
				if(i%2==1)
					ds.gameObject.SetActive(true);
				i++;
			}
			yield return new WaitForSeconds(0.2f);
			foreach(DummyScript ds in stars)
			{
				ds.gameObject.SetActive(false);
			}
			yield return new WaitForSeconds(0.1f);
		}
	}
}
