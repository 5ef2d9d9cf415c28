/*
 * Runs each public lookup of PostCoderAPINet against the control file from Engine and pins its
 * results: premise lists, address and NLPG matching, nearest-address searches and their error
 * codes, postcode updates, category counts, UDPRN lookups and registration details. Further tests
 * cover where the control file is found (a default path, then a registry value), the named mutex
 * that serialises engine use and the two ways around it, and the warning and refusal that come
 * from the expiry in a copied control file. The tests that set a registry key, the language or
 * extended output undo that in finally.
 */
using System;
using System.Threading;
using Cyreria.PostCoderNet.Net;
using Microsoft.Win32;
using Xunit;

namespace Cyreria.PostCoderNet.Tests
{
    public class PostCoderAPINetTests
    {
        [Fact]
        public void ListsPremisesOfAPostcode()
        {
            PostCoderAPINet api = Engine.Api();

            PostCoderNetReturn ret = api.PremiseListAddress("ZX1 2AB");
            Assert.Equal(0, ret.ErrorCode);
            PostalAddress address = Assert.Single(ret.PostalAddressList);
            // The one joined address holds 7 premises, and FullSummaryRow(i) puts premise i before
            // street, town, county and postcode. Premise 0 is a bare house number, so it is joined
            // to the street with a space, not a comma.
            Assert.Equal(7, address.Premises.Length);
            Assert.Equal("12 High Street, Ashforth, Westshire, ZX1 2AB", address.FullSummaryRow(0));
            Assert.Equal("Flat 1, Ivy Court, High Street, Ashforth, Westshire, ZX1 2AB", address.FullSummaryRow(2));
            Assert.Equal("10000006", address.Premises[5].UDPRN);

            // With joining off, the same postcode comes back as one address per thoroughfare
            // record, and the second, on Market Row, carries 2 premises.
            api.JoinPostcodeRecords = false;
            ret = api.PremiseListAddress(new NLPGRequest { Postcode = "ZX1 2AB" });
            Assert.Equal(2, ret.PostalAddressList.Length);
            Assert.Equal("Market Row", ret.PostalAddressList[1].DependentStreet);
            Assert.Equal(2, ret.PostalAddressList[1].Premises.Length);

            // A failed lookup still gives an empty list rather than null, which loops such as the
            // example program's rely on.
            ret = api.PremiseListAddress("ZX9 9ZZ");
            Assert.Empty(ret.PostalAddressList);
            Assert.Equal(100, ret.ErrorCode);
            Assert.Contains("ZX9 9ZZ", ret.ErrorMessage);
        }

        [Fact]
        public void MatchesAPremiseOrAThoroughfare()
        {
            PostCoderAPINet api = Engine.Api();

            // A term that names a flat returns one address holding only that premise, so
            // Premises[0] is the matched premise.
            PostalAddress address = Assert.Single(api.MatchPostalAddress("Flat 2, Ivy Court, High Street, Ashforth ZX1 2AB").PostalAddressList);
            Assert.True(address.GoodMatch);
            Assert.Equal("Flat 2", address.Premises[0].SubBuildingName);
            Assert.Equal(100, address.MatchValue);

            // A street with no premise gives its candidate records with all their premises and a
            // low MatchValue (30), while passing true as the second argument makes the same term
            // return nothing.
            PostalAddress[] list = api.MatchPostalAddress("High Street, Ashforth").PostalAddressList;
            Assert.Equal(2, list.Length);
            Assert.False(list[0].GoodMatch);
            Assert.Equal(5, list[0].Premises.Length);
            Assert.Equal(30, list[0].MatchValue);
            Assert.Empty(api.MatchPostalAddress("High Street, Ashforth", true).PostalAddressList);

            // Under MatchType.Any an organisation name alone finds its premise as a good match,
            // while a bare street name returns a match that is not good, carrying all 3 Church
            // Lane premises.
            api.MatchMode = MatchType.Any;
            address = Assert.Single(api.MatchPostalAddress("Acme Widgets Ltd").PostalAddressList);
            Assert.True(address.GoodMatch);
            Assert.Equal("Acme Widgets Ltd", address.Premises[0].OrganisationName);
            address = Assert.Single(api.MatchPostalAddress("Church Lane").PostalAddressList);
            Assert.False(address.GoodMatch);
            Assert.Equal(3, address.Premises.Length);
        }

        [Fact]
        public void MatchesAnNLPGRequest()
        {
            PostCoderAPINet api = Engine.Api();
            // The PAON's 10-character number block is all spaces here, so only its text, Rose
            // House, reaches the term.
            NLPGRequest request = new NLPGRequest { PAON = "          Rose House", Street = "High Street", Town = "Lower Ashforth", Posttown = "Ashforth", Postcode = "ZX1 2AB" };

            Assert.Equal("Rose House,High Street,Lower Ashforth,Ashforth,ZX1 2AB", api.BuildMatchTermFromNLPG(request));
            PostalAddress address = Assert.Single(api.MatchPostalAddress(request).PostalAddressList);
            Assert.Equal("Rose House", address.Premises[0].BuildingName);

            // Changing Town drops both Town and Posttown from the term, not only Town.
            request.Town = "Kingsford";
            Assert.Equal("Rose House,High Street,ZX1 2AB", api.BuildMatchTermFromNLPG(request));
            // The SAON block 0012A0014B becomes the range 12A-14B, and the SAON text goes first,
            // ahead of the PAON.
            request.SAON = "0012A0014BFlats";
            Assert.Equal("Flats,12A-14B,Rose House,High Street,ZX1 2AB", api.BuildMatchTermFromNLPG(request));

            // The block 0016 keeps its leading zeros in the term, but the matched premise's Number
            // is 16.
            request = new NLPGRequest { PAON = "0016      ", Street = "High Street", Postcode = "ZX1 2AB" };
            Assert.Equal("0016,High Street,ZX1 2AB", api.BuildMatchTermFromNLPG(request));
            address = Assert.Single(api.MatchPostalAddress(request).PostalAddressList);
            Assert.Equal("16", Assert.Single(address.Premises).Number);
        }

        [Fact]
        public void SearchesNearestAddresses()
        {
            PostCoderAPINet api = Engine.Api();

            // Nearest holds the totals for the whole range (3 postcodes, 10 premises), not just
            // the 5 records asked for. A PREMISE list is grouped into address records, and each
            // premise carries its distance as a string with two decimals.
            PostCoderNetReturn ret = api.SearchNearestAddresses("postcode", "0", "0", "ZX1 2AB", "1000", "", "0", "true", "PREMISE", "5", "5");
            Assert.Equal("3", ret.Nearest.numPostcodes);
            Assert.Equal("10", ret.Nearest.numPremises);
            Assert.Equal(new[] { "High Street", "High Street", "Church Lane" }, Array.ConvertAll(ret.PostalAddressList, a => a.Street));
            Assert.Equal("Acme Widgets Ltd", ret.PostalAddressList[0].Premises[0].OrganisationName);
            Assert.Equal(2, ret.PostalAddressList[2].Premises.Length);
            Assert.Equal("424.26", ret.PostalAddressList[2].Premises[1].NearestDistance);

            ret = api.SearchNearestAddresses("EASTINGNORTHING", "451200", "234500", "", "30000", "CAT_L=B", "1", "true", "POSTCODE", "1", "5");
            Assert.Equal(new[] { "Station Road", "Church Lane" }, Array.ConvertAll(ret.PostalAddressList, a => a.Street));

            // The search method is read in any case: it is postcode in the first search and
            // POSTCODE here.
            ret = api.SearchNearestAddresses("LATITUDELONGITUDE", "54.58", "-5.94", "", "100", "", "0", "false", "POSTCODE", "1", "5");
            Assert.Equal("BT9 9ZZ", Assert.Single(ret.PostalAddressList).PostCode);
            Assert.Equal("BT9 9ZZ", api.SearchNearestAddresses("POSTCODE", "0", "0", "BT9 9ZZ", "10", "", "0", "true", "POSTCODE", "1", "5").PostalAddressList[0].PostCode);
            Assert.Equal("ZX9 4BT", api.SearchNearestAddresses("POSTCODE", "0", "0", "ZX9 4BT", "10", "", "0", "true", "POSTCODE", "1", "5").PostalAddressList[0].PostCode);
        }

        [Fact]
        public void ReportsNearestAddressErrors()
        {
            PostCoderAPINet api = Engine.Api();

            Assert.Equal(100, api.SearchNearestAddresses("POSTCODE", "0", "0", "ZX9 9ZZ", "1000", "", "0", "true", "PREMISE", "1", "5").ErrorCode);
            // The second-to-last argument is a 1-based list start. A start of 0 gives 1105, and a
            // start past the total (11 of 10 premises, or 4 of 3 postcodes) gives 1007 with no
            // addresses.
            Assert.Equal(1105, api.SearchNearestAddresses("POSTCODE", "0", "0", "ZX1 2AB", "1000", "", "0", "true", "PREMISE", "0", "5").ErrorCode);
            PostCoderNetReturn ret = api.SearchNearestAddresses("POSTCODE", "0", "0", "ZX1 2AB", "1000", "", "0", "true", "PREMISE", "11", "5");
            Assert.Equal(1007, ret.ErrorCode);
            Assert.Empty(ret.PostalAddressList);
            Assert.Equal(1007, api.SearchNearestAddresses("POSTCODE", "0", "0", "ZX1 2AB", "1000", "", "0", "true", "POSTCODE", "4", "5").ErrorCode);

            // Empty coordinate strings throw FormatException even for a postcode search, instead
            // of giving an error code.
            Assert.Throws<FormatException>(() => api.SearchNearestAddresses("POSTCODE", "", "", "ZX1 2AB", "1000", "", "0", "true", "PREMISE", "1", "5"));
            // This runs on another thread because a Mutex is owned per thread. This thread would
            // re-enter a lock that the throw left held, unnoticed. Another thread would instead
            // time out and get no addresses.
            Thread other = new Thread(() => ret = Engine.Api().PremiseListAddress("ZX1 2AB"));
            other.Start();
            other.Join();
            Assert.Single(ret.PostalAddressList);
        }

        [Fact]
        public void ChecksPostcodeUpdates()
        {
            PostCoderAPINet api = Engine.Api();

            // Input may be lower case without the space, and oldpostcode comes back spaced and
            // upper case. The status values are strings: 0 and 3 for this recoded postcode, 1 for
            // a current postcode, whose only update is itself, and 110 for text that is no
            // postcode.
            PCUpdateReturn ret = api.CheckPCUpdate("zx12az");
            Assert.Equal("0", ret.postcode_valid);
            Assert.Equal("3", ret.pcupdate.postcode_updated);
            Assert.Equal("ZX1 2AZ", ret.pcupdate.oldpostcode);
            Assert.Equal("ZX1 2AD", ret.pcupdate.postcodeupdates[1].newpostcode);
            Assert.Equal("20250301", ret.pcupdate.postcodeupdates[1].recodeddate);

            ret = api.CheckPCUpdate("ZX1 2AB");
            Assert.Equal("1", ret.pcupdate.postcode_updated);
            Assert.Equal("ZX1 2AB", Assert.Single(ret.pcupdate.postcodeupdates).newpostcode);
            Assert.Equal("110", api.CheckPCUpdate("High Street").postcode_valid);
        }

        [Fact]
        public void CountsDeliveryPointsInACategory()
        {
            PostCoderAPINet api = Engine.Api();

            // The category * gives 14 delivery points, and B gives 5.
            Assert.Equal(5, api.DeliveryPointCountForCategory(Engine.ControlFile, "B"));
            Assert.Equal(14, api.DeliveryPointCountForCategory(Engine.ControlFile, "*"));
        }

        [Fact]
        public void FindsAddressesForUDPRNs()
        {
            // UDPRNs go in as one comma-separated string, and the unknown 99999999 is left out, so
            // 3 requested give 2 addresses. A premise found this way has NearestDistance -1.00,
            // and grid values are whole numbers.
            PostalAddress[] list = Engine.Api().PremiseForUDPRNList("10000003,99999999,10000013").PostalAddressList;

            Assert.Equal(2, list.Length);
            Assert.Equal("-1.00", list[0].Premises[0].NearestDistance);
            Assert.Equal("Flat 1, Ivy Court, High Street, Ashforth, Westshire, ZX1 2AB", list[0].FullSummaryRow(0));
            Assert.Equal(33350, list[1].GridEasting);
            Assert.Equal(37450, list[1].GridNorthing);
        }

        [Fact]
        public void ReadsRegistrationDetails()
        {
            // RegistrationDetails reads from an open engine, so this property opens it with the
            // control file and returns that file's registration. ExpiryDate is an int in YYYYMMDD
            // form.
            RegistrationDetails details = Engine.Api().RegistrationOptions;

            Assert.Equal("Example Customer Ltd", details.CustomerName);
            Assert.Equal("100234", details.SerialNumber);
            Assert.Equal(20991231, details.ExpiryDate);
            Assert.Equal("20261201", details.DataDate);
            Assert.True(details.PremiseLevel);
        }

        [Fact]
        public void FindsTheControlFile()
        {
            // With no location set, a new api uses a fixed default path, and with no control file
            // there, lookups fail with 1102 and no addresses.
            PostCoderAPINet api = new PostCoderAPINet();
            Assert.Equal(@"C:\Program Files\WelreTra\PostCoder API\pcutils.ctl", api.ProfessionalControlFileLocation);
            PostCoderNetReturn ret = api.PremiseListAddress("ZX1 2AB");
            Assert.Equal(1102, ret.ErrorCode);
            Assert.Empty(ret.PostalAddressList);

            // The folder ends in a separator, so an api created after InstallDir is set expects
            // the folder plus pcutils.ctl, which is the test control file.
            string dir = System.IO.Path.GetDirectoryName(Engine.ControlFile) + "/";
            Registry.LocalMachine.CreateSubKey(@"Software\WelreTra\PostCoder API").SetValue("InstallDir", dir);
            try
            {
                api = new PostCoderAPINet();
                Assert.Equal(Engine.ControlFile, api.ProfessionalControlFileLocation);
                Assert.Single(api.PremiseListAddress("ZX1 2AB").PostalAddressList);
            }
            finally
            {
                // This removes the key even when an assertion fails, so the default-path check
                // above holds on the next run.
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\WelreTra");
            }
        }

        [Fact]
        public void SerialisesUseOfTheEngine()
        {
            // The holder thread takes the default named mutex until release is set. Waiting on
            // held makes sure the lock is really taken before the engine is called.
            ManualResetEvent held = new ManualResetEvent(false);
            ManualResetEvent release = new ManualResetEvent(false);
            Thread holder = new Thread(() =>
            {
                Mutex mutex = new Mutex(false, PCAPISerial.DefaultMutexName);
                mutex.WaitOne();
                held.Set();
                release.WaitOne();
                mutex.ReleaseMutex();
            });
            holder.Start();
            held.WaitOne();
            PostCoderAPINet registration = Engine.Api();
            try
            {
                // While the mutex is held elsewhere, RegistrationOptions is null, and a lookup
                // gives MutexFailure with no addresses once the wait times out.
                Assert.Null(registration.RegistrationOptions);
                PostCoderNetReturn ret = Engine.Api().PremiseListAddress("ZX1 2AB");
                Assert.Equal("Request denied due to timeout.", ret.ErrorMessage);
                Assert.Equal((short)PafReturnCodes.MutexFailure, ret.ErrorCode);
                Assert.Empty(ret.PostalAddressList);

                // The third constructor argument names another mutex, so this api does not contend
                // with the holder. Setting DisableSerialisation skips the mutex altogether.
                PostCoderAPINet api = new PostCoderAPINet(false, true, "AlternativeMutex");
                api.ProfessionalControlFileLocation = Engine.ControlFile;
                Assert.Single(api.PremiseListAddress("ZX1 2AB").PostalAddressList);

                api = Engine.Api();
                api.DisableSerialisation = true;
                Assert.Single(api.PremiseListAddress("ZX1 2AB").PostalAddressList);
            }
            finally
            {
                // Releasing and joining the holder in finally keeps a failed assertion from
                // leaving the default mutex held for later tests.
                release.Set();
                holder.Join();
            }
            // The same object reads registration once the lock is free, so its earlier null was
            // not kept.
            Assert.Equal("Example Customer Ltd", registration.RegistrationOptions.CustomerName);
        }

        [Fact]
        public void PassesOpenWarningsAndRefusals()
        {
            PostCoderAPINet api = Engine.Api();
            // Each copy differs only in its expiry. Expiry ten days ahead gives the DataDying
            // warning and still returns the address, while yesterday gives DataDead and no
            // addresses.
            api.ProfessionalControlFileLocation = Engine.CopyControlFile("Expiry=20991231", "Expiry=" + DateTime.Today.AddDays(10).ToString("yyyyMMdd"));
            PostCoderNetReturn ret = api.PremiseListAddress("ZX1 2AB");
            Assert.Equal((short)PafReturnCodes.DataDying, ret.ErrorCode);
            Assert.Single(ret.PostalAddressList);

            api.ProfessionalControlFileLocation = Engine.CopyControlFile("Expiry=20991231", "Expiry=" + DateTime.Today.AddDays(-1).ToString("yyyyMMdd"));
            ret = api.PremiseListAddress("ZX1 2AB");
            Assert.Equal((short)PafReturnCodes.DataDead, ret.ErrorCode);
            Assert.Empty(ret.PostalAddressList);
        }

        [Fact]
        public void GivesWelshAndExtendedInformation()
        {
            PostCoderAPINet api = new PostCoderAPINet(true, true);
            api.ProfessionalControlFileLocation = Engine.ControlFile;
            try
            {
                // With extended output built, Welsh turns street and post town into their Welsh
                // forms and fills Extended and Extended1. The ward name here stays in English.
                api.Language = PostalLanguage.Welsh;
                PostalAddress address = api.PremiseListAddress("ZX9 4BT").PostalAddressList[0];
                Assert.Equal("Ffordd Yr Orsaf", address.Street);
                Assert.Equal("Rhydybrenin", address.PostTown);
                Assert.Equal("Kingsford West", address.Extended.LocalAuthorityWardName);
                Assert.Equal("471200", address.Extended.GridEastingMetres);
                Assert.Equal("Cymru", address.Extended.CountryName);
                Assert.Equal("00CD01", address.Extended.LocalAuthorityWardCode);
                Assert.Equal("6CD", address.Extended1.PrimaryCareOrganisationCode);
            }
            finally
            {
                // These are put back even when an assertion fails, since the engine's state is
                // shared by every caller in the process.
                api.Language = PostalLanguage.English;
                api.BuildExtended = false;
            }
        }
    }
}
