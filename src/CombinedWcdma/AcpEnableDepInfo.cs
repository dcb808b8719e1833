/*
 * Sets up the ACP dependency objects: the single ACP Measurement State flag, a per-frequency
 * enable array built from that flag and the hopping state list, a fixed-length ACP Result
 * Selection list, and a boolean array that copies that list. Each array object names the objects
 * it is computed from as its superiors.
 */
using System;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IBooleanParameter = Keysight.SA.Data.IBooleanParameter;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    using Agilent.SAPhysics.Interfaces;
    using Keysight.SA.Data;
    using BriroDor.Measurements.CombinedWcdma;
    using static BriroDor.MAC.CombinedWcdma;

    internal class AcpEnableDepInfo : DataObjDepInfo
    {
        public AcpEnableDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("ACP Measurement State")) { }
    }

    /// <summary>
    /// Entry i becomes ACP Measurement State AND Hopping State List entry i, as computed in
    /// EnableArrayDepInfo, so turning the flag off clears every frequency.
    /// </summary>
    internal class AcpEnableArrayDepInfo : EnableArrayDepInfo
    {
        public AcpEnableArrayDepInfo(IDataDictionary data)
            :
            base(data.SafeGet<IBooleanParameterArray>("AcpEnableArray"),
                data,
                new Type[] { typeof(HoppingFreqListDepInfo), typeof(HoppingStateListDepInfo), typeof(AcpEnableDepInfo) },
                "ACP Measurement State") { }
    }

    internal class AcpResultSelectionListDepInfo : FixedLengthListParameterDepInfo
    {
        public AcpResultSelectionListDepInfo(IDataDictionary data) : base(data.SafeGet<IListParameter>("ACP Result Selection")) { }
    }

    internal class AcpResultSelectionArrayDepInfo : SelectionArrayDepInfo
    {
        public AcpResultSelectionArrayDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("AcpResultSelectionArray"), data, new Type[] { typeof(AcpResultSelectionListDepInfo) }, "ACP Result Selection") { }
    }
}
