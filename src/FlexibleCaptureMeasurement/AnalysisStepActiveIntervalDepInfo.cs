using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Active Interval.
    /// </summary>
    class AnalysisStepActiveIntervalDepInfo : AnalysisStepActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active step's interval to its slot in the flat interval array for all
        /// acquisitions and analysis steps.
        /// </summary>
        public AnalysisStepActiveIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Analysis Step Active Interval"),
            data.SafeGet<IParameterArray>("List Seq Analysis Step Interval"),
            data, typeof(AnalysisStepIntervalDepInfo))
        {
        }
    }
}
