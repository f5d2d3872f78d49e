/*
 * Fetches a URI and returns the HTTP status code and the body, joined by an underscore, through
 * the ref parameter.
 */
using System.IO;
using System.Net;

namespace ClaimSearchINFO
{
    public class APIRequest
    {
        public void callApi(string uri, ref string response)
        {
            HttpWebResponse res;
            try
            {
                res = (HttpWebResponse)WebRequest.Create(uri).GetResponse();
            }
            catch (WebException ex) when (ex.Response != null)
            {
                // Error responses are read like successes, and a failure that has no response
                // propagates.
                res = (HttpWebResponse)ex.Response;
            }
            using (res)
            using (StreamReader reader = new StreamReader(res.GetResponseStream()))
            {
                response = (int)res.StatusCode + "_" + reader.ReadToEnd();
            }
        }
    }
}
