using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Active Trigger Delay.
    /// </summary>
    class AcqActiveTriggerDelayDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active trigger delay to its per-acquisition array, naming the array's
        /// dependency info as supplier so both stay in step.
        /// </summary>
        public AcqActiveTriggerDelayDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Trigger Delay"),
            data.SafeGet<IParameterArray>("List Seq Acq Trigger Delay"),
            data, typeof(AcqTriggerDelayDepInfo))
        {
        }
    }
}
