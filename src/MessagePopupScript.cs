/// <summary>
/// The message popup works as the coming-soon one does: SetMessage sets its text, Show brings it up
/// and its OK button closes it with the overlay.
/// </summary>
public class MessagePopupScript : ComingSoonScript
{
}
