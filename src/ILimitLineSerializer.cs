using System.IO;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Public serializer used by the limit lines to allow other measurements
    /// with the limit lines to serialize the remote commands.
    /// </summary>
    public interface ILimitLineSerializer
    {
        /// <summary>
        /// Query the description of a limit line.
        /// </summary>
        /// <param name="limitNum">Limit Number; Should be a zero-based index.</param>
        /// <returns>Returns the description for the current limit</returns>
        string DescriptionQuery(int limitNum);

        /// <summary>
        /// Query the comment of a limit line.
        /// </summary>
        /// <param name="limitNum">Limit Number; Should be a zero-based index.</param>
        /// <returns>Returns the comment for the current limit</returns>
        string CommentQuery(int limitNum);

        /// <summary>
        /// This method exports the points, test, and state.  Subclasses should
        /// override this method and add their custom properties.
        /// </summary>
        /// <param name="sw">The output to write to.</param>
        /// <param name="limitNum">Limit Number; Should be a zero-based index.</param>
        /// <returns>Returns an empty string since we handle all the writing with in the function call</returns>
        string ExportLimitString(StreamWriter sw, int limitNum);

        /// <summary>
        /// Imports a limit line which exists with a particular number.
        /// </summary>
        /// <param name="limitNum">Limit Number; Should be a zero-based index.</param>
        /// <param name="text">The text string to parse and import limit data from</param>
        void ImportLimitString(int limitNum, string text);
    }
}
