using System.Collections.Generic;

using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Analysis Step Meas Bit Map.
    /// </summary>
    class AnalysisStepMeasBitMapDepInfo : AnalysisStepParameterArrayDepInfoBase
    {
        /// <summary>
        /// The bit map array holds integers; its paired active bit map is the supplier that feeds
        /// the active slot.
        /// </summary>
        public AnalysisStepMeasBitMapDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameterArray>("List Seq Analysis Step Meas Bit Map"),
            data.SafeGet<IParameter>("List Seq Analysis Step Active Meas Bit Map"),
            data, typeof(AnalysisStepActiveMeasBitMapDepInfo))
        {
        }
    }
}
