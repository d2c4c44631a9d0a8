/*
 * Validates a token taken from an authorization header and turns its fields into claims. The
 * constructor fixes the HMAC key, trusted issuer and trusted audience. GetTokenFromHeader then
 * checks the signature, issuer, audience and expiry before building a principal.
 */
using System;
using System.Linq;
using System.Security.Claims;
using System.Security.Cryptography;
using System.Text;
using System.Web;
namespace TokenValidator
{
    //checks a simple web token and returns its pairs as claims
    public class ACSTokenValidator
    {
        string signingKey, trustedIssuer, trustedAudience;

        public ACSTokenValidator(string signingKey, string trustedIssuer, string trustedAudience)
        {
            this.signingKey = signingKey;
            this.trustedIssuer = trustedIssuer;
            this.trustedAudience = trustedAudience;
        }

        public ClaimsPrincipal GetTokenFromHeader(string header)
        {
            // The token is the text after the first double quote, up to the next one.
            string token = header.Split('"')[1];
            var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(signingKey));
            // The signature is computed only over the text before "&HMACSHA256=".
            string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(token.Remove(token.IndexOf("&HMACSHA256=")))));
            var pairs = HttpUtility.ParseQueryString(token);
            // Any mismatch rejects the token, as does an ExpiresOn value (in Unix seconds) earlier
            // than now.
            if (signature != pairs["HMACSHA256"] || pairs["Issuer"] != trustedIssuer || pairs["Audience"] != trustedAudience
                || long.Parse(pairs["ExpiresOn"]) < DateTimeOffset.UtcNow.ToUnixTimeSeconds())
            {
                throw new UnauthorizedAccessException();
            }
            // Every parsed field, the signature included, becomes a claim named by its key.
            return new ClaimsPrincipal(new ClaimsIdentity(pairs.AllKeys.Select(key => new Claim(key, pairs[key]))));
        }
    }
}
