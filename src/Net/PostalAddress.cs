namespace Cyreria.PostCoderNet.Net {
    using System;

    using System.Globalization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;

	/// <remarks/>
    [Serializable()]
    public class PostalAddress {
        
        /// <remarks/>
        public Premise[] Premises;

        /// <remarks/>
        public string DependentStreet;
        
        /// <remarks/>
        public string Street;
        
        /// <remarks/>
        public string DoubleDependentLocality;
        
        /// <remarks/>
        public string DependentLocality;
        
        /// <remarks/>
        public string PostTown;
        
        /// <remarks/>
        public string PostCode;
        
        /// <remarks/>
        public string County;
        
        /// <remarks/>
        public PafExtendedInformation Extended = new PafExtendedInformation();

        /// <remarks/>
        public ExtendedInformation Extended1 = new ExtendedInformation();

        /// <remarks/>
        public int GridEasting;
        
        /// <remarks/>
        public int GridNorthing;
        
        /// <remarks/>
        public string UserCategory;
        
        /// <remarks/>
        public int DeliveryPointCount;
        
        /// <remarks/>
        public string SortCode;
        
        /// <remarks/>
        public int MatchValue;
        
        /// <remarks/>
        public bool GoodMatch = true;

        /// <remarks/>
        public bool HasGeographicLocation = true;
        
        /// <summary>
        /// This flag is static, so setting it changes the format and the parse for every
        /// PostalAddress in the process.
        /// </summary>
        internal static bool BuildExtended = false;

        /// <summary>
        /// Creates a new PostalAddress object
        /// </summary>
        public PostalAddress() {
        }
        
        /// <summary>
        /// Builds an address from the result of a query
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        /// <param name="recNo">The result's record number</param>
        /// <param name="dpsNo">The result's dependent point (specific address) number</param>
        /// <param name="goodHit">Whether the result was a good hit or not, not requiring a premise to be specified</param>
        /// <param name="includePremise">Whether to find the premise information</param>
        /// <param name="setFormat">Whether to force the setting of the fixed format output</param>
        internal PostalAddress(PCAPISerial pc, int recNo, short dpsNo, bool goodHit, bool includePremise, bool setFormat) {
            string buffer = "";

            if (setFormat) SetFixedFormat(pc);

            short result = pc.GetDataFormatted(recNo, dpsNo, ref buffer);

            // When the fetch returns zero or less, no fields are parsed and GoodMatch keeps its
            // default of true.
            if (result > 0) {
                BuildAddressFromFixedFormat(buffer);
                this.GoodMatch = goodHit;

                if (includePremise && !goodHit) {
                    this.Premises = new Premise[this.DeliveryPointCount];
                    // Premise.SetFixedFormat switches the engine to the premise layout, so the
                    // address layout is restored after the loop. Otherwise later calls on this
                    // engine would return premise text to the address parser.
                    Premise.SetFixedFormat(pc);

                    for (int premiseCount = 0; premiseCount < this.DeliveryPointCount; premiseCount++) {
                        // Premises here are fetched by zero-based point number. The other overload
                        // uses negative numbers instead.
                        result = pc.GetDataFormatted(recNo, (short)premiseCount, ref buffer);
                        // When the fetch fails, that slot is left null, so callers walking
                        // Premises must allow for null entries.
                        if (result > 0) this.Premises[premiseCount] = new Premise(buffer, this);
                    }
                    SetFixedFormat(pc);
                }
            }
        }
        
        /// <summary>
        /// Builds an address from the result of a query
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        /// <param name="recNo">The result's record number</param>
        /// <param name="dpsNo">The result's dependent point (specific address) number</param>
        /// <param name="includePremise">Whether to find the premise information</param>
        /// <param name="setFormat">Whether to force the setting of the fixed format output</param>
        internal PostalAddress(PCAPISerial pc, int recNo, short dpsNo, bool includePremise, bool setFormat) {
            string buffer = "";

            if (setFormat) SetFixedFormat(pc);

            int premiseCount = pc.CountAnyDP(recNo, 1, true);
            pc.GetDataFormatted(recNo, dpsNo, ref buffer);
            BuildAddressFromFixedFormat(buffer);

            // A match counts as good only when exactly one delivery point exists. With zero points
            // it is not good, and the Premises array is then empty.
            this.GoodMatch = premiseCount == 1;

            if (includePremise && !this.GoodMatch) {
                this.Premises = new Premise[premiseCount];
                Premise.SetFixedFormat(pc);

                for (int premCount = 0; premCount < premiseCount; premCount++) {
                    // Premises here are fetched as -1, -2, ... for indexes 0, 1, ..., unlike the
                    // zero-based numbering in the goodHit overload.
                    pc.GetDataFormatted(recNo, (short)(-(premCount + 1)), ref buffer);
                    this.Premises[premCount] = new Premise(buffer, this);
                }
                SetFixedFormat(pc);
            }
        }
        
        /// <summary>
        /// Builds an address from the result of a getNearest query
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        /// <param name="recNo">The result's record number</param>
        /// <param name="dpsNo">The result's dependent point (specific address) number</param>
        /// <param name="distance">How far away from the source location the match address if</param>
        /// <param name="includePremise">Whether to find the premise information</param>
        internal PostalAddress(PCAPISerial pc, int recNo, short dpsNo, double distance, bool includePremise) {
            string buffer = "";

            SetFixedFormat(pc);

            pc.GetDataFormatted(recNo, dpsNo, ref buffer);
            BuildAddressFromFixedFormat(buffer);

            if (includePremise) {
                this.Premises = new Premise[1];
                Premise.SetFixedFormat(pc);
                // The premise is built from the same address text fetched above, not from a second
                // fetch in premise format.
                this.Premises[0] = new Premise(buffer, this);
                // Format "N" uses the current culture's group and decimal separators with two
                // decimals, so 1234.5 gives "1,234.50" under an English culture.
                this.Premises[0].NearestDistance = String.Format("{0:N}", distance);
                SetFixedFormat(pc);
            }
        }
        
        /// <summary>
        /// Builds an address from a formatted string
        /// </summary>
        /// <param name="FormattedAddress">The address as a string</param>
        internal PostalAddress(string FormattedAddress) {
            BuildAddressFromFixedFormat(FormattedAddress);
        }
        
        /// <summary>
        /// Splits a PAF data string into it's constituent parts and assigns them to the relevant properties
        /// </summary>
        /// <param name="FormattedAddress">The PAF data string</param>
        private void BuildAddressFromFixedFormat(string FormattedAddress) {
            // Purpose : Splits a PAF data string into it's constituent parts and assigns them to the relevant variables
            string workingVar = FormattedAddress.Replace("\r", "");
            // Every field is read by its position in this split, so the line order set in
            // SetFixedFormat and the read order below must match one for one. Input with fewer
            // lines than the fields read throws IndexOutOfRangeException, and an empty string
            // splits into a single element, so it fails at the second field. A null input throws
            // before the split.
            string[] splitParts = workingVar.Split(new char[] { '\n' });

            int counter = 0;
            
            // Parsing always replaces Premises with a single premise taken from the address text.
            // The constructors that load a list of premises do so after this call.
            this.Premises = new Premise[1];
            this.Premises[0] = new Premise();
            
            this.Premises[0].OrganisationName = splitParts[counter++];
            this.Premises[0].DepartmentName = splitParts[counter++];
            this.Premises[0].SubBuildingName = splitParts[counter++];
            this.Premises[0].BuildingName = splitParts[counter++];
            this.Premises[0].PostOfficeBox = splitParts[counter++];
            this.Premises[0].Number = splitParts[counter++];
            this.Premises[0].DeliveryPointSuffix = splitParts[counter++];
            this.Premises[0].UDPRN = splitParts[counter++];
            this.Premises[0].Parent = this;
            // The justNumber result set here decides the separator used in FullSummaryRow.
            this.Premises[0].CheckJustNumber();
            
            this.DependentStreet = splitParts[counter++];
            this.Street = splitParts[counter++];
            this.DoubleDependentLocality = splitParts[counter++];
            this.DependentLocality = splitParts[counter++];
            this.PostTown = splitParts[counter++];
            this.PostCode = splitParts[counter++];
            this.County = splitParts[counter++];
            double tempDouble = 0;
            // Grid references may start with a letter that FixGridReference turns into digits
            // before parsing.
            string tempGridCheck = FixGridReference(splitParts[counter]);
            // The text is checked with Integer style, but the value comes from Convert.ToInt32,
            // which throws if it is outside the int range. On failure the counter still advances,
            // so later fields stay aligned, and HasGeographicLocation is cleared.
            if (double.TryParse(tempGridCheck, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out tempDouble)) {
                this.GridEasting = Convert.ToInt32(tempGridCheck);
                // fix for BT postcodes
                if (this.PostCode.StartsWith("BT")) this.GridEasting -= 17000;
                counter++;
            } else {
                this.HasGeographicLocation = false;
                counter++;
            }
            
            tempGridCheck = FixGridReference(splitParts[counter]);
            if (double.TryParse(tempGridCheck, NumberStyles.Integer, NumberFormatInfo.CurrentInfo, out tempDouble)) {
                this.GridNorthing = Convert.ToInt32(tempGridCheck);
                // fix for BT postcodes
                if (this.PostCode.StartsWith("BT")) this.GridNorthing += 13000;
                counter++;
            } else {
                this.HasGeographicLocation = false;
                counter++;
            }
			
            this.UserCategory = splitParts[counter++];
            // A missing or non-numeric count is ignored, which leaves DeliveryPointCount at its
            // previous value (0 on a new object). The counter has already advanced, so later
            // fields stay aligned.
            try {
                this.DeliveryPointCount = Convert.ToInt32(splitParts[counter++]);
            } catch {}
            this.SortCode = splitParts[counter++];

            if (PostalAddress.BuildExtended) {
                // Extended information
                this.Extended.GridEastingStatus = splitParts[counter++];
                this.Extended.GridNorthingStatus = splitParts[counter++];
                this.Extended.LocalAuthorityWardCode = splitParts[counter++].Trim();
                this.Extended.LocalAuthorityWardName = splitParts[counter++];
                this.Extended.LocalorUnitaryAuthorityName = splitParts[counter++];
                this.Extended.NHSHealthAuthorityCode = splitParts[counter++];
                this.Extended.NHSHealthAuthorityName = splitParts[counter++];
                this.Extended.PrimaryCareTrustCode = splitParts[counter++].Trim();
                this.Extended.PrimaryCareTrustName = splitParts[counter++];
                this.Extended.PrimaryCareTrustHA = splitParts[counter++];
                this.Extended.LatitudeOSGB36 = splitParts[counter++];
                this.Extended.LongitudeOSGB36 = splitParts[counter++];
                this.Extended.LatitudeETRS89 = splitParts[counter++];
                this.Extended.LongitudeETRS89 = splitParts[counter++];
                this.Extended.GridEastingMetres = splitParts[counter++];
                this.Extended.GridNorthingMetres = splitParts[counter++];

                // Fix for Northern Irish postcodes.  Yes, it is a chore.
                if (this.PostCode.StartsWith("BT")) {
                    double tempNorthings = 0;

                    if (double.TryParse(Extended.GridNorthingMetres, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out tempNorthings)) {
                        tempNorthings += 130000;
                        Extended.GridNorthingMetres = tempNorthings.ToString();
                    }

                    double tempEastings = 0;

                    if (double.TryParse(Extended.GridEastingMetres, NumberStyles.Any, NumberFormatInfo.CurrentInfo, out tempEastings)) {
                        tempEastings -= 170000;
                        Extended.GridEastingMetres = tempEastings.ToString();
                    }
                }

                this.Extended.CountyPostal = splitParts[counter++];
                this.Extended.CountyAdministrative = splitParts[counter++];
                this.Extended.CountyTraditional = splitParts[counter++];
                this.Extended.CountryCode = splitParts[counter++];
                this.Extended.CountryName = splitParts[counter++];
                this.Extended.StreetUniqueReferenceNumber = splitParts[counter++];
                this.Extended.PremiseUniqueReferenceNumber = splitParts[counter++];

                // Extended 1
                this.Extended1.UKCountryCode = splitParts[counter++];
                this.Extended1.UKCountryName = splitParts[counter++];
                this.Extended1.NationalParkCode = splitParts[counter++];
                this.Extended1.NationalParkName = splitParts[counter++];
                this.Extended1.CountyCode = splitParts[counter++];
                this.Extended1.CountyName = splitParts[counter++];
                this.Extended1.AuthorityCode = splitParts[counter++];
                this.Extended1.AuthorityName = splitParts[counter++];
                this.Extended1.WardCode = splitParts[counter++];
                this.Extended1.WardName = splitParts[counter++];
                this.Extended1.ParliamentaryConstituencyCode = splitParts[counter++];
                this.Extended1.ParliamentaryConstituencyName = splitParts[counter++];
                this.Extended1.EuropeanElectoralRegionCode = splitParts[counter++];
                this.Extended1.EuropeanElectoralRegionName = splitParts[counter++];
                this.Extended1.PrimaryCareOrganisationCode = splitParts[counter++];
                this.Extended1.PrimaryCareOrganisationName = splitParts[counter++];
                this.Extended1.StrategicHealthAuthorityCode = splitParts[counter++];
                this.Extended1.StrategicHealthAuthorityName = splitParts[counter++];
                this.Extended1.PanStrategicHealthAuthorityCode = splitParts[counter++];
                this.Extended1.PanStrategicHealthAuthorityName = splitParts[counter++];
                this.Extended1.PostcodeDateOfIntroduction = splitParts[counter++];
            }

        }

        /// <summary>
        /// Checks a grid reference string and fixes any problems with it
        /// </summary>
        /// <param name="gridRef">The grid reference (pure easting/northing number) to check for problems</param>
        /// <returns>The fixed grid reference</returns>
        private string FixGridReference(string gridRef) {
            // Only the first character is mapped: O or P becomes "12", T or U becomes "11", Y or Z
            // becomes "10". For example "P123" becomes "12123". Any other text, including an empty
            // string, is returned unchanged.
            if (gridRef.Length > 0) {
                switch (gridRef[0]) {
                    case 'O':
                    case 'P':
                        return ("12" + gridRef.Substring(1, (gridRef.Length)-1));
                    case 'T':
                    case 'U':
                        return ("11" + gridRef.Substring(1, (gridRef.Length)-1));
                    case 'Y':
                    case 'Z':
                        return ("10" + gridRef.Substring(1, (gridRef.Length)-1));
                    default:
                        return gridRef;
                }
            } else {
            	return gridRef;
            }
        }
        
        /// <summary>
        /// Sets the output format for returning an address or premise as a pure string
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        internal static void SetFixedFormat(PCAPISerial pc) {
            short lineDetNo = 0;
            pc.SetAddressFormat('F');
            pc.SetAddressLayout('N');
            pc.SetAddressLayout('C');
            // The letter case is set only when it differs, so a case the engine already holds is
            // not set again.
            if (pc.GetLetterCase() != 'M') pc.SetLetterCase('M');

            // The engine writes one output line per field in the order given here.
            // BuildAddressFromFixedFormat reads them back by position, so adding, removing or
            // reordering a code here needs the same change there.
            pc.SetAddrLineDets(lineDetNo++, "ORC:");
            pc.SetAddrLineDets(lineDetNo++, "ORD:");
            pc.SetAddrLineDets(lineDetNo++, "SBN:");
            pc.SetAddrLineDets(lineDetNo++, "BNA:");
            pc.SetAddrLineDets(lineDetNo++, "POB:");
            pc.SetAddrLineDets(lineDetNo++, "NUM:");
            pc.SetAddrLineDets(lineDetNo++, "DPX:");
            pc.SetAddrLineDets(lineDetNo++, "URN:");
            pc.SetAddrLineDets(lineDetNo++, "DST:");
            pc.SetAddrLineDets(lineDetNo++, "STM:");
            pc.SetAddrLineDets(lineDetNo++, "DDL:");
            pc.SetAddrLineDets(lineDetNo++, "DLO:");
            pc.SetAddrLineDets(lineDetNo++, "PTN:");
            pc.SetAddrLineDets(lineDetNo++, "PCD:");
            pc.SetAddrLineDets(lineDetNo++, "CCN:");
            pc.SetAddrLineDets(lineDetNo++, "GRE:");
            pc.SetAddrLineDets(lineDetNo++, "GRN:");
            pc.SetAddrLineDets(lineDetNo++, "CAT:");
            pc.SetAddrLineDets(lineDetNo++, "DPS:");
            pc.SetAddrLineDets(lineDetNo++, "SCD:");

            // BuildExtended must have the same value here as when the text is parsed. If it is set
            // when the format was built without it, the parse reads past the end of the split and
            // throws. If it is cleared, the extra lines are ignored.
            if (PostalAddress.BuildExtended) {
                pc.SetAddrLineDets(lineDetNo++, "SGE:");
                pc.SetAddrLineDets(lineDetNo++, "SGN:");
                pc.SetAddrLineDets(lineDetNo++, "WCD:");
                pc.SetAddrLineDets(lineDetNo++, "WNW:");
                pc.SetAddrLineDets(lineDetNo++, "WNA:");
                pc.SetAddrLineDets(lineDetNo++, "NHS:");
                pc.SetAddrLineDets(lineDetNo++, "NNH:");
                pc.SetAddrLineDets(lineDetNo++, "PCG:");
                pc.SetAddrLineDets(lineDetNo++, "PNP:");
                pc.SetAddrLineDets(lineDetNo++, "PNH:");
                pc.SetAddrLineDets(lineDetNo++, "LTO:");
                pc.SetAddrLineDets(lineDetNo++, "LGO:");
                pc.SetAddrLineDets(lineDetNo++, "LTE:");
                pc.SetAddrLineDets(lineDetNo++, "LGE:");
                pc.SetAddrLineDets(lineDetNo++, "GME:");
                pc.SetAddrLineDets(lineDetNo++, "GMN:");
                pc.SetAddrLineDets(lineDetNo++, "CTP:");
                pc.SetAddrLineDets(lineDetNo++, "CTA:");
                pc.SetAddrLineDets(lineDetNo++, "CTT:");
                pc.SetAddrLineDets(lineDetNo++, "LNC:");
                pc.SetAddrLineDets(lineDetNo++, "LNN:");
                pc.SetAddrLineDets(lineDetNo++, "SRN:");
                pc.SetAddrLineDets(lineDetNo++, "PRN:");
                pc.SetAddrLineDets(lineDetNo++, "LCC:");
                pc.SetAddrLineDets(lineDetNo++, "LCN:");
                pc.SetAddrLineDets(lineDetNo++, "LPC:");
                pc.SetAddrLineDets(lineDetNo++, "LPN:");
                pc.SetAddrLineDets(lineDetNo++, "ECC:");
                pc.SetAddrLineDets(lineDetNo++, "ECN:");
                pc.SetAddrLineDets(lineDetNo++, "EAC:");
                pc.SetAddrLineDets(lineDetNo++, "EAN:");
                pc.SetAddrLineDets(lineDetNo++, "EWC:");
                pc.SetAddrLineDets(lineDetNo++, "EWN:");
                pc.SetAddrLineDets(lineDetNo++, "EPC:");
                pc.SetAddrLineDets(lineDetNo++, "EPN:");
                pc.SetAddrLineDets(lineDetNo++, "EUC:");
                pc.SetAddrLineDets(lineDetNo++, "EUN:");
                pc.SetAddrLineDets(lineDetNo++, "NPC:");
                pc.SetAddrLineDets(lineDetNo++, "NPN:");
                pc.SetAddrLineDets(lineDetNo++, "NSC:");
                pc.SetAddrLineDets(lineDetNo++, "NSN:");
                pc.SetAddrLineDets(lineDetNo++, "NRC:");
                pc.SetAddrLineDets(lineDetNo++, "NRN:");
                pc.SetAddrLineDets(lineDetNo++, "DOI:");
            }
            
        }
		
        /// <summary>
        /// Renders the postcode as a single address line
        /// </summary>
        /// <returns>A string of the address</returns>
        public string SummaryRow() {
            string result;

            result = Utils.CheckExists(this.DependentStreet) + Utils.CheckExists(this.Street) + Utils.CheckExists(this.DoubleDependentLocality) + Utils.CheckExists(this.DependentLocality) + Utils.CheckExists(this.PostTown) + Utils.CheckExists(this.County) + Utils.CheckExists(this.PostCode);
            result = Utils.TrimAddressLine(result);
            
            return result;
        }
        
        /// <summary>
        /// Renders the postcode and premise as a single address line
        /// </summary>
        /// <returns>A string of the address</returns>
        public string FullSummaryRow(int premiseIndex) {
            // An index past the end, or a premise slot left null, gives the line without a premise.
            // A negative index throws, and so does a null Premises.
            if (this.Premises.Length > premiseIndex && this.Premises[premiseIndex] != null) {
                return this.FullSummaryRow(this.Premises[premiseIndex]);
            } else {
                return SummaryRow();
            }
        }

        /// <summary>
        /// renders the postcode and premise from an inputted premise as a single address line.
        /// </summary>
        /// <param name="inPremise"></param>
        /// <returns></returns>
        internal string FullSummaryRow(Premise inPremise) {
            string result = "";

            result = inPremise.PremiseSummaryRow();
            if (result != "") {
                // A premise that is only a number is joined with a space, as in "12 High Street".
                // Any other premise is joined with a comma.
                if (inPremise.justNumber) result += " ";
                else result += ", ";
            }

            result += SummaryRow();

            return result;
        }

        /// <summary>
        /// Returns the address as three address lines
        /// </summary>
        /// <returns>An array of three strings</returns>
        public string[] GetAddressLines() {
            string[] addLines = new string[3];
            // The first line is always left empty. Premise text is not added here.
            addLines[0] = "";

            // With no street, the locality moves up to the second line and the third line stays
            // empty.
            if (Utils.CheckExists(this.Street).Length != 0) {
                addLines[1] = Utils.CheckExists(this.DependentStreet) + Utils.CheckExists(this.Street);
                addLines[2] = Utils.CheckExists(this.DoubleDependentLocality) + Utils.CheckExists(this.DependentLocality);
            } else {
                addLines[1] = Utils.CheckExists(this.DoubleDependentLocality) + Utils.CheckExists(this.DependentLocality);
                addLines[2] = "";
            }

            for (int counter = 0; counter < 3; counter++) {
                addLines[counter] = Utils.TrimAddressLine(addLines[counter]);
            }

            return addLines;
        }

        /// <summary>
        /// Details the distance (in metres) between two address objects.
        /// Returns an arbitarily large number if the distance cannot be calculated.
        /// </summary>
        /// <param name="otherAddress">The comparison address object.</param>
        /// <returns></returns>
        public int DistanceBetween(PostalAddress otherAddress) {
            try {
                double firstAddGrid, secondAddGrid;
                decimal distance;

                firstAddGrid = ((double)this.GridEasting - (double)otherAddress.GridEasting);
                secondAddGrid = ((double)this.GridNorthing - (double)otherAddress.GridNorthing);
                // The distance is rounded to one decimal place of grid units and then multiplied
                // by 10 to give metres. A gap of 3 east and 4 north gives 5.0 × 10 = 50. A null
                // otherAddress, or a result too large for an int, falls into the catch block.
                distance = Math.Round(((decimal)Math.Sqrt(Math.Pow(firstAddGrid, 2) + Math.Pow(secondAddGrid, 2))), 1)*10;
                return decimal.ToInt32(distance);
            } catch {
                // This sentinel is far beyond any distance computed above, so callers that sort by
                // distance push failed cases to the end.
                return 10000000;
            }
        }

        /// <summary>
        /// Details the distance (in metres) between the address object and the supplied easting and northing.
        /// Returns an arbitarily large number if the distance cannot be calculated.
        /// </summary>
        /// <param name="GridEasting">The comparison easting.</param>
        /// <param name="GridNorthing">The comparison northing.</param>
        /// <returns></returns>
        public int DistanceBetween(int GridEasting, int GridNorthing) {
            try {
                double firstAddGrid, secondAddGrid;
                decimal distance;

                firstAddGrid = ((double)this.GridEasting - (double)GridEasting);
                secondAddGrid = ((double)this.GridNorthing - (double)GridNorthing);
                // This uses the same rounding as the PostalAddress overload. The parameters shadow
                // the fields, so "this." is needed to read the address's own grid.
                distance = Math.Round(((decimal)Math.Sqrt(Math.Pow(firstAddGrid, 2) + Math.Pow(secondAddGrid, 2))), 1) * 10;
                return decimal.ToInt32(distance);
            } catch {
                return 10000000;
            }
        }
        											   
        /// <summary>
        /// Details the metres disctance between the two supplied easting and northing pairs
        /// </summary>
        /// <param name="GridEast1"></param>
        /// <param name="GridEast2"></param>
        /// <param name="GridNorth1"></param>
        /// <param name="GridNorth2"></param>
        /// <returns></returns>
        public static int DistanceBetween(int GridEast1, int GridEast2, int GridNorth1, int GridNorth2) {
            // Argument order is both eastings first and then both northings, not one point after
            // the other.
            try {
                double firstAddGrid, secondAddGrid;
                decimal distance;

                firstAddGrid = ((double)GridEast1 - (double)GridEast2);
                secondAddGrid = ((double)GridNorth1 - (double)GridNorth2);
                distance = Math.Round(((decimal)Math.Sqrt(Math.Pow(firstAddGrid, 2) + Math.Pow(secondAddGrid, 2))), 1) * 10;
                return decimal.ToInt32(distance);
            } catch {
                return 10000000;
            }
        }

        /// <summary>
        /// Check the thoroughfare params of two PostalAddress object and returns true if the same.
        /// </summary>
        /// <param name="comparedTo"></param>
        /// <returns></returns>
        public bool CompareThoroughfare(PostalAddress comparedTo) {
            bool retVal = true;

            // The strings are compared ordinally and case-sensitively, and two nulls count as
            // equal. DependentStreet is not compared.
            if (this.DependentLocality != comparedTo.DependentLocality) retVal = false;
            if (this.Street != comparedTo.Street) retVal = false;
            if (this.DoubleDependentLocality != comparedTo.DoubleDependentLocality) retVal = false;
            if (this.PostTown != comparedTo.PostTown) retVal = false;
            if (this.County != comparedTo.County) retVal = false;
            if (this.PostCode != comparedTo.PostCode) retVal = false;

            return retVal;
        }
    }

    /// <remarks/>
    public class PafExtendedInformation {

        /// <remarks/>
        public string GridEastingStatus = "";

        /// <remarks/>
        public string GridNorthingStatus = "";

        /// <remarks/>
        public string LocalAuthorityWardCode = "";

        /// <remarks/>
        public string LocalAuthorityWardName = "";

        /// <remarks/>
        public string LocalorUnitaryAuthorityName = "";

        /// <remarks/>
        public string NHSHealthAuthorityCode = "";

        /// <remarks/>
        public string NHSHealthAuthorityName = "";

        /// <remarks/>
        public string PrimaryCareTrustCode = "";

        /// <remarks/>
        public string PrimaryCareTrustName = "";

        /// <remarks/>
        public string PrimaryCareTrustHA = "";

        /// <remarks/>
        public string LatitudeOSGB36;

        /// <remarks/>
        public string LongitudeOSGB36;

        /// <remarks/>
        public string LatitudeETRS89;

        /// <remarks/>
        public string LongitudeETRS89;

        /// <remarks/>
        public string GridEastingMetres = "";

        /// <remarks/>
        public string GridNorthingMetres = "";

        /// <remarks/>
        public string CountyPostal = "";

        /// <remarks/>
        public string CountyAdministrative = "";

        /// <remarks/>
        public string CountyTraditional = "";

        /// <remarks/>
        public string CountryCode = "";

        /// <remarks/>
        public string CountryName = "";

        /// <remarks/>
        public string StreetUniqueReferenceNumber = "";

        /// <remarks/>
        public string PremiseUniqueReferenceNumber = "";
    }

    /// <remarks/>
    public class ExtendedInformation {

        /// <remarks/>
        public string UKCountryCode = "";

        /// <remarks/>
        public string UKCountryName = "";

        /// <remarks/>
        public string NationalParkCode = "";

        /// <remarks/>
        public string NationalParkName = "";

        /// <remarks/>
        public string CountyCode = "";

        /// <remarks/>
        public string CountyName = "";

        /// <remarks/>
        public string AuthorityCode = "";

        /// <remarks/>
        public string AuthorityName = "";

        /// <remarks/>
        public string WardCode = "";

        /// <remarks/>
        public string WardName = "";

        /// <remarks/>
        public string ParliamentaryConstituencyCode = "";
        
        /// <remarks/>
        public string ParliamentaryConstituencyName = "";

        /// <remarks/>
        public string EuropeanElectoralRegionCode = "";

        /// <remarks/>
        public string EuropeanElectoralRegionName = "";

        /// <remarks/>
        public string PrimaryCareOrganisationCode = "";

        /// <remarks/>
        public string PrimaryCareOrganisationName = "";

        /// <remarks/>
        public string StrategicHealthAuthorityCode = "";

        /// <remarks/>
        public string StrategicHealthAuthorityName = "";

        /// <remarks/>
        public string PanStrategicHealthAuthorityCode = "";

        /// <remarks/>
        public string PanStrategicHealthAuthorityName = "";

        /// <remarks/>
        public string PostcodeDateOfIntroduction = "";
    }
}
