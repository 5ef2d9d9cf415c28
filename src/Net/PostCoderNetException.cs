namespace Cyreria.PostCoderNet.Net {
    using System;

    /// <summary>
    /// Thrown when an engine call fails and exceptions are enabled
    /// </summary>
    public class PostCoderNetException : Exception {

        /// <summary>
        /// The engine's return code
        /// </summary>
        public PafReturnCodes ReturnCode;

        /// <remarks/>
        public PostCoderNetException(PafReturnCodes returnCode) : base("PostCoder returned " + returnCode) {
            this.ReturnCode = returnCode;
        }
    }
}
