/*
 * Sends requests to the game server and reports each outcome to a handler. The public methods wrap
 * a request with its verb, its table of expected status codes and response types, whether it
 * carries the session token, and a timeout. Send then starts Run on the coroutine runner. Run
 * builds the HTTP message, sends it on the shared HttpClient through Fetch and waits for the task
 * without blocking the frame. It then calls exactly one of OnTimeout, OnError or OnSuccess.
 */
using System;
using System.Collections;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Talvirio.Api.Requests;
using Talvirio.Api.Responses;

namespace Talvirio.Api {
	/// <summary>
	/// Sends requests to the server as camelCase JSON, to the route named after the request, and
	/// hands the answer to the handler from a coroutine.
	/// </summary>
	public class TalvirioApi {
		private const float TimeOut = 5f;
		private static readonly HttpClient s_client = new HttpClient();
		private readonly string m_serverUrl;

		public TalvirioApi(string serverUrl) {
			m_serverUrl = serverUrl;
		}

		public void GetNetworkConfig(TalvirioHandler handler) {
			Send(new TalvirioStandardWrapper(TalvirioVerb.GET, new NetworkConfigRequest(), NetworkConfigRequest.Responses, false, TimeOut), handler);
		}

		public void RocketIdentify(RocketIdentifyRequest request, TalvirioHandler handler) {
			Send(new TalvirioStandardWrapper(TalvirioVerb.POST, request, RocketIdentifyRequest.Responses, false, TimeOut), handler);
		}

		public void Send(ITalvirioRequestWrapper wrapper, TalvirioHandler handler) {
			UnityRunner.Instance.StartCoroutine(Run(wrapper, handler));
		}

		/// <summary>
		/// The timeout counts real seconds; the task is polled once a frame.
		/// </summary>
		private IEnumerator Run(ITalvirioRequestWrapper wrapper, TalvirioHandler handler) {
			// Every "Request" in the class name is removed, so RocketIdentifyRequest gives the
			// route "RocketIdentify". That route is appended straight to the server URL, which
			// must end with its own separator.
			string route = wrapper.Request.GetType().Name.Replace("Request", "");
			HttpRequestMessage message = new HttpRequestMessage(new HttpMethod(wrapper.Verb.ToString()), m_serverUrl + route);
			if (wrapper.Verb != TalvirioVerb.GET) {
				message.Content = new StringContent(JsonConvert.SerializeObject(wrapper.Request, TalvirioConfig.JsonSettings), Encoding.UTF8, "application/json");
			}
			if (wrapper.IsAuthenticated) {
				message.Headers.Add("X-Session-Token", RocketNetwork.SessionToken);
			}
			// The token covers both sending and reading the body.
			Task<(int Code, string Body)> task = Fetch(message, new CancellationTokenSource(TimeSpan.FromSeconds(wrapper.TimeOut)).Token);
			while (!task.IsCompleted) {
				yield return null;
			}

			Type type;
			// An ended token makes the awaited call throw a cancellation, which leaves the task
			// canceled rather than faulted.
			if (task.IsCanceled) {
				handler.OnTimeout(new ErrorResponse(408, "No answer within " + wrapper.TimeOut + " seconds"));
			} else if (task.IsFaulted) {
				handler.OnError(new ErrorResponse(0, task.Exception.GetBaseException().Message));
			} else if (!wrapper.Responses.TryGetValue(task.Result.Code, out type)) {
				handler.OnError(new ErrorResponse(task.Result.Code, task.Result.Body));
			} else if (task.Result.Code == 204) {
				handler.OnSuccess(new NoContentResponse());
			} else {
				handler.OnSuccess((ITalvirioResponse) JsonConvert.DeserializeObject(task.Result.Body, type, TalvirioConfig.JsonSettings));
			}
		}

		private static async Task<(int Code, string Body)> Fetch(HttpRequestMessage message, CancellationToken token) {
			using (HttpResponseMessage response = await s_client.SendAsync(message, token)) {
				return ((int) response.StatusCode, await response.Content.ReadAsStringAsync(token));
			}
		}
	}
}
