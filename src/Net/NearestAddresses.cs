namespace Cyreria.PostCoderNet.Net {
    /// <summary>
    /// The totals and the request of a nearest addresses search
    /// </summary>
    public class NearestAddresses {

        /// <remarks/>
        public enum SearchFrom { POSTCODE, EASTINGNORTHING, LATITUDELONGITUDE };

        /// <remarks/>
        public enum ListType { PREMISE, POSTCODE };

        /// <summary>
        /// The number of records in range
        /// </summary>
        public string numPostcodes;

        /// <summary>
        /// The number of premises in range
        /// </summary>
        public string numPremises;

        /// <remarks/>
        public RequestDetails request;

        /// <summary>
        /// The arguments the search was given
        /// </summary>
        public class RequestDetails {

            /// <remarks/>
            public string SearchMethod;

            /// <remarks/>
            public string SearchFilter;

            /// <remarks/>
            public string Coordinate1;

            /// <remarks/>
            public string Coordinate2;

            /// <remarks/>
            public string Postcode;

            /// <remarks/>
            public string ListType;

            /// <remarks/>
            public string ListStart;

            /// <remarks/>
            public string NumListRecs;
        }
    }
}
