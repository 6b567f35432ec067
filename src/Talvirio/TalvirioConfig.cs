using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Talvirio {
	/// <summary>
	/// The client's settings: this app's id and the server's URL, given by whoever starts the
	/// client.
	/// </summary>
	public class TalvirioConfig {
		public static string LocalFileCachePath { get { return Path.Combine(Application.persistentDataPath, "Talvirio.json"); } }

		/// <summary>
		/// Property names go camelCase on the wire; dictionary keys, such as experiment names, stay
		/// as they are.
		/// </summary>
		public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings {
			ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() }
		};

		public string AppId { get; set; }
		public string ServerUrl { get; set; }
	}
}
