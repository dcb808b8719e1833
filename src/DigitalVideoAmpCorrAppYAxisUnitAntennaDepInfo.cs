/*
 * Keeps the "Y Axis Unit" amplitude unit parameter in step with the log or linear unit while an
 * antenna factor applies. Adjust forces dBi as the default, then copies the log unit when the
 * scale is log or the scale type or linear unit is absent, and the linear unit otherwise;
 * FirstChange writes a Y axis unit chosen with no instigator back into that same log or linear
 * unit. The two toggle methods enable or disable groups of unit choices.
 */
using System;
using Keysight.SA.Data;
using BriroDor.Application;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Agilent.Physics;
using Common;

using IObject = Keysight.SA.Data.IObject;

namespace BriroDor.Measurements
{
    public class DigitalVideoAmpCorrAppYAxisUnitAntennaDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// The antenna unit node is the only superior.
        /// </summary>
        private static Type[] m_sups = { typeof (DigitalVideoAmpCorrAppAntennaUnitDepInfo)  };  
        
        private IAmplitudeUnitParameter m_yaxisUnit;
        private IEnumParameter m_antennaFactorState;
        private IEnumParameter m_scaleType;
        private IAmplitudeUnitParameter m_logUnit;
        private IAmplitudeUnitParameter m_linUnit;        
        private IDataDictionary m_state;
        public DigitalVideoAmpCorrAppYAxisUnitAntennaDepInfo (IDataDictionary info)
            : base (info ["Y Axis Unit"], info, m_sups)
        {
            m_state = info; 
            m_yaxisUnit = (IAmplitudeUnitParameter)(_externalObj);
            m_antennaFactorState = info["AmpcorAntennaFactorState"] as IEnumParameter; 
            m_logUnit = (IAmplitudeUnitParameter) info["LogYAxisUnits"];
            // Scale type and linear unit are null-checked below; if either is missing, the log
            // unit is used.
            m_scaleType = m_state.SafeGet<IEnumParameter>("Y Scale Type");
            m_linUnit = m_state.SafeGet<IAmplitudeUnitParameter>("LinYAxisUnits");
        }
        /// <summary>
        /// Copies a user-chosen Y axis unit back into the log or linear unit, but only when the
        /// change has no instigator (a direct choice) and the antenna factor is in use.
        /// </summary>
        public override void FirstChange()
        {
            if (_dependencyResolver.Instigator == null)
            {
                if ((AntennaUnit)(object)m_antennaFactorState.Value == AntennaUnit.AntennaFactorInUse)
                {
                    // Same choice rule as Adjust, so the unit written here is the one Adjust later
                    // copies back into the Y axis unit.
                    if (m_scaleType == null || m_linUnit == null ||
                        (ScaleType)(object)m_scaleType.Value == ScaleType.LOG)
                    {
                        m_logUnit.Value = m_yaxisUnit.Value;
                    }
                    else
                        {
                            m_linUnit.Value = m_yaxisUnit.Value;
                        }                    
                }

            }
        }
        public override void Adjust()
        {
            base.Adjust();

            AntennaUnit val = (AntennaUnit)(object)m_antennaFactorState.Value;

            if (val != AntennaUnit.AntennaFactorInUse)
                val = AntennaUnit.AntennaFactorInUse;
                        
            // If dBi is disabled, the whole unit list is re-enabled with an empty message before
            // the default is set.
            if (!m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBi).Enabled )
            UnitEnumEnableToggle(true, ""); //default values (dBi, dBd)

            // Set after the enable step above and before the toggle at the end, which compares
            // each antenna unit with this default.
            if (m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBi)
                m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBi;

            // Example: scale LOG with log unit dBi makes the Y axis unit dBi; a linear scale with
            // a linear unit present copies the linear unit instead.
            if (m_scaleType == null || m_linUnit == null ||
                (ScaleType)(object)m_scaleType.Value == ScaleType.LOG)
            {
                m_yaxisUnit.Value = m_logUnit.Value;
            }
            else
            {
                m_yaxisUnit.Value = m_linUnit.Value;
            }

            // With dBi as default, each of the five antenna units differs from it, so all five are
            // disabled and given an empty message.
            AntennaUnitsEnableToggle(false, "");
        }

        /// <summary>
        /// Sets the Enabled flag of the ten listed units to value, then passes value and message on
        /// to the five antenna units.
        /// </summary>
        public void UnitEnumEnableToggle(bool value, string message)
        {
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.linVperM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVperM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.linVperMilliM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVperMilliM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.nAperM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuAperM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuAperMilliM).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBi).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBd).Enabled = value;
            m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm).Enabled = value;

            AntennaUnitsEnableToggle(value, message);
        }

        private void AntennaUnitsEnableToggle(bool value, string message)
        {
            // With value true each unit is enabled; with value false it is disabled unless it is
            // the current default, so the default stays selectable. The && binds tighter than the
            // ||.
            if (value == false && m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBmVperM || (value == true))
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmVperM).Enabled = value;

            if (value == false && m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBmAperM || (value == true))
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmAperM).Enabled = value;

            if (value == false && m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBuVperMperMHz || (value == true))
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVperMperMHz).Enabled = value;

            if (value == false && m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBmWperM2 || (value == true))
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmWperM2).Enabled = value;

            if (value == false && m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBmWperM2perMHz || (value == true))
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmWperM2perMHz).Enabled = value;                   

            // Messages are only set when disabling; enabling leaves any earlier message in place.
            if (value == false)
            {                
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmVperM).DisabledErrorMessage = message;                
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmAperM).DisabledErrorMessage = message;                
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVperMperMHz).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmWperM2).DisabledErrorMessage = message;
                m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmWperM2perMHz).DisabledErrorMessage = message;
            }
        }

    }
}
