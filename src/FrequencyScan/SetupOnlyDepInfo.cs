using Keysight.SA.Data;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;

namespace BriroDor.Measurements.FrequencyScan
{
    /// <summary>
    /// This dependency class extends <see cref="BriroDor.Measurements.SetupOnlyDepInfo"/> to include the value of the
    /// bargraph continuous parameter in the determination whether the measurement is running.
    /// </summary>
    public class SetupOnlyDepInfo : BriroDor.Measurements.SetupOnlyDepInfo
    {
        /// <summary>
        /// Constructor for this class
        /// </summary>
        public SetupOnlyDepInfo(Application.IMeasurement meas, IDataDictionary data)
            : base(meas, data)
        {
        }

        public override bool IsMeasRunning()
        {
            // A continuous bargraph counts as running even when the measurement itself is idle.
            IBooleanParameter cont = _data.SafeGet<IBooleanParameter>(NameStrings.BargraphCont);
            return (cont.Value || !_meas.IsIdle());
        }
    }//end SetupOnlyDepInfo class
}
