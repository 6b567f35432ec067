using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Landing page of the admin overlay, laid out as rows of two buttons that each switch the
/// controller to one sub-page. Changing Controller.State is the only thing a button does; the
/// controller decides which page is drawn next frame.
/// </summary>
public class AdminHomePage : AdminPage
{
    private const string TITLE_TEXT = "Admin Page";

    private List<List<AdminElement>> Rows;

    public AdminHomePage(AdminController controller) : base(controller)
    {
        Rows = new List<List<AdminElement>>();
        Rows.Add(new List<AdminElement>() {     new AdminElement(AdminElementType.BUTTON, "Player Data", (element) => { Controller.State = AdminState.PLAYER_DATA; }),
                                                new AdminElement(AdminElementType.BUTTON, "Gameplay", (element) => { Controller.State = AdminState.GAMEPLAY; })});
        Rows.Add(new List<AdminElement>() {     new AdminElement(AdminElementType.BUTTON, "Experiments", (element) => { Controller.State = AdminState.EXPERIMENTS; }),
                                                new AdminElement(AdminElementType.BUTTON, "Ads", (element) => { Controller.State = AdminState.ADS; })});
        Rows.Add(new List<AdminElement>() {     new AdminElement(AdminElementType.BUTTON, "Incentives", (element) => { Controller.State = AdminState.INCENTIVE; }),
                                                new AdminElement(AdminElementType.BUTTON, "Misc", (element) => { Controller.State = AdminState.MISC; })});
        Rows.Add(new List<AdminElement>() {     new AdminElement(AdminElementType.BUTTON, "View Logs", (element) => { Controller.State = AdminState.LOG; }),
                                                new AdminElement(AdminElementType.BUTTON, "Scratchers", (element) => { Controller.State = AdminState.SCRATCHERS; })});
        Rows.Add(new List<AdminElement>() {     new AdminElement(AdminElementType.BUTTON, "Video Recording", (element) => { Controller.State = AdminState.VIDEO_RECORDING; }),
                                                new AdminElement(AdminElementType.BUTTON, "Pick Symbols", (element) => { Controller.State = AdminState.PICK_SYMBOLS; })});
    }

    protected override string GetTitle()
    {
        return TITLE_TEXT;
    }

    protected override void Draw()
    {
        // Scrollable, so the last row of buttons stays reachable on short screens where five rows
        // of an eighth of the height each overflow the page area.
        DrawElements(Rows, true);
    }

}
