using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Security.Principal;
using System.Web;
using System.ServiceModel.Web;
using TokenValidator;
using System.Security.Cryptography;
using System.Security.Claims;
using System.IdentityModel.Selectors;
using StringReversalLibrary.Contract;
using StringReversalLibrary.Identity;
namespace StringReversalLibrary
{
    /// <summary>
    /// This class is meant to be hosted on a custom HTTP handler or a service. 
    /// It represents the type that exposes the functionality of the library.
    /// </summary>
    public class ReverseStringTools : IReverseString
    {
        /// <summary>
        /// Token validation and principal attachment run before any reversal, so the logged
        /// identity is the caller's. A null originalString throws when its Length is read.
        /// </summary>
        public string ReverseString(string originalString)
        {
            string holder;

               
                //Pull the token off the incoming request
                holder = WebOperationContext.Current.IncomingRequest.Headers[System.Net.HttpRequestHeader.Authorization];
                //Instiate the token validationlibrary and pass it the token
                var validator = new ACSTokenValidator("<SIGNING_KEY>", "StringReversalInc", "http://localhost/stringservice");
                //if the token is valid then get the claims principle and attach it to the executing thread
                IdentityManager.AttachPrincipal(validator.GetTokenFromHeader(holder));
      
                //reverese the string
                int lenOriginal = originalString.Length;
                // Empty input gives a zero-length array, so the loop is skipped and an empty
                // string is returned.
                var chars = new char[lenOriginal];

                for (int x = 0; x < lenOriginal; x++)
                {
                    // Fills from the end of the string. For "abc" with length 3, x=0 reads index
                    // 2, x=1 reads index 1 and x=2 reads index 0, which gives "cba".
                    chars[x] = originalString[lenOriginal - 1 - x];
                }
                string reversedString = new string(chars);

                OutputResults(originalString, reversedString);
                return reversedString;
        }
        void OutputResults(string originalString, string finalString)
        {
            
            // The name comes from the principal attached for this request. The time is the
            // server's local clock.
            Console.WriteLine(string.Format("Transaction by {0} on {1} : {2}->{3}", Thread.CurrentPrincipal.Identity.Name, DateTime.Now.ToString(), originalString, finalString));
        }
    }
}
