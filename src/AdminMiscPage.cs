using System;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

/// <summary>
/// Cache, receipt and crash-test tools for testers.
/// </summary>
public class AdminMiscPage : AdminPage
{
    private const string MISC_TITLE = "Misc";

    private List<List<AdminElement>> Rows;

    private bool BundleTrackerEnabled;

    public AdminMiscPage(AdminController controller) : base(controller)
    {
        Rows = new List<List<AdminElement>>();
        Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Clear Asset Cache", (element) => { Caching.CleanCache(); }),
                                                new AdminElement(AdminElementType.BUTTON, "CLEAR ALL CACHES AND QUIT", (element) => { Caching.CleanCache(); File.Delete(Application.persistentDataPath + "/Bundles.bytes"); File.Delete(Application.persistentDataPath + "/Game.bytes"); Application.Quit(); })});
        // Toggles the tracker's text, then relabels from the new state.
        Rows.Add(new List<AdminElement>() { new AdminElement(AdminElementType.BUTTON, "Toggle Download Text HUD" + (BundleTrackerEnabled ? " (On)" : " (Off)"), (element) => { var hud = GameObject.Find("BundleTracker").GetComponent<BundleTracker>().GetComponent<GUIText>(); hud.enabled = BundleTrackerEnabled = !hud.enabled; element.Text = "Toggle Download Text HUD" + (BundleTrackerEnabled ? " (On)" : " (Off)"); }),
                                            new AdminElement(AdminElementType.BUTTON, "Toggle Bad Receipt" + (PlatformConstants.PurchaseManager.PaymentPlatform.forceBadReceiptDebugFlag ? " (On)" : " (Off)"), (element) => { PlatformConstants.PurchaseManager.ToggleBadReceipt(); element.Text = "Toggle Bad Receipt" + (PlatformConstants.PurchaseManager.PaymentPlatform.forceBadReceiptDebugFlag ? " (On)" : " (Off)"); }),
                                            new AdminElement(AdminElementType.BUTTON, "Throw Exception", (element) => { throw new Exception("Test Exception"); })});
    }

    protected override string GetTitle()
    {
        return MISC_TITLE;
    }

    protected override void Draw()
    {
        // Read each frame so the toggle label follows the tracker; this expects a BundleTracker
        // object with a GUIText in the scene.
        BundleTrackerEnabled = GameObject.Find("BundleTracker").GetComponent<BundleTracker>().GetComponent<GUIText>().enabled;
        DrawElements(Rows, true); 
    }
}
