/*
 * Generic base that makes a component a lazily created global. Instance returns the cached object,
 * otherwise finds one in the scene, otherwise creates a persistent GameObject holding T. Once any
 * Singleton<T> instance is destroyed, Instance returns null for that T from then on.
 */
using UnityEngine;

/// <summary>
/// シングルトンクラスを作成するためのテンプレートクラス
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T singletonInstance;

	/// <summary>
	/// This is a static field of a generic class, so each T has its own flag.
	/// </summary>
	private static bool applicationIsEnded = false;

	/// <summary>
	/// シングルトンオブジェクトを取得
	/// </summary>
	public static T Instance
	{
		get
		{
			if (applicationIsEnded)
			{
				return null;
			}
			if (singletonInstance == null)
			{
				singletonInstance = (T)FindObjectOfType(typeof(T));
				if (singletonInstance == null)
				{
					GameObject gameObject = new GameObject(typeof(T).ToString());
					singletonInstance = gameObject.AddComponent<T>();
					// Created instances survive scene loads. Ones found already in the scene are
					// not marked that way here.
					DontDestroyOnLoad(gameObject);
				}
			}
			return singletonInstance;
		}
	}

	public void OnDestroy()
	{
		applicationIsEnded = true;
	}

}
