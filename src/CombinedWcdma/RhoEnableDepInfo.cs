/*
 * Sets up the Rho dependency objects: the Rho Measurement State flag, which is kept from staying
 * on alongside QPSK EVM, a per-frequency enable array, a fixed-length Rho Result Selection list
 * and a boolean array that copies that list.
 */
using System;
using IDataDictionary = BriroDor.InstInterfaces.IDataDictionary;
using IBooleanParameter = Keysight.SA.Data.IBooleanParameter;
using IBooleanParameterArray = Keysight.SA.Data.IBooleanParameterArray;
using IListParameter = Keysight.SA.Data.IListParameter;

namespace BriroDor.Measurements.CombinedWcdma
{
    using global::Common.DR;

    internal class RhoEnableDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RhoEnableDepInfo"/> class.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        public RhoEnableDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Rho Measurement State"), data, new Type[] { typeof(EvmqEnableDepInfo) })
        { }

        /// <summary>
        /// Works like EvmqEnableDepInfo.Adjust in reverse: if both flags are on, this one turns Rho
        /// off. It only ever clears the flag and never sets it.
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter param = (IBooleanParameter)_externalObj;
            if (param.Value && DDUtil.ExtractBoolVal(_data, "QPSK EVM Measurement State"))
            {
                param.Value = false;
            }
        }
    }

    /// <summary>
    /// Its superiors include both hopping lists and the Rho flag, so entry i tracks Rho Measurement
    /// State AND Hopping State List entry i.
    /// </summary>
    internal class RhoEnableArrayDepInfo : EnableArrayDepInfo
    {
        public RhoEnableArrayDepInfo(IDataDictionary data)
            : 
            base(data.SafeGet<IBooleanParameterArray>("RhoEnableArray"), 
                data, 
                new Type[] { typeof(HoppingFreqListDepInfo),typeof(HoppingStateListDepInfo), typeof(RhoEnableDepInfo) }, 
                "Rho Measurement State") { }
    }

    internal class RhoResultSelectionListDepInfo : FixedLengthListParameterDepInfo
    {
        public RhoResultSelectionListDepInfo(IDataDictionary data) : base(data.SafeGet<IListParameter>("Rho Result Selection")) { }
    }

    /// <summary>
    /// Copies Rho Result Selection into RhoResultSelectionArray entry by entry; the list parameter
    /// is its superior.
    /// </summary>
    internal class RhoResultSelectionArrayDepInfo : SelectionArrayDepInfo
    {
        public RhoResultSelectionArrayDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameterArray>("RhoResultSelectionArray"), data, new Type[] { typeof(RhoResultSelectionListDepInfo) }, "Rho Result Selection") { }
    }
}
