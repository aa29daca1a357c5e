using UnityEngine;
using UnityEngine.UI;

namespace AssemblyCSharp
{
	/// <summary>
	/// A seat's chat bubble; it stays up until the table hides the bubbles between rounds.
	/// </summary>
	public class ChatView : MonoBehaviour
	{
		public Text MessageText;

		public void Show(string Message)
		{
			MessageText.text = Message;
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
