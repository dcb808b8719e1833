/*
 * Wraps the AcquisitionMethod enum parameter with no rules of its own; CwcdInfoBwDepInfo and
 * StepCaptureIntervalDepInfo list it as a superior.
 */
namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class AcquisitionMethodDepInfo : DataObjDepInfo
    {
        public AcquisitionMethodDepInfo(IDataDictionary data) : base(
            data.SafeGet<Keysight.SA.Data.IEnumParameter>("AcquisitionMethod")) {}
    }

}
