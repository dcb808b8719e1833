using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Offset.
    /// </summary>
    class AnalysisStepOffsetDepInfo : AnalysisStepParameterArrayDepInfoBase
    {
        /// <summary>
        /// The offset array is fetched as a time array; its paired active offset is the supplier
        /// that feeds the active slot.
        /// </summary>
        public AnalysisStepOffsetDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeParameterArray>("List Seq Analysis Step Offset"),
            data.SafeGet<IParameter>("List Seq Analysis Step Active Offset"),
            data, typeof(AnalysisStepActiveOffsetDepInfo))
        {
        }
    }
}
