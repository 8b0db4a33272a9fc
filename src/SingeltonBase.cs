using UnityEngine;

/// <summary>
/// Instance is the T in the scene, or a new object with a T that is kept across scene loads.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
				instance = FindObjectOfType<T>();
			if (!instance)
			{
				GameObject go = new GameObject(typeof(T).Name);
				instance = go.AddComponent<T>();
				DontDestroyOnLoad(go);
			}
			return instance;
		}
	}
}
