using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Engine;

/// <summary>
/// Immediate-mode admin overlay. Update uses GUI calls, so it must be driven from OnGUI.
/// </summary>
public class AdminController
{
    private const int FONT_RATIO = 40;

    /// <summary>
    /// Text rendered to draw the admin launch button.
    /// </summary>
    private const string LAUNCHER_TEXT = "A\nD\nM\nI\nN";
    private const string SMALL_LAUNCHER_TEXT = "Admin";

    /// <summary>
    /// Rectangle element containing the launcher button.
    /// </summary>
    private static readonly Rect LAUNCHER_DIMENSION = new Rect(
                                      Screen.width - (Screen.width / 20),
                                      Screen.height / 4,
                                      Screen.width / 20,
                                      Screen.height / 2);

    /// <summary>
    /// A 70x30 pixel button in the bottom-right corner, also fixed at type initialisation.
    /// </summary>
    private static readonly Rect SMALL_LAUNCHER_DIMENSION = new Rect(
                                    Screen.width - 70,
                                    Screen.height - 30,
                                    70,
                                    30);

    /// <summary>
    /// Singleton instance
    /// </summary>
    private static AdminController instance;
    /// <summary>
    /// Public property for singleton instance
    /// </summary>
    public static AdminController Instance { get { return instance ?? (instance = new AdminController()); } }

    /// <summary>
    /// Class to handle logging
    /// </summary>
    private AdminLogger Logger;

    /// <summary>
    /// Helper to handle screen blocking
    /// </summary>
    private AdminBlocker Blocker;

    /// <summary>
    /// Pages, responsible for providing a root element for every state and generating all controls (pertinent to state)
    /// </summary>
    private Dictionary<AdminState, AdminPage> Pages;

    /// <summary>
    /// Initialize the Admin Controller, setting HUD off
    /// </summary>
    /// <param name="ui">Reference to UI Logic Controller</param>
    public AdminController Init(UILogic ui)
    {
        // Pages read user data in their constructors, so Init needs a loaded user. It returns this
        // so callers can chain it.
        UI = ui;

        State = AdminState.OFF;
        LargeAdminButton = true;

        InitLogger();
        InitBlocker();
        InitPages();

        return this;
    }

    public UILogic UI;
    public AdminState State;
    public SlotConfig MachineConfig;
    public bool LargeAdminButton;

    /// <summary>
    /// Update the admin state.
    /// </summary>
    public void Update()
    {
        SetGUIStyle();

        if (State == AdminState.OFF)
            ShowOffState();
        else
            ShowPage();
    }

    private void SetGUIStyle()
    {
        // Based on 40 lines of admin text fit per screen, calculate the approrpiate font_size to use
        int font_size = (int)Mathf.Round(Screen.width / Mathf.Pow(FONT_RATIO, 1.05f));

        GUI.skin.label.fontSize = font_size;
        GUI.skin.button.fontSize = font_size;
        GUI.skin.textField.fontSize = font_size;
        GUI.skin.textArea.fontSize = font_size;
        GUI.skin.box.fontSize = font_size;
    }

    /// <summary>
    /// Initialize hooks to unity debug.log
    /// </summary>
    private void InitLogger() { Logger = new AdminLogger(); }

    /// <summary>
    /// Initialize the screen level blocker
    /// </summary>
    private void InitBlocker() { Blocker = new AdminBlocker(); }

    /// <summary>
    /// Initialize intended states with their corresponding pages.
    /// </summary>
    private void InitPages()
    {
        Pages = new Dictionary<AdminState, AdminPage>();

        // All used in-game states are included in this list
        foreach (AdminState state in System.Enum.GetValues(typeof(AdminState)))
        {
            switch (state)
            {
                case AdminState.HOME:
                    Pages[state] = new AdminHomePage(this);
                    break;
                case AdminState.PLAYER_DATA:
                    Pages[state] = new AdminMissionPage(this);
                    break;
                case AdminState.GAMEPLAY:
                    Pages[state] = new AdminGameplayPage(this);
                    break;
                case AdminState.INCENTIVE:
                    Pages[state] = new AdminIncentivePage(this);
                    break;
                case AdminState.MISC:
                    Pages[state] = new AdminMiscPage(this);
                    break;
                case AdminState.EXPERIMENTS:
                    Pages[state] = new AdminExperimentsPage(this);
                    break;
                case AdminState.ADS:
                    Pages[state] = new AdminAdsPage(this);
                    break;
                case AdminState.LOG:
                    Pages[state] = new AdminLogPage(this, Logger);
                    break;
                case AdminState.SCRATCHERS:
                    Pages[state] = new AdminScratchersPage(this);
                    break;
                case AdminState.VIDEO_RECORDING:
                    Pages[state] = new AdminVideoRecordingPage(this);
                    break;
                case AdminState.PICK_SYMBOLS:
                    Pages[state] = new AdminPickSymbolsPage(this);
                    break;
                case AdminState.OFF:
                    // NOT A GAME STATE, INACTIVE ADMIN STATE, OFF PAGE NOT REQUIRED
                    break;
                default:
                    Log("Attempting to initialize unknown state: " + state.ToString());
                    break;
            }
        }
    }

    /// <summary>
    /// Admin state is OFF, show the admin controller launch button
    /// </summary>
    private void ShowOffState()
    {
        // Runs every frame while OFF, which is cheap because Hide does nothing once the blocker is
        // gone.
        Blocker.Hide();
        if (LargeAdminButton)
        {
            if (GUI.Button(LAUNCHER_DIMENSION, LAUNCHER_TEXT))
            {
                // Any launcher tap opens HOME, whatever page was open last.
                State = AdminState.HOME;
            }
        }
        else
        {
            if (GUI.Button(SMALL_LAUNCHER_DIMENSION, SMALL_LAUNCHER_TEXT))
            {
                State = AdminState.HOME;
            }
        }
    }

    /// <summary>
    /// Otherwise, begin admin state flow
    /// </summary>
    private void ShowPage()
    {
        Blocker.Show();

        // OFF and any unmapped state have no page, so this returns after logging and leaves the
        // blocker shown.
        if (!Pages.ContainsKey(State))
        {
            Log("Attempting to show unknown state " + State.ToString());
            return;
        }

        Pages[State].Show();
    }

    /// <summary>
    /// Just a helper logging method to tag logs as originating from this class
    /// </summary>
    /// <param name="message"></param>
    private void Log(string message)
    {
        Debug.LogWarning("[ADMIN]: " + message);
    }

    /// <summary>
    /// Checks whether the machine HUD should be shown in the admin HUD
    /// </summary>
    /// <returns>True if there is a MachineConfig, and if the gameplay page required for HUD, and if the HUD is turned on.</returns>
    public bool ShouldShowMachineHUD()
    {
        // Needs Init to have run, since Pages is null before it and the indexer throws if GAMEPLAY
        // is absent.
        if (Pages[AdminState.GAMEPLAY] is AdminGameplayPage)
        {
            var page = (AdminGameplayPage)Pages[AdminState.GAMEPLAY];
            if (page.ShowMachineHud && MachineConfig != null)
            {
                return true;
            }
        }

        return false;
    }

}
