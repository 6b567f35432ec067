/// <summary>
/// What the admin overlay shows: OFF is the launcher alone, every other state has a page.
/// </summary>
public enum AdminState
{
    OFF,
    HOME,
    PLAYER_DATA,
    GAMEPLAY,
    INCENTIVE,
    MISC,
    EXPERIMENTS,
    ADS,
    LOG,
    SCRATCHERS,
    VIDEO_RECORDING,
    PICK_SYMBOLS
}
