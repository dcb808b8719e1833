using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Acq Trigger Level.
    /// </summary>
    class AcqTriggerLevelDepInfo : AcqParameterArrayDepInfoBase
    {
        /// <summary>
        /// Mirror of the active trigger level binding; the active parameter's dependency info is
        /// the supplier, so edits to the active value flow into the array.
        /// </summary>
        public AcqTriggerLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameterArray>("List Seq Acq Trigger Level"),
            data.SafeGet<IParameter>("List Seq Active Trigger Level"),
            data, typeof(AcqActiveTriggerLevelDepInfo))
        {
        }
    }
}
