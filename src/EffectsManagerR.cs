using UnityEngine;

/// <summary>
/// On "Games" in the play scene; GamePlayR keeps a reference, nothing calls it.
/// </summary>
public class EffectsManagerR : MonoBehaviour
{
}
