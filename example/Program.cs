using System;
using System.Collections.Generic;
using Alvario.Modules.Analytics;
using Alvario.Modules.Analytics.AppUserInfo;
using Alvario.Modules.Analytics.DataHub;
using Alvario.Modules.Analytics.Interfaces;

namespace Alvario.Example
{
    public class PlanChosen
    {
        public string PlanName { get; set; }
        public int Seats { get; set; }
    }

    public static class Program
    {
        /// <summary>
        /// Sends one event with properties and one typed event through each tracker to the hub
        /// address given as the argument.
        /// </summary>
        public static void Main(string[] args)
        {
            var options = new TrackerOptions { ProxyUrl = args[0] };
            var trackers = new IEventTracker[] { new DataHubTracker("example-token", null, options), new AppUserInfoTracker("example-token", null, options) };
            foreach (var tracker in trackers)
            {
                object sendData;
                var result = tracker.Track("App Started", new Dictionary<string, object> { { "version", "1.0" } }, out sendData);
                Console.WriteLine("{0} {1} {2}", tracker.GetType().Name, result, sendData);
                result = tracker.Track(new PlanChosen { PlanName = "Pro", Seats = 3 }, out sendData);
                Console.WriteLine("{0} {1} {2}", tracker.GetType().Name, result, sendData);
            }
        }
    }
}
