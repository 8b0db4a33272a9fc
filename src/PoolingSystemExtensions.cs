/*
 * Extension wrappers that forward to PoolingSystem's static methods, so a GameObject can call
 * DestroyAPS, PlayEffect or PlaySound on itself.
 */
using UnityEngine;
/// <summary>
/// Extension methods.
/// </summary>
public static class PoolingSystemExtensions{
	
	static public void DestroyAPS(this GameObject myobject){
		PoolingSystem.DestroyAPS(myobject);
	}
	
	static public void PlayEffect(this GameObject particleEffect,int particlesAmount){	
		PoolingSystem.PlayEffect(particleEffect,particlesAmount);
	}	
	
	static public void PlaySound(this GameObject soundSource){
		PoolingSystem.PlaySound(soundSource);
	}
}
