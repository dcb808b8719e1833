namespace BriroDor.Measurements.StateFactories
{
    /// <summary>
    /// Defines a common inteface to the limit parameters for all three types of limits.  This is a public interface
    /// </summary>
    public interface ILimitParamFactory
    {
        /// <summary>
        /// Removes only the limit numbered limitNum1 and leaves the others in place.
        /// </summary>
        void DeleteLimit(int limitNum1);

        /// <summary>
        /// Removes every limit at once, unlike DeleteLimit.
        /// </summary>
        void DeleteAllLimits();
    }
}
