/*
 * Dependency objects for time-qualified trigger durations and criteria. One TQTTimeDepInfo is
 * built per duration parameter. It sets that duration's minimum and snaps it to the step size,
 * then keeps duration 2 above duration 1 by one step, or by two steps for GreaterThan.
 * TQTFmtCriteriaDepInfo limits the FMT criteria to Equal unless the mask criterion is Enter or
 * Exit on a non-frequency mask. The three generic objects tie the generic duration and criteria
 * parameters to the FMT or LEV ones through a MuxDep keyed on trigger source. They register the
 * resolver superiors once, on their first adjust.
 */
using System;
using Common.DR;
using BriroDor.Types;
using BriroDor.SmiTools;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
	// ****** common code shared by many types of time-qualified triggers (LEV, SYNC, RTP, TDMA) ******
	#region TQTTimeDepInfo
	public class TQTTimeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The static list is empty. The constructor adds the superiors by name to SuperiorList
		/// instead.
		/// </summary>
		static string[] m_sups = { };

		ITimeParameter m_tqtTime1;
		ITimeParameter m_tqtTime2;
		ITimeParameter m_stepSize;
		ITimeParameter m_minNonZeroTime;
		IEnumParameter m_tqtCriteria;
		string m_parmName;

		/// <summary>
		/// Whether parmName contains "Duration1" or "Duration2" decides which time this object
		/// constrains. If minNonZeroTimeName is omitted, the step size serves as the minimum.
		/// </summary>
		public TQTTimeDepInfo(IDataDictionary dict, string t1Name, string t2Name, string parmName, string timeSuperiorName, string stepSizeName, string tqtCriteriaName, string minNonZeroTimeName = null) : base(
			dict.SafeGet<IParameter>(parmName), dict, m_sups, parmName)
		{
			m_parmName = parmName;
			m_tqtTime2 = dict.SafeGet<ITimeParameter>(t2Name);
			m_tqtTime1 = dict.SafeGet<ITimeParameter>(t1Name);
			m_stepSize = dict.SafeGet<ITimeParameter>(stepSizeName);
			m_tqtCriteria = dict.SafeGet<IEnumParameter>(tqtCriteriaName);

			base.SuperiorList.Add(timeSuperiorName);
			base.SuperiorList.Add(tqtCriteriaName);
			base.SuperiorList.Add(stepSizeName);
			if (minNonZeroTimeName != null)
			{
				m_minNonZeroTime = dict.SafeGet<ITimeParameter>(minNonZeroTimeName);
				base.SuperiorList.Add(minNonZeroTimeName);
			}
			else
			{
				m_minNonZeroTime = m_stepSize;
			}
		}

		/// <summary>
		/// Rounds to the nearest multiple of the step, with ties going down. A nonzero value below
		/// one step becomes one step. Example with step 2: 5 gives 4, 5.5 gives 6, 0.3 gives 2, and
		/// 0 stays 0. The value is written only when it differs.
		/// </summary>
		void QuantizeToStepSize(ITimeParameter time)
		{
			double stepSize = m_stepSize.Value;
			long quantized = (long)(time.Value / stepSize);
			if (quantized == 0 && time.Value != 0)
			{
				quantized = 1;
			}
			double low = quantized * stepSize;
			double high = (quantized + 1) * stepSize;
			if ((high - time.Value) < (time.Value - low))
			{
				if (high != time.Value)
					time.Value = high;
			}
			else
				if (low != time.Value)
				time.Value = low;
		}

		void UpdateMinAndQuantizeToStepSize()
		{
			if (m_parmName.Contains("Duration1"))
			{
				// Duration 1's minimum is the minimum nonzero time, rounded to 10 decimal places.
				double nonZeroMin = Math.Round(m_minNonZeroTime.Value, 10);
				m_tqtTime1.MinValue = nonZeroMin;
				QuantizeToStepSize(m_tqtTime1);
			}
			else if (m_parmName.Contains("Duration2"))
			{
				// Duration 2's minimum is one step above duration 1's minimum. Example: minimum 4
				// and step 2 give 6.
				double nonZeroMin = Math.Round(m_minNonZeroTime.Value + m_stepSize.Value, 10);
				m_tqtTime2.MinValue = nonZeroMin;
				QuantizeToStepSize(m_tqtTime2);
			}
		}
	
		void UpdateGapBetweenT1andT2(bool adjust)
		{
			// The required gap is one step, doubled for GreaterThan. With step 2, GreaterThan
			// needs duration 2 minus duration 1 to be at least 4.
			double minTimeGap = m_stepSize.Value;
			if (((TimeQualifiedCriteria)m_tqtCriteria.Value).Equals(TimeQualifiedCriteria.GreaterThan))
				minTimeGap *= 2;
			if ((m_tqtTime2.Value-m_tqtTime1.Value) < minTimeGap)
			{
                // On first change, the edited duration stays put and the other one moves. From
                // Adjust, the Duration2 object raises duration 2, and the Duration1 object lowers
                // duration 1 only when another TQTTimeDepInfo started the change. Since & binds
                // tighter than ||, each side reads as (test & adjust) || (other test).
                if (( m_parmName.Contains("Duration2") & adjust) ||(m_parmName.Contains("Duration1") && !adjust))
				{
					m_tqtTime2.Value = m_tqtTime1.Value + minTimeGap;
					// If duration 2 could not rise far enough, for example because it was clamped,
					// duration 1 is lowered to restore the gap.
					if ((m_tqtTime2.Value - m_tqtTime1.Value) < minTimeGap)
						m_tqtTime1.Value = m_tqtTime2.Value - minTimeGap;
				}
                else if ((_dependencyResolver.Instigator is TQTTimeDepInfo) & adjust || (m_parmName.Contains("Duration2") && !adjust))
				{
					m_tqtTime1.Value = m_tqtTime2.Value - minTimeGap;
					// If duration 1 could not drop far enough, duration 2 is raised instead.
					if ((m_tqtTime2.Value - m_tqtTime1.Value) < minTimeGap)
						m_tqtTime2.Value = m_tqtTime1.Value + minTimeGap;
				}
			}
		}

		public override void FirstChange()
		{
			UpdateMinAndQuantizeToStepSize();
			UpdateGapBetweenT1andT2(false);
		}

		public override void Adjust()
		{
			UpdateMinAndQuantizeToStepSize();
            // The gap is enforced only when the resolver reports an instigator. Otherwise Visited
            // is reset and the gap is left alone.
            if (_dependencyResolver.Instigator != null)
				UpdateGapBetweenT1andT2(true);
			else
				Visited = false;
 		}

	}
	#endregion
	// ****** end common code shared by LEV, RTP, TDMA, SYNC  ******

	#region FmtTrig Specific TQT classes: FmtTQTCriteria, FmtTQTTime1, FmtTQTTime2
	// *******************************************************************************
	// * Code Specific to FMT Triggering: FmtTQTCriteria, FmtTQTTime1, FmtTQTTime2
	// *******************************************************************************

	public class TQTFmtCriteriaDepInfo : global::Common.DR.DataObjDepInfo
	{
		private static string[] m_sups = { "FmtTriggerCriteriaDepInfo", "FmtTriggerMaskDepInfo" };

		IEnumParameter m_tqtCriteria;
		IEnumParameter m_triggerCriteria;
		IEnumParameter m_triggerMask;

		public TQTFmtCriteriaDepInfo(IDataDictionary dict)
			: base(dict.SafeGet<IParameter>("FmtTqtCriteria"), dict, m_sups, "FmtTqtCriteria")
		{
			m_tqtCriteria = (IEnumParameter)ExternalObject;
			m_triggerCriteria = dict.SafeGet<IEnumParameter>("FmtTriggerCriteria");
			m_triggerMask = dict.SafeGet<IEnumParameter>("FmtTriggerMask");
		}

		private void EnableOrDisableTQTCriteria()
		{
			// Only Equal is allowed when the mask criterion is neither Enter nor Exit, or when the
			// mask is Freq. The other choices are disabled and the value is forced to Equal. Equal
			// itself is never disabled.
			if ((!(m_triggerCriteria.Value.Equals(FmtMaskTrigCriteria.Enter)) 
				&& !(m_triggerCriteria.Value.Equals(FmtMaskTrigCriteria.Exit))) 
				|| (m_triggerMask.Value.Equals(FmtTriggerMask.Freq)))
			{
				// Define the TQT Criteria options, and disable  the choices for NotEqual, LessThan and GreaterThan, none
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.NotEqual).Enabled = false;	
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.LessThan).Enabled = false;
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.GreaterThan).Enabled = false;	
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.None).Enabled = false;

				m_tqtCriteria.Value = TimeQualifiedCriteria.Equal; 
			}
			else
			{
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.None).Enabled = true;
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.NotEqual).Enabled = true;
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.LessThan).Enabled = true;
				m_tqtCriteria.GetEnumMemberInfo(TimeQualifiedCriteria.GreaterThan).Enabled = true;
			}
		}
		public override void Adjust()
		{
			EnableOrDisableTQTCriteria();
		}
	}

	
	// *******************************************************************************
	// * Code Specific to all trigger types: TQTGenericTime1, TQTGenericTime2, TqtGenericCriteria
	// * These instruremnt states choose between the different TQT instrument states based on the
	// * trigger source.
	// *******************************************************************************

	public class TQTGenericTime1DepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superiors are the trigger source and both per-type duration-1 objects, which the mux
		/// chooses between.
		/// </summary>
		private static string[] m_sups = { "TriggerSourceDepInfo", "LevTqtTimeDuration1", "FmtTqtTimeDuration1" };

		MuxDep m_mux;
		bool m_DoneAddingSuperiors = false;

		public TQTGenericTime1DepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("TqtTimeDuration1"),
			dict, m_sups, "TQTGenericTime1DepInfo")
		{
			IEnumParameter triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");

			// The mux maps basicEvtdemodtrig to the FMT duration and TqDemodTrigger to the LEV
			// duration. An entry missing from the dictionary is simply not mapped.
			m_mux = new MuxDep(_externalObj, triggerSource);
			IDataObject fmtTime = dict["FmtTqtTimeDuration1"] as IDataObject;
			if (fmtTime != null)
				m_mux.Add(TriggerSource.basicEvtdemodtrig, fmtTime);
			IDataObject levTime = dict["LevTqtTimeDuration1"] as IDataObject;
			if (levTime != null)
				m_mux.Add(TriggerSource.TqDemodTrigger, levTime);
		}

		public override void Adjust()
		{
			// The flag limits superior registration to the first Adjust. Entries the resolver
			// cannot find are skipped.
			if (!m_DoneAddingSuperiors)
			{
				DataObjDepInfo dataObj = (DataObjDepInfo)_dependencyResolver.GetDependencyInfo("FmtTqtTimeDuration1", false);
				if (dataObj != null)
				{
					m_mux.AddSuperior(TriggerSource.basicEvtdemodtrig, dataObj, _dependencyResolver);
				}

				dataObj = (DataObjDepInfo)_dependencyResolver.GetDependencyInfo("LevTqtTimeDuration1", false);
				if (dataObj != null)
				{
					m_mux.AddSuperior(TriggerSource.TqDemodTrigger, dataObj, _dependencyResolver);
				}
				m_DoneAddingSuperiors = true;
			}

			// The instigator is passed only when it is a DataObjDepInfo, and is null otherwise.
			DataObjDepInfo superior = _dependencyResolver.Instigator as DataObjDepInfo;
			m_mux.HandleChange(superior);
		}
	}

	public class TQTGenericTime2DepInfo : DataObjDepInfo
	{
		private static string[] m_sups = { "TriggerSourceDepInfo", "LevTqtTimeDuration2", "FmtTqtTimeDuration2" };

		MuxDep m_mux;
		bool m_DoneAddingSuperiors = false;

		public TQTGenericTime2DepInfo(IDataDictionary dict) : base(dict.SafeGet<IParameter>("TqtTimeDuration2"),
			dict, m_sups, "TQTGenericTime2DepInfo")
		{
			IEnumParameter triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");

			// Same mapping as duration 1, for the duration-2 parameters.
			m_mux = new MuxDep(_externalObj, triggerSource);
			IDataObject fmtTime = dict["FmtTqtTimeDuration2"] as IDataObject;
			if (fmtTime != null)
				m_mux.Add(TriggerSource.basicEvtdemodtrig, fmtTime);
			IDataObject levTime = dict["LevTqtTimeDuration2"] as IDataObject;
			if (levTime != null)
				m_mux.Add(TriggerSource.TqDemodTrigger, levTime);
		}

		public override void Adjust()
		{
			if (!m_DoneAddingSuperiors)
			{
				DataObjDepInfo dataObj = (DataObjDepInfo)_dependencyResolver.GetDependencyInfo("FmtTqtTimeDuration2", false);
				if (dataObj != null)
				{
					m_mux.AddSuperior(TriggerSource.basicEvtdemodtrig, dataObj, _dependencyResolver);
				}

				dataObj = (DataObjDepInfo)_dependencyResolver.GetDependencyInfo("LevTqtTimeDuration2", false);
				if (dataObj != null)
				{
					m_mux.AddSuperior(TriggerSource.TqDemodTrigger, dataObj, _dependencyResolver);
				}

				m_DoneAddingSuperiors = true;
			}

			DataObjDepInfo superior = _dependencyResolver.Instigator as DataObjDepInfo;
			m_mux.HandleChange(superior);
		}
	}

	public class TQTGenericCriteriaDepInfo : DataObjDepInfo
	{
		private static string[] m_sups = { "TriggerSourceDepInfo", "LevTqtCriteria", "FmtTqtCriteria" };

		MuxDep m_mux;
		bool m_DoneAddingSuperiors = false;

		public TQTGenericCriteriaDepInfo(IDataDictionary dict) 
			: base(dict.SafeGet<IParameter>("TqtCriteria"), dict, m_sups, "TQTGenericCriteriaDepInfo")
		{
			IEnumParameter triggerSource = dict.SafeGet<IEnumParameter>("TriggerSource");

			// The criteria mux maps both the FMT and LEV criteria, but only the FMT criteria is
			// registered through AddSuperior below.
			m_mux = new MuxDep(_externalObj, triggerSource);
			IDataObject fmtCriteria = dict["FmtTqtCriteria"] as IDataObject;
			if (fmtCriteria != null)
				m_mux.Add(TriggerSource.basicEvtdemodtrig, fmtCriteria);
			IDataObject levCriteria = dict["LevTqtCriteria"] as IDataObject;
			if (levCriteria != null)
				m_mux.Add(TriggerSource.TqDemodTrigger, levCriteria);
		}

		public override void Adjust()
		{
			if (!m_DoneAddingSuperiors)
			{
				DataObjDepInfo dataObj = (DataObjDepInfo)_dependencyResolver.GetDependencyInfo("FmtTqtCriteria", false);
				if (dataObj != null)
				{
					m_mux.AddSuperior(TriggerSource.basicEvtdemodtrig, dataObj, _dependencyResolver);
				}

				m_DoneAddingSuperiors = true;
			}

			DataObjDepInfo superior = _dependencyResolver.Instigator as DataObjDepInfo;
			m_mux.HandleChange(superior);
		}
	}
	// *******************************************************************************
	// * END of: TQTGenericTime1, TQTGenericTime2, TqtGenericCriteria
	// *******************************************************************************

	#endregion
}
