/*
 * Drives the PostCoderAPI engine directly under xUnit. Each test gets a fresh instance whose
 * constructor opens the engine on the shared control file and selects upper case. Dispose clears
 * it and closes it. The tests cover opening and errors, registration data, matching, key lookups,
 * field searches with saved lists, postcode updates, control values, output layout, address text,
 * NLPG fields, credits, casing and radius searches. Every test that closes the engine reopens it
 * before it ends, so Dispose always meets an open engine. Expected values depend on the data the
 * control file names.
 */
using System;
using Xunit;

namespace Cyreria.PostCoderNet.Tests
{
    /// <summary>
    /// The engine's calls made directly; each test opens the engine and closes it again.
    /// </summary>
    public class PostCoderAPITests : IDisposable
    {
        /// <summary>
        /// xUnit builds the class once per test, so each test gets its own instance and constructor
        /// run.
        /// </summary>
        private readonly PostCoderAPI pc = new PostCoderAPI();

        public PostCoderAPITests()
        {
            // Every test needs Init to return 0 here. Upper case is set so the expected strings
            // are in capitals unless a test changes the case.
            Assert.Equal(0, pc.Init(Engine.ControlFile));
            pc.SetLetterCase('U');
        }

        public void Dispose()
        {
            // ClearAll runs while the engine is still open, before Close.
            pc.ClearAll();
            pc.Close();
        }

        [Fact]
        public void OpensClosesAndReportsErrors()
        {
            string text = "";
            short code = 0;
            Assert.True(pc.IsPAFOpen());
            pc.GetPAFDate(ref text);
            Assert.Equal("20261201", text);
            pc.GetVersion(ref text);
            Assert.Contains("stand-in", text);

            // Calling Init on an engine that is already open returns 1301 and leaves it open, so
            // the Close that follows still returns 0.
            Assert.Equal(1301, pc.Init(Engine.ControlFile));
            Assert.Equal(0, pc.Close());
            Assert.False(pc.IsPAFOpen());
            // A second Close returns 1318. GetLastErrMsg then reports that code with a non-empty
            // message, so the last error is kept until another call replaces it.
            Assert.Equal(1318, pc.Close());
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(1318, code);
            Assert.NotEqual("", text);

            // A missing control file gives 1102. A copy of the control file whose data file entry
            // names an absent file gives 1311.
            Assert.Equal(1102, pc.Init(Engine.ControlFile + ".missing"));
            Assert.Equal(1311, pc.Init(Engine.CopyControlFile("File=addresses.txt", "File=none.txt")));
            // A successful Init resets the last error code to 0, as the check below shows.
            Assert.Equal(0, pc.Init(Engine.ControlFile));
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(0, code);
        }

        [Fact]
        public void ReadsRegistrationAndOptions()
        {
            string text = "";
            int serial = 0;
            pc.GetCustomerName(ref text);
            Assert.Equal("Example Customer Ltd", text);
            pc.GetContactName(ref text);
            Assert.Equal("A N Other", text);
            // GetUserInits reads from the control file named by its second argument.
            pc.GetUserInits(ref text, Engine.ControlFile);
            Assert.Equal("ANO", text);
            pc.GetSerialNumber(ref serial);
            Assert.Equal(100234, serial);
            pc.GetPCRestricted(ref text);
            Assert.Equal("", text);
            Assert.Equal(20991231, pc.GetExpiryDate());
            Assert.Equal(5, pc.GetMaxUsers());
            Assert.Equal(1, pc.GetCurrentUsers(Engine.ControlFile));
            // With this registration the five status getters each return 1.
            Assert.Equal(new short[] { 1, 1, 1, 1, 1 }, new[] { pc.GetPremiseLevel(), pc.GetPostzonStatus(), pc.GetGeoDataStatus(), pc.GetExportStatus(), pc.GetBatchStatus() });
            Assert.True(pc.IsNLPG() && pc.IsPCGrids());
            // The ...File variants read their flag from a named control file, so a copy with
            // NLPG=0 reports false without the engine being reopened.
            Assert.True(pc.IsNLPGFile(Engine.ControlFile) && pc.IsPCGridsFile(Engine.ControlFile) && pc.IsPCUpdateFile(Engine.ControlFile));
            Assert.False(pc.IsNLPGFile(Engine.CopyControlFile("NLPG=1", "NLPG=0")));

            // After Close, GetMaxUsers and GetCurrentUsers return 0, so both counts come from the
            // open session. The Init at the end restores the open state that Dispose expects.
            pc.Close();
            Assert.Equal(0, pc.GetMaxUsers());
            Assert.Equal(0, pc.GetCurrentUsers(Engine.ControlFile));
            pc.Init(Engine.ControlFile);
        }

        [Fact]
        public void MatchesAndParsesAddresses()
        {
            short hits = 0, dpno = 0, pos = 0;
            int recno = 0;
            string pcd = "", prem = "";

            // A full address returns 1 with one hit, record 0 and delivery point 1. GetMatchScore,
            // GetMatchStatusNumber and GetParsedAddr then describe that last match.
            Assert.Equal(1, pc.MatchAddress("Rose House, High Street, Ashforth ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 1, 0, 1 }, new[] { hits, recno, dpno });
            Assert.Equal(100, pc.GetMatchScore(0));
            Assert.Equal("P1 T1 R1", pc.GetMatchStatusNumber(0));
            Assert.Equal("PREMISE=Rose House;STREET=HIGH STREET;TOWN=ASHFORTH;POSTCODE=ZX1 2AB", pc.GetParsedAddr());
            // A building shared by two delivery points returns 3 with two hits.
            Assert.Equal(3, pc.MatchAddress("Ivy Court, ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(2, hits);
            // A bare postcode returns 2 and sets dpno to -1, because no single premise is chosen.
            Assert.Equal(2, pc.MatchAddress("ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 2, 0, -1 }, new[] { hits, recno, dpno });
            // Text with no postcode and nothing to match returns 100.
            Assert.Equal(100, pc.MatchAddress("Nowhere Lane", ref hits, ref recno, ref dpno));
            // MatchAny finds the premise by its building name alone.
            Assert.Equal(1, pc.MatchAny("The Old Rectory", ref hits, ref recno, ref dpno));
            Assert.Equal(2, dpno);

            // RapidAddress returns 0. It rewrites "zx12ab" as "ZX1 2AB" and hands back the text
            // before the postcode as the premise.
            Assert.Equal(0, pc.RapidAddress("Flat 2, Ivy Court, zx12ab", ref hits, ref recno, ref dpno, ref pcd, ref prem));
            Assert.Equal(new[] { 2, 0, 3 }, new[] { hits, recno, dpno });
            Assert.Equal("ZX1 2AB", pcd);
            Assert.Equal("Flat 2, Ivy Court", prem);
            // An unknown postcode gives 100, and text with no postcode at all gives 110.
            Assert.Equal(100, pc.RapidAddress("ZX9 9ZZ", ref hits, ref recno, ref dpno, ref pcd, ref prem));
            Assert.Equal(110, pc.RapidAddress("High Street", ref hits, ref recno, ref dpno, ref pcd, ref prem));

            // GetPostcode finds and normalises a postcode inside free text. "4 Market Row, " is 14
            // characters long, so pos 15 is the postcode's position counted from 1.
            Assert.Equal(0, pc.GetPostcode("4 Market Row, bt99zz Belfast", ref pos, ref pcd));
            Assert.Equal("BT9 9ZZ", pcd);
            Assert.Equal(15, pos);
            // An incomplete postcode returns 110 and pos 0.
            Assert.Equal(110, pc.GetPostcode("ZX1 2A", ref pos, ref pcd));
            Assert.Equal(0, pos);
            // 30 agrees with the MaxTime=30 entry that other tests replace in copies of the
            // control file.
            Assert.Equal(30, pc.GetMaxTime());
            Assert.Equal(0, pc.MatchAbort());
        }

        [Fact]
        public void FindsDeliveryPointsByKey()
        {
            short hits = 0, dpno = 0, code = 0;
            int recno = 0;
            string text = "";

            // FindAddressKey takes a postcode and a delivery point suffix. "1C" selects delivery
            // point 2 of record 0.
            Assert.Equal(1, pc.FindAddressKey("ZX1 2AB", "1C", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 1, 0, 2 }, new[] { hits, recno, dpno });
            // FindDeliveryPoint accepts the postcode without its space.
            Assert.Equal(1, pc.FindDeliveryPoint("ZX12AD", "1B", ref hits, ref recno, ref dpno));
            Assert.Equal(1, dpno);
            // The key can be given as a string or an int. GetTag then reads one field of record 0
            // at the found delivery point, chosen by its tag.
            Assert.Equal(1, pc.FindDeliveryPoint("10000007", ref hits, ref recno, ref dpno));
            pc.GetTag(0, dpno, "NUM:", ref text);
            Assert.Equal("4", text);
            Assert.Equal(1, pc.FindDeliveryPoint(10000012, ref hits, ref recno, ref dpno));
            pc.GetTag(0, dpno, "PCD:", ref text);
            Assert.Equal("ZX9 4BT", text);

            // An unknown suffix returns 0 with no hits and leaves 100 as the last error.
            Assert.Equal(0, pc.FindDeliveryPoint("ZX1 2AB", "9Z", ref hits, ref recno, ref dpno));
            Assert.Equal(0, hits);
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(100, code);
        }

        [Fact]
        public void SearchesFieldsAndKeepsLists()
        {
            short code = 0;
            string text = "";

            // The trailing "*" makes a prefix search, and lower-case input still finds 3 entries.
            Assert.Equal(3, pc.BasicSearch("PCD_L", "zx1 2a*"));
            Assert.Equal(2, pc.BasicSearch("CAT_L", "A"));
            // BasicConnect combines the field searches still in force. Here it gives 2, and after
            // the CAT_L search is cleared it gives 3, the postcode result alone.
            Assert.Equal(2, pc.BasicConnect());
            Assert.Equal(7, pc.CountDP(0, 2));
            // SaveConnectList keeps the connected result in slot 2. After ClearAll leaves nothing
            // connected, RestoreConnectList(2) brings it back with the same 7 delivery points.
            Assert.Equal(0, pc.SaveConnectList(2));
            pc.BasicClear("CAT_L");
            Assert.Equal(3, pc.BasicConnect());
            Assert.Equal(3, pc.BasicSearch("TWN_L", "Ashforth"));

            pc.ClearAll();
            Assert.Equal(0, pc.BasicConnect());
            Assert.Equal(0, pc.RestoreConnectList(2));
            Assert.Equal(7, pc.CountAnyDP(0, 2, false));

            // An unknown field name finds nothing and sets last error 1104.
            Assert.Equal(0, pc.BasicSearch("XYZ_L", "A"));
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(1104, code);
        }

        [Fact]
        public void UpdatesPostcodes()
        {
            string newpc = "", newdps = "", dates = "";

            // An old postcode returns 3 with its replacement and the change date. A current one
            // returns 1 and gives itself back, and an unknown one returns 100.
            Assert.Equal(3, pc.PostcodeUpdate("ZX1 2AX", "", ref newpc, ref newdps, ref dates));
            Assert.Equal("ZX1 2AB", newpc);
            Assert.Equal("20240401", dates);
            Assert.Equal(1, pc.PostcodeUpdate("ZX9 4BT", "", ref newpc, ref newdps, ref dates));
            Assert.Equal("ZX9 4BT", newpc);
            Assert.Equal(100, pc.PostcodeUpdate("ZX9 9ZZ", "", ref newpc, ref newdps, ref dates));
        }

        [Fact]
        public void ReadsAndWritesControlValues()
        {
            // Replacing a text with itself makes an unchanged copy of the control file. The writes
            // below therefore go to the copy and never to the shared control file.
            string ctl = Engine.CopyControlFile("MaxTime=30", "MaxTime=30");
            string value = "";

            Assert.Equal(0, pc.GetCtlValue(ctl, "Registration", "Contact", ref value));
            Assert.Equal("A N Other", value);
            Assert.Equal(0, pc.SetCtlValue(ctl, "Options", "MaxTime", "45"));
            pc.GetCtlValue(ctl, "Options", "MaxTime", ref value);
            Assert.Equal("45", value);
            // An unknown section gives 1110 and an unknown key gives 1111. SetCtlValue also
            // refuses an unknown key rather than adding it.
            Assert.Equal(1110, pc.GetCtlValue(ctl, "Nothing", "MaxTime", ref value));
            Assert.Equal(1111, pc.GetCtlValue(ctl, "Options", "Nothing", ref value));
            Assert.Equal(1111, pc.SetCtlValue(ctl, "Options", "Nothing", "1"));
            // A missing file gives 1102, the same code Init returns.
            Assert.Equal(1102, pc.GetCtlValue(ctl + ".missing", "Options", "MaxTime", ref value));
        }

        [Fact]
        public void KeepsAndSavesOutputSettings()
        {
            string ctl = Engine.CopyControlFile("MaxTime=30", "MaxTime=30");
            string text = "";
            short hits = 0, dpno = 0;
            int recno = 0;
            // The engine is reopened on the copy so that SaveAddressSpec writes into it.
            pc.Close();
            pc.Init(ctl);
            try
            {
                for (short line = 0; line < 70; line++) pc.SetAddrLineDets(line, "");
                pc.SetAddrLineDets(0, "NUM: STM:");
                pc.SetAddrLineDets(2, "PTN:");
                pc.GetAddrLineDets(0, ref text);
                Assert.Equal("NUM: STM:", text);
                pc.SetAddressLayout('N');
                pc.GetAddressLayout(ref text);
                Assert.Equal("N\r\nNUM: STM:\r\n\r\nPTN:", text);
                pc.SetLetterCase('M');
                Assert.Equal('M', pc.GetLetterCase());
                // FindAddressKey supplies the delivery point used by the formatted calls below.
                pc.FindAddressKey("ZX9 4BT", "1A", ref hits, ref recno, ref dpno);
                pc.SetLanguage('W');
                Assert.Equal('W', pc.GetLanguage());
                pc.GetDataFormatted(0, dpno, ref text);
                Assert.Equal("5 Ffordd Yr Orsaf\r\n\r\nRhydybrenin", text);
                pc.SetAddressFormat('F');
                Assert.Equal('F', pc.GetAddressFormat());
                pc.SetAddressSep(" / ");
                pc.GetAddressSep(ref text);
                Assert.Equal(" / ", text);
                pc.SetPremiseTidy('Y');
                Assert.Equal('Y', pc.GetPremiseTidy());
                // With PremiseTidy 'Y' the user premise " 5 " and building "The   Lodge" are
                // trimmed and their inner spaces collapsed. Format 'F' then joins the parts,
                // postcode included, with the " / " separator.
                pc.GetUserAddress(0, dpno, ref text, " 5 ", "The   Lodge", "");
                Assert.Equal("The Lodge / 5 Ffordd Yr Orsaf / Rhydybrenin / ZX9 4BT", text);

                // SaveAddressSpec writes the line specs and options into the Address section of
                // the control file in use.
                Assert.Equal(0, pc.SaveAddressSpec());
                pc.GetCtlValue(ctl, "Address", "Line0", ref text);
                Assert.Equal("NUM: STM:", text);
                pc.GetCtlValue(ctl, "Address", "PremiseTidy", ref text);
                Assert.Equal("Y", text);

                // An unknown letter-case code and a line index of 200 both return 1105.
                Assert.Equal(1105, pc.SetLetterCase('X'));
                Assert.Equal(1105, pc.GetAddrLineDets(200, ref text));
            }
            finally
            {
                // The finally block puts these three settings back even when an assertion fails.
                pc.SetLanguage('E');
                pc.SetAddressSep(", ");
                pc.SetPremiseTidy('N');
            }
        }

        [Fact]
        public void GivesAddressAndPremiseText()
        {
            string text = "", sort = "", dps = "", title = "";
            short code = 0;
            // Narrowing to one postcode makes records 0 and 1 that postcode's two thoroughfares.
            pc.BasicSearch("PCD_L", "ZX1 2AB");
            pc.BasicConnect();

            pc.GetAddress(0, 0, ref text);
            Assert.Equal("12 HIGH STREET, ASHFORTH, ZX1 2AB", text);
            pc.GetAddress(1, 1, ref text);
            Assert.Equal("4 MARKET ROW, HIGH STREET, ASHFORTH, ZX1 2AB", text);
            // The user number, building and organisation replace the stored premise and are
            // upper-cased like the rest.
            pc.GetUserAddress(0, 1, ref text, "7", "The Lodge", "Acme");
            Assert.Equal("ACME, THE LODGE, 7 HIGH STREET, ASHFORTH, ZX1 2AB", text);
            pc.GetThorough(0, 2, ref text);
            Assert.Equal("HIGH STREET, ASHFORTH, ZX1 2AB", text);
            // The sort key pads the number to six digits, so 16 becomes "000016", ahead of the
            // organisation.
            pc.GetPremise(0, 4, ref text, ref sort, ref dps);
            Assert.Equal(new[] { "ACME WIDGETS LTD, 16", "000016 ACME WIDGETS LTD", "1E" }, new[] { text, sort, dps });

            // The layout is cut down to an organisation line and a number-and-street line for the
            // formatted calls.
            for (short line = 0; line < 70; line++) pc.SetAddrLineDets(line, "");
            pc.SetAddrLineDets(0, "ORC:");
            pc.SetAddrLineDets(1, "NUM: STM:");
            pc.GetDataFormatted(0, 4, ref text);
            Assert.Equal("ACME WIDGETS LTD\r\n16 HIGH STREET", text);
            pc.GetUserDataFormatted(0, 4, ref text, "18", "", "Other Ltd");
            Assert.Equal("OTHER LTD\r\n18 HIGH STREET", text);
            pc.GetTag(0, 0, "DPS:", ref text);
            Assert.Equal("5", text);

            pc.GetPremsFormatted(1, ref text);
            Assert.Equal("2\r\n4", text);
            pc.GetPremsForPCR(1, ref title, ref text);
            Assert.Equal("MARKET ROW, HIGH STREET, ZX1 2AB", title);
            Assert.Equal("2\r\n4", text);
            pc.GetPremsForPC(1, ref title, ref text);
            // GetPremsForPC lists every premise in the record's postcode, seven lines here, while
            // GetPremsForPCR lists only those of record 1.
            Assert.Equal(7, text.Split('\n').Length);
            pc.GetPremsForStr(0, ref title, ref text);
            Assert.StartsWith("12\r\nROSE HOUSE\r\nFLAT 1, IVY COURT", text);

            pc.GetPostzon(0, 0, ref text);
            Assert.Equal("GRE=45120;GRN=23450;SGE=1;SGN=1;WCD=00AB01;NHS=Q01;PCG=5AB", text);
            // The GME and GMN values are ten times the GRE and GRN values of GetPostzon for the
            // same point.
            Assert.Contains("GME=451200;GMN=234500", pc.GetGeoData(0, 0));
            pc.GetOther(1, 0, ref text);
            Assert.Equal("CAT=A;SCD=S01", text);

            // Record 2 is past the connected records, so the call returns 1105.
            Assert.Equal(1105, pc.GetAddress(2, 0, ref text));
            Assert.Equal(1105, pc.GetPremise(1, 2, ref text, ref sort, ref dps));
            // An out-of-range delivery point makes GetDataFormatted return 0 but leaves 1105 as
            // the last error, so callers must check GetLastErrMsg too.
            Assert.Equal(0, pc.GetDataFormatted(0, 9, ref text));
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(1105, code);
        }

        [Fact]
        public void ReadsAndMatchesNLPGFields()
        {
            short hits = 0, dpno = 0;
            int recno = 0;
            string saon, paon, street, locality, town, county, posttown, postcode, h, r, d;
            pc.FindDeliveryPoint("10000003", ref hits, ref recno, ref dpno);

            // GetNLPGFields splits the delivery point found above into eight fields. Record 3 does
            // not exist and returns 1105.
            pc.GetNLPGFields(0, dpno, out saon, out paon, out street, out locality, out town, out county, out posttown, out postcode);
            Assert.Equal(new[] { "FLAT 1", "IVY COURT", "HIGH STREET", "ASHFORTH", "ZX1 2AB" }, new[] { saon, paon, street, posttown, postcode });
            Assert.Equal(1105, pc.GetNLPGFields(3, 0, out saon, out paon, out street, out locality, out town, out county, out posttown, out postcode));

            // MatchNLPGAddress takes the same eight fields and returns hits, record and delivery
            // point as strings.
            Assert.Equal(1, pc.MatchNLPGAddress("Flat 2", "Ivy Court", "High Street", "", "Ashforth", "", "Ashforth", "ZX1 2AB", out h, out r, out d));
            Assert.Equal(new[] { "1", "0", "3" }, new[] { h, r, d });
        }

        [Fact]
        public void HoldsNoCredits()
        {
            short hits = 0, dpno = 0;
            int recno = 0;
            Assert.False(pc.IsPerClick());
            Assert.Equal(0u, pc.GetCredits());
            // Without a credit pack SetCredits returns 1229 and the balance stays 0.
            Assert.Equal(1229, pc.SetCredits("100", "20260101", "20271231", "0123456789ABCDEF"));
            Assert.Equal(0u, pc.GetCredits());
            Assert.Contains("No credit pack", pc.GetCreditPackStatus());

            pc.Close();
            // Reopening on a copy with PerClick=1 makes searches and matches return
            // PAFRC_TRANS_NOCREDITS instead of results.
            pc.Init(Engine.CopyControlFile("PerClick=0", "PerClick=1"));
            Assert.True(pc.IsPerClick());
            Assert.Equal(PostCoderAPI.PAFRC_TRANS_NOCREDITS, pc.BasicSearch("PCD_L", "ZX1 2AB"));
            Assert.Equal(PostCoderAPI.PAFRC_TRANS_NOCREDITS, pc.MatchAddress("12 High Street, ZX1 2AB", ref hits, ref recno, ref dpno));
        }

        [Fact]
        public void CasesTextAndReadsHouseNumbers()
        {
            pc.SetLetterCase('M');
            // In mixed case the STM: tag keeps the letter after an apostrophe in lower case, while
            // text with the PCD: tag comes back as given.
            Assert.Equal("St. John's Road", pc.DoCase("ST. JOHN'S ROAD", "STM:"));
            Assert.Equal("zx1 2ab", pc.DoCase("zx1 2ab", "PCD:"));
            pc.SetLetterCase('U');
            // With no tag, case 'U' upper-cases the whole text.
            Assert.Equal("ROSE HOUSE", pc.DoCase("Rose House"));

            Assert.True(pc.IsNumericPremise("12") && pc.IsNumericPremise("12A") && pc.IsNumericPremise("12-14"));
            // "12 High Street" fails without a second argument but is accepted when 2 is passed.
            Assert.True(pc.IsNumericPremise("12 High Street", 2));
            Assert.False(pc.IsNumericPremise("Rose House") || pc.IsNumericPremise("12 High Street") || pc.IsNumericPremise("12-"));
        }

        [Fact]
        public void SearchesARadius()
        {
            uint premises = 0;
            int udprn = 0;
            short dpno = 0;
            double distance = 0;
            string title = "", text = "";

            // Around the grid point with a 500 radius, 3 is returned and 10 premises are counted.
            // GetPremiseRadiusInfo reads each premise by index, and index 10 is past the 0 to 9
            // range, so it gives 1105 and zeroes udprn.
            Assert.Equal(3, pc.SearchRadiusFromGrids(451200, 234500, 500, 0, -1, true, ref premises));
            Assert.Equal(10u, premises);
            Assert.Equal(0, pc.GetPremiseRadiusInfo(8, ref udprn, ref dpno, ref distance));
            Assert.Equal(new[] { 10000008, 1 }, new[] { udprn, dpno });
            Assert.Equal(424.26, distance, 2);
            Assert.Equal(1105, pc.GetPremiseRadiusInfo(10, ref udprn, ref dpno, ref distance));
            Assert.Equal(0, udprn);

            // With 1 as the fourth argument, index -1 reads the premise that index 8 gave before.
            Assert.Equal(3, pc.SearchRadiusFromGrids(451200, 234500, 500, 1, -1, true, ref premises));
            pc.GetPremiseRadiusInfo(-1, ref udprn, ref dpno, ref distance);
            Assert.Equal(10000008, udprn);
            // With the last flag false the same search returns 0.
            Assert.Equal(0, pc.SearchRadiusFromGrids(451200, 234500, 500, 0, -1, false, ref premises));
            Assert.Equal(1, pc.SearchRadiusFromLatLong(54.58, -5.94, 100, 0, -1, ref premises));
            Assert.Equal(2u, premises);

            pc.BasicSearch("CAT_L", "B");
            pc.BasicConnect();
            pc.SaveConnectList(3);
            // Passing saved list 3 limits the radius search to that list, which yields 2 records.
            Assert.Equal(2, pc.SearchRadiusFromGrids(451200, 234500, 30000, 0, 3, true, ref premises));
            // GetPremsForRadiusCount takes a start and a count. It gives a summary title and lines
            // that begin with the distance. Start 5 is past the 2 records and returns 1105.
            Assert.Equal(0, pc.GetPremsForRadiusCount(0, 2, ref title, ref text));
            Assert.Equal("2 records, 5 premises within 30000 metres", title);
            Assert.StartsWith("424.26 1 CHURCH LANE, LOWER ASHFORTH, ASHFORTH, ZX1 2AD\r\n424.26 3 CHURCH LANE", text);
            Assert.Equal(1105, pc.GetPremsForRadiusCount(5, 1, ref title, ref text));
        }
    }
}
