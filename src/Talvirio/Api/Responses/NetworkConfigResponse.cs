/*
 * Carries the network config payload: a file version, shared experiments and per-platform lists.
 * Only the experimentsAndroid list is kept, in PlatformExperiments, which is skipped on
 * serialization; the Amazon and iOS setters discard their input. Each experiment is either Fixed,
 * returning Value, or Split, where Value is passed with a hash to Util.ModBytes, and its white and
 * black lists are matched against the app id.
 */
using System;
using Newtonsoft.Json;

namespace Talvirio.Api.Responses
{
    public struct NetworkConfigResponse : ITalvirioResponse
    {
        public int FileVersion { get; set; }
        public NetworkExperiment[] Experiments { get; set; }

        [JsonIgnore]
        public NetworkExperiment[] PlatformExperiments { get; private set; }

        [JsonProperty("experimentsAmazon")]
        public NetworkExperiment[] ExperimentsAmazon {
            // ReSharper disable once ValueParameterNotUsed
            set {
            }
        }

        [JsonProperty("experimentsAndroid")]
        public NetworkExperiment[] ExperimentsAndroid {
            set { this.PlatformExperiments = value; }
        }

        [JsonProperty("experimentsIOS")]
        public NetworkExperiment[] ExperimentsIOS {
            // ReSharper disable once ValueParameterNotUsed
            set { }
        }

        public struct NetworkExperiment
        {
            public string Name { get; set; }
            public ExperimentType Type { get; set; }
            public int Value { get; set; }
            public string Salt { get; set; }
            public string[] WhiteList { get; set; }
            public string[] BlackList { get; set; }

            public enum ExperimentType
            {
                Split,
                Fixed
            }
        }
    }
}
