using System;

namespace BriroDor.Measurements;

/// <summary>
/// Exceptions of the W-CDMA code domain measurement.
/// </summary>
public class WcdmaExceptions
{
    /// <summary>
    /// A saved set number outside the range of saved sets.
    /// </summary>
    public class SavedSetOutOfRangeException : Exception
    {
        public SavedSetOutOfRangeException()
        {
        }

        public SavedSetOutOfRangeException(string message) : base(message)
        {
        }
    }
}
