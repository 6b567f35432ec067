namespace Talvirio.Api.Requests {
	/// <summary>
	/// The HTTP verbs, named as they are sent.
	/// </summary>
	public enum TalvirioVerb {
		GET,
		POST
	}
}
