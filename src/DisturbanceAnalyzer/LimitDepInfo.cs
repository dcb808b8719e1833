/*
 * Derives the Limit amplitude from LimitState, the CISPR limit and the user limit, which are
 * registered as its superiors. Adjust picks the source from the state and from the dependency that
 * started resolution. A direct first change to Limit turns LimitState off.
 */
using System;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
    public class LimitDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Types whose changes Limit depends on, passed to the base constructor together with the
        /// Limit parameter.
        /// </summary>
        private static Type[] m_superiors = { 
			typeof(LimitStateDepInfo),
            typeof(CisprLimitDepInfo),
            typeof(UserLimitDepInfo),
        };

        private IBooleanParameter m_limitState;
        private IAmplitudeParameter m_cispLimit;
        private IAmplitudeParameter m_userLimit;
		private IAmplitudeParameter m_limit;

        public LimitDepInfo(IDataDictionary data) : base(data.SafeGet<IAmplitudeParameter>(NameStrings.Limit), data, m_superiors)
        {
			m_limitState = data.SafeGet<IBooleanParameter>(NameStrings.LimitState);
			m_userLimit = data.SafeGet<IAmplitudeParameter>(NameStrings.UserLimit);
			m_cispLimit = data.SafeGet<IAmplitudeParameter>(NameStrings.CisprLimit);
			m_limit = data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
        }

        public override void Adjust()
        {
            // Limit follows the CISPR limit while LimitState is true. When it is false, Limit takes
            // the user limit as the user limit changes, and otherwise keeps its value.
            if (m_limitState.Value)
                m_limit.Value = m_cispLimit.Value;
            else if (_dependencyResolver.Instigator is UserLimitDepInfo)
                m_limit.Value = m_userLimit.Value;
        }

        /// <summary>
        /// Editing Limit directly switches LimitState off, so the next Adjust stops overwriting the
        /// edited value with the CISPR limit. base.FirstChange is not called here.
        /// </summary>
        public override void FirstChange()
        {
            m_limitState.Value = false;
        }

    }
}
