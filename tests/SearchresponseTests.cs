/*
 * Unit tests run sample claim JSON, read from a claims folder beside the test binaries, through
 * Searchresponse and check the first mapped response entry.
 */
using System;
using System.IO;
using Xunit;

namespace ClaimSearchINFO.Tests
{
    public class SearchresponseTests
    {
        internal static string SampleClaim(string claimNumber)
        {
            // ServiceTests also uses this to compare the logged API body against the same file.
            return File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "claims", claimNumber + ".json"));
        }

        private static claimResponse Map(string claimNumber)
        {
            return new Searchresponse().searchresponse(SampleClaim(claimNumber)).Response[0];
        }

        [Theory]
        [InlineData("CL1001", "Cashless")]
        [InlineData("CL1002", "Reimbursement")]
        public void TypeOfClaimCAAndRIAreNamed(string claimNumber, string claimType)
        {
            Assert.Equal(claimType, Map(claimNumber).Claim_Type);
        }

        [Fact]
        public void OnlyNotReceivedDocumentsOfQueryLettersAreListed()
        {
            // Assert.Single fails if the mapping yields zero or several documents, and returns the
            // only one.
            document only = Assert.Single(Map("CL1001").document);
            Assert.Equal("Discharge summary", only.documentname);
            Assert.Equal("Mandatory", only.Requirement_Type);
            Assert.Equal("NR", only.documentstatus);
        }

        // Total Rejected Amount less digital tariff, the entity's and the rows' discounts;
        // CL1002's Total Rejected Amount is empty and counts as 0.
        [Theory]
        [InlineData("CL1001", "3250")]
        [InlineData("CL1002", "-1000")]
        public void AmountToBePaidByInsuredIsRejectedLessTariffAndDiscounts(string claimNumber, string amount)
        {
            // The amount is compared as a string, so its format matters: a negative result keeps
            // its minus sign, and these cases carry no decimals.
            Assert.Equal(amount, Map(claimNumber).AmountToBePaidByInsured);
        }
    }
}
