using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// The last stake a seat put in, beside the seat: the amount in words and "Blind" or "Chaal"
	/// for the seat's ChaalType.
	/// </summary>
	public class ChaalAmountView : MonoBehaviour
	{
		public Text AmountText;
		public Text TypeText;

		public void Show(decimal Value, int Type)
		{
			AmountText.text = CommonUtils.getCoinsInWord(Value);
			TypeText.text = Type == PlayerDataModel.CHAAL_TYPE_BLIND ? "Blind" : "Chaal";
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
