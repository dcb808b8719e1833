/*
 * Forces "PvT_IbwAutoMan" back to true (auto) whenever it is adjusted, without calling
 * base.Adjust. Its superiors are the carrier-layout nodes, so a change in link type, carriers,
 * frequencies, bandwidth or current carrier resets the information bandwidth to automatic.
 * LteAdvMultiCarrerActualInfoBwDepInfo lists this node as a superior and only writes its bandwidth
 * while the flag is true.
 */
using BriroDor.Measurements.LteAdvCommon;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.LtePvT
{
    public class LteAdvPvtIbwAutoDepInfo : DataObjDepInfo
    {
        #region Constructors

        public LteAdvPvtIbwAutoDepInfo(BriroDor.InstInterfaces.IDataDictionary dict)
            : base(dict.SafeGet<IBooleanParameter>("PvT_IbwAutoMan"), dict, _superiors)
        {
        }
        #endregion

        #region Public operations

        /// <summary>
        /// Reset the boolean parameter to auto
        /// </summary>
        public override void Adjust()
        {
            IBooleanParameter bParam = _externalObj as IBooleanParameter;
            bParam.Value = true;
        }

        private static Type[] _superiors =
        {   
            typeof(LinkTypeDepInfo),
            typeof(NumberOfComponentCarriersDepInfo),
            typeof(CarrierRefFrequencyDepInfo),
            typeof(ComponentCarrierFreqOffsetDepInfo),
            typeof(MultiCarrierArrayDepInfo),
            typeof(DemodLteBWDepInfo),
            typeof(LteAdvCurrentCCDepInfo)
        };
        #endregion
    }
}
