using UnityEngine;

public enum AvatarLock { Free, Gift, Purchase }

/// <summary>
/// One avatar: its name, how it is unlocked, and the resource ids of its model and prize
/// animation.
/// </summary>
[CreateAssetMenu(fileName = "AvatarDef", menuName = "Obstacles/Avatar Definition")]
public class AvatarDef : ScriptableObject {
	public string Name;
	public AvatarLock Lock;
	public ControllerRsc PrizeController;
	public AvatarRsc Model;
}
