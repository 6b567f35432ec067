/*
 * Shows an offer to buy the next VIP tier, filled by Init from the first "VIPPage" purchase
 * package and the tier above the user's current one. Buy hands the offer to a queued
 * PurchaseExecutor dialog and closes this one. Info hides this dialog behind the VIP member dialog
 * until that one closes. Each action logs an offer event tagged "VIPBecomeMember".
 */
using UnityEngine;
using System.Collections;

public class VIPBecomeMemberDialog : DialogView
{
    // Buttons
    public tk2dUIItem BuyButton;
    public tk2dUIItem CloseButton;
    public tk2dUIItem InfoButton;
    // Text
    public tk2dTextMesh BonusCredits;
    public tk2dTextMesh DailyBonus;
    public tk2dTextMesh CreditPurchases;
    public tk2dTextMesh Price;


    // Events
    public System.Action OnPurchaseClose;
    public System.Action OnPurchaseComplete;

    private PurchasePackage Offer;

    void Awake()
    {
        if (BuyButton != null)
        {
            // Each button is wired only if assigned, so a prefab may leave any of them out.
            BuyButton.OnClick += OkButton_OnClick;
        }

        if (CloseButton != null)
        {
            CloseButton.OnClick += CloseButton_OnClick;
        }

        if (InfoButton != null)
        {
            InfoButton.OnClick += InfoButton_OnClick;
        }
    }

    private void CloseButton_OnClick()
    {
        Close();
        StatsManager.Instance.LogEvent("offerDialogCancel", new System.Collections.Generic.Dictionary<string, object>
        {
            { "offerName", "VIPBecomeMember" }
        });
    }
    private void InfoButton_OnClick()
    {
        int growTo = VIPUserEx.CalculateVIPTier(UserManager.Instance.User);
        // The upgrade view is requested when the computed tier differs from the last tier the user
        // saw.
        bool showUpgrade = growTo != VIPUserEx.LastSeenVIPTier(UserManager.Instance.User);

        UILogic ui = (UILogic)FindObjectOfType(typeof(UILogic));
        VIPMemberDialog member = ui.ShowVIPMemberDialog(showUpgrade, new Vector3(-340, 220, 0), "vipBecomeMember");
        if (member != null)
        {
            // This dialog is hidden rather than closed, and comes back when the member dialog
            // raises OnDialogClosed.
            gameObject.SetActive(false);
            member.OnDialogClosed += () => { this.gameObject.SetActive(true); };
        }
    }

    public void Init()
    {
        var offers = PlatformConstants.PurchaseManager.GetPackagesForPage("VIPPage", 1);
        if (offers != null && offers.Count > 0)
        {
            Offer = offers[0];
            // Texts describe the next tier (current + 1), not the one the user already has.
            var tier = PlatformConstants.GetConfig<VIPConfig>().Tiers[VIPUserEx.CalculateVIPTier(UserManager.Instance.User) + 1];
            if (DailyBonus != null)
            {
                // Percents are stored as fractions: 0.25 shows "+25%".
                DailyBonus.text = "+" + 100.0f * tier.DailyBonusPercent + "%";
            }
            if (CreditPurchases != null)
            {
                CreditPurchases.text = "+" + (tier.CreditBonusPercent * 100.0f) + "%";
            }

            if (Price != null)
            {
                // Price is in hundredths, so 499 shows "ONLY $4.99".
                Price.text = "ONLY $" + Offer.Price / 100.0f;
            }

            if(Offer != null && BonusCredits != null)
            {
                BonusCredits.text = "+" + Util.CreditFormat(Offer.GetGrantValue("Credits"), false, false, Util.DecimalFormat.NoDecimals);
            }

            StatsManager.Instance.LogEvent("offerDialogView", new System.Collections.Generic.Dictionary<string, object>
                {
                    { "offerName", "VIPBecomeMember" }
                });
        }
        else
        {
            Offer = null;
        }
    }

    void OkButton_OnClick()
    {
        UILogic ui = (UILogic)FindObjectOfType(typeof(UILogic));
        if (ui != null)
        {
            Assets.Payments.PurchaseExecutor executor = ui.DialogManager.CreateDialog<Assets.Payments.PurchaseExecutor>("PurchaseExecutor", "DialogPrefabs/");
            executor.Init(Offer, "VIPBecomeMember", string.Empty, true);
            // += adds the delegates' current values, so callers must set OnPurchaseClose and
            // OnPurchaseComplete before Buy is clicked.
            executor.OnClose += OnPurchaseClose;
            executor.OnSuccess += OnPurchaseComplete;
            ui.DialogManager.Queue(executor, true);
        }
        
        // Closes and logs the click even when no UILogic was found.
        Close();
        StatsManager.Instance.LogEvent("offerDialogClick", new System.Collections.Generic.Dictionary<string, object>
        {
            { "offerName", "VIPBecomeMember" }
        });
    }
}
