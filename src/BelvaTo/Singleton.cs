/*
 * Lazily resolves a single instance of T when mInstance is first read. One match in the scene is
 * adopted and renamed after T; otherwise a new object carrying T is created and kept across scene
 * loads.
 */
using UnityEngine;

namespace BelvaTo
{
	public class Singleton<T> : MonoBehaviour where T:Singleton<T> {

		static T _mInstance;
		protected static Singleton<T> mInstance{
			get
			{
				if (!_mInstance)
				{
					var objs = FindObjectsOfType(typeof(T)) as T[];
					if (objs.Length > 0)
					{
						if (objs.Length == 1)
						{
							_mInstance = objs[0];
							_mInstance.gameObject.name =  typeof(T).Name;
							return _mInstance;
						}
						else
						{
							Debug.LogError("You have more than one " + typeof(T).Name +
							               " in the scene. You only need 1, it's a singleton!");
							// Every duplicate is destroyed, so control falls through and a new
							// instance is created.
							foreach (var o in objs)
							{
								Destroy(o.gameObject);
							}
						}
					}
					
					var obj = new GameObject(typeof(T).Name, typeof(T));
					_mInstance = obj.GetComponent<T>();
					DontDestroyOnLoad(obj);
				}
				return _mInstance;
			}
			set { _mInstance = value as T; }
		}  
	}

}
