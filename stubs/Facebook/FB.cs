// Stand-in for the Facebook SDK for Unity's Facebook.Unity.FB: there is no Facebook here, so each
// call is logged and answered at once. Sign-in signs in the account named by SDK_ACCOUNT (token
// SDK_TOKEN); without one it answers cancelled. Graph queries answer as for an account with no
// data: an edge ("/me/likes/...") is an empty list and a node ("/page") holds only its id. An app
// request has nobody to go to, so it answers cancelled.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public sealed class FB
	{
		public static bool IsInitialized { get; private set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
		{
			Debug.Log("FB.Init");
			IsInitialized = true;
			onInitComplete();
		}

		public static void ActivateApp()
		{
			Debug.Log("FB.ActivateApp");
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
		{
			Debug.Log("FB.LogInWithReadPermissions " + string.Join(",", permissions));
			string account = Environment.GetEnvironmentVariable("SDK_ACCOUNT");
			if (string.IsNullOrEmpty(account))
			{
				callback(new Result(string.Empty, true));
				return;
			}
			AccessToken.CurrentAccessToken = new AccessToken(account, Environment.GetEnvironmentVariable("SDK_TOKEN") ?? string.Empty, new List<string>(permissions));
			callback(new Result(string.Empty, false));
		}

		public static void LogOut()
		{
			Debug.Log("FB.LogOut");
			AccessToken.CurrentAccessToken = null;
		}

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
		{
			Debug.Log("FB.API " + method + " " + query);
			string path = query.Split('?')[0].Trim('/');
			callback(new Result(path.Contains("/") ? "{\"data\":[]}" : "{\"id\":\"" + path + "\"}", false));
		}

		public static void AppRequest(string message, IEnumerable<string> to, IEnumerable<object> filters, IEnumerable<string> excludeIds, int? maxRecipients, string data, string title, FacebookDelegate<IAppRequestResult> callback)
		{
			Debug.Log("FB.AppRequest " + message + " title=" + title + " filters=" + string.Join(",", filters) + " data=" + data);
			callback(new Result(string.Empty, true));
		}

		private class Result : ILoginResult, IGraphResult, IAppRequestResult
		{
			public Result(string rawResult, bool cancelled)
			{
				this.RawResult = rawResult;
				this.Cancelled = cancelled;
			}

			public bool Cancelled { get; private set; }

			public string Error { get { return null; } }

			public string RawResult { get; private set; }

			public Texture2D Texture { get { return null; } }
		}
	}
}
