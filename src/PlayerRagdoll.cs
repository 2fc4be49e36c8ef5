using UnityEngine;

/// <summary>
/// Tracks whether the player is ragdolled: from a knockout until a revive.
/// </summary>
public class PlayerRagdoll : MonoBehaviour
{
    public bool IsRagdolled { get; private set; }

    void OnEnable()
    {
        EventManager.OnKnockout += Activate;
        EventManager.OnRevive   += Deactivate;
    }

    void OnDisable()
    {
        EventManager.OnKnockout -= Activate;
        EventManager.OnRevive   -= Deactivate;
    }

    void Activate()
    {
        IsRagdolled = true;
    }

    void Deactivate()
    {
        IsRagdolled = false;
    }
}
