/*
 * Hides the blood sprite at zero scale at Start; spillBlood lays it flat 1.1 units above the given
 * transform and grows it over 3 to 6 seconds to a random 0.1 to 0.3 scale on each axis.
 */
using UnityEngine;

public class SpillingBloodScript : MonoBehaviour {
	public GameObject bloodSpill;
	// Use this for initialization
	void Start () {
		bloodSpill.transform.localScale = Vector3.zero;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void spillBlood(Transform ObjectTrans)
	{
		Vector3 targetScale =new Vector3 (Random.Range (0.1f, 0.3f), Random.Range (0.1f, 0.3f), Random.Range (0.1f, 0.3f));
		bloodSpill.transform.position = new Vector3(ObjectTrans.position.x,ObjectTrans.position.y+1.1f,
		                                            ObjectTrans.position.z);
		bloodSpill.transform.rotation = Quaternion.Euler (90, 0, 0);
		bloodSpill.GetComponent<tk2dSprite>().scale = new Vector3(0.02f, 0.02f,0.02f);	
		LeanTween.scale(bloodSpill, targetScale, Random.Range(3f, 6f));
	}
}
