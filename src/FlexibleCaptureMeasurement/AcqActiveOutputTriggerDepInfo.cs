using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Active Output Trigger.
    /// </summary>
    class AcqActiveOutputTriggerDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active output trigger to its per-acquisition array, naming the array's
        /// dependency info as supplier so both stay in step.
        /// </summary>
        public AcqActiveOutputTriggerDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Output Trigger"),
            data.SafeGet<IParameterArray>("List Seq Acq Output Trigger"),
            data, typeof(AcqOutputTriggerDepInfo))
        {
        }
    }
}
