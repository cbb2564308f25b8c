using UnityEngine;

/// <summary>
/// The field characters are the child objects; their behaviours are their state machines.
/// </summary>
public class FieldCharacterMgr : SingleTon<FieldCharacterMgr>
{
	public void StopAllFSM()
	{
		SetAllFSM(false);
	}

	public void StartAllFSM()
	{
		SetAllFSM(true);
	}

	private void SetAllFSM(bool b_enabled)
	{
		foreach (Transform child in transform)
		{
			foreach (Behaviour bhv in child.gameObject.GetComponentsInChildren<Behaviour>(true))
			{
				bhv.enabled = b_enabled;
			}
		}
	}
}
