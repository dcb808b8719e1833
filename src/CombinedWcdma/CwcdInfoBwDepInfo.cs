/*
 * Sets the IF bandwidth parameter, keyed by NameStrings.IfBw, from the ACP Measurement State flag
 * and AcquisitionMethod, which are also its two superiors.
 */
using System;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;
    using static BriroDor.MAC.CombinedWcdma;

    using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;

    internal class CwcdInfoBwDepInfo : DataObjDepInfo
    {
        public CwcdInfoBwDepInfo(IDataDictionary data) : base(data.SafeGet<Keysight.SA.Data.IFrequencyParameter>(NameStrings.IfBw),
            data, new Type[] { typeof(AcpEnableDepInfo), typeof(AcquisitionMethodDepInfo) }) { }

        public override void Adjust()
        {
            Keysight.SA.Data.IFrequencyParameter ifbw = (Keysight.SA.Data.IFrequencyParameter)_externalObj;
            bool isAcpDone = DDUtil.ExtractBoolVal(_data, "ACP Measurement State");
            AcqMethod acqMethod = (AcqMethod)DDUtil.ExtractEnumVal(_data, "AcquisitionMethod");
            // Only ACP on together with Speed selects 25000000. Every other combination, including
            // ACP off with Speed, falls back to 6000000, so the value is rewritten on each Adjust.
            if (isAcpDone && acqMethod == AcqMethod.Speed)
            {
                ifbw.Value = 25000000;
            }
            else
            {
                ifbw.Value = 6000000;
            }
        }
    }
}
