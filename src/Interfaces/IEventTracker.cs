using System.Collections.Generic;
using Alvario.Modules.Analytics.EventContainers;

namespace Alvario.Modules.Analytics.Interfaces
{
    /// <summary>
    /// Each overload reports delivery success and returns the payload it sent through sendData.
    /// </summary>
    public interface IEventTracker
    {
        bool Track(string @event, IDictionary<string, object> properties, out object sendData);

        bool Track(AnalyticsEventContainer @event, out object sendData);

        bool Track<T>(T @event, out object sendData);
    }
}
