using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Page for testing timed incentives: shows the manager's state text and lets testers move clocks
/// back instead of waiting.
/// </summary>
public class AdminIncentivePage : AdminPage
{
    private const string INCENTIVE_TITLE = "Incentives";

    private List<List<AdminElement>> Rows;

    private AdminElement IncentiveData;

    public AdminIncentivePage(AdminController controller) : base(controller)
    {
        Rows = new List<List<AdminElement>>();
        IncentiveData = new AdminElement(AdminElementType.TEXT_AREA, string.Empty);
        Rows.Add(new List<AdminElement>() { IncentiveData});
        // Shifting timers backwards by an hour makes incentives due an hour sooner, without
        // touching the device clock.
        Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Shift all incentives by 1 hour", (element) => { IncentiveManager.Instance.AdminShift(TimeSpan.FromHours(1)); }),
                                                         new AdminElement(AdminElementType.BUTTON, "Add noon incentive", (element) => { IncentiveManager.Instance.FlushAndCreateNoonIncentive(); }),
                                                         new AdminElement(AdminElementType.BUTTON, "Shift last played by 6 hours", (element) => { UserManager.Instance.User.Stats.LastPlayed = UserManager.Instance.User.Stats.LastPlayed.Value - TimeSpan.FromHours(6);
                                                                                                                                                 UserManager.Instance.User.Stats.LastPlayedDay = UserManager.Instance.User.Stats.LastPlayedDay.Value - TimeSpan.FromHours(6);
                                                                                                                                                 // Unlike the two lines above, this is set from the
                                                                                                                                                 // current time rather than shifted, so it also works
                                                                                                                                                 // when no session end was stored.
                                                                                                                                                 UserManager.Instance.User.Stats.LastPossibleSessionEnd = DateTime.UtcNow - TimeSpan.FromHours(6);
                                                                                                                                                 // Persisted at once so the shifted times survive an
                                                                                                                                                 // app restart.
                                                                                                                                                 UserManager.Instance.Save(true);}) });
    }

    protected override string GetTitle()
    {
        return INCENTIVE_TITLE;
    }

    protected override void Draw()
    {
        // Rebuilt every draw so the text reflects the button presses in the same frame they
        // happen.
        IncentiveData.Text = IncentiveManager.Instance.BuildStateText();
        DrawElements(Rows, true);
    }

}
