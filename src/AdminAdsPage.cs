/*
 * Builds a fixed admin page of button rows in the constructor and refreshes part of it on every
 * draw. Each load button creates and loads an interstitial for one placement id and stores it in
 * the shared Ad field, which "Show Loaded Ad" displays. The rows from ThrottleIndex onward hold
 * one empty button per configured ad throttle. Draw fills in their text, colour and click handler
 * from the user's stored throttle dates, then hands all rows to DrawElements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using GoogleMobileAds.Api;

public class AdminAdsPage : AdminPage
{
    /// <summary>
    /// Ads Page Title
    /// </summary>
    private const String ADS_TITLE = "Ads";

    /// <summary>
    /// A collection of row based element collection to render the page
    /// </summary>
    List<List<AdminElement>> Rows;

    /// <summary>
    /// Index in Rows of the first throttle row. It is recorded after every other row is added, so
    /// Draw can start straight at the throttle buttons.
    /// </summary>
    int ThrottleIndex;
    bool AdTestMode;

    /// <summary>
    /// Last interstitial created by a load button; each load replaces it, and it stays null until
    /// the first load.
    /// </summary>
    InterstitialAd Ad;


    public AdminAdsPage(AdminController controller)
        : base(controller)
    {
        Rows = new List<List<AdminElement>>();
        
        // Test Hud
        Rows.Add(new List<AdminElement>
        {
             new AdminElement(AdminElementType.BUTTON, "Ad Test HUD: " + (AdTestMode ? "On" : "Off"), (AdminElement element) => {AdTestMode = !AdTestMode; element.Text = "Ad Test HUD: " + (AdTestMode ? "On" : "Off");})
        });

        // AdMob
        Rows.Add(new List<AdminElement>
        {
            new AdminElement(AdminElementType.LABEL, "Admob")
        });

        // These labels pair with placementIDs by index, so both lists must keep the same length
        // and order.
        List<string> adNetworks = new List<string> { "AL-FB-CB-AM", "AM-AL-FB-CB", "CB-AL-FB-AM", "FB-CB-AL-AM", "Compete" };
        List<string> placementIDs = new List<string>
        {
            "YOUR_ADMOB_INTERSTITIAL_ID_1",
            "YOUR_ADMOB_INTERSTITIAL_ID_2", 
            "YOUR_ADMOB_INTERSTITIAL_ID_3",
            "YOUR_ADMOB_INTERSTITIAL_ID_4",
            "YOUR_ADMOB_INTERSTITIAL_ID_5"
        };

        List<AdminElement> rows = new List<AdminElement>();
        for (int i = 0; i < placementIDs.Count; i++)
        {            
            // Copies the loop variable so each handler keeps its own index. The C# for variable is
            // shared across iterations and would read 5, out of range, after the loop.
            int index = i;
            rows.Add(new AdminElement(AdminElementType.BUTTON, "Load " + adNetworks[i], (AdminElement element) =>
            {
                this.Ad = new InterstitialAd(placementIDs[index]);
                AdRequest request = new AdRequest.Builder().Build();
                Ad.LoadAd(request);
            }));
            // Splits the load buttons into rows: with five ids, the row is pushed after i = 3,
            // giving one row of buttons 0–3 and a last row holding button 4.
            if (i != 0 && i % 3 == 0)
            {
                Rows.Add(rows);
                rows = new List<AdminElement>();
            }
        }
        Rows.Add(rows);

        Rows.Add(new List<AdminElement>
        {
            new AdminElement(AdminElementType.BUTTON, "Show Loaded Ad", (AdminElement element) => { if (Ad != null) Ad.Show(); })
        });

        // Throttle Timers
        Rows.Add(new List<AdminElement>
        {
            new AdminElement(AdminElementType.LABEL, "Throttles")
        });

        // Throttle buttons start empty, one per throttle in the config at construction; their text
        // and handlers come only from Draw.
        ThrottleIndex = Rows.Count;
        for (int i = 0; i < UserManager.Instance.User.LastBundleConfig.AdThrottles.Count; i++)
        {
            Rows.Add(new List<AdminElement>
            {
                new AdminElement(AdminElementType.BUTTON)
            });
        }
    }

    /// <summary>
    /// Title Getter
    /// </summary>
    /// <returns>Return static title</returns>
    protected override String GetTitle() { return ADS_TITLE; }

    /// <summary>
    /// Draw page elements into view
    /// </summary>
    protected override void Draw()
    {
        // c numbers the throttle buttons in order, so the n-th button shows throttle n; buttons
        // beyond the current throttle count are left untouched.
        int c = 0;
        for (int i = ThrottleIndex; i < Rows.Count; i++)
        {
            var row = Rows[i];
            foreach (var element in row)
            {
                if (c < UserManager.Instance.User.LastBundleConfig.AdThrottles.Count)
                {
                    var throttle = UserManager.Instance.User.LastBundleConfig.AdThrottles[c];
                    bool available = true;
                    string time = String.Empty;
                    if (UserManager.Instance.User.Dates.ContainsKey(throttle.GetThrottleDateKey()))
                    {
                        // A throttle is busy while fewer than ThrottleTime minutes have passed
                        // since its stored date; with no stored date it is ready. Example:
                        // ThrottleTime 30, stamped 10 minutes ago gives busy, with about 20
                        // minutes left.
                        if ((DateTime.UtcNow - UserManager.Instance.User.Dates[throttle.GetThrottleDateKey()]).TotalMinutes < throttle.ThrottleTime)
                        {
                            available = false;
                            time = TimeSpan.FromMinutes(throttle.ThrottleTime - (DateTime.UtcNow - UserManager.Instance.User.Dates[throttle.GetThrottleDateKey()]).TotalMinutes).ToString();
                        }
                    }

                    if (available)
                    {
                        element.Text = throttle.Name + ": READY";
                        element.BGColorOverride = Color.green;
                        // Clicking a ready throttle stamps it with the current time, which starts
                        // its wait.
                        element.Handler = (AdminElement e) => { ThrottleValid(throttle); };
                    }
                    else
                    {
                        element.Text = throttle.Name + ": " + time;
                        element.BGColorOverride = Color.red;
                        // Clicking a busy throttle backdates its stamp by exactly ThrottleTime, so
                        // the elapsed check is no longer below the limit and the next draw shows
                        // READY.
                        element.Handler = (AdminElement e) => { ThrottleInvalid(throttle); };
                    }

                    c++;
                }
            }
        }

        DrawElements(Rows);
    }

    /// <summary>
    /// Expire a throttle date
    /// </summary>
    /// <param name="throttle"></param>
    private void ThrottleValid(AdThrottle throttle) { UserManager.Instance.User.Dates[throttle.GetThrottleDateKey()] = DateTime.UtcNow; }

    /// <summary>
    /// Reset a throttle date
    /// </summary>
    /// <param name="throttle"></param>
    private void ThrottleInvalid(AdThrottle throttle) { UserManager.Instance.User.Dates[throttle.GetThrottleDateKey()] = DateTime.UtcNow - TimeSpan.FromMinutes(throttle.ThrottleTime); }
}
