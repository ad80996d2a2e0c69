using Alvario.Modules.Analytics.Interfaces;

namespace Alvario.Modules.Analytics.AppUserInfo
{
    public abstract class AppUserInfoClientBase
    {
        protected IAnalyticsHttp http;
        protected string token;

        /// <summary>
        /// A null http falls back to the built-in web client, so callers can pass their own
        /// transport in tests.
        /// </summary>
        protected AppUserInfoClientBase(string token, IAnalyticsHttp http = null)
        {
            this.http = http ?? new AppUserInfoHttp();
            this.token = token;
        }
    }
}
