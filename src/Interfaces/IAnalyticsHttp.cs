namespace Alvario.Modules.Analytics.Interfaces
{
    /// <summary>
    /// Both methods return the response text; trackers treat "OK" as success.
    /// </summary>
    public interface IAnalyticsHttp
    {
        string Get(string uri, string query);
        string Post(string uri, string body);
    }
}
