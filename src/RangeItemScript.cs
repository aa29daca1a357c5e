/*
 * Holds the text labels of one range list item, with no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;
public class RangeItemScript : MonoBehaviour {

	public Text RangeStage,RangeName,CoinRange,Extra,DailyBonus,CoinTransfer;

	void Start () {

	}

	void Update () {

	}
}
