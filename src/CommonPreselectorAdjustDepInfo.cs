using System;
using System.Collections;
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;

using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using CommonResources = BriroDor.Application.ResourceCatalog.files.Common.CommonResources;

namespace BriroDor.Measurements
{
	/// <summary>
	/// CommonPreselectorAdjustDepInfo
	/// 
	/// This class attaches Preselector Adjust to Preselector Adjust Dependency Object.
	/// 
	/// </summary>
	public class CommonPreselectorAdjustDepInfo	: DataObjDepInfo
	{
		protected IEnumParameter m_microwavePathControl;
		protected IFrequencyParameter m_preselectorAdjust;
		protected IFrequencyParameter m_CenterFreq;
		protected IFrequencyParameter m_SpanInfoBw;
		protected bool m_preselExists = false;
        protected IBooleanParameter m_spectrogramOn = null;
        protected IBooleanParameter m_powergramOn = null;

		protected static Type[] m_superiors = new Type[]
			{typeof(MicrowavePathControlDepInfo)};

		public CommonPreselectorAdjustDepInfo(IDataDictionary info, IFrequencyParameter spanInfoBw, Type[] superiors)
			: base(info["Preselector Adjust"], info, DependencyInfo.GenerateMergedSuperiors(m_superiors, superiors), null)
		{
			m_preselectorAdjust			= (IFrequencyParameter)_externalObj;
			if( info.Contains("Microwave Path Control") )
				m_microwavePathControl	= info["Microwave Path Control"] as IEnumParameter;
			m_CenterFreq				= (IFrequencyParameter)info["Center Frequency"];
			m_SpanInfoBw				= spanInfoBw;
		    m_spectrogramOn = (IBooleanParameter) info["SpectrogramResultState"];
            m_powergramOn = (IBooleanParameter)info["PvtPowergram"];

			Hashtable platformDB		= _data.SafeGet<Hashtable>("PlatformDatabase");
			// "PreselHwExists" must be a boxed bool in the platform database.
			m_preselExists				= (bool)platformDB["PreselHwExists"];

			base.ConnectDataTouchedEvent();
		}

		/// <summary>
		/// Validates the MW Path + Preselector has been set correctly.
		/// </summary>
		public override void FirstChange()
		{
			// Revert the change if no preselector is installed.
			if (!m_preselExists)
			{
				// Every rejection restores PreviousValue before returning, so the adjust value
				// never holds a conflicting setting.
				m_preselectorAdjust.Value = m_preselectorAdjust.PreviousValue;
				return;
			}
			// Issue Error(-221) if "Full" or "Fixed" is selected for Microwave Path Control
			if (m_microwavePathControl != null && m_microwavePathControl.Enabled)
			{
				if( (MicrowavePathEnum)m_microwavePathControl.Value == BriroDor.Types.MicrowavePathEnum.MicrowaveFullBypass
					|| (MicrowavePathEnum)m_microwavePathControl.Value == BriroDor.Types.MicrowavePathEnum.MicrowaveFixed )
				{
					m_preselectorAdjust.Value = m_preselectorAdjust.PreviousValue;
					// PostErrorMsg will produce a ccl error in addition to putting the message
					// on display.
					IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
					msgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.CommonResources_PreselectorAdjustNotApplicable);
                    return;
				}
			}
            // Spectrogram and powergram are each optional; either one being on blocks the change.
            if (
                (m_spectrogramOn != null && m_spectrogramOn.Value) ||
                (m_powergramOn != null && m_powergramOn.Value)
                )
            {
                m_preselectorAdjust.Value = m_preselectorAdjust.PreviousValue;
                // PostErrorMsg will produce a ccl error in addition to putting the message
                // on display.
                IMessageService msgSvc = InstrumentServiceProvider.GetService<IMessageService>();
                msgSvc.PostErrorMsg(ScpiStatusNumber.SettingsConflict, CommonResources.CommonResources_SpectraType_NotApprlicableInPvt);
                return;
            }
		}
	}
}
