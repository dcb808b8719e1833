using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Hooks;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Center Freq step dependency info
    /// </summary>
    public class DTMBCFStepDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Superiors are radio BW and step state, so this runs after either one changes.
        /// </summary>
        private IEnumParameter m_RadioBW;
        private IFrequencyParameter m_CFStep;
        private IBooleanParameter m_CFStepState;
        private static Type[] m_superiors = { typeof(DTMBRadioBWDepInfo),typeof(DTMBCFStepStateDepInfo) };

        /// <summary>
        /// Creates a new CenterFrequency Step Info
        /// </summary>
        /// <param name="data">data dictionary data source</param>
        public DTMBCFStepDepInfo( BriroDor.InstInterfaces.IDataDictionary data ) :
            base( data.SafeGet<IFrequencyParameter>( "Center Frequency Step" ), data, m_superiors )
        {
            m_RadioBW = data.SafeGet<IEnumParameter>("Radio BW");
            m_CFStep = data.SafeGet<IFrequencyParameter>("Center Frequency Step");
            m_CFStepState = data.SafeGet<IBooleanParameter>("Center Frequency Step State");            
        }

        /// <summary>
        /// Turns the step state off on the first change
        /// </summary>
        public override void FirstChange()
        {
            // The first change switches automatic stepping off, so a step the user typed is not
            // overwritten by the bandwidth value.
            base.FirstChange();
            m_CFStepState.Value = false;
        }

        /// <summary>
        /// Performs the adjust when dependency is changed
        /// </summary>
        public override void Adjust()
        {
            // The step follows the bandwidth only while the step state is on. Example: BW_8 gives
            // 8000000 Hz.
            if (m_CFStepState.Value)
            {
                switch ((DTMBModeParamStateFactory.enumRadioBW)m_RadioBW.Value)
                {
                    case DTMBModeParamStateFactory.enumRadioBW.BW_6:
                        m_CFStep.Value = (Double)6000000;
                        break;
                    case DTMBModeParamStateFactory.enumRadioBW.BW_8:
                        m_CFStep.Value = (Double)8000000;
                        break;
                    // Any other bandwidth value leaves the current step unchanged.
                    default:
                        break;
                }
            }
        }

    }
}
