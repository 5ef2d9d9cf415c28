using System;
using Xunit;

namespace Cyreria.PostCoderNet.Tests
{
    /// <summary>
    /// The engine's calls made directly; each test opens the engine and closes it again.
    /// </summary>
    public class PostCoderAPITests : IDisposable
    {
        private readonly PostCoderAPI pc = new PostCoderAPI();

        public PostCoderAPITests()
        {
            Assert.Equal(0, pc.Init(Engine.ControlFile));
            pc.SetLetterCase('U');
        }

        public void Dispose()
        {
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

            Assert.Equal(1301, pc.Init(Engine.ControlFile));
            Assert.Equal(0, pc.Close());
            Assert.False(pc.IsPAFOpen());
            Assert.Equal(1318, pc.Close());
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(1318, code);
            Assert.NotEqual("", text);

            Assert.Equal(1102, pc.Init(Engine.ControlFile + ".missing"));
            Assert.Equal(1311, pc.Init(Engine.CopyControlFile("File=addresses.txt", "File=none.txt")));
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
            pc.GetUserInits(ref text, Engine.ControlFile);
            Assert.Equal("ANO", text);
            pc.GetSerialNumber(ref serial);
            Assert.Equal(100234, serial);
            pc.GetPCRestricted(ref text);
            Assert.Equal("", text);
            Assert.Equal(20991231, pc.GetExpiryDate());
            Assert.Equal(5, pc.GetMaxUsers());
            Assert.Equal(1, pc.GetCurrentUsers(Engine.ControlFile));
            Assert.Equal(new short[] { 1, 1, 1, 1, 1 }, new[] { pc.GetPremiseLevel(), pc.GetPostzonStatus(), pc.GetGeoDataStatus(), pc.GetExportStatus(), pc.GetBatchStatus() });
            Assert.True(pc.IsNLPG() && pc.IsPCGrids());
            Assert.True(pc.IsNLPGFile(Engine.ControlFile) && pc.IsPCGridsFile(Engine.ControlFile) && pc.IsPCUpdateFile(Engine.ControlFile));
            Assert.False(pc.IsNLPGFile(Engine.CopyControlFile("NLPG=1", "NLPG=0")));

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

            Assert.Equal(1, pc.MatchAddress("Rose House, High Street, Ashforth ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 1, 0, 1 }, new[] { hits, recno, dpno });
            Assert.Equal(100, pc.GetMatchScore(0));
            Assert.Equal("P1 T1 R1", pc.GetMatchStatusNumber(0));
            Assert.Equal("PREMISE=Rose House;STREET=HIGH STREET;TOWN=ASHFORTH;POSTCODE=ZX1 2AB", pc.GetParsedAddr());
            Assert.Equal(3, pc.MatchAddress("Ivy Court, ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(2, hits);
            Assert.Equal(2, pc.MatchAddress("ZX1 2AB", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 2, 0, -1 }, new[] { hits, recno, dpno });
            Assert.Equal(100, pc.MatchAddress("Nowhere Lane", ref hits, ref recno, ref dpno));
            Assert.Equal(1, pc.MatchAny("The Old Rectory", ref hits, ref recno, ref dpno));
            Assert.Equal(2, dpno);

            Assert.Equal(0, pc.RapidAddress("Flat 2, Ivy Court, zx12ab", ref hits, ref recno, ref dpno, ref pcd, ref prem));
            Assert.Equal(new[] { 2, 0, 3 }, new[] { hits, recno, dpno });
            Assert.Equal("ZX1 2AB", pcd);
            Assert.Equal("Flat 2, Ivy Court", prem);
            Assert.Equal(100, pc.RapidAddress("ZX9 9ZZ", ref hits, ref recno, ref dpno, ref pcd, ref prem));
            Assert.Equal(110, pc.RapidAddress("High Street", ref hits, ref recno, ref dpno, ref pcd, ref prem));

            Assert.Equal(0, pc.GetPostcode("4 Market Row, bt99zz Belfast", ref pos, ref pcd));
            Assert.Equal("BT9 9ZZ", pcd);
            Assert.Equal(15, pos);
            Assert.Equal(110, pc.GetPostcode("ZX1 2A", ref pos, ref pcd));
            Assert.Equal(0, pos);
            Assert.Equal(30, pc.GetMaxTime());
            Assert.Equal(0, pc.MatchAbort());
        }

        [Fact]
        public void FindsDeliveryPointsByKey()
        {
            short hits = 0, dpno = 0, code = 0;
            int recno = 0;
            string text = "";

            Assert.Equal(1, pc.FindAddressKey("ZX1 2AB", "1C", ref hits, ref recno, ref dpno));
            Assert.Equal(new[] { 1, 0, 2 }, new[] { hits, recno, dpno });
            Assert.Equal(1, pc.FindDeliveryPoint("ZX12AD", "1B", ref hits, ref recno, ref dpno));
            Assert.Equal(1, dpno);
            Assert.Equal(1, pc.FindDeliveryPoint("10000007", ref hits, ref recno, ref dpno));
            pc.GetTag(0, dpno, "NUM:", ref text);
            Assert.Equal("4", text);
            Assert.Equal(1, pc.FindDeliveryPoint(10000012, ref hits, ref recno, ref dpno));
            pc.GetTag(0, dpno, "PCD:", ref text);
            Assert.Equal("ZX9 4EF", text);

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

            Assert.Equal(3, pc.BasicSearch("PCD_L", "zx1 2a*"));
            Assert.Equal(2, pc.BasicSearch("CAT_L", "A"));
            Assert.Equal(2, pc.BasicConnect());
            Assert.Equal(7, pc.CountDP(0, 2));
            Assert.Equal(0, pc.SaveConnectList(2));
            pc.BasicClear("CAT_L");
            Assert.Equal(3, pc.BasicConnect());
            Assert.Equal(3, pc.BasicSearch("TWN_L", "Ashforth"));

            pc.ClearAll();
            Assert.Equal(0, pc.BasicConnect());
            Assert.Equal(0, pc.RestoreConnectList(2));
            Assert.Equal(7, pc.CountAnyDP(0, 2, false));

            Assert.Equal(0, pc.BasicSearch("XYZ_L", "A"));
            pc.GetLastErrMsg(ref text, ref code);
            Assert.Equal(1104, code);
        }

        [Fact]
        public void UpdatesPostcodes()
        {
            string newpc = "", newdps = "", dates = "";

            Assert.Equal(3, pc.PostcodeUpdate("ZX1 2AX", "", ref newpc, ref newdps, ref dates));
            Assert.Equal("ZX1 2AB", newpc);
            Assert.Equal("20240401", dates);
            Assert.Equal(1, pc.PostcodeUpdate("ZX9 4EF", "", ref newpc, ref newdps, ref dates));
            Assert.Equal("ZX9 4EF", newpc);
            Assert.Equal(100, pc.PostcodeUpdate("ZX9 9ZZ", "", ref newpc, ref newdps, ref dates));
        }
    }
}
