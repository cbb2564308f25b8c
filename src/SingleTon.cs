using UnityEngine;

/// <summary>
/// Base of the managers reached as SingleTon&lt;T&gt;.inst: the live instance in the scene (inactive
/// ones included), else a new GameObject named after T with T added.
/// </summary>
public class SingleTon<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_inst;

	public static T inst
	{
		get
		{
			// A destroyed instance compares equal to null, so a reset world is searched again.
			if (s_inst == null)
			{
				s_inst = FindObjectOfType<T>(true);
				if (s_inst == null)
				{
					s_inst = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_inst;
		}
	}
}
