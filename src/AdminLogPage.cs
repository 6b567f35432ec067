using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows captured Unity logs filtered by type and can open a prefilled mail with all of them.
/// </summary>
public class AdminLogPage : AdminPage
{
    private const string LOG_TITLE = "Logs";

    private AdminLogger Logger;

    private List<List<AdminElement>> Rows;

    private string Email = "test@abc.def";

    private bool ViewErrorLogs = false;
    private bool ViewNormalLogs = false;

    private List<List<AdminElement>> LogRows;

    private DateTime LastChecked;

    private bool ForceCheck = false;

    private string FocusError;

    public AdminLogPage(AdminController controller, AdminLogger logger) : base(controller)
    {
       Logger = logger;
       Rows = new List<List<AdminElement>>();
       // Both filters start off, so no log rows show until a tester turns one on. ForceCheck makes
       // the list rebuild on the next draw instead of waiting for the one second refresh.
       Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Errors" + (ViewErrorLogs ? " (On)" : " (Off)"), (element) => { ViewErrorLogs = !ViewErrorLogs; element.Text = "Errors" + (ViewErrorLogs ? " (On)" : " (Off)"); ForceCheck = true; }),
                                           new AdminElement(AdminElementType.BUTTON, "Logs" + (ViewNormalLogs ? " (On)" : " (Off)"), (element) => { ViewNormalLogs = !ViewNormalLogs; element.Text = "Logs" + (ViewNormalLogs ? " (On)" : " (Off)"); ForceCheck = true; })});
       var emailAddress = new AdminElement(AdminElementType.TEXT_FIELD, Email);
       // Every captured log is included regardless of the filters, each as its key followed by its
       // value.
       Rows.Add(new List<AdminElement>() { emailAddress, new AdminElement(AdminElementType.BUTTON, "Email Unity Logs", (element) => { var logs = Logger.LogStrings.Aggregate(string.Empty, (current, log) => current + "\n" + log.Key + "\n" + log.Value + "\n");
                                                                                                                                                           // The body is URL-escaped because it becomes part of
                                                                                                                                                           // a mailto link query string.
                                                                                                                                                           string prefilled = "&body=" + Util.EscapeURL(logs);
                                                                                                                                                           Email = emailAddress.Text;
                                                                                                                                                           string mailto = "mailto:" + Email + "?subject=Error%20Logs" + prefilled + "%0D%0A";
                                                                                                                                                           Application.OpenURL(mailto);})});
       SetLogRows();
    }

    protected override string GetTitle()
    {
        return LOG_TITLE;
    }

    private void SetLogRows()
    {
        LogRows = new List<List<AdminElement>>();
        foreach (var log in Logger.LogStrings)
        {
            // With normal logs on, every entry shows; error rows are only tinted red when the
            // error filter is also on.
            if(ViewNormalLogs || (ViewErrorLogs && Logger.LogTypes[log.Key] == LogType.Error))
                LogRows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.TEXT_AREA, log.Key, null, (Logger.LogTypes[log.Key] == LogType.Error &&ViewErrorLogs) ? Color.red : default(Nullable<Color>))});
        }
        LastChecked = DateTime.Now;
    }

    protected override void Draw()
    {
        // Rebuilding at most once a second keeps per-frame cost low while the log keeps growing.
        if(ForceCheck || DateTime.Now > LastChecked.AddSeconds(1))
        {
            SetLogRows();
            ForceCheck = false;
        }
       DrawElements(Rows.Concat(LogRows).ToList(), true);
    }
}
