/*
 * Dependency entry for the RF-envelope Y auto-scale switch. The reference-position,
 * scale-per-division and reference-level entries list it as a superior.
 */
using Common.DR;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class YAutoScalingRfEnvDepInfo : DataObjDepInfo
    {
        // local reference
        private IBooleanParameter m_YAutoScaleRfEnv;

        public YAutoScalingRfEnvDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv), data)
        {
            m_YAutoScaleRfEnv = data.SafeGet<IBooleanParameter>(NameStrings.YAutoScale_RfEnv);
        }

        public override void FirstChange()
        {
            //do nothing. need to preserve user's input
        }

        /// <summary>
        /// Adds nothing to the base adjustment.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
        }
    }
}
