using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxPower
{
    /// <summary>
    /// Dependency Info for IF (Channel) Filter Type
    /// </summary>
    public class InfoBWTypeDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Default ctor. for IF (Channel) Filter Type
        /// </summary>
        /// <param name="data"></param>
        public InfoBWTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("TXP_IFFilterType"), data, new Type[] { typeof(InfoBwDepInfo) })
        {
        }

        /// <summary>
        /// First change.
        /// </summary>
        public override void FirstChange()
        {
            AdjustFilterType();
        }

        /// <summary>
        /// Adjust.
        /// </summary>
        public override void Adjust()
        {
            AdjustFilterType();
        }

        /// <summary>
        /// Change the filter type if the channel filter is not available
        /// </summary>
        private void AdjustFilterType()
        {
            // Runs on both first change and adjust. When no channel filter is available, the type
            // is forced to Flattop, so a Gaussian choice cannot persist.
            if (TxPowerMeas.IsChannelFilterAvailable(_data) == false)
            {
                ((IDataObject)ExternalObject).Value = BriroDor.MAC.PhysicsEnums.RBWType.Flattop;
            }
        }
    }
}
