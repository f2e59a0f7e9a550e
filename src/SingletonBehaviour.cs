using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// Singleton Instance
	/// </summary>
	protected static T instance;
	
	/// <summary>
	/// Gets instance of Script
	/// </summary>
	/// <value>Returns Instance</value>
	public static T Instance
	{
		get
		{
			// The scene is searched only while no instance is cached; if none exists this logs an
			// error and returns null.
			if(instance == null)
			{
				instance = (T) FindObjectOfType(typeof(T));
				if(instance == null)
					Debug.LogError("An instance of " + typeof(T) + " is needed in the scene, but there is none.");
			}
			return instance;
		}
	}
}
