/*
 * Walks the NavMeshAgent between the WayPoint children of Path in a coroutine, setting the
 * Animator's Translate float to 0.5 while moving and to 0 during optional random pauses.
 */
using UnityEngine;
using System.Collections;

public class ShipMovement : MonoBehaviour {

	public enum RaptorAnim { run, idle };

	public Transform Path ;
	public bool IsLoop;
	public bool PathBreak;
	public float BreakMin;
	public float BreakMax;
	HealthController _Health;

	private WayPoint[] _WayPoints;
	Animator anim;
	public Animation ani;
	// Use this for initialization
	void Start () 
	{
		anim = GetComponent<Animator> ();
		GetComponent<NavMeshAgent>().enabled = true;
		_WayPoints = Path.GetComponentsInChildren<WayPoint>();
		_Health = GetComponent<HealthController>();
			StartCoroutine("MoveThroughWayPoints");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	IEnumerator MoveThroughWayPoints()
	{
		int i = 0;
		// The arrival radius is half the agent speed, so a speed of 4 gives 2 units.
		float DistanceThreshold = GetComponent<NavMeshAgent>().speed/2.0f;
		while(i<_WayPoints.Length)
		{

			
			while(Vector3.Distance(_WayPoints[i].transform.position, transform.position) >DistanceThreshold )
			{
				NavMeshAgent nav =  GetComponent<NavMeshAgent>();
				anim.SetFloat("Translate",0.5f);
				nav.SetDestination(_WayPoints[i].transform.position);
				yield return new WaitForSeconds(0.1f);
			}
			// The next index is random from 0 to Length-1 and may repeat; it always stays below
			// Length, so the outer loop never ends unless there are no waypoints, which skips it
			// entirely.
			i = Random.Range(0,_WayPoints.Length);
			if(PathBreak)
			{
				anim.SetFloat("Translate",0.0f);
				yield return new WaitForSeconds(Random.Range(BreakMin,BreakMax));	
			}
			yield return new WaitForSeconds(0.1f);
		}
		yield return new WaitForSeconds(0.1f);
	}
}
