using String = System.String;
using Alvario.Common.GZip;
using Alvario.Modules.Analytics.EventContainers;
using Alvario.Modules.Analytics.Interfaces;
using Newtonsoft.Json;
using System.Linq;
using System.Collections.Generic;
using System.Web;

namespace Alvario.Modules.Analytics.AppUserInfo
{
    public class AppUserInfoTracker : AppUserInfoClientBase, IEventTracker
    {
        private readonly TrackerOptions options;
        private bool isFirst;

        public AppUserInfoTracker(string token, IAnalyticsHttp http = null, TrackerOptions options = null) : base(token, http)
        {
            this.options = options ?? new TrackerOptions();
            isFirst = true;
        }

        public string FromBase64String(String value)
        {
            value = value.Substring(5);
            var decode = System.Convert.FromBase64String(value);
            return System.Text.Encoding.UTF8.GetString(decode);
        }

        public bool Track(String @event, IDictionary<string, object> properties, out object sendData)
        {
            var data = new Dictionary<string, object>(properties);
            // Only the caller's properties are serialized, with no token or service label, then
            // compressed before sending.
            var json = JsonConvert.SerializeObject(properties, Formatting.Indented);
            var dataStr = StringCompressor.CompressString(json);
            var response = options.UseGet ? http.Get(AppUserInfoResources.Track(options.ProxyUrl), dataStr) : http.Post(AppUserInfoResources.Track(options.ProxyUrl), dataStr);
            // The compressed string is reported back, not the readable JSON.
            sendData   = dataStr;
            return response == "OK";
        }

        public bool Track(AnalyticsEventContainer @event, out object sendData)
        {
            return Track(@event.Event, @event.Properties, out sendData);
        }

        public bool Track<T>(T @event, out object sendData)
        {
            return Track(@event.ToAnalyticsEvent(options.LiteralSerialization), out sendData);
        }

        private string ConvertPostDataToString(Dictionary<string, object> postData)
        {
            // Builds key=value pairs joined by "&", URL-encoding the values only; a null value
            // throws.
            return postData.Aggregate("", (data, next) => string.Format("{0}{1}={2}&", data, next.Key, HttpUtility.UrlEncode(next.Value.ToString()))).TrimEnd('&');
        }
    }
}
