using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The wheel shown behind the winner's seat.
	/// </summary>
	public class WinnerWheal : MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
