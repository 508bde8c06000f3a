// Stand-in for a web browser, a host program this machine lacks. It fetches the URL it is given,
// as a browser follows the shop's order link, prints the page's text and does nothing more.
// start.sh registers it in Mono's registry as the http open command (Page7Shopping reads it).
//
// Usage: mono browser.exe <url>
using System;
using System.Net;

namespace BrowserStandIn
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: browser.exe <url>");
                return 2;
            }
            using (WebClient lClient = new WebClient())
                Console.WriteLine(lClient.DownloadString(args[0]));
            return 0;
        }
    }
}
