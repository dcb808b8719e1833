using BriroDor.InstInterfaces;

using Keysight.SA.Data;

namespace BriroDor.Measurements.FlexibleCaptureMeasurement
{
    /// <summary>
    /// Class that handles DD for List Seq Active Trigger Level.
    /// </summary>
    class AcqActiveTriggerLevelDepInfo : AcqActiveParameterDepInfoBase
    {
        /// <summary>
        /// Binds the active trigger level to its per-acquisition array, with the array's dependency
        /// info as supplier so a change in either side propagates.
        /// </summary>
        public AcqActiveTriggerLevelDepInfo(IDataDictionary data)
            : base(data.SafeGet<IParameter>("List Seq Active Trigger Level"), 
            data.SafeGet<IParameterArray>("List Seq Acq Trigger Level"), data, typeof(AcqTriggerLevelDepInfo))
        {
        }
    }
}
