/*
 * Watches ModeLTEPresetToStandardState and, on its first change, calls PresetToStandard on the
 * owning measurement. It dispatches by concrete type among the FDD and TDD variants of the CEVM
 * and EVM measurements; any other measurement type is left unchanged.
 */
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.LteAdvCevm;
using BriroDor.Measurements.LteAdvEvm;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.LteAdvEvmCommon
{
    public class PresetToStandardCevmDepInfo : DataObjDepInfo
    {
        private IMeasurement m_meas;
        /// <summary>
        /// The watched parameter and the dictionary both come from meas; the constructor also calls
        /// ConnectDataTouchedEvent from the base class.
        /// </summary>
        public PresetToStandardCevmDepInfo(IMeasurement meas)
            : base(meas.DataDictionary.SafeGet<IParameter>("ModeLTEPresetToStandardState")
            , meas.DataDictionary)
        {
            this.ConnectDataTouchedEvent();
            this.m_meas = meas;
        }  

        public override void FirstChange()
        {
            // Types are tested in this order, so a measurement matching several of them takes the
            // first branch.
            if (m_meas is LteAdvCevmMeasurementFdd)
            {
                ((LteAdvCevmMeasurementFdd)m_meas).PresetToStandard();
            }
            else if (m_meas is LteAdvCevmMeasurementTdd)
            {
                ((LteAdvCevmMeasurementTdd)m_meas).PresetToStandard();
            }
            else if (m_meas is LteAdvEvmMeasurementFdd)
            {
                ((LteAdvEvmMeasurementFdd)m_meas).PresetToStandard();
            }
            else if (m_meas is LteAdvEvmMeasurementTdd)
            {
                ((LteAdvEvmMeasurementTdd)m_meas).PresetToStandard();
            }
        }

    }
}
