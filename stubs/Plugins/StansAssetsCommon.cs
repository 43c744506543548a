// Stand-in for Stan's Assets SA.Common (the plug-ins' Singleton base and Result model).
using UnityEngine;

namespace SA.Common.Pattern
{
	public abstract class Singleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		private static T mInstance;

		// Never null: an existing active instance, or a new DontDestroyOnLoad object holding T.
		public static T Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = Object.FindObjectOfType<T>();
					if (mInstance == null)
					{
						GameObject go = new GameObject(typeof(T).Name);
						mInstance = go.AddComponent<T>();
						Object.DontDestroyOnLoad(go);
					}
				}
				return mInstance;
			}
		}
	}
}

namespace SA.Common.Models
{
	public class Result
	{
		public bool IsSucceeded { get; internal set; }
	}
}
