using System.Collections.Generic;

namespace Alvario.Modules.Analytics.EventContainers
{
    public class AnalyticsEventContainer
    {
        public string Event { get; set; }
        public IDictionary<string, object> Properties { get; set; }
    }
}
