using UnityEngine;
using UnityEngine.UI;
using Crystal;

/// <summary>
/// A button offering the player something once a goal is met; clicking it then activates it.
/// </summary>
public abstract class Incentive:MonoBehaviour {
	[SerializeField] protected Button BtnIncentive;
	[SerializeField] protected LocText LocIncentive;

	public bool Highlighted { get; private set; }

	protected virtual void Awake() {
		LocIncentive.SetKey(GetTextKey());
		BtnIncentive.onClick.AddListener(ClkIncentive);
	}

	private void ClkIncentive() {
		if (IsComplete())
			Activate();
	}

	protected abstract string GetTextKey();

	protected abstract bool IsComplete();

	protected abstract void Activate();

	protected void RunHighlight() {
		Highlighted = true;
	}

	protected void StopHighlight() {
		Highlighted = false;
	}

	protected void FireReward() {
		EventManager.FireReward(new RewardEventArgs(GetType().Name.ToLower()));
	}
}
