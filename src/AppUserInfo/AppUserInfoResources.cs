namespace Alvario.Modules.Analytics.AppUserInfo
{
    public static class AppUserInfoResources
    {
        public static string DataHubUrl => "https://analytics-hub.example/api/analytics/calls/";

        public static string Engage(string proxy = null)
        {
            return (proxy ?? DataHubUrl) + "go/ENGAGE_ENDPOINT_ID";
        }

        /// <summary>
        /// Only the final path segment differs from the DataHub track endpoint; the base and proxy
        /// rules are the same.
        /// </summary>
        public static string Track(string proxy = null)
        {
            return (proxy ?? DataHubUrl) + "go/APPUSERINFO_TRACK_ENDPOINT_ID";
        }
    }
}
