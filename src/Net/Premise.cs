namespace Cyreria.PostCoderNet.Net {
    using System;

    /// <remarks/>
    [Serializable()]
    public class Premise {

        /// <remarks/>
        public string OrganisationName;

        /// <remarks/>
        public string DepartmentName;

        /// <remarks/>
        public string SubBuildingName;

        /// <remarks/>
        public string BuildingName;

        /// <remarks/>
        public string PostOfficeBox;

        /// <remarks/>
        public string Number;

        /// <remarks/>
        public string DeliveryPointSuffix;

        /// <remarks/>
        public string UDPRN;

        /// <remarks/>
        public string NearestDistance;

        /// <remarks/>
        public PostalAddress Parent;

        /// <summary>
        /// True when the premise is a house number alone, so FullSummaryRow joins it to the street
        /// with a space.
        /// </summary>
        internal bool justNumber = false;

        /// <summary>
        /// The number of lines the address format can set; SetFixedFormat clears those after the
        /// premise lines.
        /// </summary>
        private const short addressFormatLines = 64;

        /// <summary>
        /// Creates a new Premise object
        /// </summary>
        public Premise() {
        }

        /// <summary>
        /// Builds a premise from the premise format, whose lines are the first eight lines of the
        /// address format, so address text can be read as well.
        /// </summary>
        /// <param name="FormattedPremise">The premise as a string</param>
        /// <param name="parent">The address the premise belongs to</param>
        internal Premise(string FormattedPremise, PostalAddress parent) {
            string[] splitParts = FormattedPremise.Replace("\r", "").Split(new char[] { '\n' });
            int counter = 0;

            this.OrganisationName = splitParts[counter++];
            this.DepartmentName = splitParts[counter++];
            this.SubBuildingName = splitParts[counter++];
            this.BuildingName = splitParts[counter++];
            this.PostOfficeBox = splitParts[counter++];
            this.Number = splitParts[counter++];
            this.DeliveryPointSuffix = splitParts[counter++];
            this.UDPRN = splitParts[counter++];
            this.Parent = parent;
            CheckJustNumber();
        }

        /// <summary>
        /// Sets the engine's line details to the premise format and clears the address lines after it
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        internal static void SetFixedFormat(PCAPISerial pc) {
            short lineDetNo = 0;
            pc.SetAddrLineDets(lineDetNo++, "ORC:");
            pc.SetAddrLineDets(lineDetNo++, "ORD:");
            pc.SetAddrLineDets(lineDetNo++, "SBN:");
            pc.SetAddrLineDets(lineDetNo++, "BNA:");
            pc.SetAddrLineDets(lineDetNo++, "POB:");
            pc.SetAddrLineDets(lineDetNo++, "NUM:");
            pc.SetAddrLineDets(lineDetNo++, "DPX:");
            pc.SetAddrLineDets(lineDetNo++, "URN:");

            while (lineDetNo < addressFormatLines) {
                pc.SetAddrLineDets(lineDetNo++, "");
            }
        }

        /// <summary>
        /// Sets justNumber when the premise is a house number and nothing else
        /// </summary>
        internal void CheckJustNumber() {
            this.justNumber = !String.IsNullOrEmpty(this.Number) && PremiseSummaryRow() == this.Number;
        }

        /// <summary>
        /// Renders the premise as a single line
        /// </summary>
        /// <returns>A string of the premise</returns>
        public string PremiseSummaryRow() {
            string result;

            result = Utils.CheckExists(this.OrganisationName) + Utils.CheckExists(this.DepartmentName) + Utils.CheckExists(this.SubBuildingName) + Utils.CheckExists(this.BuildingName) + Utils.CheckExists(this.PostOfficeBox) + Utils.CheckExists(this.Number);
            result = Utils.TrimAddressLine(result);

            return result;
        }
    }
}
