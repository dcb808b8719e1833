using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Acq Trigger Delay.
    /// </summary>
    class AcqTriggerDelayDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Mirror of the active trigger delay binding; the active parameter's dependency info is
        /// the supplier, so edits to the active value reach the array.
        /// </summary>
        public AcqTriggerDelayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Trigger Delay"),
            data.SafeGet<IParameter>("List Seq Active Trigger Delay"),
            data, typeof(AcqActiveTriggerDelayDepInfo))
        {
        }
    }
}
