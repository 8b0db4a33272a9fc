using UnityEngine;

public class TurnMatBlack : MonoBehaviour {
	MeshRenderer rend =null;
	// Use this for initialization
	void Start ()
	{
		rend = GetComponent<MeshRenderer> ();
		// Reading materials gives this renderer its own copies, so only this object turns dark
		// grey.
		int cnt = rend.materials.Length;
		for (int i = 0; i < cnt; i++)
		{
			rend.materials[i].color = new Color32 (54, 54, 54, 255);
		}
	
	}

	// Update is called once per frame
	void Update () {
	
	}
}
