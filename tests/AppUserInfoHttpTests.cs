using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Alvario.Modules.Analytics.AppUserInfo;
using Xunit;

namespace Alvario.Modules.Analytics.Tests
{
    public class AppUserInfoHttpTests
    {
        [Fact]
        public void PostsBodyAndGetsEncodedDataFromListener()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var prefix = "http://127.0.0.1:" + ((IPEndPoint) probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var received = new List<string>();
            using (var listener = new HttpListener())
            {
                listener.Prefixes.Add(prefix);
                listener.Start();
                var server = Task.Run(() =>
                {
                    for (var i = 0; i < 2; i++)
                    {
                        var context = listener.GetContext();
                        var request = context.Request;
                        received.Add(request.HttpMethod + " " + (request.HttpMethod == "POST" ? new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd() : request.QueryString["data"]));
                        var reply = Encoding.UTF8.GetBytes("seen " + i);
                        context.Response.OutputStream.Write(reply, 0, reply.Length);
                        context.Response.Close();
                    }
                });
                var http = new AppUserInfoHttp();

                Assert.Equal("OK", http.Post(prefix + "go/X", "{\"city\":\"Zürich\"}"));
                Assert.Equal("seen 1", http.Get(prefix + "go/X", "{\"a\":\"b c+d&e\"}"));
                Assert.True(server.Wait(5000));
            }
            Assert.Equal(new[] { "POST {\"city\":\"Zürich\"}", "GET {\"a\":\"b c+d&e\"}" }, received);
        }
    }
}
