/*
 * Negative ids mark bots: IsBot returns true for any negative id, not just these three.
 */
namespace AssemblyCSharp
{
	public class BotPhotonID
	{
		public const int BOT_PHOTON_ID_1 = -8881;
		public const int BOT_PHOTON_ID_2 = -8882;
		public const int BOT_PHOTON_ID_3 = -8883;

		public static bool IsBot(int PhotonPlayerId)
		{
			if (PhotonPlayerId < 0) {
				return true;
			}
			return false;
		}
	}
}
