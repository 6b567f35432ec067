using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Mission and stage progress shortcuts. Both stage actions complete stages in place and then
/// reload the lobby so it picks up the new state.
/// </summary>
public class AdminMissionPage : AdminPage
{
    private const string MISSION_TITLE = "Missions";

    private List<List<AdminElement>> Rows;

    private string StageTarget = string.Empty;

    public AdminMissionPage(AdminController controller) : base(controller)
    {
        Rows = new List<List<AdminElement>>();
        // Guarded so the button does nothing when no mission is active.
        Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Complete Active Mission", (element) => { if (MissionManager.Instance.ActiveMission != null) { MissionManager.Instance.CompleteActiveMission(); } }) });
        // First pass finds the highest-ID available machine-unlock stage. If none is available,
        // lastUnlocked stays 0 and nothing changes or reloads.
        Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Unlock All Machines (reloads Lobby)", (element) => { var lastUnlocked = 0;
                                                                                                                                               foreach(var stage in StageManager.Instance.Stages)
                                                                                                                                               {
                                                                                                                                                   var state = StageManager.Instance.GetCurrentState(stage);
                                                                                                                                                   if(state == Stage.StageState.Available && stage.Type == Stage.StageType.MachineUnlock)
                                                                                                                                                   {
                                                                                                                                                       lastUnlocked = stage.ID;
                                                                                                                                                   }
                                                                                                                                               }
                                                                                                                                               if(lastUnlocked > 0)
                                                                                                                                               {
                                                                                                                                                   foreach(var stage in StageManager.Instance.Stages)
                                                                                                                                                   {
                                                                                                                                                       var state = StageManager.Instance.GetCurrentState(stage);
                                                                                                                                                       // Completes every unfinished stage up to and
                                                                                                                                                       // including that unlock stage, e.g. with
                                                                                                                                                       // lastUnlocked 12, stages 1 to 12.
                                                                                                                                                       if(state != Stage.StageState.Completed && stage.ID <= lastUnlocked)
                                                                                                                                                       {
                                                                                                                                                           StageManager.Instance.CompleteStage(stage, true);
                                                                                                                                                       }
                                                                                                                                                   }
                                                                                                                                                   Application.LoadLevel("LobbyLoader");
                                                                                                                                               } 
                                                                                                                                            })});
        var stageTargetField = new AdminElement(AdminElementType.TEXT_FIELD, StageTarget);
        Rows.Add(new List<AdminElement>() { stageTargetField, new AdminElement(AdminElementType.BUTTON, "Skip to Stage (reloads Lobby)", (element) => { StageTarget = stageTargetField.Text;
                                                                                                                                                                                               int target;
                                                                                                                                                                                               // A non-numeric entry leaves target at 0, so nothing
                                                                                                                                                                                               // happens and no reload occurs.
                                                                                                                                                                                               int.TryParse(StageTarget, out target);
                                                                                                                                                                                               if (target > 0) 
                                                                                                                                                                                               {
                                                                                                                                                                                                   foreach (var stage in StageManager.Instance.Stages)
                                                                                                                                                                                                   {
                                                                                                                                                                                                       var state = StageManager.Instance.GetCurrentState(stage);
                                                                                                                                                                                                       // Strictly below target, so the target stage itself
                                                                                                                                                                                                       // stays open: entering 5 completes stages 1 to 4.
                                                                                                                                                                                                       if (state != Stage.StageState.Completed && stage.ID < target)
                                                                                                                                                                                                       {
                                                                                                                                                                                                           StageManager.Instance.CompleteStage(stage, true);
                                                                                                                                                                                                       }
                                                                                                                                                                                                   }
                                                                                                                                                                                                   Application.LoadLevel("LobbyLoader");
                                                                                                                                                                                               } }) });
    }

    protected override string GetTitle()
    {
        return MISSION_TITLE;
    }

    protected override void Draw()
    {
        // Not scrollable, unlike the other pages; the three rows fit at an eighth of the screen
        // height each.
        DrawElements(Rows);
    }
}
