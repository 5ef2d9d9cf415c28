/*
 * Wraps the native pcutils.dll library for .NET callers through P/Invoke: each public method
 * forwards to one native PC_ function and turns its outputs back into managed values. Text outputs
 * come back through StringBuilder buffers sized for each call, and each buffer's capacity is
 * passed as its length. Numeric outputs such as hit count, record number and delivery point number
 * arrive as text in small buffers that are pre-filled with defaults, and Convert then parses them.
 * The match and find methods yield a record number and delivery point number typed to feed
 * GetAddress, GetPremise, GetPostzon, GetTag and the other record readers. The class has no fields
 * besides constants, so any state carried between calls lives in the native library.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Cyreria.PostCoderNet
{
    /// <summary>
    /// Every method reads no instance field, so separate instances all reach the same loaded native
    /// library and whatever it holds between calls.
    /// </summary>
    public class PostCoderAPI
    {
        /// <summary>
        /// Capacity of every buffer that carries a number as text, also passed to native code as
        /// that buffer's length. Twenty characters leave room for any signed 32-bit value (at most
        /// 11 characters) plus the terminator. The same size also serves the pcd buffer in
        /// RapidAddress and the position buffer in GetPostcode.
        /// </summary>
        private const short numlength = 20;

        /// <summary>
        /// With no CharSet given, DllImport marshals string and StringBuilder arguments as ANSI.
        /// With no path given, the library is located by the normal OS search at the first call. If
        /// it cannot be found, DllNotFoundException is raised at that call, not when this class is
        /// constructed.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_Init(string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_Close();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPAFDate(StringBuilder PAFdate, short PAFdatelen);

        [DllImport("pcutils.dll")]
        private static extern short PC_IsPAFOpen();

        /// <summary>
        /// Takes two output buffers, one for the message text and one for the error number written
        /// as text, each followed by its own length.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_GetLastErrMsg(StringBuilder err_buf, short bufflen, StringBuilder lasterr, short numlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremiseLevel();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPostzonStatus();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetGeoDataStatus();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetExportStatus();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetBatchStatus();

        /// <summary>
        /// Returns int rather than the usual short; GetExpiryDate passes the value straight
        /// through.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern int PC_GetExpiryDate();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetCustomerName(StringBuilder name, short namelen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetContactName(StringBuilder name, short namelen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetUserInits(StringBuilder inits, short initslen, string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetMaxUsers();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetCurrentUsers(string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetSerialNumber(StringBuilder serial, short seriallen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPCRestricted(StringBuilder pclist, short pclistlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetVersion(StringBuilder version, short versionlen);

        /// <summary>
        /// The hit count, record number and delivery point number come back as text in three
        /// caller-owned buffers that share the single length numlen. The same shape recurs in
        /// PC_FindAddressKey, the PC_FindDeliveryPoint variants, PC_RapidAddress and PC_MatchAny.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_MatchAddress(string addr, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetParsedAddr(StringBuilder parsedaddr, short parsedaddrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetMatchStatusNumber(int recno, StringBuilder msn, short msnlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetMatchScore(int recno);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetMaxTime();

        [DllImport("pcutils.dll")]
        private static extern short PC_MatchAbort();

        [DllImport("pcutils.dll")]
        private static extern short PC_FindAddressKey(string pcd, string dps, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        /// <summary>
        /// The three delivery point lookups share one managed name as overloads, so each import
        /// names its native entry point explicitly. They differ only in the key: pcd plus dps, a
        /// udprn as text, or a udprn as an int.
        /// </summary>
        [DllImport("pcutils.dll", EntryPoint = "PC_FindDeliveryPointP")]
        private static extern short PC_FindDeliveryPointP(string pcd, string dps, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        [DllImport("pcutils.dll", EntryPoint = "PC_FindDeliveryPointC")]
        private static extern short PC_FindDeliveryPointC(string udprn, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        [DllImport("pcutils.dll", EntryPoint = "PC_FindDeliveryPointL")]
        private static extern short PC_FindDeliveryPointL(int udprn, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        /// <summary>
        /// Extends the match signature with two more output buffers, pcd and prem, each followed by
        /// its own length.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_RapidAddress(string addr, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen, StringBuilder pcd, short pcdlen, StringBuilder prem, short premlen);

        /// <summary>
        /// PC_BasicSearch and PC_BasicConnect return int where most neighbours return short; the
        /// wrappers hand that int back unchanged.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern int PC_BasicSearch(string field, string searchstr);

        [DllImport("pcutils.dll")]
        private static extern int PC_BasicConnect();

        [DllImport("pcutils.dll")]
        private static extern short PC_BasicClear(string field);

        [DllImport("pcutils.dll")]
        private static extern short PC_ClearAll();

        [DllImport("pcutils.dll")]
        private static extern short PC_SaveConnectList(short listnumber);

        [DllImport("pcutils.dll")]
        private static extern short PC_RestoreConnectList(short listnumber);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetCtlValue(string fname, string group, string keyname, StringBuilder destbuf, short lendstbuf);

        [DllImport("pcutils.dll")]
        private static extern short PC_SetCtlValue(string fname, string group, string keyname, string ctlvalue);

        /// <summary>
        /// Under the default ANSI marshalling a char parameter or char return value crosses as a
        /// single byte; the setters and getters for letter case, address format and premise tidy
        /// follow the same pattern.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_SetLanguage(char language);

        [DllImport("pcutils.dll")]
        private static extern char PC_GetLanguage();

        [DllImport("pcutils.dll")]
        private static extern short PC_SetLetterCase(char lettercase);

        [DllImport("pcutils.dll")]
        private static extern char PC_GetLetterCase();

        [DllImport("pcutils.dll")]
        private static extern short PC_SetAddressSep(string addsep);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetAddressSep(StringBuilder addsep, short addseplen);

        [DllImport("pcutils.dll")]
        private static extern short PC_SetAddressLayout(char layout);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetAddressLayout(StringBuilder layout, short layoutlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_SetAddressFormat(char fmt);

        [DllImport("pcutils.dll")]
        private static extern char PC_GetAddressFormat();

        [DllImport("pcutils.dll")]
        private static extern short PC_SetAddrLineDets(short linenum, string fmtstring);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetAddrLineDets(short linenum, StringBuilder fmtstring, short fmtstringlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_SaveAddressSpec();

        [DllImport("pcutils.dll")]
        private static extern short PC_GetAddress(int recno, short dpno, StringBuilder addrstr, short addrstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetUserAddress(int recno, short dpno, StringBuilder addrstr, short addrstrlen, string usernum, string userprem, string userorg);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetDataFormatted(int recno, short dpno, StringBuilder addrstr, short addrstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetUserDataFormatted(int recno, short dpno, StringBuilder addrstr, short addrstrlen, string usernum, string userprem, string userorg);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetThorough(int recno, short dpno, StringBuilder addrstr, short addrstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremise(int recno, short dpno, StringBuilder addrstr, short addrlen, StringBuilder sortstr, short sortstrlen, StringBuilder dps, short dpslen);

        /// <summary>
        /// Both counting imports return int; PC_CountAnyDP adds a short flag that CountAnyDP fills
        /// from a bool.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern int PC_CountDP(int recno, int count);

        [DllImport("pcutils.dll")]
        private static extern int PC_CountAnyDP(int recno, int count, short which);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremsFormatted(int recno, StringBuilder prems, short premslen);

        /// <summary>
        /// These three premise-list imports type the premise buffer length as int rather than
        /// short. That lets the 150000 and 160000 character buffers used by their wrappers be
        /// described, since neither fits in short, whose maximum is 32767.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremsForPCR(int recno, StringBuilder title, short titlelen, StringBuilder prems, int premslen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremsForPC(int recno, StringBuilder title, short titlelen, StringBuilder prems, int premslen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPremsForStr(int recno, StringBuilder title, short titlelen, StringBuilder prems, int premslen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetPostzon(int recno, short dpno, StringBuilder pzstr, short pzstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetGeoData(int recno, short dpno, StringBuilder gdstr, short gdstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetOther(int recno, short dpno, StringBuilder othstr, short othstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_GetTag(int recno, short dpno, string tag, StringBuilder tagstr, short tagstrlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_PCUpdate(string pc, string dps, StringBuilder newpc, short newpclen, StringBuilder newdps, short newdpslen, StringBuilder PAFdate, short PAFdatelen);

        /// <summary>
        /// Declares CharSet.Ansi explicitly, which matches the default the other imports already
        /// get.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_GetPostcode(string instr, StringBuilder pcpos, short poslen, StringBuilder pc, short pclen, StringBuilder pcerror, short errlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_MatchAny(string addr, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        [DllImport("pcutils.dll")]
        private static extern short PC_SetPremiseTidy(char pt);

        [DllImport("pcutils.dll")]
        private static extern char PC_GetPremiseTidy();

        [DllImport("pcutils.dll")]
        private static extern short PC_IsNLPG();

        [DllImport("pcutils.dll")]
        private static extern short PC_IsPCGrids();

        [DllImport("pcutils.dll")]
        private static extern short PC_IsNLPGFile(string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_IsPCGridsFile(string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_IsPCUpdateFile(string ctlfile);

        [DllImport("pcutils.dll")]
        private static extern short PC_IsPerClick();

        /// <summary>
        /// All four credit values, including the counts and dates, cross as strings rather than
        /// numbers.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern short PC_SetCredits(string initialCredits, string issueDate, string expiryDate, string hashKey);

        [DllImport("pcutils.dll")]
        private static extern uint PC_GetCredits();

        /// <summary>
        /// Returns a pointer to native text instead of filling a caller buffer; GetCreditPackStatus
        /// copies that text into a managed string.
        /// </summary>
        [DllImport("pcutils.dll")]
        private static extern IntPtr PC_GetCreditPackStatus();

        /// <summary>
        /// Eight output buffers, each followed by its own short length; GetNLPGFields sizes all of
        /// them at 256.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_GetNLPGFields(int recno, short dpno, StringBuilder SAON, short SAONlen, StringBuilder PAON, short PAONlen, StringBuilder Street, short Streetlen, StringBuilder Locality, short Localitylen, StringBuilder Town, short Townlen, StringBuilder County, short Countylen, StringBuilder Posttown, short Posttownlen, StringBuilder Postcode, short Postcodelen);

        /// <summary>
        /// Takes the same eight fields as inputs and returns the usual three numeric text buffers
        /// with one shared length.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_MatchNLPGAddress(string SAON, string PAON, string Street, string Locality, string Town, string County, string Posttown, string Postcode, StringBuilder hitsstr, StringBuilder recnostr, StringBuilder dpnostr, short numlen);

        /// <summary>
        /// The text is passed in and read back through the same StringBuilder, so input and output
        /// share one buffer.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_DoCase(StringBuilder data, string tag);

        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_IsNumericPremise(string data, short len);

        /// <summary>
        /// numprems is passed by reference so the native side can write a count back. In the grid
        /// variant, the bool mainland crosses as the default four-byte Win32 BOOL. connect comes
        /// last in both native signatures, but the public wrappers take it before numprems.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern int PC_SearchRadiusFromLatLong(double latitude, double longitude, double radius, short order, ref uint numprems, short connect);

        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern int PC_SearchRadiusFromGrids(double easting, double northing, double radius, short order, ref uint numprems, bool mainland, short connect);

        /// <summary>
        /// Takes its buffer length as uint and places start and count after the buffers.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_GetPremsForRadiusCount(StringBuilder title, short titlelen, StringBuilder buf, uint bufflen, int start, int count);

        /// <summary>
        /// All three results come back through ref parameters; only the status code is returned.
        /// </summary>
        [DllImport("pcutils.dll", CharSet = CharSet.Ansi)]
        private static extern short PC_GetPremRadiusInfo(int premno, ref int udprn, ref short dpno, ref double distance);

        /// <summary>
        /// Return codes that the wrappers hand back unchanged. GetParsedAddr and
        /// GetMatchStatusNumber compare against PAFRC_SUCCESS before reading their buffer.
        /// </summary>
        public const short PAFRC_SUCCESS = 0;
        public const short PAFRC_DATA_DYING = 1235;
        public const short PAFRC_EXE_DYING = 1262;
        public const short PAFRC_TRANS_NOCREDITS = 2002;

        /// <summary>
        /// Passes the control file path as an ANSI string and returns the native code unchanged; a
        /// null path is marshalled as a null pointer.
        /// </summary>
        public short Init(string ctlfile)
        {
            //Function returns 0 if no errors.

            short result = -1;

            result = PC_Init(ctlfile);

            return result;
        }

        public short Close()
        {
            //Function returns 0 if no errors.

            short result = -1;

            result = PC_Close();

            return result;
        }

        /// <summary>
        /// The 40-character buffer's capacity is passed as its length. date receives whatever text
        /// the native call left, up to its terminator, whether or not the code is zero.
        /// </summary>
        public short GetPAFDate(ref string date)
        {
            //Function returns 0 if no errors.

            StringBuilder pafDate = new StringBuilder(40);

            short result = -1;

            result = PC_GetPAFDate(pafDate, Convert.ToInt16(pafDate.Capacity));

            date = pafDate.ToString();

            return result;
        }

        /// <summary>
        /// Only a native value of exactly 1 maps to true; 0, negative codes or any other value all
        /// give false.
        /// </summary>
        public bool IsPAFOpen()
        {
            //Returns 1 if open else 0
            bool bln = false;

            bln = (PC_IsPAFOpen() == 1);

            return bln;
        }

        /// <summary>
        /// Reads the last error text into a 200-character buffer and the error number into a
        /// numlength buffer.
        /// </summary>
        public short GetLastErrMsg(ref string errMsg, ref short lastErr)
        {
            //Function returns 0 if no errors
            StringBuilder sberr = new StringBuilder(200);
            StringBuilder sbne = new StringBuilder(numlength);
            // Pre-filling the number buffer with "-1" means that if the native call leaves it as
            // it was, lastErr parses to -1.
            sbne.Append(-1);

            short result = -1;

            result = PC_GetLastErrMsg(sberr, Convert.ToInt16(sberr.Capacity), sbne, Convert.ToInt16(sbne.Capacity));

            errMsg = sberr.ToString();
            // Convert.ToInt16 throws FormatException on empty or non-numeric text and
            // OverflowException outside -32768 to 32767. Neither is caught here, so both reach the
            // caller, by which point errMsg has already been set.
            lastErr = Convert.ToInt16(sbne.ToString());

            return result;
        }

        /// <summary>
        /// Returns the native value as it is; the status getters that follow share this shape and
        /// do not interpret their values.
        /// </summary>
        public short GetPremiseLevel()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetPremiseLevel();

            return result;
        }

        public short GetPostzonStatus()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetPostzonStatus();

            return result;
        }

        public short GetGeoDataStatus()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetGeoDataStatus();

            return result;
        }

        public short GetExportStatus()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetExportStatus();

            return result;
        }

        public short GetBatchStatus()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetBatchStatus();

            return result;
        }

        public int GetExpiryDate()
        {
            //Function returns 0 if no errors
            int result = -1;

            result = PC_GetExpiryDate();

            return result;
        }

        /// <summary>
        /// Uses a 40-character buffer whose text is assigned whatever the code; GetContactName and
        /// GetUserInits follow the same pattern, the latter also passing a control file path.
        /// </summary>
        public short GetCustomerName(ref string name)
        {
            //Function returns 0 if no errors
            StringBuilder sbname = new StringBuilder(40);

            short result = -1;

            result = PC_GetCustomerName(sbname, Convert.ToInt16(sbname.Capacity));

            name = sbname.ToString();

            return result;
        }

        public short GetContactName(ref string name)
        {
            //Function returns 0 if no errors
            StringBuilder sbname = new StringBuilder(40);

            short result = -1;

            result = PC_GetContactName(sbname, Convert.ToInt16(sbname.Capacity));

            name = sbname.ToString();

            return result;
        }

        public short GetUserInits(ref string name, string ctlfile)
        {
            //Function returns 0 if no errors
            StringBuilder inits = new StringBuilder(40);

            short result = -1;

            result = PC_GetUserInits(inits, Convert.ToInt16(inits.Capacity), ctlfile);

            name = inits.ToString();

            return result;
        }

        public short GetMaxUsers()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetMaxUsers();

            return result;
        }

        /// <summary>
        /// Unlike GetMaxUsers, which takes no argument, this passes a control file path to the
        /// native call.
        /// </summary>
        public short GetCurrentUsers(string ctlfile)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetCurrentUsers(ctlfile);

            return result;
        }

        /// <summary>
        /// The buffer is pre-filled with "-1", so if the native call leaves it, snum becomes -1.
        /// Text that Convert.ToInt32 cannot parse sets snum to 0 instead of throwing; for example
        /// an empty result gives 0, while "12345" gives 12345.
        /// </summary>
        public short GetSerialNumber(ref int snum)
        {
            //Function returns 0 if no errors
            StringBuilder serial = new StringBuilder(40);
            serial.Append(-1);

            short result = -1;

            result = PC_GetSerialNumber(serial, Convert.ToInt16(serial.Capacity));

            try
            {
                snum = Convert.ToInt32(serial.ToString());
            }
            catch
            {
                snum = 0;
            }

            return result;
        }

        /// <summary>
        /// String overload of the same native call. It keeps the text as it is and only replaces an
        /// empty result with "None", so an untouched buffer yields "-1" rather than "None".
        /// </summary>
        public short GetSerialNumber(ref string serialString)
        {
            //Function returns 0 if no errors
            StringBuilder serial = new StringBuilder(40);
            serial.Append(-1);

            short result = -1;

            result = PC_GetSerialNumber(serial, Convert.ToInt16(serial.Capacity));

            try
            {
                serialString = serial.ToString();
                if (serialString == "")
                {
                    serialString = "None";
                }
            }
            catch
            {
                serialString = "None";
            }


            return result;
        }

        /// <summary>
        /// The restriction list gets a 400-character buffer, ten times the 40 used by the other
        /// identity getters.
        /// </summary>
        public short GetPCRestricted(ref string pcList)
        {
            //Function returns 0 if no errors
            StringBuilder sbPClist = new StringBuilder(400);

            short result = -1;

            result = PC_GetPCRestricted(sbPClist, Convert.ToInt16(sbPClist.Capacity));

            pcList = sbPClist.ToString();

            return result;
        }

        public short GetVersion(ref string version)
        {
            //Function returns 0 if no errors
            StringBuilder ver = new StringBuilder(40);

            short result = -1;

            result = PC_GetVersion(ver, Convert.ToInt16(ver.Capacity));

            version = ver.ToString();

            return result;
        }

        /// <summary>
        /// Parses the three numeric buffers after the call. Pre-filling with 0, -1 and -1 means an
        /// untouched buffer reports 0 hits and record and delivery point numbers of -1. For
        /// example, native text "3", "1024" and "0" gives hits 3, recno 1024 and dpno 0.
        /// Non-numeric text makes Convert throw, and any ref values parsed earlier are already
        /// assigned.
        /// </summary>
        public short MatchAddress(string addr, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_MatchAddress(addr, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        /// <summary>
        /// Returns the parsed text only when the native code equals PAFRC_SUCCESS, and an empty
        /// string otherwise; the code itself is not returned. If the call throws, the finally block
        /// runs with result still -1, leaves the string empty, and the exception continues to the
        /// caller.
        /// </summary>
        public string GetParsedAddr()
        {
            short result = -1;

            string parsedAddress = "";

            // The same 2000 is used as the StringBuilder capacity and as the length passed to
            // native code.
            short parsedAddrLen = 2000;

            StringBuilder sbParsedAddr = new StringBuilder(parsedAddrLen);

            try
            {
                result = PC_GetParsedAddr(sbParsedAddr, parsedAddrLen);
            }
            finally
            {
                if (result == PAFRC_SUCCESS)
                {
                    parsedAddress = sbParsedAddr.ToString();
                }
            }

            return parsedAddress;
        }

        /// <summary>
        /// Same scheme as GetParsedAddr, applied to the given record number with a 20-character
        /// buffer: the text on PAFRC_SUCCESS, otherwise an empty string.
        /// </summary>
        public string GetMatchStatusNumber(int recno)
        {
            short result = -1;

            string matchStatusNo = "";

            short msnlen = 20;

            StringBuilder sbMatchStatusNo = new StringBuilder(msnlen);

            try
            {
                result = PC_GetMatchStatusNumber(recno, sbMatchStatusNo, msnlen);
            }
            finally
            {
                if (result == PAFRC_SUCCESS)
                {
                    matchStatusNo = sbMatchStatusNo.ToString();
                }
            }

            return matchStatusNo;
        }

        /// <summary>
        /// Returns the native short for the given record number without checking or converting it.
        /// </summary>
        public short GetMatchScore(int recno)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetMatchScore(recno);

            return result;
        }

        public short GetMaxTime()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_GetMaxTime();

            return result;
        }

        public short MatchAbort()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_MatchAbort();

            return result;
        }

        /// <summary>
        /// Looks up by pcd and dps with the same pre-filled buffers and parsing as MatchAddress.
        /// recno is parsed as Int32, while hits and dpno are parsed as Int16.
        /// </summary>
        public short FindAddressKey(string pcd, string dps, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_FindAddressKey(pcd, dps, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        /// <summary>
        /// First of three overloads, each routed to a differently named native entry point, and all
        /// sharing the pre-filling and parsing used by MatchAddress.
        /// </summary>
        public short FindDeliveryPoint(string pcd, string dps, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_FindDeliveryPointP(pcd, dps, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        /// <summary>
        /// The udprn string is handed over as ANSI text; this wrapper does not check that it is
        /// numeric.
        /// </summary>
        public short FindDeliveryPoint(string udprn, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_FindDeliveryPointC(udprn, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        /// <summary>
        /// Here udprn crosses as a 32-bit integer rather than as text.
        /// </summary>
        public short FindDeliveryPoint(int udprn, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_FindDeliveryPointL(udprn, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        /// <summary>
        /// Besides the three numbers, fills pcd from a numlength buffer and prem from a
        /// 200-character buffer. These two are not pre-filled, so if left untouched they come back
        /// empty. The number buffers parse as in MatchAddress and can throw in the same way.
        /// </summary>
        public short RapidAddress(string addr, ref short hits, ref int recno, ref short dpno, ref string pcd, ref string prem)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);
            StringBuilder sbpcd = new StringBuilder(numlength);
            StringBuilder sbprem = new StringBuilder(200);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_RapidAddress(addr, sbhits, sbrecno, sbdpno, numlength, sbpcd, numlength, sbprem, Convert.ToInt16(sbprem.Capacity));

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());
            pcd = sbpcd.ToString();
            prem = sbprem.ToString();

            return result;
        }

        /// <summary>
        /// The field name and search text go across as ANSI strings; the int result is returned
        /// unchanged.
        /// </summary>
        public int BasicSearch(string field, string searchstr)
        {
            //Function returns 0 if no errors
            int result = -1;

            result = PC_BasicSearch(field, searchstr);

            return result;
        }

        public int BasicConnect()
        {
            //Function returns 0 if no errors
            int result = -1;

            result = PC_BasicConnect();

            return result;
        }

        /// <summary>
        /// Clears the named field in the native call and returns its code; ClearAll takes no field.
        /// </summary>
        public short BasicClear(string field)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_BasicClear(field);

            return result;
        }

        public short ClearAll()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_ClearAll();

            return result;
        }

        /// <summary>
        /// The list number is passed as given, with no range check here; RestoreConnectList takes
        /// the same kind of number.
        /// </summary>
        public short SaveConnectList(short listnumber)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SaveConnectList(listnumber);

            return result;
        }

        public short RestoreConnectList(short listnumber)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_RestoreConnectList(listnumber);

            return result;
        }

        /// <summary>
        /// Reads the value for a file name, group and key into a 200-character buffer. ctlvalue is
        /// assigned that text whatever the code.
        /// </summary>
        public short GetCtlValue(string filename, string group, string keyname, ref string ctlvalue)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder outstr = new StringBuilder(200);

            result = PC_GetCtlValue(filename, group, keyname, outstr, Convert.ToInt16(outstr.Capacity));

            ctlvalue = outstr.ToString();

            return result;
        }

        /// <summary>
        /// All four arguments are strings passed straight through as ANSI.
        /// </summary>
        public short SetCtlValue(string filename, string group, string keyname, string ctlvalue)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetCtlValue(filename, group, keyname, ctlvalue);

            return result;
        }

        public short SetLanguage(char language)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetLanguage(language);

            return result;
        }

        /// <summary>
        /// The '\0' starting value is replaced by the char the native call returns.
        /// </summary>
        public char GetLanguage()
        {
            char result = '\0';

            result = PC_GetLanguage();

            return result;
        }

        public short SetLetterCase(char lettercase)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetLetterCase(lettercase);

            return result;
        }

        public char GetLetterCase()
        {
            char result = '\0';

            result = PC_GetLetterCase();

            return result;
        }

        public short SetAddressSep(string addsep)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetAddressSep(addsep);

            return result;
        }

        /// <summary>
        /// Appending an empty string leaves the 20-character buffer empty, so addrSep is whatever
        /// the native call wrote, or "" if it wrote nothing.
        /// </summary>
        public short GetAddressSep(ref string addrSep)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbaddsep = new StringBuilder(20);
            sbaddsep.Append("");

            result = PC_GetAddressSep(sbaddsep, Convert.ToInt16(sbaddsep.Capacity));

            addrSep = sbaddsep.ToString();

            return result;
        }

        public short SetAddressLayout(char layout)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetAddressLayout(layout);

            return result;
        }

        /// <summary>
        /// The layout text uses a 2000-character buffer, far larger than the separator's 20.
        /// </summary>
        public short GetAddressLayout(ref string layout)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder layouttext = new StringBuilder(2000);
            layouttext.Append("");

            result = PC_GetAddressLayout(layouttext, Convert.ToInt16(layouttext.Capacity));

            layout = layouttext.ToString();

            return result;
        }

        public short SetAddressFormat(char fmt)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetAddressFormat(fmt);

            return result;
        }

        public char GetAddressFormat()
        {
            char result = '\0';

            result = PC_GetAddressFormat();

            return result;
        }

        /// <summary>
        /// linenum is passed as given; GetAddrLineDets reads a line's format back into a
        /// 200-character buffer.
        /// </summary>
        public short SetAddrLineDets(short linenum, string fmtstring)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetAddrLineDets(linenum, fmtstring);

            return result;
        }

        public short GetAddrLineDets(short linenum, ref string fmtstring)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder fmt = new StringBuilder(200);

            result = PC_GetAddrLineDets(linenum, fmt, Convert.ToInt16(fmt.Capacity));

            fmtstring = fmt.ToString();

            return result;
        }

        public short SaveAddressSpec()
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SaveAddressSpec();

            return result;
        }

        /// <summary>
        /// recno and dpno, of the types returned by the match and find calls, select the record.
        /// The text lands in a 2000-character buffer and is assigned whatever the code.
        /// </summary>
        public short GetAddress(int recno, short dpno, ref string addr)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);

            result = PC_GetAddress(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity));

            addr = addrstr.ToString();

            return result;
        }

        /// <summary>
        /// Like GetAddress, but the three user strings follow the buffer and its length, in the
        /// native parameter order.
        /// </summary>
        public short GetUserAddress(int recno, short dpno, ref string addr, string usernum, string userprem, string userorg)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);

            result = PC_GetUserAddress(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity), usernum, userprem, userorg);

            addr = addrstr.ToString();

            return result;
        }

        public short GetDataFormatted(int recno, short dpno, ref string addr)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);

            result = PC_GetDataFormatted(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity));

            addr = addrstr.ToString();

            return result;
        }

        public short GetUserDataFormatted(int recno, short dpno, ref string addr, string usernum, string userprem, string userorg)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);

            result = PC_GetUserDataFormatted(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity), usernum, userprem, userorg);

            addr = addrstr.ToString();

            return result;
        }

        /// <summary>
        /// Same 2000-character buffer pattern as GetAddress, with a different native call.
        /// </summary>
        public short GetThorough(int recno, short dpno, ref string addr)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);

            result = PC_GetThorough(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity));

            addr = addrstr.ToString();

            return result;
        }

        /// <summary>
        /// Uses three buffers, 2000 characters for the address, 60 for sort and 20 for dps, each
        /// with its capacity passed as its length.
        /// </summary>
        public short GetPremise(int recno, short dpno, ref string addr, ref string sort, ref string dps)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder addrstr = new StringBuilder(2000);
            StringBuilder sortstr = new StringBuilder(60);
            StringBuilder dpsstr = new StringBuilder(20);

            result = PC_GetPremise(recno, dpno, addrstr, Convert.ToInt16(addrstr.Capacity), sortstr, Convert.ToInt16(sortstr.Capacity), dpsstr, Convert.ToInt16(dpsstr.Capacity));

            addr = addrstr.ToString();
            sort = sortstr.ToString();
            dps = dpsstr.ToString();

            return result;
        }

        public int CountDP(int recno, int count)
        {
            //Function returns 0 if no errors
            int result = -1;

            result = PC_CountDP(recno, count);

            return result;
        }

        /// <summary>
        /// The native call takes a short flag, so the bool is mapped to 1 for true and 0 for false.
        /// </summary>
        public int CountAnyDP(int recno, int count, bool which)
        {
            int result = -1;

            if (which == true)
            {
                result = PC_CountAnyDP(recno, count, 1);
            }
            else
            {
                result = PC_CountAnyDP(recno, count, 0);
            }

            return result;
        }

        /// <summary>
        /// The 10000-character capacity still fits Convert.ToInt16, whose limit is 32767.
        /// </summary>
        public short GetPremsFormatted(int recno, ref string prems)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder premstr = new StringBuilder(10000);

            result = PC_GetPremsFormatted(recno, premstr, Convert.ToInt16(premstr.Capacity));

            prems = premstr.ToString();

            return result;
        }

        /// <summary>
        /// Title in a 100-character buffer; premises in 150000 characters, passed as int without
        /// conversion.
        /// </summary>
        public short GetPremsForPCR(int recno, ref string title, ref string prems)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbTitle = new StringBuilder(100);
            StringBuilder sbPrems = new StringBuilder(150000);

            result = PC_GetPremsForPCR(recno, sbTitle, Convert.ToInt16(sbTitle.Capacity), sbPrems, sbPrems.Capacity);

            title = sbTitle.ToString();
            prems = sbPrems.ToString();

            return result;
        }

        /// <summary>
        /// Same as GetPremsForPCR but with a 160000-character premise buffer; GetPremsForStr below
        /// is identical apart from the native call.
        /// </summary>
        public short GetPremsForPC(int recno, ref string title, ref string prems)
        {
            //Function returns 0 if no errors
            StringBuilder sbTitle = new StringBuilder(100);
            StringBuilder sbPrems = new StringBuilder(160000);

            short result = -1;

            result = PC_GetPremsForPC(recno, sbTitle, Convert.ToInt16(sbTitle.Capacity), sbPrems, sbPrems.Capacity);

            title = sbTitle.ToString();
            prems = sbPrems.ToString();

            return result;
        }

        public short GetPremsForStr(int recno, ref string title, ref string prems)
        {
            //Function returns 0 if no errors
            StringBuilder sbTitle = new StringBuilder(100);
            StringBuilder sbPrems = new StringBuilder(160000);

            short result = -1;

            result = PC_GetPremsForStr(recno, sbTitle, Convert.ToInt16(sbTitle.Capacity), sbPrems, sbPrems.Capacity);

            title = sbTitle.ToString();
            prems = sbPrems.ToString();

            return result;
        }

        /// <summary>
        /// Reads into a 200-character buffer and assigns the text whatever the code.
        /// </summary>
        public short GetPostzon(int recno, short dpno, ref string pzdata)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder pzstr = new StringBuilder(200);

            result = PC_GetPostzon(recno, dpno, pzstr, Convert.ToInt16(pzstr.Capacity));

            pzdata = pzstr.ToString();

            return result;
        }

        /// <summary>
        /// Returns only the text and discards the native return code, so a failure shows only as
        /// whatever text, possibly empty, the 500-character buffer holds.
        /// </summary>
        public string GetGeoData(int recno, short dpno)
        {
            StringBuilder gdstr = new StringBuilder(500);

            gdstr.Length = 0;

            PC_GetGeoData(recno, dpno, gdstr, Convert.ToInt16(gdstr.Capacity));

            return gdstr.ToString();
        }

        public short GetOther(int recno, short dpno, ref string otherdata)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder othstr = new StringBuilder(200);

            result = PC_GetOther(recno, dpno, othstr, Convert.ToInt16(othstr.Capacity));

            otherdata = othstr.ToString();

            return result;
        }

        /// <summary>
        /// The tag name goes in as an ANSI string; the value comes back in a 200-character buffer.
        /// </summary>
        public short GetTag(int recno, short dpno, string tag, ref string tagdata)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder tagstr = new StringBuilder(200);

            result = PC_GetTag(recno, dpno, tag, tagstr, Convert.ToInt16(tagstr.Capacity));

            tagdata = tagstr.ToString();

            return result;
        }

        /// <summary>
        /// Creates three empty buffers with capacities 901, 11 and 501, each passed as its length;
        /// all three outputs are assigned whatever the code.
        /// </summary>
        public short PostcodeUpdate(string pc, string dps, ref string newpc, ref string newdps, ref string PAFdate)
        {
            //Function returns 0 if no errors
            StringBuilder nb = new StringBuilder("", 901);

            StringBuilder nbd = new StringBuilder("", 11);

            StringBuilder pDate = new StringBuilder("", 501);

            short result = -1;

            result = PC_PCUpdate(pc, dps, nb, Convert.ToInt16(nb.Capacity), nbd, Convert.ToInt16(nbd.Capacity), pDate, Convert.ToInt16(pDate.Capacity));

            newpc = nb.ToString();

            newdps = nbd.ToString();

            PAFdate = pDate.ToString();

            return result;
        }

        /// <summary>
        /// Passes instr and reads back the postcode text from a 20-character buffer and its
        /// position as text from a numlength buffer.
        /// </summary>
        public short GetPostcode(string instr, ref short pcpos, ref string pc)
        {
            //Function returns 0 if no errors
            StringBuilder pos = new StringBuilder("0", numlength);

            StringBuilder postc = new StringBuilder("", 20);

            StringBuilder err = new StringBuilder("", 20);

            short result = -1;

            // pc is assigned before the position is parsed, so if Convert.ToInt16 throws on
            // non-numeric position text, pc already holds the postcode text.
            result = PC_GetPostcode(instr, pos, Convert.ToInt16(pos.Capacity), postc, Convert.ToInt16(postc.Capacity), err, Convert.ToInt16(err.Capacity));

            pc = postc.ToString();

            // The position buffer is seeded with 0, so a call that leaves it untouched (no
            // postcode found) parses as 0 and the caller gets the native return code.
            pcpos = Convert.ToInt16(pos.ToString());

            return result;
        }

        /// <summary>
        /// Same buffers and parsing as MatchAddress, routed to PC_MatchAny.
        /// </summary>
        public short MatchAny(string addr, ref short hits, ref int recno, ref short dpno)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbhits = new StringBuilder(numlength);
            StringBuilder sbrecno = new StringBuilder(numlength);
            StringBuilder sbdpno = new StringBuilder(numlength);

            sbhits.Append(0);
            sbrecno.Append(-1);
            sbdpno.Append(-1);

            result = PC_MatchAny(addr, sbhits, sbrecno, sbdpno, numlength);

            hits = Convert.ToInt16(sbhits.ToString());
            recno = Convert.ToInt32(sbrecno.ToString());
            dpno = Convert.ToInt16(sbdpno.ToString());

            return result;
        }

        public short SetPremiseTidy(char pt)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetPremiseTidy(pt);

            return result;
        }

        public char GetPremiseTidy()
        {
            char result = '\0';

            result = PC_GetPremiseTidy();

            return result;
        }

        /// <summary>
        /// As with IsPAFOpen, only exactly 1 gives true; IsPCGrids and IsPerClick follow the same
        /// rule.
        /// </summary>
        public bool IsNLPG()
        {
            //Function returns true if is NLPG
            bool bln = false;

            bln = (PC_IsNLPG() == 1);

            return bln;
        }

        public bool IsPCGrids()
        {
            bool bln = false;

            bln = (PC_IsPCGrids() == 1);

            return bln;
        }

        /// <summary>
        /// The file variants ask about the given control file path, with the same exactly-1 rule.
        /// </summary>
        public bool IsNLPGFile(string ctlfile)
        {
            //Function returns true if is NLPG
            bool bln = false;

            bln = (PC_IsNLPGFile(ctlfile) == 1);

            return bln;
        }

        public bool IsPCGridsFile(string ctlfile)
        {
            bool bln = false;

            bln = (PC_IsPCGridsFile(ctlfile) == 1);

            return bln;
        }

        public bool IsPCUpdateFile(string ctlfile)
        {
            bool bln = false;

            bln = (PC_IsPCUpdateFile(ctlfile) == 1);

            return bln;
        }

        public bool IsPerClick()
        {
            bool bln = false;

            bln = (PC_IsPerClick() == 1);

            return bln;
        }

        /// <summary>
        /// The four strings are forwarded unchanged as ANSI.
        /// </summary>
        public short SetCredits(string initialCredits, string issueDate, string expiryDate, string hashKey)
        {
            //Function returns 0 if no errors
            short result = -1;

            result = PC_SetCredits(initialCredits, issueDate, expiryDate, hashKey);

            return result;
        }

        /// <summary>
        /// The native uint is returned as is; the 0 starting value is always overwritten.
        /// </summary>
        public uint GetCredits()
        {
            uint result = 0;

            result = PC_GetCredits();

            return result;
        }

        /// <summary>
        /// PtrToStringAnsi reads bytes up to the first null and copies them into a managed string.
        /// For a zero pointer it returns null, so this method then returns null rather than "".
        /// </summary>
        public string GetCreditPackStatus()
        {
            String result = "";

            IntPtr p = PC_GetCreditPackStatus();
            result = Marshal.PtrToStringAnsi(p);

            return result;
        }

        /// <summary>
        /// Each out parameter is assigned after the call whatever the code, as C# requires for out
        /// parameters. The same 256 is passed as the length for all eight buffers.
        /// </summary>
        public short GetNLPGFields(int recno, short dpno, out string SAON, out string PAON, out string Street, out string Locality, out string Town, out string County, out string Posttown, out string Postcode)
        {
            //Function returns 0 if no errors
            short result = 0;
            short bufsize = 256; //Standard buffer size

            //create buffers
            StringBuilder sb_SAON = new StringBuilder(bufsize);
            StringBuilder sb_PAON = new StringBuilder(bufsize);
            StringBuilder sb_Street = new StringBuilder(bufsize);
            StringBuilder sb_Locality = new StringBuilder(bufsize);
            StringBuilder sb_Town = new StringBuilder(bufsize);
            StringBuilder sb_County = new StringBuilder(bufsize);
            StringBuilder sb_Posttown = new StringBuilder(bufsize);
            StringBuilder sb_Postcode = new StringBuilder(bufsize);

            //call function
            result = PC_GetNLPGFields(recno, dpno, sb_SAON, bufsize, sb_PAON, bufsize, sb_Street, bufsize, sb_Locality, bufsize, sb_Town, bufsize, sb_County, bufsize, sb_Posttown, bufsize, sb_Postcode, bufsize);

            //get out info
            SAON = sb_SAON.ToString();
            PAON = sb_PAON.ToString();
            Street = sb_Street.ToString();
            Locality = sb_Locality.ToString();
            Town = sb_Town.ToString();
            County = sb_County.ToString();
            Posttown = sb_Posttown.ToString();
            Postcode = sb_Postcode.ToString();

            return result;
        }

        /// <summary>
        /// Unlike MatchAddress, the buffers are neither pre-filled nor parsed. hits, recno and dpno
        /// come back as raw text, empty if the native call left them untouched, and the caller must
        /// parse them.
        /// </summary>
        public short MatchNLPGAddress(string SAON, string PAON, string Street, string Locality, string Town, string County, string Posttown, string Postcode, out string hits, out string recno, out string dpno)
        {
            //Function returns 0 if no errors
            short result = 0;

            //create buffers
            StringBuilder sb_hits = new StringBuilder(numlength);
            StringBuilder sb_recno = new StringBuilder(numlength);
            StringBuilder sb_dpno = new StringBuilder(numlength);

            //call function
            result = PC_MatchNLPGAddress(SAON, PAON, Street, Locality, Town, County, Posttown, Postcode, sb_hits, sb_recno, sb_dpno, numlength);

            //get out info
            hits = sb_hits.ToString();
            recno = sb_recno.ToString();
            dpno = sb_dpno.ToString();

            return result;
        }

        /// <summary>
        /// The builder starts from data, so native code reads and rewrites that text in place. A
        /// null data gives an empty builder, and tag defaults to an empty string. The native return
        /// code is discarded, and the builder's final text is returned.
        /// </summary>
        public string DoCase(string data, string tag = "")
        {
            StringBuilder sbdata = new StringBuilder(data);
            PC_DoCase(sbdata, tag);
            return sbdata.ToString();
        }

        /// <summary>
        /// A length of 0 or below falls back to data.Length; for example "12A" with length 0 passes
        /// 3, while length 2 passes 2. A null data with no positive length throws
        /// NullReferenceException here. Any positive native result counts as true.
        /// </summary>
        public bool IsNumericPremise(string data, short length = 0)
        {
            bool result = false;

            short len = length > 0 ? length : (short)data.Length;

            result = PC_IsNumericPremise(data, len) > 0;

            return result;
        }

        /// <summary>
        /// Moves connect from before numprems in this signature to the last native position;
        /// numprems is passed by reference so the native count reaches the caller.
        /// </summary>
        public int SearchRadiusFromLatLong(double latitude, double longitude, double radius, short order, short connect, ref uint numprems)
        {
            int result = -1;

            result = PC_SearchRadiusFromLatLong(latitude, longitude, radius, order, ref numprems, connect);

            return result;
        }

        /// <summary>
        /// As SearchRadiusFromLatLong, with mainland placed between numprems and connect in the
        /// native call.
        /// </summary>
        public int SearchRadiusFromGrids(double easting, double northing, double radius, short order, short connect, bool mainland, ref uint numprems)
        {
            int result = -1;

            result = PC_SearchRadiusFromGrids(easting, northing, radius, order, ref numprems, mainland, connect);

            return result;
        }

        /// <summary>
        /// Title in 200 characters; premises in 320000 characters, whose capacity is converted to
        /// uint for the native length.
        /// </summary>
        public short GetPremsForRadiusCount(int start, int count, ref string title, ref string prems)
        {
            //Function returns 0 if no errors
            short result = -1;

            StringBuilder sbTitle = new StringBuilder(200);
            StringBuilder sbPrems = new StringBuilder(320000);

            result = PC_GetPremsForRadiusCount(sbTitle, Convert.ToInt16(sbTitle.Capacity), sbPrems, Convert.ToUInt32(sbPrems.Capacity), start, count);

            title = sbTitle.ToString();
            prems = sbPrems.ToString();

            return result;
        }

        /// <summary>
        /// udprn, dpno and distance are written through ref; only the status code is returned.
        /// </summary>
        public short GetPremiseRadiusInfo(int premno, ref int udprn, ref short dpno, ref double distance)
        {
            short result = -1;
            result = PC_GetPremRadiusInfo(premno, ref udprn, ref dpno, ref distance);
            return result;
        }
    }
}
