/*
 * Dependency objects for CMMB settings. The radio bandwidth, device type, center frequency and
 * step-state objects only wrap their parameters. CMMBCFStepDepInfo lists bandwidth and step state
 * as superiors: FirstChange turns the auto step off, and Adjust, while auto is on, sets the step
 * from the bandwidth. CMMBRestartDepInfo has center frequency and device type as superiors and
 * aborts and restarts the measurement in Adjust.
 */
using System;

using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Measurements.Interfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;

using DR = Common.DR;

namespace BriroDor.Measurements
{
    #region CMMB
    #region Dependencies

    /// <summary>
    /// Plain wrapper with no superiors and no overrides, so only the base behaviour applies to the
    /// Radio BW parameter.
    /// </summary>
    public class CMMBRadioBWDepInfo : DR.DataObjDepInfo
    {
        public CMMBRadioBWDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Radio BW"), data)
        {        
        }
    }
    public class CMMBDeviceTypeDepInfo : DR.DataObjDepInfo
    {
        public CMMBDeviceTypeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("Device Type"), data)
        {        
        }
    }
    public class CMMBCenterFreqDepInfo : DR.DataObjDepInfo
    {
        public CMMBCenterFreqDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency"), data)
        {        
        }
    }
    public class CMMBCFStepStateDepInfo : DR.DataObjDepInfo
    {
        public CMMBCFStepStateDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Center Frequency Step State"), data)
        {
        }
    }
    public class CMMBCFStepDepInfo : DR.DataObjDepInfo
    {
        IEnumParameter m_RadioBW; 
        IFrequencyParameter m_CFStep;
        IBooleanParameter m_CFStepState;

        /// <summary>
        /// Both inputs that Adjust reads are listed as superiors.
        /// </summary>
        private static Type[] m_superiors = {typeof(CMMBRadioBWDepInfo), typeof(CMMBCFStepStateDepInfo)};
        public CMMBCFStepDepInfo(IDataDictionary data)
            : base(data.SafeGet<IFrequencyParameter>("Center Frequency Step"), data, m_superiors)
        {
            m_RadioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepState = data.SafeGet<IBooleanParameter>("Center Frequency Step State");
        }
        
        public override void FirstChange()
        {
            // The base handling runs before the auto flag is cleared.
            base.FirstChange();
            // Turn CF step auto off
            m_CFStepState.Value = false;
        }

        public override void Adjust()
        {
            if (m_CFStepState.Value == true)
            {
                // The step equals the bandwidth: BW_2 gives 2000000 and BW_8 gives 8000000, and
                // any other bandwidth value leaves the step unchanged.
                switch((CMMBModeParamStateFactory.enumRadioBW)m_RadioBW.Value)
                {
                    case CMMBModeParamStateFactory.enumRadioBW.BW_2: 
                        m_CFStep.Value = 2000000;
                        break; 
                    case CMMBModeParamStateFactory.enumRadioBW.BW_8: 
                         m_CFStep.Value = 8000000;
                        break; 
                    default: 
                        break; 
                }
            }
        }
    }
    public class CMMBRestartDepInfo : DR.DependencyInfo
    {
        IMeasurement m_theMeas;
        /// <summary>
        /// Only center frequency and device type are superiors; radio bandwidth and the step
        /// objects are not in this list.
        /// </summary>
        private static Type[] m_superiors = { typeof(CMMBCenterFreqDepInfo), typeof(CMMBDeviceTypeDepInfo)};
        public CMMBRestartDepInfo(IMeasurement theMeas)
            : base(m_superiors)
        {
            m_theMeas = theMeas;
        }
        public override void Adjust()
        {
            m_theMeas.AbortAndRestart();
        }
    }
#endregion
#endregion CMMB
}
