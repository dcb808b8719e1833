using Keysight.Ccl.Api;

using BriroDor.Serialize;

namespace BriroDor.Measurements
{
    /// <summary>
    /// A warning about recalling state
    /// </summary>
    internal class RecallWarning : IRecallWarning
    {
        /// <summary>
        /// Both fields are set once in the constructor and never changed afterwards.
        /// </summary>
        private ScpiStatusNumber _statusNumber;
        private string _warningMessage;
    
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="statusNumber"></param>
        /// <param name="warningMessage"></param>
        public RecallWarning(ScpiStatusNumber statusNumber, string warningMessage)
        {
            _statusNumber = statusNumber;
            _warningMessage = warningMessage;
        }
        /// <summary>
        /// Gets the scpi error number of the warning
        /// </summary>
        public ScpiStatusNumber StatusNumber { get { return _statusNumber; } }
        /// <summary>
        /// Gets the warning message based on scpi error number don't change.
        /// </summary>
        public string WarningMessage { get { return _warningMessage; } }
    }
}
