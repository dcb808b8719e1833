using System;
using BriroDor.InstInterfaces;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using ADC = BriroDor.InstInterfaces.IADCEngine;

namespace BriroDor.Measurements.DTMBEvmMeasurement
{
    /// <summary>
    /// Dependency support for MER Limit
    /// </summary>
    public class MERLimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// <para><b>Constructor.</b></para>
        /// <remarks>
        /// <para>Make all data member assigments there since they will be needed for every method.</para>
        /// </remarks>
        /// </summary>
        /// <param name="data"></param>
        public MERLimitDepInfo(IDataDictionary data)
            : base(
                data.SafeGet<IRelativeAmplitudeParameter>("MERLimit"),
                data,
                m_superiors)
        {
            m_MERLimit = data.SafeGet<IRelativeAmplitudeParameter>("MERLimit");
            m_deviceType = data.SafeGet<IEnumParameter>("Device Type");
            m_MERLimitState = data.SafeGet<IBooleanParameter>("MERLimitState");
        }

        /// <summary>
        /// <para>Updates this object after the first setting of a superior object which
        /// this object depends on.</para>
        /// <remarks>
        /// Override this method only if you care when this object is being
        /// configured after <b>firstChangeFlag</b> has been cleared.
        /// Also, be sure to call the
        /// base implementation if you override this.
        /// </remarks>
        /// </summary>
        public override void FirstChange()
        {
            // The base call must come first so the base bookkeeping for the first change is done
            // before the state is cleared.
            base.FirstChange();
            // When the user edits the limit directly, the limit state is turned off. This marks
            // the limit as a manual value rather than one derived from the device type.
            m_MERLimitState.Value = false;
        }

        /// <summary>
        /// <para>Updates this object after any of its superior objects have changed.</para>
        /// <remarks>
        /// You need to override this only if this object depends on a
        /// superior object.  Also, be sure to call the
        /// base implementation if you override this.
        /// </remarks>
        /// </summary>
        public override void Adjust()
        {
            // A manual limit (state off) is kept as the user set it.
            if (!m_MERLimitState.Value)
                return;
            // The enum value is cast straight to the factory's device type. A value matching
            // neither case leaves the limit as it was.
            DTMBModeParamStateFactory.enumDeviceType type = (DTMBModeParamStateFactory.enumDeviceType)m_deviceType.Value;
            switch (type)
            {
                case DTMBModeParamStateFactory.enumDeviceType.Measurement:
                    // Default MER limit for a measurement device: 32, in the parameter's
                    // relative-amplitude units.
                    m_MERLimit.Value = 32;
                    break;
                case DTMBModeParamStateFactory.enumDeviceType.Exciter:
                    // An exciter gets the stricter default of 36.
                    m_MERLimit.Value = 36;
                    break;
            }
            
        }


        /// <summary>
        /// An array of object types that will be needed to fully configure this object.
        /// </summary>
        private static readonly Type[] m_superiors =
        {
            typeof (DTMBDeviceTypeDepInfo),
            typeof (MERLimitStateDepInfo)
        };

        /// <summary>
        /// Data members
        /// </summary>
        private IRelativeAmplitudeParameter m_MERLimit;
        private IEnumParameter m_deviceType;
        private IBooleanParameter m_MERLimitState;

    }
}
