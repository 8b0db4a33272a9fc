/*
 * Sends the NavMeshAgent to a random child of targets, and each frame, once it is within
 * distanceFromTarget of that child, picks another random child, possibly the same one.
 */
using UnityEngine;
using System.Collections.Generic;

public class MoveTowardsTarget : MonoBehaviour {
	public GameObject targets;
	Transform [] trans;
	NavMeshAgent agent;
	public int maxThreshold = 200;
	public int minThreshold = 100;
	private List<Transform> childrens = new List<Transform>();
	int index;
	public int distanceFromTarget = 5;
	// Use this for initialization
	void Start () {
		// The results include targets itself, which the name check drops when it is named Targets;
		// with no other children the list is empty and trans[index] is out of range.
		trans = targets.GetComponentsInChildren<Transform>();
		foreach(Transform tr in trans)
		{
			if(!tr.name.Equals("Targets"))
			{
				childrens.Add(tr);
			}
		}

		trans = childrens.ToArray();
		agent = GetComponent<NavMeshAgent>();
		index = UnityEngine.Random.Range(0,trans.Length);
		agent.SetDestination(trans[index].position);
	}
	
	// Update is called once per frame
	void Update () {
		if(Vector3.Distance(trans[index].position, transform.position) <= distanceFromTarget)
		{
			index = UnityEngine.Random.Range(0,trans.Length);
			agent.SetDestination(trans[index].position);
		}
	
	}
}
