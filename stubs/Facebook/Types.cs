// Stand-in for the Facebook SDK for Unity's result interfaces, delegates, HttpMethod and
// AccessToken (Facebook.Unity): the members the game reads.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	/// <summary>
	/// In this stub, HttpMethod has only GET, while the Facebook SDK's also has POST and DELETE.
	/// </summary>
	public enum HttpMethod
	{
		GET
	}

	public interface IResult
	{
		bool Cancelled { get; }

		string Error { get; }

		string RawResult { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
		Texture2D Texture { get; }
	}

	public interface IAppRequestResult : IResult
	{
	}

	public class AccessToken
	{
		internal AccessToken(string userId, string tokenString, IEnumerable<string> permissions)
		{
			this.UserId = userId;
			this.TokenString = tokenString;
			this.Permissions = permissions;
		}

		public static AccessToken CurrentAccessToken { get; internal set; }

		public string UserId { get; private set; }

		public string TokenString { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }
	}
}
