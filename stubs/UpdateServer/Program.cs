// Stand-in for the update server that VersionCheckManager asks, which can't be had here.
// GET .../check/version/?id=ID answers the version that the versions file holds for ID
// (one "id=version" line each); any other id or path gets 404.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace UpdateServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            if (args.Length < 1 || args.Length > 2)
            {
                Console.Error.WriteLine("usage: UpdateServer.exe VERSIONS_FILE [PORT]   (port 80 by default)");
                return 2;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + (args.Length > 1 ? args[1] : "80") + "/");
            listener.Start();
            Console.WriteLine("Update server stand-in listening on " + listener.Prefixes.First());
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string id = context.Request.QueryString["id"];
                string version = context.Request.Url.AbsolutePath.EndsWith("/check/version/") && id != null
                    ? FindVersion(args[0], id)
                    : null;
                context.Response.StatusCode = version == null ? 404 : 200;
                byte[] body = Encoding.ASCII.GetBytes(version ?? "");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Reads the file on each request, so it can be edited while the server runs.
        /// </summary>
        private static string FindVersion(string versionsFile, string id)
        {
            return File.ReadLines(versionsFile)
                .Select(line => line.Split(new[] { '=' }, 2))
                .Where(parts => parts.Length == 2 && parts[0].Trim() == id)
                .Select(parts => parts[1].Trim())
                .FirstOrDefault();
        }
    }
}
