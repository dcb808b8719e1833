using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Interval.
    /// </summary>
    class AnalysisStepIntervalDepInfo : AnalysisStepParameterArrayDepInfoBase
    {
        /// <summary>
        /// The interval array is fetched as a time array; its paired active interval is the
        /// supplier that feeds the active slot.
        /// </summary>
        public AnalysisStepIntervalDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("List Seq Analysis Step Interval"),
            data.SafeGet<IParameter>("List Seq Analysis Step Active Interval"),
            data, typeof(AnalysisStepActiveIntervalDepInfo))
        {
        }
    }
}
