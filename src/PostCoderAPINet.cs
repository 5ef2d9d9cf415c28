/*
 * Turns calls on the pc field into address lookups that return PostCoderNetReturn or
 * PCUpdateReturn objects: premise lists for a postcode, address matching, radius searches around a
 * point, UDPRN lookups, postcode recode checks and delivery-point counts. Each lookup method runs
 * its work between InitPostCoder, which calls SerialiseInit on the control file, and
 * ClosePostCoder, which calls SerialiseEnd, so the one pc instance held by an object is used by
 * every call and is read only between those two calls. Records that are found become PostalAddress
 * objects. These are gathered in an ArrayList and copied into a typed array at the end. The
 * constructors take the control file path from the registry, and the MatchMode, Language and
 * JoinPostcodeRecords settings change how later lookups behave.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;
 
namespace Cyreria.PostCoderNet
{
    /// <summary>
    /// MatchPostalAddress uses Traditional to pick pc.MatchAddress and Any to pick pc.MatchAny, and
    /// the choice also picks the PostalAddress constructor used for each hit.
    /// </summary>
    public enum MatchType { Traditional, Any };
}

namespace Cyreria.PostCoderNet.Net
{
    using Microsoft.Win32;
  
    /// <summary>
    /// Holds the settings for address lookups and runs them. Every lookup starts from a fresh
    /// return object, so the only state kept between calls is in the fields below and in pc.
    /// </summary>
    public class PostCoderAPINet
    {
        // ***************************************************
        #region private members
        // ***************************************************

        private PafReturnCodes lastReturnCode;
        /// <summary>
        /// Starts false and is read only by ProcessReturn, which records the code and throws only
        /// when this flag is true.
        /// </summary>
        private bool throwExceptions = false;
        /// <summary>
        /// Fallback path for the control file, used when the registry gives no install directory.
        /// </summary>
        private string proControlFileLocation = @"C:\Program Files\WelreTra\PostCoder API\pcutils.ctl";
        private MatchType matchMode = MatchType.Traditional;

        /// <summary>
        /// Cache behind RegistrationOptions. It stays null until a read succeeds.
        /// </summary>
        private RegistrationDetails registrationDetails = null;
        private PostalLanguage language;
        /// <summary>
        /// One instance per object, used by every method. Searches call ClearAll on it before they
        /// start.
        /// </summary>
        internal PCAPISerial pc = new PCAPISerial();
        /// <summary>
        /// An empty string means SerialiseInit is called without a mutex name.
        /// </summary>
        private String alternativeMutexName = "";
        /// <summary>
        /// When true, PremiseListAddress folds addresses with the same thoroughfare into one entry.
        /// </summary>
        private bool joinPostcodeRecords = true;

        #endregion
        // ***************************************************
        #region constructors
        // ***************************************************

        /// <summary>
        /// Default
        /// </summary>
        public PostCoderAPINet()
        {
            // Leaves BuildExtended and JoinPostcodeRecords at their current values. Only the
            // control file path is looked up.
            InitPostCoderAPINet();
        }

        /// <summary>
        /// Replaces the default control file path with one built from the registry's InstallDir
        /// value, if that value is present.
        /// </summary>
        private void InitPostCoderAPINet()
        {
            string sInstallDir = "";
            try
            {
                // OpenSubKey returns null for a missing key, so the next call in the chain throws.
                // The empty catch then keeps the default path.
                RegistryKey rk = Registry.LocalMachine
                    .OpenSubKey("Software")
                    .OpenSubKey("WelreTra")
                    .OpenSubKey("PostCoder API");
                
                sInstallDir = (string)rk.GetValue("InstallDir");
                if (!String.IsNullOrEmpty(sInstallDir))
                {
                    // The directory is joined without adding a separator, so InstallDir must end
                    // in a backslash: "D:\Data\" gives "D:\Data\pcutils.ctl".
                    proControlFileLocation = sInstallDir + @"pcutils.ctl";
                }
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// BuildExtended writes the static PostalAddress.BuildExtended, so this flag takes effect
        /// for every instance in the process, not just this one.
        /// </summary>
        public PostCoderAPINet(bool BuildExtendedInformation, bool MergePostcodeRecords)
        {
            this.BuildExtended = BuildExtendedInformation;
            JoinPostcodeRecords = MergePostcodeRecords;
            InitPostCoderAPINet();
        }

        /// <summary>
        /// The mutex name is stored before the path lookup, and InitPostCoder passes it to
        /// SerialiseInit on each call.
        /// </summary>
        public PostCoderAPINet(bool BuildExtendedInformation, bool MergePostcodeRecords, string alternativeMutex)
        {
            this.alternativeMutexName = alternativeMutex;
            this.BuildExtended = BuildExtendedInformation;
            JoinPostcodeRecords = MergePostcodeRecords;
            InitPostCoderAPINet();
        }

        #endregion
        // ***************************************************
        #region public methods
        // ***************************************************

        public PostCoderNetReturn PremiseListAddress(String searchString)
        {
            // Lists the addresses from pc.RapidAddress for the search string, one PostalAddress
            // per hit. When JoinPostcodeRecords is set, hits on the same thoroughfare are merged
            // into one entry. If InitPostCoder fails, the returned list is empty and the error
            // fields are the ones InitPostCoder filled in.
            PostCoderNetReturn ret = new PostCoderNetReturn();
            ArrayList returnArray = new ArrayList();
            if (InitPostCoder(ret))
            {
                pc.ClearAll();
                short hits = 0;
                int recno = 0;
                short dpno = 0;
                string postcode = "";
                string premise = "";
                
                // hits receives the number of records, which sets how many PostalAddress objects
                // the loop below builds.
                ret.LastOperationReturnCode = pc.RapidAddress(searchString, ref hits, ref recno, ref dpno, ref postcode, ref premise);
                ret.LastOperation = LastOperationType.RapidAddress;

                switch (ret.LastOperationReturnCode)
                {
                    // Only these three codes build a list. ListDone and EndOfFile return an empty
                    // list with no error text, and any other code copies pc's last error message
                    // into the return.
                    case (short)PafReturnCodes.Success:
                    case (short)PafReturnCodes.NoAction:
                    case (short)PafReturnCodes.ListEmpty:
                        string buffer = "";
                        PostalAddress.SetFixedFormat(pc);
                        bool firstRecord = true;
                        // GetPremiseLevel returns a number, and any nonzero value turns on
                        // premise-level building in each PostalAddress.
                        bool premiseLevel = Convert.ToBoolean(pc.GetPremiseLevel());
                        for (int i = 0; i < hits; i++)
                        {
                            // Record i is formatted on pc before its PostalAddress is built from
                            // pc with the same index.
                            pc.GetDataFormatted(i, 0, ref buffer);
                            // firstRecord is true only for index 0.
                            returnArray.Add(new PostalAddress(pc, i, -1, false, premiseLevel, firstRecord));
                            firstRecord = false;
                        }   
                        break;
                    case (short)PafReturnCodes.ListDone:
                        break;
                    case (short)PafReturnCodes.EndOfFile:
                        break;
                    default:
                        pc.GetLastErrMsg(ref ret.ErrorMessage, ref ret.ErrorCode);
                        break;
                }

                if (joinPostcodeRecords)
                {
                    // merge 
                    for (int startRecord = 0; startRecord < returnArray.Count; startRecord++)
                    {
                        // Compares each address with every later one. A match appends the later
                        // address's premises and removes it. Example: A holds 2 premises, B
                        // differs, C matches A with 3 premises; A ends with 5 premises and C is
                        // gone.
                        PostalAddress pAS = (PostalAddress)returnArray[startRecord];
                        for (int nextRecord = startRecord + 1; nextRecord < returnArray.Count; nextRecord++)
                        {
                            PostalAddress pAN = (PostalAddress)returnArray[nextRecord];
                            if (pAS.CompareThoroughfare(pAN))
                            {
                                // then have to merge
                                Premise[] newPremises = new Premise[pAS.Premises.Length + pAN.Premises.Length];

                                int n = 0;
                                for (int i = 0; i < pAS.Premises.Length; i++)
                                {
                                    newPremises[n] = pAS.Premises[i];
                                    n++;
                                }
                                for (int i = 0; i < pAN.Premises.Length; i++)
                                {
                                    newPremises[n] = pAN.Premises[i];
                                    n++;
                                }
                                pAS.Premises = newPremises;
                                returnArray.RemoveAt(nextRecord);
                                // RemoveAt shifts the next element into this index, so the step
                                // back stops the loop from skipping it.
                                nextRecord--;
                            }
                        }
                    }
                }

                // Reached only after a successful init, so SerialiseEnd is never called here for a
                // failed open.
                ClosePostCoder();
            }
            // Runs on both paths, so a failed init still returns an empty array rather than null.
            ret.PostalAddressList = (PostalAddress[])returnArray.ToArray(typeof(PostalAddress));
            return ret;
        }

        /// <summary>
        /// Matches without requiring a valid postcode in the search string.
        /// </summary>
        public PostCoderNetReturn MatchPostalAddress(string searchString)
        {
            return MatchPostalAddress(searchString, false);
        }

        /// <summary>
        /// Runs pc.MatchAddress or pc.MatchAny on the search string and turns each hit into a
        /// PostalAddress with its match score. When checkPostCode is true, the match runs only if
        /// GetPostcode found a postcode in the string.
        /// </summary>
        public PostCoderNetReturn MatchPostalAddress(String searchString, bool checkPostCode)
        {
            PostCoderNetReturn ret = new PostCoderNetReturn();
          

            short postcodePosition = 0;
            string postcode = "";
            ArrayList returnArray = new ArrayList();
            if (InitPostCoder(ret))
            {
                // premise preprocessing
                short getPostcodeReturn = pc.GetPostcode(searchString, ref postcodePosition, ref postcode);


                // GetPostcode runs before ClearAll, so the clear comes between the postcode check
                // and the match.
                pc.ClearAll();

                // With checkPostCode false this test always passes, and the GetPostcode result is
                // ignored.
                if ((getPostcodeReturn == (short)PafReturnCodes.Success) | (!checkPostCode))
                {
                    short hits = 0;
                    int recno = 0;
                    short dpno = 0;
                    int matchReturn = 0;

                    switch (matchMode)
                    {
                        case MatchType.Traditional:
                            matchReturn = pc.MatchAddress(searchString, ref hits, ref recno, ref dpno);
                            break;
                        case MatchType.Any:
                            matchReturn = pc.MatchAny(searchString, ref hits, ref recno, ref dpno);
                            break;
                    }

                    // The match's return code is reported. Success (0) is not among the cases
                    // below, so a return of 0 yields an empty list.
                    ret.LastOperationReturnCode = (short)matchReturn;
                    ret.LastOperation = LastOperationType.MatchAddress;

                    // Unlike PremiseListAddress, ListDone here builds the list from the hits.
                    switch (matchReturn)
                    {

                        case (short)PafReturnCodes.NoAction:
                        case (short)PafReturnCodes.ListEmpty:
                        case (short)PafReturnCodes.ListDone:
                            string buffer = "";
                            PostalAddress.SetFixedFormat(pc);
                            bool firstRecord = true;
                            bool premiseLevel = Convert.ToBoolean(pc.GetPremiseLevel());
                            for (int i = 0; i < hits; i++)
                            {
                                pc.GetDataFormatted(i, 0, ref buffer);

                                string dpxTag = "";
                                // A non-empty dpx tag on record i marks it as delivery-point
                                // based. That flag goes to the Traditional constructor only.
                                pc.GetTag(i, -1, "dpx:", ref dpxTag);

                                bool usingDP = dpxTag != "";

                                int arrayIndex = 0;
                                switch (matchMode)
                                {
                                    case MatchType.Traditional:
                                        // ArrayList.Add returns the new element's index, and the
                                        // score assignment below uses it to reach the object just
                                        // added.
                                        arrayIndex = returnArray.Add(new PostalAddress(pc, i, -1, usingDP, premiseLevel, firstRecord));
                                        break;
                                    case MatchType.Any:
                                        arrayIndex = returnArray.Add(new PostalAddress(pc, i, -1, premiseLevel, firstRecord));
                                        break;
                                    default:
                                        break;
                                }
                                ((PostalAddress)returnArray[arrayIndex]).MatchValue = pc.GetMatchScore(i);
                                // Only the first hit is built with firstRecord true.
                                firstRecord = false;
                            }
                            break;
                    }


                }

                ClosePostCoder();
            }

            ret.PostalAddressList = (PostalAddress[])returnArray.ToArray(typeof(PostalAddress));
            return ret;
        }

        /// <summary>
        /// Keeps the code in lastReturnCode and throws a PostCoderNetException for any code other
        /// than Success when throwExceptions is set.
        /// </summary>
        private void ProcessReturn(short retCode)
        {
            lastReturnCode = (PafReturnCodes)retCode;
            if (((lastReturnCode != PafReturnCodes.Success) & (throwExceptions != false)))
            {
                throw new PostCoderNetException(lastReturnCode);
            }
        }

        public PostCoderNetReturn SearchNearestAddresses(string searchmethod, string coordinate1, string coordinate2, string postcode, 
            string distance, string searchfilter, string order, string mainland, string listtype, 
            string liststart, string numlistrecs)
        {

            // Runs a radius search from a postcode, an easting/northing pair or a
            // latitude/longitude pair. An optional filter narrows the search first. The method
            // then builds one page of results, starting at liststart and holding up to numlistrecs
            // records, counting either premises or records.
            PostCoderNetReturn ret = new PostCoderNetReturn();
            ArrayList returnArray = new ArrayList();
            // Compared with the ToString names of NearestAddresses.SearchFrom, so the method name
            // is matched case-insensitively.
            string ucSearchMethod = searchmethod.ToUpper();
            // The caller's numbers are parsed before the serialisation lock is taken, so a value
            // that is not a number throws without leaving the lock held.
            double col1 = double.Parse(coordinate1);
            double col2 = double.Parse(coordinate2);
            double dist = double.Parse(distance);
            short ord = short.Parse(order);
            int liststartNum = int.Parse(liststart);
            int lr = int.Parse(numlistrecs);

            if (InitPostCoder(ret))
            {
                long searchRecords = 0;
                uint totalPremises = 0;
                short connect = -1;
                // Any text other than "true", in any case, gives false.
                bool main = mainland.ToUpper() == "TRUE";

                // A postcode search is turned into an easting/northing search using the GME and
                // GMN tags of the postcode's first record. If the GMN read returns 0 or less, the
                // method stays POSTCODE and the radius search below is skipped.
                if (ucSearchMethod == NearestAddresses.SearchFrom.POSTCODE.ToString())
                {
                    searchRecords = pc.BasicSearch("PCD_L", postcode);
                    searchRecords = pc.BasicConnect();
                    if (searchRecords > 0)
                    {
                        string gme = "";
                        string gmn = "";

                        short retCode = 0;
                        retCode = pc.GetTag(0, 0, "GME:", ref gme);
                        retCode = pc.GetTag(0, 0, "GMN:", ref gmn);
                        if (retCode > 0)
                        {
                            col1 = double.Parse(gme);
                            col2 = double.Parse(gmn);
                            ucSearchMethod = NearestAddresses.SearchFrom.EASTINGNORTHING.ToString();
                            // A postcode starting with "BT" is taken as Northern Ireland and switches
                            // the mainland flag off, which overrides the mainland argument.
                            main = !postcode.ToUpper().StartsWith("BT");     //check for Northern Ireland
                            
                        }
                        
                    }
                    else
                    {
                        // The early returns here and below still call ClosePostCoder but leave
                        // ret.Nearest null.
                        ret.ErrorCode = (short)PafReturnCodes.KeyNotFound;
                        ret.ErrorMessage = string.Format("Postcode [{0}] not found", postcode);
                        ClosePostCoder();
                        return ret;
                    }
                }

                // A list start of 0 is rejected only after the postcode lookup.
                if (liststartNum == 0)
                {
                    ret.ErrorCode = (short)PafReturnCodes.BadArgument;
                    ret.ErrorMessage = string.Format("list start must be > 0");
                    ClosePostCoder();
                    return ret;
                }

                pc.ClearAll();

                // The filter takes the form KEY=VALUE;KEY=VALUE. Example: "CAT_L=X;PCD_L=Y" makes
                // two BasicSearch calls. A piece with no '=' stops the loop, but earlier pieces
                // still count.
                string[] searches = searchfilter.Split(new string[] {";"}, StringSplitOptions.RemoveEmptyEntries);
                if (searches != null && searches.Length > 0)
                {
                    foreach (string sFilter in searches)
                    {
                        string[] sx = sFilter.Split(new char[] {'='}, 2);
                        if (sx.Length != 2)
                            break;
                        searchRecords = pc.BasicSearch(sx[0], sx[1]);
                    }
                    // Only the count from the last BasicSearch decides whether to connect.
                    if (searchRecords > 0)
                    {
                        searchRecords = pc.BasicConnect();
                        if (searchRecords > 0)
                        {
                            // connect goes from -1 to 1 only when the filter connects records.
                            // Otherwise the radius search gets -1.
                            connect = 1;
                            pc.SaveConnectList(connect);
                        }
                    }
                }
                if (ucSearchMethod == NearestAddresses.SearchFrom.EASTINGNORTHING.ToString())
                {
                    searchRecords = pc.SearchRadiusFromGrids(col1, col2, dist, ord, connect, main, ref totalPremises);
                }
                else if (ucSearchMethod == NearestAddresses.SearchFrom.LATITUDELONGITUDE.ToString())
                {
                    // The lat/long search is not given the mainland flag.
                    searchRecords = pc.SearchRadiusFromLatLong(col1, col2, dist, ord, connect, ref totalPremises);
                }
                else
                {
                    // An unknown method gives a count of 0, so the result loop is skipped and the
                    // return holds an empty list.
                    searchRecords = 0;
                }
                
                ret.LastOperationReturnCode = (short)searchRecords;
                ret.LastOperation = LastOperationType.SearchRadius;

                // The body runs at most once, and only when the search found records. The break
                // statements leave it early with an error.
                for (bool error = searchRecords <= 0; !error; error = true)
                {
                    int ls = int.Parse(liststart);
                    if (listtype.ToUpper() == NearestAddresses.ListType.PREMISE.ToString())
                    {
                        if (totalPremises < ls)
                        {
                            error = true;
                            ret.ErrorCode = (short)PafReturnCodes.BadData;
                            ret.ErrorMessage = string.Format("List start [ {0}] out of range - Total Premises[{1}]", ls, totalPremises);
                            break;
                        }
                        // In premise mode the start is turned into a zero-based index, so
                        // liststart 1 reads position 0.
                        ls--;
                    }
                    else
                    {
                        if (searchRecords < ls)
                        {
                            error = true;
                            ret.ErrorCode = (short)PafReturnCodes.BadData;
                            ret.ErrorMessage = string.Format("List start [{0}] out of range - Total Records[{1}]", ls, searchRecords);
                            break;
                        }
                        // In record mode the start is made negative: liststart 3 gives -3, and the
                        // loop then reads -4, -5 and so on.
                        ls *= -1;
                    }
                    string buffer = "";
                    PostalAddress.SetFixedFormat(pc);
                    bool premiseLevel = Convert.ToBoolean(pc.GetPremiseLevel());
                    int prevUrn = -1;
                    // Reads up to numlistrecs positions from the radius result, one per pass.
                    for (int i = 0; i < lr && !error; i++)
                    {
                        int foundUrn = 0;
                        short thisIndex = 0;
                        double thisDistance = 0;
                        // Fills the record URN, the delivery-point index and the distance for
                        // position ls.
                        pc.GetPremiseRadiusInfo(ls, ref foundUrn, ref thisIndex, ref thisDistance);

                        // The clear and the URN search below replace the search state on pc, so
                        // the record is fetched again by URN on every pass.
                        pc.ClearAll();
                        // Negative (record mode) positions always use delivery point 0.
                        short dpIndex = (short)((ls >= 0) ? thisIndex : 0);
                        long go = pc.BasicSearch("URN_L", foundUrn.ToString());
                        go = pc.BasicConnect();
                        if (go == 1)
                        {
                                // A new URN adds a new address. A repeat of the previous URN adds
                                // a premise to the last address when premise level is on, and is
                                // dropped otherwise.
                                if (prevUrn != foundUrn)
                                {
                                    returnArray.Add(new PostalAddress(pc, 0, dpIndex, thisDistance, premiseLevel));
                                }
                                else if (premiseLevel)
                                {
                                    pc.GetDataFormatted(0, dpIndex, ref buffer);
                                    PostalAddress pA = (PostalAddress)returnArray[returnArray.Count - 1];
                                    int premNo = pA.Premises.Length + 1;
                                    // Grows the premise array of the last added address by one, so
                                    // the new Premise goes into the last slot.
                                    Array.Resize<Premise>(ref pA.Premises, premNo);
                                    Premise.SetFixedFormat(pc);
                                    pA.Premises[premNo - 1] = new Premise(buffer, pA);

                                    // The distance is stored as text with the N format of the
                                    // current culture.
                                    pA.Premises[premNo - 1].NearestDistance = string.Format("{0:N}", thisDistance);
                                    

                                }
                                prevUrn = foundUrn;
                        }
                        
                        if (ls < 0)
                        {
                            ls--;
                        }
                        else
                        {
                            ls++;
                        }
                    }
                }

                // The Nearest block is filled only on this path. It echoes the request strings and
                // reports the record count and the total premise count.
                ClosePostCoder();
                ret.PostalAddressList = (PostalAddress[])returnArray.ToArray(typeof(PostalAddress));
                ret.Nearest = new NearestAddresses();
                ret.Nearest.numPostcodes = searchRecords.ToString();
                ret.Nearest.numPremises = totalPremises.ToString();
                ret.Nearest.request = new NearestAddresses.RequestDetails();
                ret.Nearest.request.SearchMethod = searchmethod;
                ret.Nearest.request.SearchFilter = searchfilter;
                ret.Nearest.request.Coordinate1 = coordinate1;
                ret.Nearest.request.Coordinate2 = coordinate2;
                ret.Nearest.request.Postcode = postcode;
                ret.Nearest.request.ListType = listtype;
                ret.Nearest.request.ListStart = liststart;
                ret.Nearest.request.NumListRecs = numlistrecs;

            }
            return ret;
        }

        /// <summary>
        /// Finds a postcode in the search string, puts it in standard spacing and asks
        /// pc.PostcodeUpdate for any recodes. The parameterless InitPostCoder is used, so open
        /// errors are not reported in the return.
        /// </summary>
        public PCUpdateReturn CheckPCUpdate(string SearchString)
        {
            PCUpdateReturn ret = new PCUpdateReturn();
            ret.pcupdate = new PCUpdate();
            if (InitPostCoder())
            {
                pc.ClearAll();
                short postcodePosition = 0;
                string postcode = "";
                short success = pc.GetPostcode(SearchString, ref postcodePosition, ref postcode);
                try
                {
                    // Removes the spaces and inserts one before the last three characters:
                    // "XY12AB" becomes "XY1 2AB". If the postcode is shorter than three
                    // characters, Substring throws, and the spaceless value is kept.
                    postcode = postcode.Replace(" ", "");
                    postcode = postcode.Substring(0, postcode.Length - 3) + " " + postcode.Substring(postcode.Length - 3, 3);
                }
                catch
                {
                }
                // The raw return code from GetPostcode is stored as text whatever it is. The
                // update details are filled only on Success.
                ret.postcode_valid = success.ToString();

                switch (success)
                {
                    case (short)PafReturnCodes.Success:
                        string NewPostcode = "";
                        string NewDps = "";
                        string RecodeDates = "";
                        
                        success = pc.PostcodeUpdate(postcode, "", ref NewPostcode, ref NewDps, ref RecodeDates);
                        
                        switch (success)
                        {

                            // Only these codes fill in the update details. On any other code,
                            // pcupdate has no old postcode and no list.
                            case (short)PafReturnCodes.NoAction:
                            case (short)PafReturnCodes.ListEmpty:
                            case (short)PafReturnCodes.ListDone:

                                ret.pcupdate.postcode_updated = success.ToString();
                                ret.pcupdate.oldpostcode = postcode;

                                // Both outputs are comma-separated and are paired by position.
                                string[] newPostCodes = NewPostcode.Split(',');
                                string[] dates = RecodeDates.Split(',');
                                
                                if (newPostCodes.Length > 0)
                                {
                                    ret.pcupdate.postcodeupdates = new UpdatedPostCode[newPostCodes.Length];
                                    for (int i = 0; i < ret.pcupdate.postcodeupdates.Length; i++ )
                                    {
                                        ret.pcupdate.postcodeupdates[i] = new UpdatedPostCode();
                                        ret.pcupdate.postcodeupdates[i].newpostcode = newPostCodes[i];
                                        // A new postcode with no date at its own position gets the
                                        // first date. With three postcodes and two dates, the
                                        // third postcode gets dates[0].
                                        if (i < dates.Length)
                                        {
                                            ret.pcupdate.postcodeupdates[i].recodeddate = dates[i];
                                        }
                                        else if (dates.Length != 0)
                                        {
                                            ret.pcupdate.postcodeupdates[i].recodeddate = dates[0];
                                        }
                                    }
                                }
                                break;
                        }
                        break;
                }


                ClosePostCoder();
                
            }

            return ret;
        }

            /// <summary>
            /// Counts the delivery points for a category in the given control file, or for all
            /// categories when the category is "*". It returns 0 when init fails or any call
            /// throws.
            /// </summary>
            public long DeliveryPointCountForCategory(String controlfile, String category)
            {
                long retValue = 0;
                if (InitPostCoder())
                {
                    try {
                        
    
                    pc.ClearAll();
                    // Closes the default database and opens controlfile in its place, inside the
                    // serialised section.
                    pc.Close();
                    short retCode = pc.Init(controlfile);

                        if (retCode == (short)PafReturnCodes.Success)
                        {
                            // "*" is sent as a postcode search instead of a category search.
                            if (category == "*")
                            {
                                pc.BasicSearch("PCD_L", category);
                            }
                            else
                            {
                                pc.BasicSearch("CAT_L", category);
                            }
                            int count = pc.BasicConnect();
                            // The connected record count sets the range passed to CountAnyDP.
                            retValue = pc.CountAnyDP(0, count, false);
                        }



                        
                    } catch {


                    }
                    // Runs after the try as well as after an exception, so the database is cleared
                    // and closed before the serialised section ends.
                    pc.ClearAll();
                    pc.Close();
                    ClosePostCoder();
                }
                return retValue;
            }

        /// <summary>
        /// Looks up each UDPRN in a comma-separated list and returns one PostalAddress for each
        /// UDPRN that resolves to a single delivery point. Empty entries such as ",," are dropped
        /// by the split.
        /// </summary>
        public PostCoderNetReturn PremiseForUDPRNList(string udprnList)
        {
            PostCoderNetReturn ret = new PostCoderNetReturn();
            ArrayList returnArray = new ArrayList();
            if (InitPostCoder(ret))
            {
                bool premiseLevel = Convert.ToBoolean(pc.GetPremiseLevel());

                pc.ClearAll();
                short hits = 0;
                int recno = 0;
                short dpno = 0;

                int functionReturn = 0; 
                // The reported code is set to 0 before the loop. The later functionReturn values
                // are not copied into it.
                ret.LastOperationReturnCode = (short)functionReturn;
                ret.LastOperation = LastOperationType.SearchUDPRN;

                string buffer = "";
                PostalAddress.SetFixedFormat(pc);

                string[] udprns = udprnList.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < udprns.Length; i++)
                {
                    // FindDeliveryPoint is given hits by reference and its return also lands in
                    // hits; only a single hit (1) is added, and other UDPRNs are skipped
                    // silently.
                    hits = pc.FindDeliveryPoint(udprns[i], ref hits, ref recno, ref dpno);
                    if (hits == 1)
                    {

                        // Formats the found record and delivery point on pc before the
                        // PostalAddress is built at index 0 with dpno.
                        functionReturn = pc.GetDataFormatted(recno, dpno, ref buffer);
                        returnArray.Add(new PostalAddress(pc, 0, dpno, -1d, premiseLevel));
                    }
                }
                ClosePostCoder();
            }
            ret.PostalAddressList = (PostalAddress[])returnArray.ToArray(typeof(PostalAddress));
            return ret;
        }
     
        /// <summary>
        /// Only the postcode of the request is used.
        /// </summary>
        public PostCoderNetReturn PremiseListAddress(NLPGRequest searchItem)
        {
            return PremiseListAddress(searchItem.Postcode);
        }

        public PostCoderNetReturn MatchPostalAddress(NLPGRequest searchItem)
        {
            // The match term is built before MatchPostalAddress opens the database, so the
            // InitPostCoder cycle that TownCheck runs does not overlap the match's own cycle.
            return MatchPostalAddress(BuildMatchTermFromNLPG(searchItem));
        }

        /// <summary>
        /// Joins the request's parts into a comma-separated match term in a fixed order: SAON text,
        /// SAON number, PAON text, PAON number, street, locality, town, post town, county,
        /// postcode. Empty and null parts are skipped. SAON and PAON must not be null, since their
        /// Length is read directly.
        /// </summary>
        public String BuildMatchTermFromNLPG(NLPGRequest nlpgItem)
        {
            string[] matchStrings = new String[10];
            // Characters from position 10 onward are the free text, and the first ten are the
            // number fields.
            if (nlpgItem.SAON.Length > 10)
            {
                matchStrings[0] = nlpgItem.SAON.Substring(10, (nlpgItem.SAON.Length - 10));
            }

            double saonNum = 0.0;
            // The SAON's first ten characters hold a start number, a suffix, an end number and a
            // suffix. Example: "  12A  14 FLAT" gives "12A-14" here and "FLAT" above.
            if (nlpgItem.SAON.Length >= 10)
            {
                // NumberStyles.Integer allows leading and trailing spaces, so space-padded fields
                // parse. If the start number does not parse, the whole number part is dropped.
                if (double.TryParse(nlpgItem.SAON.Substring(0, 4), System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out saonNum))
                {
                    matchStrings[1] = saonNum.ToString();
                    if (nlpgItem.SAON.Substring(4, 1) != " ")
                    {
                        matchStrings[1] += nlpgItem.SAON.Substring(4, 1);
                    }
                    if (double.TryParse(nlpgItem.SAON.Substring(5, 4), System.Globalization.NumberStyles.Integer, System.Globalization.NumberFormatInfo.CurrentInfo, out saonNum))
                    {
                        matchStrings[1] += "-" + saonNum.ToString();
                        if (nlpgItem.SAON.Substring(9, 1) != " ")
                        {
                            matchStrings[1] += nlpgItem.SAON.Substring(9, 1);
                        }
                    }
                }
            }

            if (nlpgItem.PAON.Length > 10)
            {
                matchStrings[2] = nlpgItem.PAON.Substring(10, (nlpgItem.PAON.Length - 10)).Trim();
            }

            if (nlpgItem.PAON.Length >= 10)
            {
                // The PAON's first ten characters are used trimmed as they are, without being
                // parsed.
                matchStrings[3] = nlpgItem.PAON.Substring(0, 10).Trim();
            }

            matchStrings[4] = nlpgItem.Street;
            matchStrings[5] = nlpgItem.Locality;

            // These checks run in order, and later ones overwrite slot 6. When both town fields
            // are empty, slot 6 gets "", which is skipped.
            if ((nlpgItem.Town != "") & (nlpgItem.Posttown == ""))
            {
                matchStrings[6] = nlpgItem.Town;
            }
            if ((nlpgItem.Posttown != "") & (nlpgItem.Town == ""))
            {
                matchStrings[6] = nlpgItem.Posttown;
            }
            if (nlpgItem.Posttown == nlpgItem.Town)
            {
                matchStrings[6] = nlpgItem.Posttown;
            }
            // When town and post town differ, both go in only if TownCheck finds no hits for the
            // town. Otherwise slots 6 and 7 stay unset and no town appears.
            if ((nlpgItem.Posttown != "") & (nlpgItem.Town != "") & (nlpgItem.Posttown != nlpgItem.Town) && TownCheck(nlpgItem.Town) == 0)
            {
                matchStrings[6] = nlpgItem.Town;
                matchStrings[7] = nlpgItem.Posttown;
            }

            // County is added only when there is no post town.
            if ((nlpgItem.County != "") & (nlpgItem.Posttown == ""))
            {
                matchStrings[8] = nlpgItem.County;
            }
            matchStrings[9] = nlpgItem.Postcode;

            StringBuilder sB = new StringBuilder(1024);

            foreach (string s in matchStrings)
            {
                // The non-short-circuit & is fine here because the comparison itself does not
                // touch a null s.
                if (s != "" & s != null)
                {
                    sB.Append(s + ",");
                }
            }
            // Removes the trailing comma. Any appended part leaves at least two characters, so
            // this runs whenever anything was added.
            if (sB.Length > 1)
            {
                sB.Remove(sB.Length - 1, 1);
            }

            return sB.ToString();

        }

        /// <summary>
        /// Returns the count from a TWN_L search for the town in its own
        /// InitPostCoder/ClosePostCoder cycle, or 0 when init fails.
        /// </summary>
        private int TownCheck(String Town)
        {
            int towns = 0;
            if (InitPostCoder())
            {
                pc.ClearAll();
                towns = pc.BasicSearch("TWN_L", Town);
                
                ClosePostCoder();
            }
            return towns;
        }
        // ***************************************************
        #endregion
        // ***************************************************
        #region private methods
        // ***************************************************
        private bool InitPostCoder(PostCoderNetReturn pcNR)
        {
            // Calls SerialiseInit with or without the alternative mutex name. Init succeeds on
            // Success, DataDying or ExeDying, and any other result fills pcNR's error fields and
            // returns false.
            short initReturn = 0;

            if (alternativeMutexName != "")
            {
                initReturn = pc.SerialiseInit(ProfessionalControlFileLocation, alternativeMutexName); 
            }
            else
            {
                initReturn = pc.SerialiseInit(ProfessionalControlFileLocation);
            }
            // An open that reports the database already open is retried with a plain Close and
            // Init, not with SerialiseInit.
            if (initReturn == (short)Net.PafReturnCodes.PAFDatabaseAlreadyOpen)
            {
                pc.Close();
                initReturn = pc.Init(ProfessionalControlFileLocation);
            }

            if (!((initReturn == (short)Net.PafReturnCodes.Success) |
                (initReturn == (short)Net.PafReturnCodes.DataDying) |
                (initReturn == (short)Net.PafReturnCodes.ExeDying)))
            {
                // A mutex failure gets a fixed timeout message and no SerialiseEnd call. Other
                // failures take pc's last error and end serialisation.
                if (initReturn == (int)Net.PafReturnCodes.MutexFailure)
                {
                    pcNR.LastOperationReturnCode = initReturn;
                    pcNR.ErrorMessage = "Request denied due to timeout.";
                    pcNR.ErrorCode = initReturn;
                }
                else
                {
                    pc.GetLastErrMsg(ref pcNR.ErrorMessage, ref pcNR.ErrorCode);
                    pc.SerialiseEnd();
                }
                return false;
            }

            string sErrMessage = "";
            short iErrCode = 0;
            pc.GetLastErrMsg(ref sErrMessage, ref iErrCode);

            // Codes of 1000 and above are copied into the return even though init succeeded.
            if (iErrCode >= 1000)
            {
                pcNR.ErrorMessage = sErrMessage;
                pcNR.ErrorCode = iErrCode;
            }
            return true;
        }

        /// <summary>
        /// Used where the caller has no return object, so any error details are discarded.
        /// </summary>
        private bool InitPostCoder()
        {
            PostCoderNetReturn ret = new PostCoderNetReturn();
            return InitPostCoder(ret);
        }

        /// <summary>
        /// Must follow every InitPostCoder that returned true, or the serialised section stays
        /// open.
        /// </summary>
        private void ClosePostCoder()
        {
            pc.SerialiseEnd();
        }

        #endregion
        // ***************************************************
        #region public properties
        // ***************************************************
        public String ProfessionalControlFileLocation
        {
            get
            {
                return proControlFileLocation;
            }
            set
            {
                proControlFileLocation = value;
            }
        }

        /// <summary>
        /// Forwards to the static PostalAddress.BuildExtended, so reading or setting it through any
        /// instance affects all of them.
        /// </summary>
        public bool BuildExtended
        {
            get
            {
                return PostalAddress.BuildExtended;
            }
            set
            {
                PostalAddress.BuildExtended = value;
            }
        }
        
        /// <summary>
        /// Callers may get null, for example when the database cannot be opened.
        /// </summary>
        public RegistrationDetails RegistrationOptions
        {
            get
            {
                // Registration details are read once from the database and cached for the life of
                // this object; while the database cannot be opened they stay null.
                if (registrationDetails == null && InitPostCoder())
                {
                    registrationDetails = new RegistrationDetails(pc);
                    ClosePostCoder();
                }
                return registrationDetails;
            }
        }

        public PostalLanguage Language {
            get { return language; }
            set {
                language = value;
                // Only English and Welsh are passed to pc. Any other value is stored but does not
                // change pc's language.
                switch (language)
                {
                    
                    case PostalLanguage.English:
                        pc.SetLanguage('E');
                        break;
                    case PostalLanguage.Welsh:
                        pc.SetLanguage('W');
                        break;
                }
            }
        }

        public bool JoinPostcodeRecords
        {
            get { return joinPostcodeRecords; }
            set { joinPostcodeRecords = value; }
        }

        public MatchType MatchMode
        {
            get { return matchMode; }
            set { matchMode = value; }
        }

        /// <summary>
        /// Stored on pc as BypassMutex rather than in this object.
        /// </summary>
        public bool DisableSerialisation
        {
            get { return pc.BypassMutex;  }
            set { pc.BypassMutex = value;  }
        }

        // ***************************************************
        #endregion
    }

    #region pcupdate return

    /// <summary>
    /// Result of CheckPCUpdate. pcupdate is always set, but its fields stay null unless the update
    /// branch fills them.
    /// </summary>
    [System.Serializable()]
    public class PCUpdateReturn {
        
        /// <summary>
        /// The GetPostcode return code as a decimal string.
        /// </summary>
        public string postcode_valid;
        
        /// <summary>
        /// Never null when returned by CheckPCUpdate.
        /// </summary>
        public PCUpdate pcupdate;
    }

    public class PCUpdate {
        
        /// <summary>
        /// The PostcodeUpdate return code as a decimal string.
        /// </summary>
        public string postcode_updated;
        
        /// <summary>
        /// The postcode in the standard spacing that was sent to PostcodeUpdate.
        /// </summary>
        public string oldpostcode;

        /// <summary>
        /// One entry per comma-separated new postcode, in returned order.
        /// </summary>
        public UpdatedPostCode[] postcodeupdates;
    }
    
    public class UpdatedPostCode {
        
        public string newpostcode;
        
        /// <summary>
        /// The recode date paired by position, or the first date when there are fewer dates than
        /// postcodes.
        /// </summary>
        public string recodeddate;
    }

    #endregion
}
