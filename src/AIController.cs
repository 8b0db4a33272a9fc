using UnityEngine;

/// <summary>
/// An enemy: chases the player while alert or while the player is within runThreshold, unless
/// the HUD overrides it.
/// </summary>
public class AIController : MonoBehaviour
{
	public bool isAlert;
	public bool hudOverride;
	public float runThreshold = 10f;

	NavMeshAgent agent;
	Transform player;
	Vector3 defaultLocation;

	void Start()
	{
		agent = GetComponent<NavMeshAgent>();
		player = GameObject.FindGameObjectWithTag(Constants.TANK3D_TAG_PLAYER).transform;
		defaultLocation = transform.position;
		GetComponent<EnemyAlertOnDeathAI>().SetupDeathCallBack(GetComponent<HealthController>());
		GetComponent<HealthController>().onDeath += go => Constants.lastSurvKilled++;
	}

	void Update()
	{
		if (!hudOverride && (isAlert || Vector3.Distance(player.position, transform.position) <= runThreshold))
			agent.SetDestination(player.position);
	}

	public void MoveToDefaultLocation()
	{
		agent.SetDestination(defaultLocation);
	}

	public void OnAttackEnd()
	{
		GetComponent<Animator>().SetInteger("State", (int)AniState.Idle);
	}
}
