// Stand-in for the Facebook SDK, a sign-in and payment service that is not on this machine. It
// answers as the service would, on a later frame as over a network: a login grants what it asks
// for and is kept until LogOut, counting only once Init has completed; /me/permissions lists what
// was granted and what a logged-in user refused, me/photos keeps what a logged-in user with
// publish_actions posts, and Canvas.Pay always answers unpaid. MiniJSON hands on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result);
	public enum HttpMethod { GET, POST }

	public interface IResult
	{
		string Error { get; }
		string RawResult { get; }
	}

	public interface ILoginResult : IResult { }
	public interface IGraphResult : IResult { }
	public interface IPayResult : IResult { }

	class Result : ILoginResult, IGraphResult, IPayResult
	{
		public string Error { get; set; }
		public string RawResult { get; set; }
		public override string ToString() { return RawResult; }
	}

	public static class FB
	{
		static readonly HashSet<string> granted = new HashSet<string>();
		static readonly HashSet<string> declined = new HashSet<string>();
		static bool loggedIn;
		public static readonly List<WWWForm> photos = new List<WWWForm>();
		/// <summary>Set only by tests: "cancel" or "error" ends the next login that way.</summary>
		public static string NextLogin;
		/// <summary>Set false only by tests, for a new run of the program.</summary>
		public static bool IsInitialized;

		/// <summary>The kept login counts only once Init has loaded it.</summary>
		public static bool IsLoggedIn { get { return IsInitialized && loggedIn; } }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity, string authResponse)
		{
			Engine.Later(() => { IsInitialized = true; onInitComplete(); });
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }
		public static void LogInWithPublishPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) { LogIn(permissions, callback); }

		static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			string outcome = NextLogin;
			NextLogin = null;
			Debug.Log("FB login asked for " + string.Join(",", permissions));
			Engine.Later(() =>
			{
				if (outcome == null)
				{
					loggedIn = true;
					granted.UnionWith(permissions);
					declined.ExceptWith(permissions);
				}
				else if (outcome == "cancel" && IsLoggedIn)
					declined.UnionWith(permissions);
				callback(new Result { Error = outcome == "error" ? "login failed" : null, RawResult = outcome ?? "{\"granted\":\"" + string.Join(",", granted) + "\"}" });
			});
		}

		public static void LogOut()
		{
			loggedIn = false;
			granted.Clear();
			declined.Clear();
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback, WWWForm formData)
		{
			Result result = new Result();
			if (query == "/me/permissions")
				result.RawResult = "{\"data\":[" + string.Join(",", granted.Select(p => Permission(p, "granted")).Concat(declined.Select(p => Permission(p, "declined")))) + "]}";
			else if (query == "me/photos" && granted.Contains("publish_actions"))
			{
				photos.Add(formData);
				result.RawResult = "{\"id\":\"" + photos.Count + "\"}";
			}
			else
				result.Error = result.RawResult = "(#200) " + query + " needs a login with publish_actions";
			Engine.Later(() => callback(result));
		}

		static string Permission(string name, string status) { return "{\"permission\":\"" + name + "\",\"status\":\"" + status + "\"}"; }

		public static class Canvas
		{
			public static void Pay(string product, string action, int quantity, int? quantityMin, int? quantityMax, string requestId, string pricepointId, string testCurrency, FacebookDelegate<IPayResult> callback)
			{
				Debug.Log("Canvas.Pay " + product);
				Engine.Later(() => callback(new Result { Error = "unpaid", RawResult = "{\"status\":\"unpaid\"}" }));
			}
		}
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		/// <summary>Objects as Dictionary&lt;string, object&gt;, arrays as List&lt;object&gt;.</summary>
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			using (JsonDocument document = JsonDocument.Parse(json)) return Convert(document.RootElement);
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object: return e.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return e.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
