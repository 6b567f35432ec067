/*
 * Builds an admin page of gameplay toggles, speed buttons, a seed override and a text area showing
 * the current machine's data. Most toggles write straight into the user's resources or
 * Time.timeScale. Turning a feature on, or picking a speed, sets the controller's State to OFF,
 * which closes the admin page and shows the launcher button again. ShowMachineHud is public
 * because AdminController.ShouldShowMachineHUD reads it. Draw rebuilds the machine text from
 * Controller.MachineConfig each frame before drawing every row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Engine;

public class AdminGameplayPage : AdminPage
{
    /// <summary>
    /// Gameplay Page Title
    /// </summary>
    private const String GAMEPLAY_TITLE = "Gameplay";

    /// <summary>
    /// A collection of row based element collection to render the page
    /// </summary>
    List<List<AdminElement>> Rows;

    /// <summary>
    /// Gameplay overrides
    /// </summary>
    private bool AdminOverrideWin;
    /// <summary>
    /// To show machine HUD
    /// </summary>
    public bool ShowMachineHud;
    /// <summary>
    /// Text area rewritten by Draw; when MachineConfig is null it keeps whatever it last showed.
    /// </summary>
    AdminElement MachineData;

    public AdminGameplayPage(AdminController controller)
        : base(controller)
    {
        Rows = new List<List<AdminElement>>();

        // These reads only set the starting labels; the handlers read the resources again at click
        // time.
        bool isFreeSpin = UserManager.Instance.User.GetResource("FreeSpin").Count > 0;
        bool isBonus = UserManager.Instance.User.GetResource("Bonus").Count > 0;

        Rows.Add(new List<AdminElement>
        {
            new AdminElement(
                    AdminElementType.BUTTON,
                    "Free Spins (" + (isFreeSpin?"On":"Off") + ")",
                    (AdminElement element) =>
                    {
                        // The live resource count decides the toggle, so the label stays correct
                        // even if another part of the game changed FreeSpin. Off becomes 1 and on
                        // becomes 0.
                        bool isSetFreeSpin = UserManager.Instance.User.GetResource("FreeSpin").Count > 0;
                        UserManager.Instance.User.SetResource("FreeSpin", isSetFreeSpin? 0 : 1);
                        if(!isSetFreeSpin)
                        {
                            // Only switching on closes the admin page, so the effect can be seen
                            // in play; switching off keeps the page open.
                            Controller.State = AdminState.OFF;
                        }
                        element.Text = "Free Spins (" + (!isSetFreeSpin?"On":"Off") + ")";
                    }),
            new AdminElement(
                    AdminElementType.BUTTON,
                    "Bonus (" + (isBonus?"On":"Off") + ")",
                    (AdminElement element) =>
                    {
                        bool isSetBonus = UserManager.Instance.User.GetResource("Bonus").Count > 0;
                        UserManager.Instance.User.SetResource("Bonus", isSetBonus? 0 : 1);
                        if(!isSetBonus)
                        {
                            Controller.State = AdminState.OFF;
                        }
                        element.Text = "Bonus (" + (!isSetBonus?"On":"Off") + ")";
                    }),
            new AdminElement(
                    AdminElementType.BUTTON,
                    "Big Win (" + (AdminOverrideWin?"On":"Off") + ")",
                    (AdminElement element) =>
                    {
                        // AdminOverrideWin is private to this page and lives only in this toggle
                        // and its label.
                        AdminOverrideWin = !AdminOverrideWin;
                        if(AdminOverrideWin)
                        {
                            Controller.State = AdminState.OFF;
                        }
                        element.Text = "Big Win (" + (AdminOverrideWin?"On":"Off") + ")";
                    }),
        });

        Rows.Add(new List<AdminElement>
        {
            new AdminElement(
                    AdminElementType.BUTTON,
                    "1x Game Speed",
                    (AdminElement element) =>
                    {
                        // Each speed button sets the global time scale and then closes the admin
                        // page.
                        Time.timeScale = 1;
                        Controller.State = AdminState.OFF;
                    }),
            new AdminElement(
                    AdminElementType.BUTTON,
                    "2.5x Game Speed",
                    (AdminElement element) =>
                    {
                        Time.timeScale = 2.5f;
                        Controller.State = AdminState.OFF;
                    }),
            new AdminElement(
                    AdminElementType.BUTTON,
                    "5x Game Speed",
                    (AdminElement element) =>
                    {
                        Time.timeScale = 5;
                        Controller.State = AdminState.OFF;
                    })
        });

        // Text field whose contents are read by the overwrite button below; it starts at "0".
        AdminElement seed = new AdminElement(AdminElementType.TEXT_FIELD, "0");
        Rows.Add(new List<AdminElement>
        {
            seed,
            new AdminElement(
                    AdminElementType.BUTTON,
                    "Overwrite Seed",
                    (AdminElement element) =>
                    {
                        double seedValue;
                        // Input that does not parse as a double, such as "abc" or an empty field,
                        // is ignored and no seed is written.
                        if (double.TryParse(seed.Text, out seedValue))
                        {
                            SlotLogic.OverwriteSeed(seedValue);
                        }
                    }),
            new AdminElement(
                    AdminElementType.BUTTON,
                    "Machine Hud (" + (ShowMachineHud?"On":"Off") + ")",
                    (AdminElement element) =>
                    {
                        // Only flips the flag and its label; the HUD itself is shown wherever
                        // ShouldShowMachineHUD is checked.
                        ShowMachineHud = !ShowMachineHud;
                        element.Text = "Machine Hud (" + (ShowMachineHud?"On":"Off") + ")";
                    })
        });

        MachineData = new AdminElement(AdminElementType.TEXT_AREA);
        Rows.Add(new List<AdminElement>
        {
            MachineData
        });
    }

    /// <summary>
    /// Title Getter
    /// </summary>
    /// <returns>Return static title</returns>
    protected override String GetTitle() { return GAMEPLAY_TITLE; }

    /// <summary>
    /// Draw page elements into view
    /// </summary>
    protected override void Draw()
    {
        // Without a machine config the text area is not rebuilt, but the rows are still drawn.
        if (Controller.MachineConfig != null)
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("Session spins: " + UserManager.Instance.User.Stats.SpinCount + "\r\n");
            sb.Append("Machine Spins: " + UserManager.Instance.User.GetResource(Controller.MachineConfig.Name + "_SpinCount").Count + "\r\n");

            sb.Append("\r\n" + Controller.MachineConfig.Name);

            sb.Append("\r\nPayouts: ");
            // Header columns match the fields appended for each payout below, separated by tabs.
            sb.Append("\r\nKey,\tMultiplier,\tComputed Reward for Bet (" + UserManager.Instance.User.BetAmount + "),\tResource,\tSymbols To Hit\r\n");
            foreach (Payout p in Controller.MachineConfig.Payouts)
            {
                sb.Append(p.Key + ",\t");
                sb.Append(p.Amount + ",\t");
                // Reward actually paid at the current bet, worked out by the payout itself, next
                // to its raw Amount multiplier.
                sb.Append(p.GetScaledPayout(UserManager.Instance.User.BetAmount, UserManager.Instance.User).Count + ",\t");
                sb.Append(p.RewardType + ",\t");
                sb.Append(p.Count);
                sb.Append(p.FixedPayout ? ",\tFIXED" : "");
                sb.Append("\r\n");
            }

            MachineData.Text = sb.ToString();
        }

        DrawElements(Rows);
    }
}
