namespace Cyreria.PostCoderNet.Net
{
	using Cyreria.PostCoderNet;
	using Cyreria.PostCoderNet.PostCoderSOAP;
	
	/// <summary>
    /// Contains a result of a request to the Postcoder service.
    /// </summary>
	public class PostCoderNetReturn
	{

        /// <summary>
        /// The error code.  0 = No error.
        /// </summary>
		public short ErrorCode;

        /// <summary>
        /// If applicable, a message describing the error.  An empty string indicates no error.
        /// </summary>
        public string ErrorMessage = "";

        /// <summary>
        /// The return code from the last operation.
        /// </summary>
        public short LastOperationReturnCode;

        /// <summary>
        /// The service operation used for the last request.
        /// </summary>
        public LastOperationType LastOperation = LastOperationType.None;

        /// <summary>
        /// When address check is used, the nearest full addresses to the address checked are stored in this member.
        /// </summary>
        public NearestAddresses Nearest;

        /// <summary>
        /// The results of an address lookup operation are stored in this structure.
        /// </summary>
        public PostalAddress[] PostalAddressList = new PostalAddress[0];

        /// <summary>
        /// Constructor for PostCoderNetReturn class (sets LastOperation to Initialisation).
        /// </summary>
        public PostCoderNetReturn()
        {
            // Field initialisers run before this body, so the None default is always overwritten
            // here. Any instance built by this constructor starts with LastOperation as
            // Initialisation rather than None, until a later assignment changes it.
            this.LastOperation = LastOperationType.Initialisation;
        }
	}
}
