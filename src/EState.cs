/// <summary>
/// Enumerates game states; Game is 0, so a default EState value reads as Game.
/// </summary>
public enum EState
{
    Game,
    Menu,
    EarnedOffline,
    Ads,
    ClaimSages,
    ThophyNotification,
    FlashScreen,
    PurchaseIAP
}
