using System.Collections.Generic;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Active Meas Bit Map.
    /// </summary>
    class AnalysisStepActiveMeasBitMapDepInfo : AnalysisStepActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active step's measurement bit map to its slot in the flat bit map array for
        /// all acquisitions and analysis steps.
        /// </summary>
        public AnalysisStepActiveMeasBitMapDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Analysis Step Active Meas Bit Map"),
            data.SafeGet<IParameterArray>("List Seq Analysis Step Meas Bit Map"),
            data, typeof(AnalysisStepMeasBitMapDepInfo))
        {
        }
    }
}
