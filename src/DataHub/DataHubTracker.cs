using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;
using Alvario.Modules.Analytics.AppUserInfo;
using Alvario.Modules.Analytics.Interfaces;
using Alvario.Modules.Analytics.EventContainers;

namespace Alvario.Modules.Analytics.DataHub
{
    public class DataHubTracker : AppUserInfoClientBase, IEventTracker
    {        
        private readonly TrackerOptions options;
        private bool isFirst;

        public DataHubTracker(string token, IAnalyticsHttp http = null, TrackerOptions options = null) : base(token, http)
        {
            this.options = options ?? new TrackerOptions();
            isFirst = true;
        }

        public string FromBase64String(string value)
        {
            // The first five characters are dropped before decoding; an input shorter than five
            // characters throws.
            value = value.Substring(5);
            var decode = Convert.FromBase64String(value);
            return Encoding.UTF8.GetString(decode);
        }
     
        public bool Track(string @event, IDictionary<string, object> properties, out object sendData)
        {
            var data = new Dictionary<string, object>(properties);
            // Add throws if the caller's properties already contain a "token" key.
            data.Add("token", token);
            // The service label is attached only to the first event this instance sends; later
            // events carry just the token.
            if (isFirst)
            {
                isFirst = false;
                data.Add("service", "Dependency sma");
            }
            var json = new JavaScriptSerializer().Serialize(data);
            // The GET and POST paths send the same JSON; the hub address comes from the proxy when
            // one is set.
            var response = options.UseGet ? http.Get(DataHubResources.Track(options.ProxyUrl), json) : http.Post(DataHubResources.Track(options.ProxyUrl), json);
            sendData = json;
            // Any reply other than the exact string "OK" counts as a failed delivery.
            return response == "OK";
        }        

        public bool Track(AnalyticsEventContainer @event, out object sendData)
        {
            return Track(@event.Event, @event.Properties, out sendData);
        }

        public bool Track<T>(T @event, out object sendData)
        {
            // T must have a ToAnalyticsEvent extension that turns it into an event container.
            return Track(@event.ToAnalyticsEvent(options.LiteralSerialization), out sendData);
        }
    }    
}
