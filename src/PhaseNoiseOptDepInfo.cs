/*
 * Keeps the Phase Noise Opt setting in step with center frequency, span, RBW and related state
 * while Phase Noise Opt Auto is on, using the LO mapping from the platform database. The superiors
 * are named by string, and a direct change to the setting turns auto off in FirstChange. Both the
 * setting and its auto flag are looked up under two spellings, with and without spaces.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	/// <summary>
	/// PhaseNoiseOptDepInfo
	/// Initializes Phase Noise Opt DependencyObject
	/// </summary>
	public class PhaseNoiseOptDepInfo : DataObjDepInfo
	{
        /// <summary>
        /// These superiors are given by type name, and the single-argument constructor passes them
        /// to the string-based base constructor.
        /// </summary>
        static string[] m_superiors = {"PhaseNoiseOptAutoDepInfo", "CenterFreqDepInfo", "SpanDepInfo", "RbwDepInfo", "GateViewDepInfo", "EscTrackingEnabledDepInfo"};
		protected ILoMapping m_map = null;

		public PhaseNoiseOptDepInfo(IDataDictionary data) : this(data, m_superiors)  {}

		/// <summary>
		/// This constructor takes superiors as types instead of names and otherwise does the same
		/// setup as the string-based constructor.
		/// </summary>
		public PhaseNoiseOptDepInfo(IDataDictionary data, Type[] superiors)
			: base(GetExternalObject(data), data, superiors)
		{
			Hashtable platformDB		= data.SafeGet<Hashtable>("PlatformDatabase");
			this.m_map = (ILoMapping)platformDB["LOMapping"];
			base.ConnectDataTouchedEvent();
		}

		public PhaseNoiseOptDepInfo(IDataDictionary data, string[] superiors)
			: base(GetExternalObject(data), data, superiors, "PhaseNoiseOptDepInfo")
		{
			Hashtable platformDB		= data.SafeGet<Hashtable>("PlatformDatabase");
			this.m_map = (ILoMapping)platformDB["LOMapping"];
			base.ConnectDataTouchedEvent();
		}

		/// <summary>
		/// Gets the external object from the _data instance variable and returns it.
		/// </summary>
		/// <param name="data">Passed in instead of using a member variable _data since this is a static method.</param>
		/// <returns>the extrenalObject</returns>
		private static IIntParameter GetExternalObject(IDataDictionary data)
		{
			IIntParameter externalObject = data["PhaseNoiseOpt"] as IIntParameter;
			if (externalObject == null)
			{
				externalObject = data["Phase Noise Opt"] as IIntParameter;
			}
			return externalObject;
		}

		/// <summary>
		/// A user edit of the setting itself switches auto off, so Adjust stops overriding it.
		/// </summary>
		public override void FirstChange()
		{
			IBooleanParameter pnoiseAuto = this.PhaseNoiseOptionAuto;
			if (pnoiseAuto != null)
			{
				pnoiseAuto.Value = false;
			}
		}

		public override void Adjust()
		{
			IBooleanParameter pnoiseAuto = this.PhaseNoiseOptionAuto;
			if (pnoiseAuto == null)
				return;

			// With auto off, Adjust leaves the setting alone, and any missing parameter below also
			// ends it without a change.
			if (pnoiseAuto.Value)
			{
				int optSetting;
				IIntParameter pnOpt = this.ExternalObject as IIntParameter;
				if (pnOpt == null)
					return;

				IFrequencyParameter cf = _data["Center Frequency"] as IFrequencyParameter;
				if (cf == null)
					return;

				IFrequencyParameter span = _data["Span"] as IFrequencyParameter;
				if (span == null)
					return;

				IFrequencyParameter rbw = _data["ResolutionBW"] as IFrequencyParameter;
				if (rbw == null)
				{
					rbw = _data["Resolution Band Width"] as IFrequencyParameter;
				}
				if (rbw == null)
					return;

				IBooleanParameter gateViewOnParam = _data["GateView"] as IBooleanParameter;
				// With gate view on, the gate view main span stands in for the span in the rule.
				if (gateViewOnParam != null && gateViewOnParam.Value == true)
				{
					IFrequencyParameter gateMainSpan = _data["GateViewMainSpan"] as IFrequencyParameter;
					if (gateMainSpan != null)
					{
						span = gateMainSpan;
					}
				}

                double rbwFactor;
                IEnumParameter emcParam = _data[Names.EmcStandard] as IEnumParameter;
                // Under any EMC standard the RBW fed to the rule is scaled by 0.7, so an RBW of
                // 1,000,000 becomes 700,000; with no standard or no EMC parameter it passes
                // unchanged.
                if (emcParam == null || (EmcStandard)emcParam.Value == EmcStandard.None)
                    rbwFactor = 1.0;
                else 
                    rbwFactor = 0.7;
                
                double cfVal = cf.Value;
				double spanVal = span.Value;
				double rbwVal = rbw.Value*rbwFactor;
				
				// DFP is not supported when fast tracking (Esc) for E36xx3
				IBooleanParameter eacOnParam = _data["SourceTrackingEnabled"] as IBooleanParameter;
				if (eacOnParam != null && eacOnParam.Value == true)
				{
					optSetting = 3; // optimize for speed
				}
				else
				{
					optSetting = SetAutoOptimization(cfVal, spanVal, rbwVal);	
				}
				ParamSetter.SetIfDifferent(pnOpt, optSetting);
			}
		}

		protected IBooleanParameter PhaseNoiseOptionAuto
		{
			get
			{
				IBooleanParameter pnAuto = _data["PhaseNoiseOptAuto"] as IBooleanParameter;
				if (pnAuto == null)
				{
					pnAuto =  _data["Phase Noise Opt Auto"] as IBooleanParameter;
				}
				return pnAuto;
			}
		}

		/// <summary>
		/// This is virtual so a subclass can replace the LO mapping's AutoRule with its own choice
		/// from the same three values.
		/// </summary>
		protected virtual int SetAutoOptimization(double cf, double span, double rbw)
		{
			return m_map.AutoRule(cf, span, rbw);
		}
	}
}
