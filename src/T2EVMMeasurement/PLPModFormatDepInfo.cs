using System;
using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// PLPModFormatDepInfo is used to resolve the dependencies and valid states between
    /// T2Profile, PLP Rotation, PLP Modulation, and PLP FEC Rate.
    /// </summary>
    public class PLPModFormatDepInfo : DataObjDepInfo
    {
        #region Private Variables

        #region DataObjects

        private IEnumParameter m_profile;
        private IBooleanParameter m_PLPRot;
        private IEnumParameter m_PLPMod;
        private IEnumParameter m_PLPCod;

        #endregion

        // DataObject Refrences
        private readonly static Type[] m_superiors = { typeof(ProfileDepInfo), typeof(PLPRotationDepInfo) };

        #endregion

        #region Public methods

        /// <summary>
        /// PLPModFormatDepInfo constructor.  Finds all of the data parameters that
        /// this dependency class needs and saves them as private variables.
        /// </summary>
        public PLPModFormatDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PLP Mod"), data, m_superiors)
        {
            m_profile = data.SafeGet<IEnumParameter>("T2Profile");
            m_PLPRot = data.SafeGet<IBooleanParameter>("PLP Rotation");
            m_PLPMod = data.SafeGet<IEnumParameter>("PLP Mod");
            m_PLPCod = data.SafeGet<IEnumParameter>("PLP Cod");
        }

        /// <summary>
        /// FirstChange makes sure the PLP Modulation is adjusted before PLP FEC Rate.  If Profile
        /// is Lite and PLP Modulation is QAM256, a PLP FEC Rate of 2/3 or 3/4 is set to 1/2.
        /// </summary>
        public override void FirstChange()
        {
            // The base step runs first, and the FEC rate is then corrected for the modulation. For
            // example, Lite with QAM256 at 3/4 becomes 1/2.
            base.FirstChange();
            if (((m_profile.Value).Equals(enumProfile.Lite)) &&
                ((m_PLPMod.Value).Equals(enumPLPMod.QAM256)))
            {
                if (((m_PLPCod.Value).Equals(enumPLPCR.CR_2of3)) ||
                    ((m_PLPCod.Value).Equals(enumPLPCR.CR_3of4)))
                {
                    m_PLPCod.Value = enumPLPCR.CR_1of2;
                }
            }  
        }

        /// <summary>
        /// Adjust makes sure PLP Rotation and PLP Modulation are both valid to each other.
        /// </summary>
        public override void Adjust()
        {
            // The base adjustment runs before this rule, which means the rotation check is made
            // last.
            base.Adjust();
            // Lite with rotation on does not allow QAM256; the fallback is QPSK, which this rule
            // always accepts, so a second pass makes no further change.
            if (((m_profile.Value).Equals(enumProfile.Lite)) &&
                (m_PLPRot.Value) &&
                ((m_PLPMod.Value).Equals(enumPLPMod.QAM256)))
            {
                m_PLPMod.Value = enumPLPMod.QPSK;
            }
        }

        #endregion
    }
}
