using UnityEngine;

public static class TransformEx
{
	/// <summary>
	/// Depth-first search of the descendants (not tf itself); null when none has the name.
	/// </summary>
	public static Transform FindRecursively(this Transform tf, string name)
	{
		foreach (Transform child in tf)
		{
			if (child.name == name)
			{
				return child;
			}

			Transform found = child.FindRecursively(name);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	/// <summary>
	/// Puts the object and all its descendants on the named layer.
	/// </summary>
	public static void ChangeLayerRecursively(this GameObject go, string layer_name)
	{
		SetLayer(go.transform, LayerMask.NameToLayer(layer_name));
	}

	private static void SetLayer(Transform tf, int layer)
	{
		tf.gameObject.layer = layer;
		foreach (Transform child in tf)
		{
			SetLayer(child, layer);
		}
	}
}
