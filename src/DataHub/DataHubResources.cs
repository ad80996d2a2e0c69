namespace Alvario.Modules.Analytics.DataHub
{
    /// <summary>
    /// Builds the hub endpoint addresses; a proxy address, when given, replaces the default base
    /// URL entirely.
    /// </summary>
    public static class DataHubResources
    {
        public static string DataHubUrl => "https://analytics-hub.example/api/analytics/calls/";

        public static string Engage(string proxy = null)
        {
            return (proxy ?? DataHubUrl) + "go/ENGAGE_ENDPOINT_ID";
        }
        public static string Track(string proxy = null)
        {
            return (proxy ?? DataHubUrl) + "go/DATAHUB_TRACK_ENDPOINT_ID";
        }
    }    
}
