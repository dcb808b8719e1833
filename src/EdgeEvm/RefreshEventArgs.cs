using System;

// ReSharper disable once CheckNamespace
namespace BriroDor.Measurements.EdgeEvm
{
    /// <summary>
    /// Result Refresh event argument
    /// </summary>
    public class RefreshEventArgs : EventArgs
    {

        /// <summary>
        /// Set only by the constructor, so the value stays fixed for the lifetime of the event
        /// arguments.
        /// </summary>
        private string _refreshType;
        /// <summary>
        /// Result refresh type
        /// </summary>
        public string RefreshType
        {
            get { return _refreshType; }
        }

        /// <summary>
        /// Constructor of RefreshEventArgs
        /// </summary>
        /// <param name="type"></param>
        public RefreshEventArgs(string type)
        {
            // The type string is stored exactly as given, with no check, so null or empty values
            // are kept unchanged.
            _refreshType = type;
        }
    }
}
