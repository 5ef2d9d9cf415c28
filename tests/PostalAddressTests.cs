/*
 * Checks how PostalAddress renders its fields as summary rows and address lines, compares
 * thoroughfares and measures grid distance. A helper builds each address with the same localities
 * and a single named premise, so only the street, postcode and grid values vary between cases.
 */
using Cyreria.PostCoderNet.Net;
using Xunit;

namespace Cyreria.PostCoderNet.Tests
{
    public class PostalAddressTests
    {
        /// <summary>
        /// Empty dependent street and double dependent locality let the tests see how SummaryRow
        /// and GetAddressLines skip empty parts.
        /// </summary>
        private static PostalAddress Address(string street, string postcode, int easting, int northing)
        {
            PostalAddress address = new PostalAddress();
            address.DependentStreet = "";
            address.Street = street;
            address.DoubleDependentLocality = "";
            address.DependentLocality = "Lower Ashforth";
            address.PostTown = "Ashforth";
            address.County = "Westshire";
            address.PostCode = postcode;
            address.GridEasting = easting;
            address.GridNorthing = northing;
            Premise premise = new Premise();
            premise.BuildingName = "Rose House";
            address.Premises = new Premise[] { premise };
            return address;
        }

        [Fact]
        public void RendersAndComparesAddresses()
        {
            PostalAddress address = Address("High Street", "ZX1 2AB", 45120, 23450);

            Assert.Equal("High Street, Lower Ashforth, Ashforth, Westshire, ZX1 2AB", address.SummaryRow());
            // FullSummaryRow puts the chosen premise in front. Index 1 is past the single premise,
            // so it gives the plain summary row.
            Assert.Equal("Rose House, High Street, Lower Ashforth, Ashforth, Westshire, ZX1 2AB", address.FullSummaryRow(0));
            Assert.Equal(address.SummaryRow(), address.FullSummaryRow(1));
            Assert.Equal(new string[] { "", "High Street", "Lower Ashforth" }, address.GetAddressLines());

            PostalAddress other = Address("High Street", "ZX1 2AB", 45123, 23454);
            Assert.True(address.CompareThoroughfare(other));
            // The points are 3 and 4 apart, 5 in a straight line, and the result is 50. The static
            // form takes both eastings first and then both northings.
            Assert.Equal(50, address.DistanceBetween(other));
            Assert.Equal(50, address.DistanceBetween(45123, 23454));
            Assert.Equal(50, PostalAddress.DistanceBetween(45120, 45123, 23450, 23454));

            other.PostCode = "ZX1 2AD";
            Assert.False(address.CompareThoroughfare(other));
            // A null address gives 10000000.
            Assert.Equal(10000000, address.DistanceBetween(null));
        }

        [Fact]
        public void MovesLocalityUpWithoutStreet()
        {
            PostalAddress address = Address("", "ZX1 2AB", 0, 0);

            Assert.Equal(new string[] { "", "Lower Ashforth", "" }, address.GetAddressLines());
            Assert.Equal("Lower Ashforth, Ashforth, Westshire, ZX1 2AB", address.SummaryRow());
        }
    }
}
