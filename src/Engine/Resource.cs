namespace Engine
{
	/// <summary>
	/// An amount of one named currency or item, such as Credits or FreeSpin.
	/// </summary>
	public class Resource
	{
		public string Name { get; set; }
		public double Count { get; set; }
	}
}
