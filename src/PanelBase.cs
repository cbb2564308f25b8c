using UnityEngine;

/// <summary>
/// Base of the screen panels that GuiMgr shows and hides.
/// </summary>
public class PanelBase : MonoBehaviour
{
}
