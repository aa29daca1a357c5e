/// <summary>
/// The "no bot available" popup works as the coming-soon one does: its hosts show its object and its
/// OK button closes it with the overlay.
/// </summary>
public class BotNotAvailablePopupScript : ComingSoonScript
{
}
