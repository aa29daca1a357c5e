namespace AssemblyCSharp
{
	/// <summary>
	/// A seat's ChaalType once the player has seen the cards (PlayerDataModel.CHAAL_TYPE_SEEN).
	/// </summary>
	public enum PlayerControllerType
	{
		player_control_is_seecard = 1
	}
}
