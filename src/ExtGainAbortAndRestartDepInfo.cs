using System;
using BriroDor.Application;
using BriroDor.Types;

using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
/// <summary>
/// ExtGainAbortAndRestartDepInfo 
/// 
///  * This class is responsible for restarting the measurement when
///  * external gain is changed, so the measurement recomputes the values it's displaying.
/// 
/// </summary>
	public class ExtGainAbortAndRestartDepInfo : SADepInfo
	{
		MeasurementBase m_theMeas						= null;
		IEnumParameter<RadioDevice> m_radioDevice		= null;
		bool m_useExtGainBtsMs;
		static Type[] m_superiors 
			= new Type[]{typeof(ExtGainPreampDepInfo),typeof(ExtGainMsDepInfo),
			typeof(ExtGainBtsDepInfo)};

		/// <summary>
		/// Custom superiors replace the default three gain nodes rather than adding to them.
		/// </summary>
		public ExtGainAbortAndRestartDepInfo(MeasurementBase meas, bool useExtGainBtsMs, params Type[] superiors)
			: base(superiors)
		{
			m_theMeas				= meas;
			m_useExtGainBtsMs		= useExtGainBtsMs;
			// "Radio Device" may be missing or of another type; it is null in that case.
			m_radioDevice			= m_theMeas.DataDictionary["Radio Device"] as IEnumParameter<RadioDevice>;
		}

		public ExtGainAbortAndRestartDepInfo(MeasurementBase meas, bool useExtGainBtsMs)
			: this(meas, useExtGainBtsMs, m_superiors)
		{
		}

		public override void Adjust()
		{
			if (this.ResolveType == DependencyResolveType.Type)
			{
				// Don't take action for type-based resolve, since this would cause
				// multiple aborts when there are two instigators. This can happen
				// when the recall is detected and all data objects are touched.
				//
				// But we do need to take action on instance-based resolve so
				// the metric will restart in response to external gain changes.
				return;
			}
			if (_dependencyResolver.Instigator == null)  // a second preset is called
				return;
			// The instigator is matched by the type name of its dependency object.
			string instigatorName			= _dependencyResolver.Instigator.Name;

			// In MS/BTS mode, only the gain that matches the current radio device restarts the
			// measurement; the preamp gain is ignored.
			if (m_useExtGainBtsMs)
			{
				//check to see if the current MS/BTS (radio device) is touched first

				if(m_radioDevice != null)
				{
					if (instigatorName == typeof(ExtGainMsDepInfo).Name)
					{
						if (m_radioDevice.Value != RadioDevice.MobileStation)
							return;
					}
					else if (instigatorName == typeof(ExtGainBtsDepInfo).Name)
					{
						if (m_radioDevice.Value != RadioDevice.BaseStation)
							return;
					}
					else
						return;
				}
				else if (instigatorName == typeof(ExtGainPreampDepInfo).Name)
					return;
			}
			else
			{
				// Without MS/BTS mode, only changes other than MS or BTS gain restart the
				// measurement.
				if (instigatorName == typeof(ExtGainMsDepInfo).Name || 
					instigatorName == typeof(ExtGainBtsDepInfo).Name)
					return;
			}

			m_theMeas.AbortAndRestart();
		}
	}
}
