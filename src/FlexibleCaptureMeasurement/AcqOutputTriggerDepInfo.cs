using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Acq Output Trigger.
    /// </summary>
    class AcqOutputTriggerDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Mirror of the active output trigger binding; the active parameter's dependency info is
        /// the supplier, so edits to the active value reach the array.
        /// </summary>
        public AcqOutputTriggerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Output Trigger"),
            data.SafeGet<IParameter>("List Seq Active Output Trigger"),
            data, typeof(AcqActiveOutputTriggerDepInfo))
        {
        }
    }
}
