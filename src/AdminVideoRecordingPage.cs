/// <summary>
/// Placeholder page: it shows its title and draws no elements of its own.
/// </summary>
public class AdminVideoRecordingPage : AdminPage
{
    public AdminVideoRecordingPage(AdminController controller) : base(controller)
    {
    }

    protected override string GetTitle()
    {
        return "Video Recording";
    }

    protected override void Draw()
    {
    }
}
