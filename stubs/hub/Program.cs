// Stand-in for the analytics hub, which can't be had here: it listens on the prefix given as its
// argument, reads each event that a tracker sends to a path under go/ and prints it.
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Alvario.Stubs.Hub
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add(args.Length > 0 ? args[0] : "http://127.0.0.1:8085/");
            listener.Start();
            Console.WriteLine("Stand-in analytics hub on " + string.Join(" ", listener.Prefixes));
            while (true)
            {
                var context = listener.GetContext();
                var request = context.Request;
                var payload = request.HttpMethod == "POST" ? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd() : request.QueryString["data"];
                var json = request.Url.AbsolutePath.Contains("/go/") ? Read(payload) : null;
                var segments = request.Url.Segments;
                Console.WriteLine("{0} {1} {2}", request.HttpMethod, segments[segments.Length - 1], json == null ? payload : json.ToString(Formatting.None));
                var ok = json is JObject;
                context.Response.StatusCode = ok ? 200 : 400;
                var reply = Encoding.UTF8.GetBytes(ok ? "OK" : "failed");
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// JSON as it is, or else Base64 of gzip (the AppUserInfo form) decoded to JSON; null when neither.
        /// </summary>
        private static JToken Read(string payload)
        {
            try
            {
                return JToken.Parse(payload);
            }
            catch (Exception)
            {
            }
            try
            {
                var compressed = new MemoryStream(Convert.FromBase64String(payload));
                using (var reader = new StreamReader(new GZipStream(compressed, CompressionMode.Decompress), Encoding.UTF8))
                {
                    return JToken.Parse(reader.ReadToEnd());
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
