/*
 * End-to-end tests post a claim number as JSON to the running service, check the first
 * deserialized entry, and read the ServiceLog table directly to confirm that both the inbound
 * request and the claims API call were logged. Other traffic logged during a test can displace the
 * two newest rows that the check relies on.
 */
using System.Collections.Generic;
using System.Net;
using System.Web.Script.Serialization;
using MySqlConnector;
using Xunit;

namespace ClaimSearchINFO.Tests
{
    // Needs the service as start.sh runs it: nginx, mono-fastcgi-server4, the claims API stand-in and MariaDB.
    public class ServiceTests
    {
        private const string Url = "http://127.0.0.1:8080/Service1.svc/ESB_claimsearch";
        private const string LogDatabase = "Server=127.0.0.1;Database=ClaimSearchINFO;User ID=claimsearch;Password=claimsearch";

        private static claimResponse Search(string claimNumber)
        {
            using (WebClient client = new WebClient())
            {
                client.Headers[HttpRequestHeader.ContentType] = "application/json";
                // The claim number goes into the JSON unescaped, so it must hold no quotes or
                // backslashes.
                string json = client.UploadString(Url, "{\"claimNumber\":\"" + claimNumber + "\"}");
                return new JavaScriptSerializer().Deserialize<ClaimSerachResponse>(json).Response[0];
            }
        }

        // The two newest ServiceLog rows, oldest first: RequestUri, RequestMessage, ResMessage.
        private static List<string[]> LastTwoLogRows()
        {
            List<string[]> rows = new List<string[]>();
            using (MySqlConnection con = new MySqlConnection(LogDatabase))
            {
                con.Open();
                // This takes the newest two rows by Id, and with fewer rows the test's indexing
                // fails.
                MySqlCommand cmd = new MySqlCommand("SELECT RequestUri, RequestMessage, ResMessage FROM ServiceLog ORDER BY Id DESC LIMIT 2", con);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Inserting at the front turns the descending read into oldest-first
                        // order.
                        rows.Insert(0, new[] { reader.GetString(0), reader.GetString(1), reader.GetString(2) });
                    }
                }
            }
            return rows;
        }

        [Fact]
        public void ClaimSearchMapsTheClaimAndLogsBothCalls()
        {
            claimResponse claim = Search("CL1001");

            Assert.Equal("CL1001", claim.ClaimNumber);
            Assert.Equal("Asha Rao", claim.Member_Name);
            Assert.Equal("Hospitalisation", claim.Cover_Type);
            Assert.Equal("50000", claim.Claim_Amount);
            Assert.Equal("Discharge summary", Assert.Single(claim.document).documentname);

            List<string[]> log = LastTwoLogRows();
            // The older row must be the service call with the exact posted body, and the newer one
            // the claims API call whose logged response equals the sample file.
            Assert.Equal(new[] { Url, "{\"claimNumber\":\"CL1001\"}" }, new[] { log[0][0], log[0][1] });
            Assert.Contains("\"ClaimNumber\":\"CL1001\"", log[0][2]);
            Assert.EndsWith("/getClaim?claimNumber=CL1001", log[1][0]);
            Assert.Equal(SearchresponseTests.SampleClaim("CL1001"), log[1][2]);
        }

        [Fact]
        public void ClaimTheApiDoesNotHoldGivesEveryFieldEmpty()
        {
            claimResponse claim = Search("CL9999");

            foreach (var property in typeof(claimResponse).GetProperties())
            {
                if (property.PropertyType == typeof(string))
                {
                    // Every string property is covered, including ones added later, and the
                    // property name becomes the failure message.
                    Assert.True((string)property.GetValue(claim) == "", property.Name);
                }
            }
            Assert.Empty(claim.document);
        }
    }
}
