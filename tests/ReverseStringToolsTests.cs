/*
 * Checks end to end that the hosted service reverses input for a correctly signed caller and logs
 * the transaction, and that it refuses an altered token.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.ServiceModel.Web;
using StringReversalLibrary;
using Xunit;

public class ReverseStringToolsTests
{
    const string url = "http://localhost:8765/ReverseString?originalString=";

    [Fact]
    public void ReversesForASignedCallerAndRefusesAForgedToken()
    {
        var stub = new ProcessStartInfo("sh", "../../../../stubs/token alice") { RedirectStandardOutput = true, UseShellExecute = false };
        // A shell stub prints a token for alice, which is sent as the Authorization header.
        string token = Process.Start(stub).StandardOutput.ReadToEnd().Trim();
        var log = new StringWriter();
        Console.SetOut(log);
        new WebServiceHost(typeof(ReverseStringTools), new Uri("http://localhost:8765")).Open();
        var client = new WebClient();
        client.Headers["Authorization"] = token;
        Assert.Contains(">cba<", client.DownloadString(url + "abc"));
        Assert.Matches("Transaction by alice on .* : abc->cba", log.ToString());
        // Renaming the caller changes the signed text but not the signature, so the request must
        // fail and leave no log entry.
        client.Headers["Authorization"] = token.Replace("alice", "mallory");
        Assert.Throws<WebException>(() => client.DownloadString(url + "xyz"));
        Assert.DoesNotContain("xyz", log.ToString());
    }
}
