using System.IO;
using System.Net;
using System.Text;
using System.Web;
using Alvario.Modules.Analytics.Interfaces;

namespace Alvario.Modules.Analytics.AppUserInfo
{
    public class AppUserInfoHttp : IAnalyticsHttp
    {
        private string GetUserAgent => "DependencyInfo";

        public string Get(string uri, string query)
        {
            var response = WebRequest.Create(uri + "?data=" + HttpUtility.UrlEncode(query)).GetResponse();
            var stream = response.GetResponseStream();
            if (stream != null)
            {
                var reader = new StreamReader(stream);
                return reader.ReadToEnd();
            }
            // Null means the response had no body, which the trackers treat as a failure.
            return null;
        }

        public string Post(string uri, string body)
        {
            var request = (HttpWebRequest) WebRequest.Create(uri);
            request.Method = "POST";
            request.ContentType = "application/json";
            request.UserAgent = GetUserAgent;
            request.KeepAlive = false;
            // The declared length is counted in UTF-8 bytes, matching what the writer sends.
            request.ContentLength = Encoding.UTF8.GetByteCount(body);

            using (var streamWriter = new StreamWriter(request.GetRequestStream()))
            {
                streamWriter.Write(body);
            }

            var response = (HttpWebResponse) request.GetResponse();
            // Any status other than 200 throws, so callers see an exception rather than a false
            // result.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                throw new HttpException((int) response.StatusCode, response.StatusDescription);
            }

            response.Close();

            // The status was already checked above, so this path returns "OK" whenever it is
            // reached.
            if (response.StatusCode != HttpStatusCode.OK)
            {
                return "failed";
            }

            return "OK";
        }
    }
}
