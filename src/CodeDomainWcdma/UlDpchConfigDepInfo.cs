/*
 * Forces the uplink DPCH configuration to its first configuration whenever HSDPA is off, both on
 * first change and in Adjust, which is tied to the HSDPA setting as a supplier. With HSDPA on, the
 * chosen configuration is kept.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using BriroDor.Measurements.WcdmaDeps;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CodeDomainWcdma
{
    public class UlDpchConfigDepInfo : DataObjDepInfo
    {
        IEnumParameter _ulDpchConfig;
        IBooleanParameter _hsdpcEnable;

        public UlDpchConfigDepInfo(IEnumParameter ulDpchConfig, IBooleanParameter hsdpcEnable)
            : base(ulDpchConfig, typeof(HsdpaEnableDepInfo))
        {
            _ulDpchConfig = ulDpchConfig;
            _hsdpcEnable = hsdpcEnable;
        }

        public override void FirstChange()
        {
            base.FirstChange();
            if (!_hsdpcEnable.Value)
            {
                _ulDpchConfig.Value = UplinkDpchConfigType.UL_DPCH_CONF1;
            }
        }

        /// <summary>
        /// Unlike FirstChange, Adjust does not call the base implementation.
        /// </summary>
        public override void Adjust()
        {
            if (!_hsdpcEnable.Value)
            {
                _ulDpchConfig.Value = UplinkDpchConfigType.UL_DPCH_CONF1;
            }
        }
    }
}
