namespace Cyreria.PostCoderNet.Net {
    using System;

    /// <summary>
    /// The registration and data options of the open engine
    /// </summary>
    public class RegistrationDetails {

        /// <remarks/>
        public string CustomerName = "";

        /// <remarks/>
        public string ContactName = "";

        /// <remarks/>
        public string SerialNumber = "";

        /// <summary>
        /// The expiry date as YYYYMMDD
        /// </summary>
        public int ExpiryDate;

        /// <remarks/>
        public short MaxUsers;

        /// <remarks/>
        public string Version = "";

        /// <remarks/>
        public string DataDate = "";

        /// <remarks/>
        public bool PremiseLevel;

        /// <remarks/>
        public bool Postzon;

        /// <remarks/>
        public bool GeoData;

        /// <summary>
        /// Reads the registration values from the engine, which must be open
        /// </summary>
        /// <param name="pc">A reference to the PCAPI object</param>
        internal RegistrationDetails(PCAPISerial pc) {
            pc.GetCustomerName(ref this.CustomerName);
            pc.GetContactName(ref this.ContactName);
            pc.GetSerialNumber(ref this.SerialNumber);
            this.ExpiryDate = pc.GetExpiryDate();
            this.MaxUsers = pc.GetMaxUsers();
            pc.GetVersion(ref this.Version);
            pc.GetPAFDate(ref this.DataDate);
            this.PremiseLevel = Convert.ToBoolean(pc.GetPremiseLevel());
            this.Postzon = Convert.ToBoolean(pc.GetPostzonStatus());
            this.GeoData = Convert.ToBoolean(pc.GetGeoDataStatus());
        }
    }
}
