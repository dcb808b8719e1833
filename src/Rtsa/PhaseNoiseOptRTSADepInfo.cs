/*
 * Specializes phase noise optimization for RTSA. The automatic rule depends on span alone, and
 * after the base adjustment, if auto is off and the 30/40 MHz low phase noise choice is selected,
 * it is replaced by high dynamic range.
 */
using BriroDor.GPSA;
using Common.DR;
using BriroDor.Application;
using Agilent.SAPhysics;
using Agilent.SAPhysics.Interfaces;
using BriroDor.Physics;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.Rtsa
{
    public class PhaseNoiseOptRTSADepInfo : PhaseNoiseOptDepInfo
    {
        public PhaseNoiseOptRTSADepInfo(IDataDictionary info)
            : base(info)
        {
        }

        /// <summary>
        /// cf and rbw are ignored; only span selects the automatic setting.
        /// </summary>
        protected override int SetAutoOptimization(double cf, double span, double rbw)
        {
            return m_map.AutoRule_RTSA(span);
        }

        public override void Adjust()
        {
            base.Adjust();

            var auto = PhaseNoiseOptionAuto;
            var phaseNoiseObj = ExternalObject as IIntParameter;

            // Nothing is forced when either the parameter or its auto flag is missing.
            if (phaseNoiseObj == null)
                return;

            if (auto == null)
                return;

            if(!auto.Value && phaseNoiseObj.Value == (int)Rtsa.PhaseNoiseOptimization.LowPhaseNoise30MHz40MHz)
                phaseNoiseObj.Value = (int)Rtsa.PhaseNoiseOptimization.HighDynamicRange;
        }
    }
}
