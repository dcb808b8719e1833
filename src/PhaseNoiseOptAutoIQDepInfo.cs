/*
 * Clears Phase Noise Opt Auto when the Phase Noise Opt setting is changed through
 * PhaseNoiseOptIQDepInfo, its only superior.
 */
using System;
using BriroDor.InstInterfaces;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	public class PhaseNoiseOptAutoIQDepInfo : DataObjDepInfo
	{
		static Type[] m_superiors = new Type[]{ typeof(PhaseNoiseOptIQDepInfo) };
		IBooleanParameter m_PhaseNoiseOptAuto = null;
		IIntParameter m_PhaseNoiseOpt = null;

		public PhaseNoiseOptAutoIQDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>("Phase Noise Opt Auto"), data, m_superiors)
		{
			m_PhaseNoiseOptAuto = _externalObj as IBooleanParameter;
			m_PhaseNoiseOpt = data.SafeGet<IIntParameter>("Phase Noise Opt");
			
			System.Collections.Hashtable platformDB = data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
		}

		public override void Adjust()
		{
			base.Adjust();
			if (this._dependencyResolver.Instigator == null) // a second preset is called
				return;

			// Only an instigator of type PhaseNoiseOptIQDepInfo turns auto off, and only after the
			// base adjustment has run; a resolve started by any other dependency leaves the
			// checkbox as it is.
			if (this._dependencyResolver.Instigator as PhaseNoiseOptIQDepInfo != null)
			{
				m_PhaseNoiseOptAuto.Value = false; //Uncheck Phase Noise Optimizer Auto checkbox
			}
		}
	}
}
