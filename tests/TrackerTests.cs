using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using Alvario.Modules.Analytics.AppUserInfo;
using Alvario.Modules.Analytics.DataHub;
using Alvario.Modules.Analytics.EventContainers;
using Alvario.Modules.Analytics.Interfaces;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Alvario.Modules.Analytics.Tests
{
    public class PlanChosen
    {
        public string PlanName { get; set; }
    }

    public class TrackerTests
    {
        private class RecordingHttp : IAnalyticsHttp
        {
            public string Reply = "OK";
            public readonly List<string[]> Calls = new List<string[]>();

            public string Get(string uri, string query)
            {
                Calls.Add(new[] { "GET", uri, query });
                return Reply;
            }

            public string Post(string uri, string body)
            {
                Calls.Add(new[] { "POST", uri, body });
                return Reply;
            }
        }

        private static Dictionary<string, object> Properties()
        {
            return new Dictionary<string, object> { { "plan", "pro" } };
        }

        [Fact]
        public void DataHubSendsPropertiesWithTokenAndServiceOnFirstEventOnly()
        {
            var http = new RecordingHttp();
            var tracker = new DataHubTracker("secret", http);
            object sendData;

            Assert.True(tracker.Track("Opened", Properties(), out sendData));
            Assert.Equal(new[] { "POST", DataHubResources.Track(), (string) sendData }, http.Calls[0]);
            var json = JObject.Parse((string) sendData);
            Assert.Equal("pro", (string) json["plan"]);
            Assert.Equal("secret", (string) json["token"]);
            Assert.NotNull(json["service"]);

            tracker.Track("Opened", Properties(), out sendData);
            Assert.Null(JObject.Parse((string) sendData)["service"]);

            http.Reply = "failed";
            var options = new TrackerOptions { UseGet = true, ProxyUrl = "http://127.0.0.1:1/" };
            Assert.False(new DataHubTracker("secret", http, options).Track("Opened", Properties(), out sendData));
            Assert.Equal(new[] { "GET", "http://127.0.0.1:1/go/DATAHUB_TRACK_ENDPOINT_ID", (string) sendData }, http.Calls[2]);
        }

        [Fact]
        public void DataHubTypedObjectNamesFollowLiteralSerialization()
        {
            var http = new RecordingHttp();
            object sendData;

            new DataHubTracker("secret", http, new TrackerOptions { LiteralSerialization = true }).Track(new PlanChosen { PlanName = "pro" }, out sendData);
            Assert.Equal("pro", (string) JObject.Parse((string) sendData)["PlanName"]);

            new DataHubTracker("secret", http).Track(new PlanChosen { PlanName = "pro" }, out sendData);
            Assert.Equal("pro", (string) JObject.Parse((string) sendData)["Plan Name"]);
            Assert.Equal("Plan Chosen", new PlanChosen().ToAnalyticsEvent(false).Event);
        }

        [Fact]
        public void AppUserInfoSendsCompressedProperties()
        {
            var http = new RecordingHttp();
            object sendData;

            Assert.True(new AppUserInfoTracker("secret", http).Track("Opened", Properties(), out sendData));
            Assert.Equal(new[] { "POST", AppUserInfoResources.Track(), (string) sendData }, http.Calls[0]);
            var compressed = new MemoryStream(Convert.FromBase64String((string) sendData));
            using (var reader = new StreamReader(new GZipStream(compressed, CompressionMode.Decompress)))
            {
                Assert.Equal(JObject.FromObject(Properties()), JObject.Parse(reader.ReadToEnd()));
            }
        }

        [Fact]
        public void FromBase64StringDecodesDataPrefixedText()
        {
            var value = "data=" + Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("héllo"));
            Assert.Equal("héllo", new DataHubTracker("secret").FromBase64String(value));
            Assert.Equal("héllo", new AppUserInfoTracker("secret").FromBase64String(value));
        }
    }
}
