namespace BriroDor.Measurements.Acpr
{
    /// <summary>
    /// Interface that provides methods needed for span calculations
    /// </summary>
    public interface IAcprSpanCalculation
    {
        /// <summary>
        /// Returns Required Span value
        /// </summary>
        /// <returns>Returns Required Span value</returns>
        double RequiredSpan();

        /// <summary>
        /// Fills upper and lower spans based on current carrier box information, offsets, etc.
        /// </summary>
        /// <param name="upperSpan">
        /// required span in upper side
        /// </param>
        /// <param name="lowerSpan">
        /// required span in lower side
        /// </param>
        void CalcUpperAndLowerSpan(out double upperSpan, out double lowerSpan);
    }
}
