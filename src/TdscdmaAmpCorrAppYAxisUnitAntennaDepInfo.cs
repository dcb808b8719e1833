/*
 * Keeps the "Y Axis Unit" parameter in step with the separately stored log and linear Y-axis
 * units, and controls which amplitude units it offers. FirstChange, when no instigator is set and
 * the antenna factor state is EquivNearFieldCurrent, copies the current Y-axis unit back into the
 * log or linear store. Adjust works the other way: it restores the standard units if needed,
 * forces the default to dBm, and reloads the Y-axis unit from the store. It then disables the
 * per-meter antenna units. The log store is used whenever the scale type or linear unit parameter
 * is missing or the scale is Log.
 */
using System;
using Keysight.SA.Data;

using Common.DR;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;

namespace BriroDor.Measurements
{

/// <summary>
/// Control dependency class for corresponding data object
/// </summary>
public class TdscdmaAmpCorrAppYAxisUnitAntennaDepInfo : DataObjDepInfo
{
	private IAmplitudeUnitParameter m_yaxisUnit;
	private IEnumParameter m_antennaFactorState;
	private IEnumParameter m_scaleType;
	private IAmplitudeUnitParameter m_logUnit;
	private IAmplitudeUnitParameter m_linUnit;
	private IDataDictionary m_state;

	public TdscdmaAmpCorrAppYAxisUnitAntennaDepInfo(IDataDictionary info) : base((IParameter)info["Y Axis Unit"], info, m_sups)
	{
		m_state = info;
		m_yaxisUnit = (IAmplitudeUnitParameter)_externalObj;
		// The "as" cast leaves this null if the entry is not an enum parameter.
		m_antennaFactorState = info["AmpcorAntennaFactorState"] as IEnumParameter;
        m_logUnit = (IAmplitudeUnitParameter)info["LogYAxisUnits"];
        // SafeGetIfExists may leave these two fields null, so every branch on scale type checks
        // them for null first.
        m_scaleType = m_state.SafeGetIfExists<IEnumParameter>("Y Scale Type");
        m_linUnit = m_state.SafeGetIfExists<IAmplitudeUnitParameter>("LinYAxisUnits");
    }

	public override void FirstChange()
	{
		// Acts only when the resolver reports no instigator.
		if (_dependencyResolver.Instigator == null && (AntennaUnit)m_antennaFactorState.Value == AntennaUnit.EquivNearFieldCurrent)
		{
			// Falls back to the log store when either optional parameter is absent, matching the
			// choice made in Adjust.
			if (m_scaleType == null || m_linUnit == null ||
				(ScaleType)m_scaleType.Value == ScaleType.Log)
			{
				m_logUnit.Value = m_yaxisUnit.Value;
			}
			else
			{
				m_linUnit.Value = m_yaxisUnit.Value;
			}
		}
	}

	public override void Adjust()
	{
		base.Adjust();
		AntennaUnit antennaState = (AntennaUnit)m_antennaFactorState.Value;

		// dBm's Enabled flag serves as the marker for the whole standard unit set. If it is off,
		// all ten standard units and the per-meter units are re-enabled together.
		if (!m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm).Enabled)
		{
			UnitEnumEnableToggle(true, "");
		}

		if (m_yaxisUnit.DefaultValue != AntennaAmplitudeUnit.dBm)
		{
			m_yaxisUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
		}
		// Same log-or-linear choice as FirstChange, read in the opposite direction.
		if (m_scaleType == null || m_linUnit == null ||
			(ScaleType)m_scaleType.Value == ScaleType.Log)
		{
			m_yaxisUnit.Value = m_logUnit.Value;
		}
		else
		{
			m_yaxisUnit.Value = m_linUnit.Value;
		}

		// Because the default was just set to dBm, no per-meter unit matches the default. All five
		// are therefore disabled, with an empty message.
		AntennaUnitsEnableToggle(false, "");
    }

	public void UnitEnumEnableToggle(bool value, string message)
	{
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.W).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuV).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBpW).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuW).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.V).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmV).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.A).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBm).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmA).Enabled = value;
		m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuA).Enabled = value;

		// Per-meter units follow the same flag, so enabling here also re-enables them.
		AntennaUnitsEnableToggle(value, message);
	}

	private void AntennaUnitsEnableToggle(bool value, string message)
	{
		// When disabling, a per-meter unit that equals the current default is left as it is. When
		// enabling, the unit is always enabled.
		if (!(!value && m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBuVPerMeter))
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVPerMeter).Enabled = value;
		}
		if (!(!value && m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBmPerMeter))
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmPerMeter).Enabled = value;
		}
		if (!(!value && m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBmVPerMeter))
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmVPerMeter).Enabled = value;
		}
		if (!(!value && m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBuAPerMeter))
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuAPerMeter).Enabled = value;
		}
		if (!(!value && m_yaxisUnit.DefaultValue == AntennaAmplitudeUnit.dBuVPerMeterMHz))
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVPerMeterMHz).Enabled = value;
		}
		// Error messages are written only on the disable path.
		if (!value)
		{
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVPerMeter).DisabledErrorMessage = message;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmPerMeter).DisabledErrorMessage = message;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBmVPerMeter).DisabledErrorMessage = message;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuAPerMeter).DisabledErrorMessage = message;
			m_yaxisUnit.GetEnumMemberInfo(AntennaAmplitudeUnit.dBuVPerMeterMHz).DisabledErrorMessage = message;
		}
	}

	/// <summary>
	/// Supporter types passed to the base constructor with the dictionary and the Y-axis parameter.
	/// </summary>
	private static Type[] m_sups = new Type[]
	{
		typeof(TdscdmaAmpCorrAppAntennaUnitDepInfo),
		typeof(TdscdmaPresetEventDepInfo),
	};
}

}
