/// <summary>
/// Spaces out the ads of one hook: after an ad, none for ThrottleTime minutes. The time of the
/// last ad is kept in User.Dates under GetThrottleDateKey().
/// </summary>
public class AdThrottle
{
	public string Name;
	public int ThrottleTime;

	public string GetThrottleDateKey()
	{
		return "AdThrottle_" + Name;
	}
}
