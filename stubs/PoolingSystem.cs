// Stand-in for the pooling asset's PoolingSystem: pooled objects are only switched off and on here.
using UnityEngine;

public static class PoolingSystem
{
	public static void DestroyAPS(GameObject myobject)
	{
		myobject.SetActive(false);
	}

	public static void PlayEffect(GameObject particleEffect, int particlesAmount)
	{
		particleEffect.SetActive(true);
	}

	public static void PlaySound(GameObject soundSource)
	{
		soundSource.GetComponent<AudioSource>().Play();
	}
}
