/*
 * Runs the prize machine's reveal and chooses what the player wins. Prize events with Open set
 * show the background objects and reset the chest; closing events hide them and destroy the last
 * spawned model. Play starts a timed coroutine: the smasher and gears rotate with sound, the chest
 * opens, then SpawnReward creates the model and onComplete runs. AssignReward deducts
 * WinPrize.CoinsReq coins and either unlocks a new avatar or falls back to shields.
 */
using UnityEngine;
using System;
using System.Collections;
using Crystal;

/// <summary>
/// Win a prize interface
/// </summary>
public class PrizeMachine:MonoBehaviour {
	[SerializeField] private PropRotateCurve PrizeSmasher = null;
	[SerializeField] private PropRotateCurve[] Gears = null;
	[SerializeField] private Animator AnmChest = null;
	private int HashOpen;
	[SerializeField] private GameObject[] Bgs = null;
	[SerializeField] private Transform TfmSpawn = null;
	[SerializeField] private TweenCurve SpawnCurve = null;
	[SerializeField] private ParticleSystem[] Confetti = null;
	private GameObject RewardModel;
	[SerializeField] private PrizeCamera Cam = null;

	[SerializeField] private AudioNode AudSmasher = null;
	[SerializeField] private float WaitSmash = 0.75f;
	[SerializeField] private float WaitChest = 0.3f;
	[SerializeField] private float WaitSpawn = 1f;

	void Awake() {
		// Computed once here so that Activate and Animate can set the chest flag without hashing
		// the name again.
		HashOpen = Animator.StringToHash("Open");
		// Backgrounds stay hidden until a prize event with Open set arrives.
		SetBg(false);
	}

	void OnEnable() {
		// Paired with the removal in OnDisable, so a disabled machine ignores prize events.
		EventManager.OnPrize += OnPrize;
	}

	void OnDisable() {
		EventManager.OnPrize -= OnPrize;
	}

	void Activate() {
		SetBg(true);
		AnmChest.SetBool(HashOpen, false);
	}

	void Deactivate() {
		SetBg(false);
		Destroy(RewardModel);
	}

	private void OnPrize(PrizeEventArgs e) {
		if (e.Open)
			Activate();
		else
			Deactivate();
	}

	private void SetBg(bool on) {
		foreach (GameObject g in Bgs)
			g.SetActive(on);
	}

	public void Play(Action onComplete) {
		StartCoroutine(Animate(onComplete));
	}

	/// <summary>
	/// With the default waits, onComplete runs 0.75 + 0.3 + 1 = 2.05 seconds after Play.
	/// </summary>
	IEnumerator Animate(Action onComplete) {
		PrizeSmasher.Play(1);
		foreach (PropRotateCurve curve in Gears)
			curve.Play(1);
		AudSmasher.Play();
		yield return new WaitForSeconds(WaitSmash);
		AnmChest.SetBool(HashOpen, true);
		yield return new WaitForSeconds(WaitChest);
		SpawnReward();
		yield return new WaitForSeconds(WaitSpawn);
		onComplete();
	}

	void SpawnReward() {
		Cam.ZoomIn();
		foreach (ParticleSystem ps in Confetti)
		{
			// Stopping first restarts confetti that is still playing from an earlier prize.
			ps.Stop();
			ps.Play();
		}

		GameObject prefab = AssignReward();
		RewardModel = Instantiate(prefab, TfmSpawn.position, TfmSpawn.rotation);
		Animator anim = RewardModel.GetComponent<Animator>();
		// A model without an Animator is raised 0.8 units and reports an achievement; a model with
		// one gets the active avatar's prize controller.
		if (anim == null) {
			RewardModel.transform.position += new Vector3(0f, 0.8f, 0f);
			RewardModel.GetComponentInChildren<MeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
			SocialManager.ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100, false);
		}
		else {
			anim.runtimeAnimatorController = Util.LoadResourceRAC(ResourceNames.Get(Avatars.GetActiveDefinition().PrizeController));
			RewardModel.GetComponentInChildren<SkinnedMeshRenderer>().shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.On;
		}
		RewardModel.transform.rotation = TfmSpawn.rotation;
		// The scale starts at zero so that the PropScale added below can grow the model in along
		// SpawnCurve.
		RewardModel.transform.localScale = Vector3.zero;

		PropScale scaler = RewardModel.AddComponent<PropScale>();
		scaler.Set(SpawnCurve, 0.5f, false, Vector3.one * 1.5f);
		scaler.Play(1);
		PropRotate spinner = RewardModel.AddComponent<PropRotate>();
		spinner.Set(new Vector3(0f, 45f, 0f));
	}

	private GameObject AssignReward() {
		GameObject rsc;
		int idx = 0;
        Coins.Subtract(WinPrize.CoinsReq);
		// Until avatar 1 is owned, every draw picks it; after that the index is random in [0,
		// GetTotal()).
		if (!Avatars.IsUnlockOwned(1)) {
			idx = 1;
		}
		else {
			idx = UnityEngine.Random.Range(0, Avatars.GetTotal());
		}
		AvatarDef defn = Avatars.GetDefinition(idx);
		// An avatar that is owned, purchase-locked or gift-locked (other than 1) can't be won, so
		// the player gets 2 to 4 shields and a shield model instead.
		if ((Avatars.IsUnlockOwned(idx)) || (defn.Lock == AvatarLock.Purchase) || (defn.Lock == AvatarLock.Gift && idx != 1)) {
			EventManager.FireShieldShower(new ShieldShowerEventArgs(UnityEngine.Random.Range(2,5), 0, true));
			rsc = Util.LoadResourceGO(ResourceNames.Get(PickupRsc.Shield) + ThemeRsc.Default.ToString());
		}
		else {
			Avatars.SetUnlocks(new int[] {idx});
			Avatars.SetIdx(idx);
			rsc = Avatars.GetRscModel(idx);
			Avatars.FireNewSelection();
			LogWrap.LogFormat(LogCat.Game, "Unlocked avatar {0} with index {1}", defn.Name, idx);
		}
		// Fired in both branches, with the name "winprize".
		EventManager.FireReward(new RewardEventArgs(typeof(WinPrize).Name.ToLower()));
		return rsc;
	}
}
