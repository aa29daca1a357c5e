namespace model
{
	/// <summary>
	/// A bet's kind; BLIND and SEEN match PlayerDataModel.CHAAL_TYPE_BLIND and CHAAL_TYPE_SEEN.
	/// </summary>
	public enum ChaalType
	{
		BLIND = 0,
		SEEN = 1,
		SHOW,
		SIDE_SHOW
	}
}
