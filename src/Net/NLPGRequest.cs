namespace Cyreria.PostCoderNet.Net {
    /// <summary>
    /// An address in NLPG fields, to look up or match
    /// </summary>
    public class NLPGRequest {

        /// <summary>
        /// Secondary addressable object: a 10-character number block, then its text
        /// </summary>
        public string SAON = "";

        /// <summary>
        /// Primary addressable object: a 10-character number block, then its text
        /// </summary>
        public string PAON = "";

        /// <remarks/>
        public string Street = "";

        /// <remarks/>
        public string Locality = "";

        /// <remarks/>
        public string Town = "";

        /// <remarks/>
        public string County = "";

        /// <remarks/>
        public string Posttown = "";

        /// <remarks/>
        public string Postcode = "";
    }
}
