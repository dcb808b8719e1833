/*
 * Sets up the QPSK EVM dependency objects: its measurement state flag, which cannot stay on
 * together with Rho, a per-frequency enable array, a fixed-length result selection list and a
 * boolean array that copies that list.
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


    internal class EvmqEnableDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EvmqEnableDepInfo"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public EvmqEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("QPSK EVM Measurement State"), data, new Type[] { typeof(RhoEnableDepInfo) })
        { }

        /// <summary>
        /// Each side of the exclusion lists the other as a superior. Whichever Adjust runs while
        /// both flags are true switches its own flag off, and RhoEnableDepInfo does the same in
        /// reverse.
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter param = (IBooleanParameter)_externalObj;
            if (param.Value && DDUtil.ExtractBoolVal(_data, "Rho Measurement State"))
            {
                param.Value = false;
            }
        }

    }

    /// <summary>
    /// Per-frequency QPSK EVM enables: entry i is QPSK EVM Measurement State AND Hopping State List
    /// entry i.
    /// </summary>
    internal class EvmqEnableArrayDepInfo : EnableArrayDepInfo
    {
        public EvmqEnableArrayDepInfo(IDataDictionary data)
            :
            base(data.SafeGet<IBooleanParameterArray>("EvmqEnableArray"),
                data,
                new Type[] { typeof(HoppingFreqListDepInfo), typeof(HoppingStateListDepInfo), typeof(EvmqEnableDepInfo) },
                "QPSK EVM Measurement State") { }
    }

    internal class EvmqResultSelectionListDepInfo : FixedLengthListParameterDepInfo
    {
        public EvmqResultSelectionListDepInfo(IDataDictionary data) : base(data.SafeGet<IListParameter>("QPSK EVM Result Selection")) { }
    }

    /// <summary>
    /// Copies each entry of the QPSK EVM Result Selection list into EvmqResultSelectionArray.
    /// </summary>
    internal class EvmqResultSelectionArrayDepInfo : SelectionArrayDepInfo
    {
        public EvmqResultSelectionArrayDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("EvmqResultSelectionArray"), data, new Type[] { typeof(EvmqResultSelectionListDepInfo) }, "QPSK EVM Result Selection") { }
    }

}
