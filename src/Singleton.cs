using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// The one T of the scene: found on first use, or made on its own object when there is none.
	/// </summary>
	public static class Singleton<T> where T : Component
	{
		private static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Object.FindObjectOfType<T>();
					if (_instance == null)
					{
						_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}
				return _instance;
			}
		}
	}
}
