/*
 * Keeps the PAPR setting consistent with the T2 version, transmission mode and PLP rotation. The
 * constructor looks up four parameters by name and hands the PAPR parameter and three superior
 * dependency types to the base class. Adjust overwrites a PAPR value that does not fit: it becomes
 * OFF under Version111 and L1ACE_P2TR under any other version.
 */
using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using System;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// PAPRModeDepenInfo is used to resolve the dependencies and valid states between
    /// Version, Transmission Mode, PLP Rotation, and PAPR.
    /// </summary>
    public class PAPRModeDepInfo : DataObjDepInfo
	{
		#region Private Variables

        #region DataObjects

        private IEnumParameter m_version;
        private IEnumParameter m_transMode;
        private IBooleanParameter m_PLPRotation;
        private IEnumParameter m_PAPRMode;

        #endregion

        /// <summary>
        /// Dependency types for version, transmission mode and PLP rotation, passed to the base
        /// constructor along with the PAPR parameter.
        /// </summary>
        private readonly static Type[] m_superiors = { typeof(VersionDepInfo), typeof(T2TransModeDepInfo), typeof(PLPRotationDepInfo) };
		#endregion

        #region public methods

        /// <summary>
        /// PAPRModeDepInfo constructor.  Finds all of the data parameters that
        /// this dependency class needs and saves them as private variables.
        /// </summary>
        public PAPRModeDepInfo(IDataDictionary data)
            : base(data.SafeGet<IEnumParameter>("PAPR"), data, m_superiors)
        {
            m_version = data.SafeGet<IEnumParameter>("Version");
            m_transMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_PLPRotation = data.SafeGet<IBooleanParameter>("PLP Rotation");
            // Looked up by the same key as the parameter given to the base constructor; Adjust
            // writes only through this field.
            m_PAPRMode = data.SafeGet<IEnumParameter>("PAPR");
        }

        /// <summary>
        /// Adjust makes sure version, Transmission Mode, PLP Rotation, and PAPR are all 
        /// valid respectively.
        /// </summary>
        public override void Adjust()
        {
            if((m_version.Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2Version.Version111))
            {
                // Because && binds tighter than ||, this reads as: any L1ACE_ value, or ACE or
                // ACE_TR while MISO or PLP rotation is on. For example, ACE with SISO and rotation
                // off is kept, but ACE with MISO becomes OFF.
                if (((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_P2TR)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_ACE)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_TR)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_ACETR)) ||
                    (((m_transMode.Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO)) ||
                     (m_PLPRotation.Value)) &&
                    (((m_PAPRMode.Value).Equals(enumPAPR.ACE)) ||
                     ((m_PAPRMode.Value).Equals(enumPAPR.ACE_TR))))
                {
                    m_PAPRMode.Value = enumPAPR.OFF;
                }
            }
            else
            {
                // For other versions, OFF, ACE, TR and ACE_TR move to L1ACE_P2TR, and L1ACE_ACE or
                // L1ACE_ACETR move too when MISO or PLP rotation is on; L1ACE_TR and L1ACE_P2TR
                // stay as they are.
                if (((m_PAPRMode.Value).Equals(enumPAPR.OFF)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.ACE)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.TR)) ||
                    ((m_PAPRMode.Value).Equals(enumPAPR.ACE_TR)) ||
                    (((m_transMode.Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.MISO)) ||
                     (m_PLPRotation.Value)) &&
                    (((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_ACE)) ||
                     ((m_PAPRMode.Value).Equals(enumPAPR.L1ACE_ACETR))))
                {
                    m_PAPRMode.Value = enumPAPR.L1ACE_P2TR;
                }
            }
        }

        #endregion
	}
}
