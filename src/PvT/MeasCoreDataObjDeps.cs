/*
 * Keeps PvT measurement parameters in step by attaching dependency objects to entries of a shared
 * data dictionary, each fetched by a string key. The hold-trace classes empty a trace whenever its
 * hold-state flag is off. The view-selection pair copies one value between an enum parameter and
 * an int parameter. The Y auto-scale classes act on the first change of an auto-scale flag and
 * pick a scaling routine by measurement mode. The reference-level and scale-per-division classes
 * clear the matching auto-scale flag when their own parameter first changes.
 */
using System;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;


namespace BriroDor.Measurements.PvT
{
	// trace
	public class MaxHoldTraceDepInfo : global::Common.DR.DataObjDepInfo
	{
		SAListParameter<float> m_MaxHoldTrace;
		IBooleanParameter m_MaxHoldState;

		/// <summary>
		/// Handed to the base constructor with the trace parameter and the dictionary; it names the
		/// hold-state dependency type that this one is listed against.
		/// </summary>
		static private Type[] m_superiors = 
			{ 
				typeof(MaxHoldStateDepInfo)
			};

		/// <summary>
		/// The trace entry is fetched twice, once for the base constructor's external object and
		/// once for the field that Adjust writes.
		/// </summary>
		public MaxHoldTraceDepInfo(IDataDictionary data)
			: base(data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace"), data, m_superiors)
		{
			m_MaxHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MaxHoldTrace");
			m_MaxHoldState = data.SafeGet<IBooleanParameter>("PVT_MaxHoldState");
		}

		public override void Adjust()
		{
			// The base adjustment runs first; the trace is then replaced only when the hold state
			// is false, and is left untouched when it is true.
			base.Adjust();
			if (!m_MaxHoldState.Value)
			{
				// A zero-length array gives a list value with no points, so a disabled max hold
				// holds no stale data.
				float[] emptyData = new float[0];
				m_MaxHoldTrace.Value = new SAListValue<float>(emptyData);
			}
		}
	}
	public class MinHoldTraceDepInfo : global::Common.DR.DataObjDepInfo
	{
		SAListParameter<float> m_MinHoldTrace;
		IBooleanParameter m_MinHoldState;

		static private Type[] m_superiors = 
			{ 
				typeof(MinHoldStateDepInfo)
			};

		public MinHoldTraceDepInfo(IDataDictionary data)
			: base(data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace"), data, m_superiors)
		{
			m_MinHoldTrace = data.SafeGet<SAListParameter<float>>("PVT_MinHoldTrace");
			m_MinHoldState = data.SafeGet<IBooleanParameter>("PVT_MinHoldState");
		}

		public override void Adjust()
		{
			base.Adjust();
			// Same rule as the max-hold case: when the min-hold flag is off, the trace becomes an
			// empty list after the base adjustment.
			if (!m_MinHoldState.Value)
			{
				float[] emptyData = new float[0];
				m_MinHoldTrace.Value = new SAListValue<float>(emptyData);
			}
		}
	}
    
	// View Selection
	public class ViewSelectEnumDepInfo : global::Common.DR.DataObjDepInfo
	{
        IEnumParameter m_viewSelEnum;
        IIntParameter m_viewSelNum;
		/// <summary>
		/// Each of the two view classes passes the other's type to its base constructor, so the
		/// pair refers to each other.
		/// </summary>
		public ViewSelectEnumDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>("ViewSwitch"), typeof(ViewSelectNumberDepInfo))
		{
			m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
			m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
		}

		public override void Adjust()
		{
			// The int maps straight onto ViewSelect by its numeric value. For example, 2 becomes
			// the member whose value is 2, and an int with no matching member still casts without
			// error.
			m_viewSelEnum.Value = (ViewSelect)m_viewSelNum.Value;
		}
	}
	public class ViewSelectNumberDepInfo : global::Common.DR.DataObjDepInfo
	{
		IIntParameter m_viewSelNum;
		IEnumParameter m_viewSelEnum;
		public ViewSelectNumberDepInfo(IDataDictionary data)
			: base(data.SafeGet<IIntParameter>("ViewSwitchNum"), typeof(ViewSelectEnumDepInfo))
		{
			m_viewSelNum = data.SafeGet<IIntParameter>("ViewSwitchNum");
	        m_viewSelEnum = data.SafeGet<IEnumParameter>("ViewSwitch");
		}

		public override void Adjust()
		{
			// This is the reverse of the enum class: the enum's numeric value is stored in the int
			// parameter.
			m_viewSelNum.Value = (int)m_viewSelEnum.Value;
		}
	}

	// Y Auto Scale
	public abstract class YAutoScaleDepInfo : global::Common.DR.DataObjDepInfo
	{
		/// <summary>
		/// The mode is fixed at construction and chooses the WiMAX or GSM branch in FirstChange.
		/// </summary>
		protected MeasMode m_measMode;
		protected ITimeParameter m_sampleInterval;

		public YAutoScaleDepInfo(IDataDictionary data, MeasMode measMode, string key)
			: base(PickExternalObject(data, key), data)
		{
			m_measMode = measMode;
			// The lookup reads _data, which the base constructor has set by this point. It yields
			// null when the entry is absent or is not a time parameter, and FirstChange then does
			// nothing.
			m_sampleInterval = _data["PVT_SampleInterval"] as ITimeParameter;
		}

		/// <summary>
		/// This is static because it runs inside the base-constructor call, before the instance
		/// exists. The external object is null if the keyed entry is not a boolean parameter.
		/// </summary>
		static IBooleanParameter PickExternalObject(IDataDictionary data, string key)
		{
			return data[key] as IBooleanParameter;
		}

		public override void FirstChange()
		{
			if (m_sampleInterval == null)
				return;

			// Scaling happens only when the auto-scale flag is true; setting the flag to false
			// does nothing here.
			if (((IBooleanParameter)ExternalObject).Value)
			{
				// An interval below 1e-12, such as 0, resets to defaults whatever the mode, and
				// the mode switch is skipped.
				if (m_sampleInterval.Value < 1e-12)
				{
					AutoScaling_Default();
					return;
				}

				switch (m_measMode)
				{
				case MeasMode.WiMAXOFDMA:
				{
					AutoScaling_WiMAX();
					break;
				}
				case MeasMode.GsmEdge:
				case MeasMode.GsmEvo:
				{
					AutoScaling_GsmEdge();
					break;
				}
				// Any mode other than WiMAX OFDMA, GSM EDGE or GSM EVO leaves the scale unchanged.
				default:
					break;
				}
			}
		}

		/// <summary>
		/// The three hooks are empty here, so a subclass that does not override one gets no scaling
		/// in that case.
		/// </summary>
		virtual protected void AutoScaling_Default()
		{
		}
		
		virtual protected void AutoScaling_WiMAX()
		{
		}
		
		virtual protected void AutoScaling_GsmEdge()
		{
		}
	}
	
	public class YAutoScaleRfEnvDepInfo : YAutoScaleDepInfo
	{
		public YAutoScaleRfEnvDepInfo(IDataDictionary data, MeasMode measMode)
			: base(data, measMode, "PVT_YAutoScale_RfEnv")
		{
		}

		/// <summary>
		/// The reference level and scale per division are set back to their defaults. Each reset is
		/// skipped if its entry is missing or has another type.
		/// </summary>
		protected override void AutoScaling_Default()
		{
			IDoubleParameter RefLevelPVT = _data["PVT_YRefLevel_RfEnv"] as IDoubleParameter;
			if (RefLevelPVT != null)
			{
				RefLevelPVT.Value = RefLevelPVT.DefaultValue;
			}
			IRelativeAmplitudeParameter YScalePerDivPVT = _data["YScalePerDiv"] as IRelativeAmplitudeParameter;
			if (YScalePerDivPVT != null)
			{
				 YScalePerDivPVT.Value = YScalePerDivPVT.DefaultValue;
			}
		}
		
		protected override void AutoScaling_WiMAX()
		{
			WiMaxPvtYAutoScaling.AutoScalingInRfEnvelope(_data);
		}
		
		protected override void AutoScaling_GsmEdge()
		{
			GsmPvtYAutoScaling.AutoScalingInRfEnvelope(_data);
		}
    }
	
	/// <summary>
	/// No WiMAX override exists here, so in WiMAX OFDMA mode with a nonzero interval the rise view
	/// keeps its current scale.
	/// </summary>
	public class YAutoScaleRiseDepInfo : YAutoScaleDepInfo
	{
		public YAutoScaleRiseDepInfo(IDataDictionary data, MeasMode measMode)
			: base(data, measMode, "PVT_YAutoScale_Rise")
		{
		}

		protected override void AutoScaling_Default()
		{
			IDoubleParameter RefLevelPVT = _data["PVT_YRefLevel_Rise"] as IDoubleParameter;
			if (RefLevelPVT != null)
			{
				RefLevelPVT.Value = RefLevelPVT.DefaultValue;
			}
			IRelativeAmplitudeParameter YScalePerDivPVT = _data["PVT_YScalePerDiv_Rise"] as IRelativeAmplitudeParameter;
			if (YScalePerDivPVT != null)
			{
				 YScalePerDivPVT.Value = YScalePerDivPVT.DefaultValue;
			}
		}
		
		/// <summary>
		/// The rise and fall views share one GSM routine, and both pass the whole dictionary.
		/// </summary>
		protected override void AutoScaling_GsmEdge()
		{
			GsmPvtYAutoScaling.AutoScalingInRiseAndFall(_data);
		}
    }
	
	/// <summary>
	/// Like the rise view, this has no WiMAX override; it resets its own fall-keyed parameters by
	/// default.
	/// </summary>
	public class YAutoScaleFallDepInfo : YAutoScaleDepInfo
	{
		public YAutoScaleFallDepInfo(IDataDictionary data, MeasMode measMode)
			: base(data, measMode, "PVT_YAutoScale_Fall")
		{
		}

		protected override void AutoScaling_Default()
		{
			IDoubleParameter RefLevelPVT = _data["PVT_YRefLevel_Fall"] as IDoubleParameter;
			if (RefLevelPVT != null)
			{
				RefLevelPVT.Value = RefLevelPVT.DefaultValue;
			}
			IRelativeAmplitudeParameter YScalePerDivPVT = _data["PVT_YScalePerDiv_Fall"] as IRelativeAmplitudeParameter;
			if (YScalePerDivPVT != null)
			{
				 YScalePerDivPVT.Value = YScalePerDivPVT.DefaultValue;
			}
		}
		
		protected override void AutoScaling_GsmEdge()
		{
			GsmPvtYAutoScaling.AutoScalingInRiseAndFall(_data);
		}
    }
	
	/// <summary>
	/// In GSM modes this uses the multi-slot routine, with no WiMAX handling.
	/// </summary>
	public class YAutoScaleMultiSlotDepInfo : YAutoScaleDepInfo
	{
		public YAutoScaleMultiSlotDepInfo(IDataDictionary data, MeasMode measMode)
			: base(data, measMode, "PVT_YAutoScale_Multi")
		{
		}

		protected override void AutoScaling_Default()
		{
			IDoubleParameter RefLevelPVT = _data["PVT_YRefLevel_Multi"] as IDoubleParameter;
			if (RefLevelPVT != null)
			{
				RefLevelPVT.Value = RefLevelPVT.DefaultValue;
			}
			IRelativeAmplitudeParameter YScalePerDivPVT = _data["PVT_YScalePerDiv_Multi"] as IRelativeAmplitudeParameter;
			if (YScalePerDivPVT != null)
			{
				 YScalePerDivPVT.Value = YScalePerDivPVT.DefaultValue;
			}
		}
		
		protected override void AutoScaling_GsmEdge()
		{
			GsmPvtYAutoScaling.AutoScalingInMultiSlot(_data);
		}
    }

	/// <summary>
	/// Each of the scale classes below watches one reference-level or per-division parameter. On
	/// its first change it turns the matching auto-scale flag off, so scaling set by hand is not
	/// later overridden by auto scaling.
	/// </summary>
	public class YScaleRefLevelRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefLevelRfEnvDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IDoubleParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YRefLevel_RfEnv"] as IDoubleParameter;
		}
	
		public override void FirstChange()
		{
			// The flag is looked up on every call and skipped when it is absent or is not a
			// boolean parameter.
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_RfEnv"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}
	/// <summary>
	/// This watches the unprefixed "YScalePerDiv" entry, the same one the RF envelope default reset
	/// writes.
	/// </summary>
	public class YScaleDivRfEnvDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleDivRfEnvDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["YScalePerDiv"] as IRelativeAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_RfEnv"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}

	/// <summary>
	/// Here the reference level is fetched as an amplitude parameter, whereas the RF envelope class
	/// uses a double parameter; if the entry does not implement the requested type, the external
	/// object is null.
	/// </summary>
	public class YScaleRefLevelRiseDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefLevelRiseDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YRefLevel_Rise"] as IAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Rise"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}
	/// <summary>
	/// On its first change, the rise per-division scale clears the rise auto-scale flag.
	/// </summary>
	public class YScaleDivRiseDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleDivRiseDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YScalePerDiv_Rise"] as IRelativeAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Rise"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}

	/// <summary>
	/// On its first change, the fall reference level clears the fall auto-scale flag.
	/// </summary>
	public class YScaleRefLevelFallDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefLevelFallDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YRefLevel_Fall"] as IAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Fall"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}
	/// <summary>
	/// On its first change, the fall per-division scale clears the fall auto-scale flag.
	/// </summary>
	public class YScaleDivFallDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleDivFallDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YScalePerDiv_Fall"] as IRelativeAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Fall"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}

	/// <summary>
	/// On its first change, the multi-slot reference level clears the multi-slot auto-scale flag.
	/// </summary>
	public class YScaleRefLevelMultiDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleRefLevelMultiDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YRefLevel_Multi"] as IAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Multi"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}
	/// <summary>
	/// On its first change, the multi-slot per-division scale clears the multi-slot auto-scale
	/// flag.
	/// </summary>
	public class YScaleDivMultiDepInfo : global::Common.DR.DataObjDepInfo
	{
		public YScaleDivMultiDepInfo(IDataDictionary data)
			: base(PickExternalObject(data), data)
		{
		}
	
		static IRelativeAmplitudeParameter PickExternalObject(IDataDictionary data)
		{
			return data["PVT_YScalePerDiv_Multi"] as IRelativeAmplitudeParameter;
		}
	
		public override void FirstChange()
		{
			IBooleanParameter YScalePVT = _data["PVT_YAutoScale_Multi"] as IBooleanParameter;
			if (YScalePVT != null)
			{
				YScalePVT.Value = false;
			}
		}
	}

}
