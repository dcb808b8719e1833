/*
 * Drives the IQ Phase Noise Opt setting from LO dither and the auto flag. Without an LoDither
 * parameter, auto simply applies the LO mapping's IQ rule to the supplied bandwidth. With dither
 * on and enabled, any value other than 1 is forced to 4, and the setting is locked with a
 * dither-specific disabled message. Otherwise the auto rule applies and the message captured at
 * construction is restored.
 */
using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Utils;
using BriroDor.Application;

namespace BriroDor.Measurements
{
	public class PhaseNoiseOptIQDepInfo : DataObjDepInfo
	{
		IIntParameter m_PhaseNoiseOpt = null;
		IBooleanParameter m_PhaseNoiseOptAuto = null;
		IDoubleParameter m_BandWidthObj = null;
		IBooleanParameter _loDither = null;
		private IApplication _parentApp = null;
		private string _scpiName = null;

		/// <summary>
		/// Holds the disabled message from construction so it can be restored once dither no longer
		/// locks the setting.
		/// </summary>
		private string _orgDisabledMsg = string.Empty;
		
		public PhaseNoiseOptIQDepInfo(IDataDictionary data, IApplication parentApp, string scpiName, IDoubleParameter bandWidthObj, Type[] superiors)
			: base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data, superiors)
		{
			m_PhaseNoiseOpt = _externalObj as IIntParameter;
			m_PhaseNoiseOptAuto = data.SafeGet<IBooleanParameter>("Phase Noise Opt Auto");
			m_BandWidthObj = bandWidthObj;

			_loDither = data["LoDither"] as IBooleanParameter;
			_parentApp = parentApp;
			_scpiName = scpiName;
			_orgDisabledMsg = m_PhaseNoiseOpt.DisabledErrorMessage;
		}

		public override void Adjust()
		{
			base.Adjust();
		
			if (_loDither == null && m_PhaseNoiseOptAuto.Value)
				ApplyPhaseNoiseAutoRule();

			if (_loDither != null)
			{
				if (_loDither.Value && _loDither.Enabled)
				{					
					if(m_PhaseNoiseOpt.Value != 1)
					{
						m_PhaseNoiseOpt.Enabled = true;
						int prevPvalue = m_PhaseNoiseOpt.Value;
						m_PhaseNoiseOpt.Value = 4;
					    // The advisory is posted only when the current measurement is the one
					    // named at construction and the value really moved, so 2 becomes 4 with a
					    // message but 4 stays 4 silently.
					    if (_parentApp.CurrentMeasurement.ScpiName == this._scpiName && prevPvalue != m_PhaseNoiseOpt.Value)
					    {
							IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
						    msgService.PostAdvisoryMsg(MessageResource.Common_PnoChangeWithLoDither);
					    }
					}
					m_PhaseNoiseOpt.DisabledErrorMessage = MessageResource.Common_PnoDisabledWithLoDither;
				}
				else
				{
					if (m_PhaseNoiseOptAuto.Value)
						ApplyPhaseNoiseAutoRule();
					m_PhaseNoiseOpt.DisabledErrorMessage = _orgDisabledMsg;
				}
				m_PhaseNoiseOpt.Enabled = !(_loDither.Value && _loDither.Enabled);	
			}
		}

		/// <summary>
		/// Applies the rule to PhaseNoise Opt parameter and set it and its Enabled property accordingly
		/// </summary>
		private void ApplyPhaseNoiseAutoRule()
		{
			Hashtable platformDB = _data.SafeGet<Hashtable>("PlatformDatabase");
			ILoMapping loMap     = platformDB["LOMapping"] as ILoMapping;

			m_PhaseNoiseOpt.Enabled = true;
			
			m_PhaseNoiseOpt.Value = loMap.AutoRule_IQA(m_BandWidthObj.Value);
		}
	}
}
