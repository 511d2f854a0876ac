// Stand-in for Facebook.Unity.AccessToken (Facebook SDK for Unity): the token of the logged-in user.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public AccessToken(string tokenString, string userId, DateTime expirationTime, IEnumerable<string> permissions)
		{
			this.TokenString = tokenString;
			this.UserId = userId;
			this.ExpirationTime = expirationTime;
			this.Permissions = permissions != null ? permissions.ToList() : new List<string>();
		}

		/// <summary>
		/// Nothing in this stub ever sets it, so it stays null, whereas the SDK fills it once a
		/// login succeeds.
		/// </summary>
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		public string UserId { get; private set; }

		public DateTime ExpirationTime { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }

		public string ToJson()
		{
			var dictionary = new Dictionary<string, object>();
			dictionary["opened"] = true;
			dictionary["access_token"] = this.TokenString;
			dictionary["expiration_timestamp"] = new DateTimeOffset(this.ExpirationTime.ToUniversalTime()).ToUnixTimeSeconds().ToString();
			dictionary["user_id"] = this.UserId;
			dictionary["permissions"] = string.Join(",", this.Permissions);
			return MiniJSON.Json.Serialize(dictionary);
		}
	}
}
