using C = Common.DR;
using D = Keysight.SA.Data;
using IO = BriroDor.InstInterfaces;

using Common.DR;
using Keysight.SA.Data;


namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This class is used to resolve dependencies between parameters.
    /// The specific functionality related to the 'parent' parameter is 
    /// contained within this class.    
    /// </summary>
    public class StopFreqModeDepInfo : DataObjDepInfo
    {
        #region Constructors

        /// <summary>
        /// Adds no coupling of its own; it only puts the stop-frequency auto parameter into the
        /// dependency graph.
        /// </summary>
        public StopFreqModeDepInfo(IBooleanParameter stopFreqAuto)
            : base(stopFreqAuto)
        {
        }
        #endregion
    }
}
