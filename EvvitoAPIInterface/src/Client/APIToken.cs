/*
 * Holds a bearer token with its expiry and a refresh token. CheckValid throws when the token is
 * null, empty or past TokenExpiryTime compared with UTC now, and IsValid returns the same test as
 * a bool.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Evvito.API.Interface.Client
{
	public class APIToken
	{
		public string BearerToken { get; set; }
		public DateTime TokenExpiryTime { get; set; }
		//Used to revalidate access to the API
		public string refreshToken{get;set;}

		public void CheckValid()
		{
			if (BearerToken == null || BearerToken == "" )
			{
				throw new Exception("Bearer Token must be set");
			}

			if (TokenExpiryTime < DateTime.UtcNow)
			{
				throw new Exception("Token has expired");
			}
		}

        public bool IsValid()
        {
			return (BearerToken != null &&  BearerToken != "" && !(TokenExpiryTime < DateTime.UtcNow));
		}
	}
}
