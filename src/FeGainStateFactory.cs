/*
 * Creates the front-end gain and front-end gain mode parameters. Gain limits come from the parent
 * dictionary's platform table, and the enabled state comes from IoUtils availability checks. Two
 * static helpers register the matching dependency-resolver entries for a dictionary, with one of
 * them adding an abort-and-restart entry tied to a measurement.
 */
using System;
using System.Collections;
using System.ComponentModel;
using Keysight.Ccl.Api.UI;
using BriroDor.Application;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Base class for FE Gain
	/// </summary>
	/// <remarks>
	/// Do not remove this comment/Dev
	/// </remarks>
	[DesignerCategory("")]
	public class FeGainStateFactory : StateFactoryBase
	{
        #region DataMembers
        private IRelativeAmplitudeParameter m_FeGain;
		private IEnumParameter m_FeGainMode;
		#endregion

		#region CTORS
        /// <summary>
        /// Do not remove this comment/Dev
        /// </summary>		
		public FeGainStateFactory() : this(null)
		{
		}

		/// <summary>
		/// Do not remove this comment/Dev
		/// </summary>
		public FeGainStateFactory(IDataDictionary parent) : base("FeGainStateFactory")
		{
			// Requires a parent whose "PlatformDatabase" entry is a Hashtable; any other type
			// makes the cast throw InvalidCastException.
			Hashtable htPlatformData = (Hashtable)parent["PlatformDatabase"];

            // FE Gain
            m_FeGain = new RelativeAmplitudeParameter();
			m_FeGain.Key = "FrontEnd Gain";
			m_FeGain.AllowReentrantCalls = true;
			m_FeGain.CustomerVisible = true;
			m_FeGain.DefaultValue = 0.0d;
			m_FeGain.DisabledErrorMessage = BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IDS_CommonResources_FEGAIN_MODIFIED_BECAUSE_PREAMP_IS_OFF);
			m_FeGain.DisplayName = "FeGain";
			m_FeGain.DynamicMax = null;
			m_FeGain.DynamicMin = null;
			m_FeGain.EntryQuantizer = null;
			// Both entries must be boxed doubles, because unboxing an int or float with (double)
			// throws InvalidCastException.
			m_FeGain.MaxValue = (double)htPlatformData["MaxFeGain"];
			m_FeGain.MinValue = (double)htPlatformData["MinFeGain"];
			m_FeGain.NanAllowed = false;
			m_FeGain.SaveRecallType = SaveRecallType.SpecificMeasurement;

			m_FeGain.DefaultValue = 0.0;
			m_FeGain.Value = m_FeGain.DefaultValue;
			// Fixed(0) accuracy together with the "{0:F0}dB" format shows whole decibels; for
			// example, 12.0 displays as "12dB".
			m_FeGain.Accuracy = AccuracyFactory.Fixed(0);
			m_FeGain.FormatString = "{0:F0}dB";
			// The gain is usable only when IoUtils reports front-end gain as available, and it
			// starts in that same state.
			m_FeGain.DefaultEnableState = IoUtils.FeGainAvailable();
			m_FeGain.Enabled = m_FeGain.DefaultEnableState;

            SetScpiCommand(m_FeGain, ScpiStrings.ServPowFeGain);

			// FE Gain Mode
			m_FeGainMode = new EnumParameter<ManualAutoOff>(true, null);
			m_FeGainMode.DisabledErrorMessage =
				BriroDor.Application.ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.IDS_CommonResources_FEGAIN_MODIFIED_BECAUSE_PREAMP_IS_OFF);
			m_FeGainMode.Enabled = true;
			m_FeGainMode.Key = "FrontEnd Gain Mode";
			// Auto is the default when either auto gain or RF input power ranging is available,
			// otherwise Manual. Off is never the default.
			m_FeGainMode.DefaultValue = (IoUtils.AutoFeGainAvailable() || IoUtils.RFInputPowerRangingAvailable) ?
				ManualAutoOff.Auto : ManualAutoOff.Manual;
			m_FeGainMode.Value = m_FeGainMode.DefaultValue;
			// The mode uses the same availability test as the gain, so the two are enabled or
			// disabled together. This later assignment replaces the earlier Enabled = true.
			m_FeGainMode.DefaultEnableState = IoUtils.FeGainAvailable();
			m_FeGainMode.Enabled = m_FeGainMode.DefaultEnableState;
			m_FeGainMode.SaveRecallType = SaveRecallType.SpecificMeasurement;

            SetScpiCommand(m_FeGainMode, ScpiStrings.ServPowFeGainMode);
		}
        #endregion


        /// <summary>
        /// Adds one dependency entry for the gain and one for the gain mode, both built on the same
        /// dictionary.
        /// </summary>
        public static void AddFeGainDepInfo(IDataDictionary dict, global::Common.DR.DependencyResolver dr)
		{
			//FE Gain DR
			dr.Add(new FeGainDepInfo(dict));

            //FE Gain Mode DR 
			dr.Add(new FeGainModeDepInfo(dict));
		}

		public static void AddFeGainAbortAndRestartDepInfo(IDataDictionary dict, global::Common.DR.DependencyResolver dr, BriroDor.Application.IMeasurement meas)
		{
			// The abort-and-restart entry receives the types of the two entries that
			// AddFeGainDepInfo registers, together with the measurement.
			Type[] DRTypes = new Type[] { typeof(FeGainDepInfo), typeof(FeGainModeDepInfo) };

			dr.Add(new FeGainAbortAndRestartDepInfo(dict, meas, DRTypes));
		}
	}
}
