using UnityEngine;

/// <summary>
/// Shows the player's VIP tier; shown for an upgrade, it marks that tier as seen.
/// </summary>
public class VIPMemberDialog : DialogView
{
    public tk2dUIItem CloseButton;
    public tk2dTextMesh TierText;

    void Awake()
    {
        CloseButton.OnClick += Close;
    }

    public void Init(bool upgrade)
    {
        User user = UserManager.Instance.User;
        int tier = VIPUserEx.CalculateVIPTier(user);
        TierText.text = PlatformConstants.GetConfig<VIPConfig>().Tiers[tier].Name.ToUpper() + " VIP";
        if (upgrade)
        {
            user.LastSeenVIPTier = tier;
        }
    }
}
