/*
 * Keeps one static instance per subtype T. The first component to wake registers itself and runs
 * OnCreate; later ones immediately destroy only their own component. Destroying the registered
 * instance clears it and calls OnReleaseResource.
 */
using UnityEngine;

namespace CytaVan.Core { 
	public class ManualMonoSingleton<T> : MonoBehaviour where T : ManualMonoSingleton<T>
	{
		static T _instance;
		
		public static T ManualInstance { get { return _instance; } }
		
		protected virtual void OnCreate()
		{
			
		}
		
		void Awake()
		{
			if (_instance != null)
			{
				DestroyImmediate(this);
				return;
			}
			
			_instance = GetComponent<T>();	
			OnCreate();
		}

		protected virtual void OnReleaseResource()
		{
		}
		
		void OnDestroy()
		{
			// A duplicate destroyed in Awake leaves the instance and its resources alone.
			if (_instance != this)
			{
				return;
			}
			_instance = null;
			OnReleaseResource();
		}
	}
}
