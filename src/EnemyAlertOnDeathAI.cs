/*
 * SetupDeathCallBack hooks OnDeath to a HealthController; when that unit dies with
 * shouldReportDeath set, every live instance whose id is listed in friendIDs has its AIController
 * alerted.
 */
using UnityEngine;

public class EnemyAlertOnDeathAI : MonoBehaviour {

	public int id;
	public bool shouldReportDeath = false;
	public int[] friendIDs;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void SetupDeathCallBack(HealthController controller)
	{
		controller.onDeath += OnDeath;
	}
	void OnDeath(GameObject go)
	{
		if(shouldReportDeath)
		{
			EnemyAlertOnDeathAI[] friends = FindObjectsOfType<EnemyAlertOnDeathAI>();
			foreach(EnemyAlertOnDeathAI friend in friends)
			{
				foreach(int id in friendIDs)
				{
					if(id == friend.id)
					{
						friend.GetComponent<AIController>().isAlert = true;
					}
				}
			}
		}
	}
}
