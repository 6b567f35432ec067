/*
 * Shows an introduction to the VIP tier above the user's current one, with its name, card art,
 * bonus percents and the first "VIPPage" purchase package. Buy queues a PurchaseExecutor for that
 * package and closes the dialog. Info hides this dialog behind the VIP member dialog until that
 * one closes. Offer events are logged with the name "VIPEducation".
 */
using UnityEngine;
using System.Collections;

public class VIPEducationDialog : DialogView
{
    // Buttons
    public tk2dUIItem BuyButton;
    public tk2dUIItem CloseButton;
    public tk2dUIItem InfoButton;

    // Text
    public tk2dTextMesh TitleText;

    public tk2dTextMesh DailyBonus;
    public tk2dTextMesh CreditPurchases;
    public tk2dTextMesh BonusCredits;
    public tk2dTextMesh Price;

    public tk2dSlicedSprite VIPCard;
    public tk2dSprite VIPCardIcon;

    // Events
    public System.Action OnPurchaseClose;
    public System.Action OnPurchaseComplete;

    private PurchasePackage Offer;

    void Awake()
    {
        if (BuyButton != null)
        {
            // Handlers are attached only for buttons set on the prefab.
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
            { "offerName", "VIPEducation" }
        });
    }
    private void InfoButton_OnClick()
    {
        int growTo = VIPUserEx.CalculateVIPTier(UserManager.Instance.User);
        // The member dialog gets the upgrade view when the computed tier differs from the last
        // tier the user saw.
        bool showUpgrade = growTo != VIPUserEx.LastSeenVIPTier(UserManager.Instance.User);

        UILogic ui = (UILogic)FindObjectOfType(typeof(UILogic));
        VIPMemberDialog member = ui.ShowVIPMemberDialog(showUpgrade, new Vector3(-340, 220, 0), "vipEducation");
        if (member != null)
        {
            gameObject.SetActive(false);
            // Hidden, not closed, so this dialog reappears unchanged once the member dialog
            // closes.
            member.OnDialogClosed += () => { this.gameObject.SetActive(true); };
        }
    }

    public void Init()
    {
        var offers = PlatformConstants.PurchaseManager.GetPackagesForPage("VIPPage", 1);
        if (offers != null && offers.Count > 0)
        {
            Offer = offers[0];
            if (Offer != null && BonusCredits != null)
            {
                BonusCredits.text = "+" + Util.CreditFormat(Offer.GetGrantValue("Credits"), false, false, Util.DecimalFormat.NoDecimals);
            }
            // Uses the next tier up: current tier + 1 indexes the config's tier list.
            var tier = PlatformConstants.GetConfig<VIPConfig>().Tiers[VIPUserEx.CalculateVIPTier(UserManager.Instance.User) + 1];
            if (DailyBonus != null)
            {
                // Fractions become percents, e.g. 0.1 shows "+10%".
                DailyBonus.text = "+" + 100.0f * tier.DailyBonusPercent + "%";
            }
            if (CreditPurchases != null)
            {
                CreditPurchases.text = "+" + (tier.CreditBonusPercent * 100.0f) + "%";
            }

            if (Price != null)
            {
                // Price is divided by 100, so 999 shows "ONLY $9.99".
                Price.text = "ONLY $" + Offer.Price / 100.0f;
            }

            if (TitleText != null)
            {
                // Title, card and icon all derive from the tier name: a tier named "Silver" gives
                // "SILVER VIP!", sprite "SilverCardBg" and icon "Silver_small_icon".
                TitleText.text = tier.Name.ToUpper() + " VIP!";
            }

            if(VIPCard != null)
            {
                VIPCard.SetSprite(tier.Name + "CardBg");
            }

            if (VIPCardIcon != null)
            {
                VIPCardIcon.SetSprite(tier.Name + "_small_icon");
            }

            StatsManager.Instance.LogEvent("offerDialogView", new System.Collections.Generic.Dictionary<string, object>
                {
                    { "offerName", "VIPEducation" }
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
            executor.Init(Offer, "VIPEducation", string.Empty, true);
            // Delegates are combined as they stand at click time; ones assigned to these fields
            // later are not forwarded.
            executor.OnClose += OnPurchaseClose;
            executor.OnSuccess += OnPurchaseComplete;
            ui.DialogManager.Queue(executor, true);
        }

        // The dialog closes and the click is logged whether or not a UILogic was found.
        Close();
        StatsManager.Instance.LogEvent("offerDialogClick", new System.Collections.Generic.Dictionary<string, object>
        {
            { "offerName", "VIPEducation" }
        });
    }
}
