using UnityEngine;
using UnityEngine.UI;

public enum IncentImg {
	Coin
}

/// <summary>
/// The picture of an incentive's reward, from Resources/Incentives.
/// </summary>
public class IncentiveImg:MonoBehaviour {
	public void Set(IncentImg img) {
		GetComponent<Image>().sprite = Resources.Load<Sprite>("Incentives/" + img);
	}
}
