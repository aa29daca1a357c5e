namespace AssemblyCSharp
{
	/// <summary>
	/// What the scenes ask of GameController.
	/// </summary>
	public interface IGameController
	{
		void AttachScene(IBaseScene Scene);

		void GuestLogin();

		void FacebookLogin(string FacebookId, string UserName, string Email, string ProfilePic);
	}
}
