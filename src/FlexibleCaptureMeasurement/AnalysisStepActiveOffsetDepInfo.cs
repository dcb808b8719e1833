using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Active Offset.
    /// </summary>
    class AnalysisStepActiveOffsetDepInfo : AnalysisStepActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active step's offset to its slot in the flat offset array for all acquisitions
        /// and analysis steps.
        /// </summary>
        public AnalysisStepActiveOffsetDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Analysis Step Active Offset"),
            data.SafeGet<IParameterArray>("List Seq Analysis Step Offset"),
            data, typeof(AnalysisStepOffsetDepInfo))
        {
        }
    }
}
