using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// Sits with the winner's sparkle animator; the clip's last event calls AnimEnd, which hands on
	/// to the callback the seat set.
	/// </summary>
	public class StarImageScript : MonoBehaviour
	{
		Delegates.ActionFinish AnimEndDelegate;

		public void SetAnimEndDelegate(Delegates.ActionFinish AnimEndDelegate)
		{
			this.AnimEndDelegate = AnimEndDelegate;
		}

		public void AnimEnd()
		{
			if (AnimEndDelegate != null)
				AnimEndDelegate();
		}
	}
}
