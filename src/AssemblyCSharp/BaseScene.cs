using UnityEngine;

namespace AssemblyCSharp
{
	/// <summary>
	/// A scene's root script; it ignores each GameController call it does not override.
	/// </summary>
	public class BaseScene : MonoBehaviour, IBaseScene
	{
		public virtual void ServerConnected()
		{
		}

		public virtual void ServerDisconnected()
		{
		}

		public virtual void RoomJoinSuccess()
		{
		}

		public virtual void RoomJoinFailure()
		{
		}

		public virtual void LoginSuccessfully()
		{
		}
	}
}
