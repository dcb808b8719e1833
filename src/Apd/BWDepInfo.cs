/*
 * Dependency rules for the APD measurement's bandwidth parameters, which share state through the
 * data dictionary passed to each constructor. BWDepInfo sets the resolution bandwidth when the
 * mode flag is set and an EMC standard is chosen, picking a value from a per-standard table keyed
 * on center frequency; otherwise it copies between RBW and the Gaussian 3 dB RBW. RbwXDepInfo
 * wraps the Gaussian RBW with no superiors. BWFilterBWDepInfo sets the filter bandwidth type from
 * the preset and the EMC standard.
 */
using Common.DR;
using BriroDor.GPSA;
using BriroDor.Types;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using System.Collections;

namespace BriroDor.Measurements.Apd
{
	public class BWDepInfo : RbwBaseDepInfo
	{
		/// <summary>
		/// Superiors include RbwXDepInfo and BWFilterBWDepInfo, both defined below.
		/// </summary>
		private static System.Type[] m_superiors = new System.Type[] { 
		typeof(EMICenterFrequencyUIDepInfo),
		typeof(RbwModeDepInfo),
		typeof(RbwXDepInfo),
		typeof(BWFilterBWDepInfo),
		typeof(EMCStdDepInfo),
		typeof(PresetEventDepInfo)
	};

		private IFrequencyParameter m_centerFreqUI;
		private IBooleanParameter m_emcStdMonitor;

		public BWDepInfo(IDataDictionary info) : base(info, m_superiors)
		{
            m_centerFreqUI = _data.SafeGet<IFrequencyParameter>("Center Frequency UI");
			m_emcStdMonitor = _data.SafeGet<IBooleanParameter>(SA.Names.EmcStandardMonitor);
		}

		public override void Adjust()
		{
			SelectRbwEntryQuantizer();

			if (m_rbwMode.Value)
			{
				if ((EmcStandard)m_emcStd.Value == EmcStandard.Cispr)
				{
					// Bands are half-open, so exactly 150 kHz gives 9 kHz; for example, 100 MHz
					// falls in the 30 MHz to 1 GHz band and gives 120 kHz.
					if (m_centerFreqUI.Value < 150e3)
						m_rbw.Value = 200;
					else if (m_centerFreqUI.Value >= 150e3 && m_centerFreqUI.Value < 30e6)
						m_rbw.Value = 9e3;
					else if (m_centerFreqUI.Value >= 30e6 && m_centerFreqUI.Value < 1e9)
						m_rbw.Value = 120e3;
					else if (m_centerFreqUI.Value >= 1e9)
						m_rbw.Value = 1e6;

					SelectRbwxEntryQuantizer();

					StateHelpersBase.SetRbwToRbwxForEmi(_data);
				}
				else if ((EmcStandard)m_emcStd.Value == EmcStandard.Mil)
				{
					// For example, 5 kHz gives 100 Hz; anything at or above 1 GHz falls to the
					// final else and gives 1 MHz. With the mode flag set and no standard, neither
					// table runs and RBW is left as is.
					if (m_centerFreqUI.Value < 1e3)
						m_rbw.Value = 10.0;
					else if (m_centerFreqUI.Value >= 1e3 && m_centerFreqUI.Value < 10e3)
						m_rbw.Value = 100;
					else if (m_centerFreqUI.Value >= 10e3 && m_centerFreqUI.Value < 150e3)
						m_rbw.Value = 1e3;
					else if (m_centerFreqUI.Value >= 150e3 && m_centerFreqUI.Value < 30e6)
						m_rbw.Value = 10e3;
                    else if (m_centerFreqUI.Value >= 30e6 && m_centerFreqUI.Value < 1e9)
						m_rbw.Value = 100e3;
					else
						m_rbw.Value = 1e6;

					StateHelpersBase.SetRbwToRbwxForEmi(_data);
				}
			}
			else if (m_emcStdMonitor.Value)
			{
				if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
					StateHelpersBase.SetRbwxToRbwForEmi(_data);
				else
					SyncRbwxToRbw();
			}
			else
			{
				if ((EmcStandard)m_emcStd.Value != EmcStandard.None)
					StateHelpersBase.SetRbwToRbwxForEmi(_data);
				else
					SyncRbwToRbwX();
			}

			AdjustDisplayFormat();
		}
	}

	public class RbwXDepInfo : DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[]{};
		public RbwXDepInfo(IDataDictionary info) : base(info["Gaussian3dBRbw"], info, m_sups)
		{
		}
	}

	public class BWFilterBWDepInfo : DataObjDepInfo
	{
		private static System.Type[] m_sups = new System.Type[] { 
		typeof(PresetEventDepInfo), 
		typeof(EMCStdDepInfo) 
	};

		private IEnumParameter m_rbwFilterBw;
		private IEnumParameter m_rbwShape;
		private Hashtable m_pdb;

		public BWFilterBWDepInfo(IDataDictionary info) : base(info["Resolution Bandwidth Filter Bandwidth"], info, m_sups)
		{
			m_rbwFilterBw = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Filter Bandwidth");
			m_rbwShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");
			m_pdb = _data.SafeGet<Hashtable>("PlatformDatabase");
		}

		public override void Adjust()
		{
			// A preset resets the filter to Digital first, so an active EMC standard below still
			// overrides it.
			global::Common.DR.DependencyInfo instigator = _dependencyResolver.Instigator;
			if (instigator != null && instigator is PresetEventDepInfo)
				m_rbwFilterBw.Value = RbwFilterBw.Digital;

			IEnumParameter emcStd = _data.SafeGet<IEnumParameter>(SA.Names.EmcStandard);
			if ((EmcStandard)emcStd.Value != EmcStandard.None)
			{
				if ((EmcStandard)emcStd.Value == EmcStandard.Cispr)
				{
					m_rbwFilterBw.Enabled = true;
					m_rbwFilterBw.Value = RbwFilterBw.CispR;
				}
				else
				{
					m_rbwFilterBw.Enabled = true;
					m_rbwFilterBw.Value = RbwFilterBw.MilStd;
				}

				// While a standard is active, the parameter ends up disabled.
				m_rbwFilterBw.Enabled = false;
			}
			else
			{
				IBooleanParameter emcStdMonitor = _data.SafeGet<IBooleanParameter>(SA.Names.EmcStandardMonitor);
				// For a non-Gaussian shape, neither the value nor Enabled is changed here.
				if ((RbwShape)m_rbwShape.Value == RbwShape.Gaussian)
				{
					m_rbwFilterBw.Enabled = true;
					if (emcStdMonitor.Value)
						m_rbwFilterBw.Value = RbwFilterBw.Digital;
				}
			}
		}
	}
}
