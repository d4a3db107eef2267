/// <summary>
/// A popup that, when closed, records that the first timer has been shown.
/// </summary>
public class NotificationsPopup : Popup
{
    public override void OnCloseClick()
    {
        base.OnCloseClick();
        GameService.GameStats.isFirstTimerShown = true;
    }
}
