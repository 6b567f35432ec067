/// <summary>
/// Placeholder page: it shows its title and draws no elements of its own.
/// </summary>
public class AdminScratchersPage : AdminPage
{
    public AdminScratchersPage(AdminController controller) : base(controller)
    {
    }

    protected override string GetTitle()
    {
        return "Scratchers";
    }

    protected override void Draw()
    {
    }
}
