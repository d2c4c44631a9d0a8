/*
 * Opens a web host for ReverseStringTools at the address given as the first argument, then sleeps
 * forever to keep it running.
 */
using System;
using System.ServiceModel.Web;
using System.Threading;
namespace StringReversalLibrary
{
    class Program
    {
        static void Main(string[] args)
        {
            new WebServiceHost(typeof(ReverseStringTools), new Uri(args[0])).Open();
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
