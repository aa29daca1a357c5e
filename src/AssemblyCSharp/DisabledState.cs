using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// The seat's greyed look: DeActiveState lays the grey cover over a seat that packed, lost or
	/// only watches, and ActiveState lifts it when the seat plays again.
	/// </summary>
	public class DisabledState : MonoBehaviour
	{
		public GameObject DisabledView;

		public void ActiveState()
		{
			DisabledView.SetActive(false);
		}

		public void DeActiveState()
		{
			DisabledView.SetActive(true);
		}
	}
}
