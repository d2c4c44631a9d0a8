/*
 * Makes a claims principal the current thread's principal, so code running later on that thread
 * can read it.
 */
using System.Security.Claims;
using System.Threading;
namespace StringReversalLibrary.Identity
{
    public static class IdentityManager
    {
        public static void AttachPrincipal(ClaimsPrincipal principal)
        {
            Thread.CurrentPrincipal = principal;
        }
    }
}
