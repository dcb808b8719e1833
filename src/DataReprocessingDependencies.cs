/*
 * Defines dependency objects that keep the ACP offset and inner-offset settings for the BS and MS
 * sides consistent with each other and with outside settings. Each list-array class mirrors a
 * two-element list parameter, with element 0 for BS and element 1 for MS, against two six-slot
 * enum arrays. FirstChange pushes the list contents into the arrays and then rebuilds the list
 * from them, while Adjust only rebuilds the list. The per-side filter classes copy one outside
 * setting into every slot whose matching boolean mode flag is set. The limit classes copy a
 * carrier-relative limit array into the positive and negative limit arrays, and each class passes
 * a Superiors type list to its base constructor.
 */
using System;
using BriroDor.InstInterfaces;
using Common;
using Common.DR;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;
using BriroDor.Measurements.Acpr;

namespace BriroDor.Measurements
{
	/// <summary>
	/// Keeps "AcpOffsetFilterBandwidthListArray" in step with "AcpOffsetFilterBandwidthArrayBS" and
	/// "AcpOffsetFilterBandwidthArrayMS". List element 0 holds the BS values and element 1 holds
	/// the MS values.
	/// </summary>
	public class OffsetFilterBwListArrayDepInfo : ParameterArrayDepInfo
	{
		#region Constructors+Destructors
        public OffsetFilterBwListArrayDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IListParameterArray>("AcpOffsetFilterBandwidthListArray"),dict, m_superiors)
		{
		}
		#endregion
		/// <summary>
		/// Copies the list into the arrays, at most six entries per side. A shorter list updates
		/// only its leading slots. For example, a BS list of length 3 sets bs[0] to bs[2], and
		/// bs[3] to bs[5] keep their earlier values. Entries past index 5 are ignored.
		/// </summary>
		public override void FirstChange()
		{
			IListParameterArray ext = ExternalObject as IListParameterArray;
			IEnumParameterArray bs = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayBS");
      // The list entries are cast to FilterBW, so each one must hold a value that is valid for
      // that enum.
      ListValue lv = ext[0].Value;
			if (lv.Length > 0) bs[0].Value = (FilterBW)lv[0];
			if (lv.Length > 1) bs[1].Value = (FilterBW)lv[1];
			if (lv.Length > 2) bs[2].Value = (FilterBW)lv[2];
			if (lv.Length > 3) bs[3].Value = (FilterBW)lv[3];
			if (lv.Length > 4) bs[4].Value = (FilterBW)lv[4];
			if (lv.Length > 5) bs[5].Value = (FilterBW)lv[5];

			IEnumParameterArray ms = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayMS");
			// Element 1 of the list carries the MS side. The same ListValue variable is reused for
			// it.
			lv = ext[1].Value;
			if (lv.Length > 0) ms[0].Value = (FilterBW)lv[0];
			if (lv.Length > 1) ms[1].Value = (FilterBW)lv[1];
			if (lv.Length > 2) ms[2].Value = (FilterBW)lv[2];
			if (lv.Length > 3) ms[3].Value = (FilterBW)lv[3];
			if (lv.Length > 4) ms[4].Value = (FilterBW)lv[4];
			if (lv.Length > 5) ms[5].Value = (FilterBW)lv[5];
      // Rebuilds both list elements from the arrays, so each list ends with exactly six values
      // even when the incoming list was shorter.
      SyncValue();
		}

    /// <summary>
    /// After the first change, the BS and MS arrays are the source. Here the list is only
    /// regenerated from them and never read.
    /// </summary>
    public override void Adjust()
    {
      SyncValue();
    }

    /// <summary>
    /// Reads slots 0 to 5 of each array by fixed index, so both arrays must have at least six
    /// elements. Any slots beyond six are not carried into the list.
    /// </summary>
    private void SyncValue()
    {
      IListParameterArray ext = ExternalObject as IListParameterArray;

      IEnumParameterArray bs = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayBS");
      FilterBW[] lv = { (FilterBW)bs[0].Value, (FilterBW)bs[1].Value, (FilterBW)bs[2].Value, (FilterBW)bs[3].Value, (FilterBW)bs[4].Value, (FilterBW)bs[5].Value };
      ext[0].Value = new ListValue(lv);

      IEnumParameterArray ms = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterBandwidthArrayMS");
      FilterBW[] lv2 = { (FilterBW)ms[0].Value, (FilterBW)ms[1].Value, (FilterBW)ms[2].Value, (FilterBW)ms[3].Value, (FilterBW)ms[4].Value, (FilterBW)ms[5].Value };
      ext[1].Value = new ListValue(lv2);
    }

    /// <summary>
    /// The per-side bandwidth classes are the superiors. Their Adjust methods write the array slots
    /// that SyncValue then reads back into the list.
    /// </summary>
    private static Type[] m_superiors = new Type[] { typeof(OffsetFilterBwArrayDepInfo_BS), typeof(OffsetFilterBwArrayDepInfo_MS) };
  }

	/// <summary>
	/// For the BS inner offsets, copies the single "AcpFilterBandwidth" value into every slot whose
	/// flag in "AcpInnerOffsetResolutionBandwidthModeArrayBS" is true. Slots with a false flag keep
	/// their own bandwidth.
	/// </summary>
	public class InnerOffsetFilterBwArrayDepInfo_BS : ParameterArrayDepInfo
	{
    #region Constructors+Destructors
    public InnerOffsetFilterBwArrayDepInfo_BS(IDataDictionary dict)
      : base((IParameterArray)dict.SafeGet<IEnumParameterArray>("AcpInnerOffsetFilterBandwidthArrayBS"), dict, Superiors)
    {
    }
    #endregion

    public override void Adjust()
    {
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayBS");
			IEnumParameter outsideFilterBandwidth = _data.SafeGet<IEnumParameter>("AcpFilterBandwidth");

			// The loop is bounded by the bandwidth array's Size, so the mode-flag array must be at
			// least that long.
			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterBandwidth.Value;
				}
			}
    }

		protected static Type[] Superiors = new Type[] { typeof(AcpRbwFilterBwDepInfo) }; 
	}
	
	/// <summary>
	/// MS twin of InnerOffsetFilterBwArrayDepInfo_BS. It uses the MS mode flags and MS array, but
	/// reads the same shared "AcpFilterBandwidth" source.
	/// </summary>
	public class InnerOffsetFilterBwArrayDepInfo_MS : ParameterArrayDepInfo
	{
    #region Constructors+Destructors
    public InnerOffsetFilterBwArrayDepInfo_MS(IDataDictionary dict)
      : base((IParameterArray)dict.SafeGet<IEnumParameterArray>("AcpInnerOffsetFilterBandwidthArrayMS"), dict, Superiors)
    {
    }
    #endregion

    public override void Adjust()
    {
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayMS");
			IEnumParameter outsideFilterBandwidth = _data.SafeGet<IEnumParameter>("AcpFilterBandwidth");

			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterBandwidth.Value;
				}
			}
    }

		protected static Type[] Superiors = new Type[] { typeof(AcpRbwFilterBwDepInfo) }; 
	}

	/// <summary>
	/// Ties the inner-offset bandwidth list to its BS and MS arrays through the generic base class.
	/// All of the sync logic lives in that base and is driven by DataObjectKeys.
	/// </summary>
	public class InnerOffsetFilterBwListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<FilterBW>
	{
		#region Constructors+Destructors
		public InnerOffsetFilterBwListArrayDepInfo(IDataDictionary dict)
			: base(dict, Superiors, DataObjectKeys)
		{
		}
		#endregion

		protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetFilterBwArrayDepInfo_BS), typeof(InnerOffsetFilterBwArrayDepInfo_MS) };

		/// <summary>
		/// The keys are given in the order list array, BS array, MS array.
		/// </summary>
		private static readonly ListArraySyncWithParameterArrraysDepInfoBase<FilterBW>.ObjectKeys DataObjectKeys = new ListArraySyncWithParameterArrraysDepInfoBase<FilterBW>.ObjectKeys("AcpInnerOffsetFilterBandwidthListArray", "AcpInnerOffsetFilterBandwidthArrayBS", "AcpInnerOffsetFilterBandwidthArrayMS");
	}	


#region Bundle Offset and Bundle Inner Offset Filter types

	/// <summary>
	/// For the BS offsets, copies "Resolution Bandwidth Shape" into each filter-type slot whose
	/// flag in "AcpOffsetResolutionBandwidthModeArrayBS" is true. Other slots keep their own filter
	/// type.
	/// </summary>
	public class OffsetFilterTypeArrayDepInfo_BS : ParameterArrayDepInfo
	{
		#region Constructors+Destructors
		public OffsetFilterTypeArrayDepInfo_BS(IDataDictionary dictionary)
			: base(
			(IParameterArray)dictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayBS"), 
			dictionary, 
			m_superiors)
		{
		}
		#endregion

		public override void Adjust()
		{
			#region Sync each value to RBW Shape
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayBS");
			IEnumParameter outsideFilterShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");

			// The external (inside) must have the same value as the outside shape.
			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterShape.Value;
				}
			}
			#endregion
		}

		/// <summary>
		/// Two superiors are listed: the BS mode-array dependency and AcpRbwFilterTypeDepInfo. They
		/// relate to the flags and the shape value that Adjust reads.
		/// </summary>
		private static Type[] m_superiors = new Type[] 
			{ 
				typeof(OffsetRbwModeArrayDepInfo_BS),
				typeof(AcpRbwFilterTypeDepInfo)
			};

	}

	/// <summary>
	/// MS counterpart of OffsetFilterTypeArrayDepInfo_BS. It uses the MS mode flags and MS
	/// filter-type array.
	/// </summary>
	public class OffsetFilterTypeArrayDepInfo_MS : ParameterArrayDepInfo
	{
		#region Constructors+Destructors
		public OffsetFilterTypeArrayDepInfo_MS(IDataDictionary dictionary)
			: base(
			(IParameterArray)dictionary.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayMS"), 
			dictionary, 
			m_superiors)
		{
		}
		#endregion

		public override void Adjust()
		{
			#region Sync each value to RBW Shape
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpOffsetResolutionBandwidthModeArrayMS");
			IEnumParameter outsideFilterShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");

			// The external (inside) must have the same value as the outside shape.
			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterShape.Value;
				}
			}
			#endregion
		}

		private static Type[] m_superiors = new Type[] 
		{ 
			typeof(OffsetRbwModeArrayDepInfo_MS),
			typeof(AcpRbwFilterTypeDepInfo)
		};
	}

	/// <summary>
	/// Keeps "AcpOffsetFilterTypeListArray" in step with the BS and MS filter-type arrays, with the
	/// same layout as the bandwidth list (element 0 for BS, element 1 for MS).
	/// </summary>
	public class OffsetFilterTypeListArrayDepInfo : ParameterArrayDepInfo
	{
		#region Constructors+Destructors
		public OffsetFilterTypeListArrayDepInfo(IDataDictionary dict)
      : base(dict.SafeGet<IListParameterArray>("AcpOffsetFilterTypeListArray"), dict, m_superiors)
		{
		}
		#endregion

		/// <summary>
		/// Same pattern as the bandwidth version, with values cast to FilterType. A list with two
		/// entries, for example, changes only slots 0 and 1 of its side.
		/// </summary>
		public override void FirstChange()
		{
			IListParameterArray ext = ExternalObject as IListParameterArray;
			IEnumParameterArray bs = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayBS");
			ListValue listValue = ext[0].Value;
      if (listValue.Length > 0) bs[0].Value = (FilterType)listValue[0];
			if (listValue.Length > 1) bs[1].Value = (FilterType)listValue[1];
			if (listValue.Length > 2) bs[2].Value = (FilterType)listValue[2];
			if (listValue.Length > 3) bs[3].Value = (FilterType)listValue[3];
			if (listValue.Length > 4) bs[4].Value = (FilterType)listValue[4];
			if (listValue.Length > 5) bs[5].Value = (FilterType)listValue[5];
			
			IEnumParameterArray ms = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayMS");
			listValue = ext[1].Value;
			if (listValue.Length > 0) ms[0].Value = (FilterType)listValue[0];
			if (listValue.Length > 1) ms[1].Value = (FilterType)listValue[1];
			if (listValue.Length > 2) ms[2].Value = (FilterType)listValue[2];
			if (listValue.Length > 3) ms[3].Value = (FilterType)listValue[3];
			if (listValue.Length > 4) ms[4].Value = (FilterType)listValue[4];
			if (listValue.Length > 5) ms[5].Value = (FilterType)listValue[5];
      // Regenerates both list elements at a fixed length of six, whatever the length of the
      // incoming list.
      SyncValue();
		}

    public override void Adjust()
    {
      SyncValue();
    }

    /// <summary>
    /// Indexes slots 0 to 5 directly, so each filter-type array needs at least six elements.
    /// </summary>
    private void SyncValue()
    {
      IListParameterArray ext = ExternalObject as IListParameterArray;

      IEnumParameterArray bs = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayBS");
      FilterType[] lv = { (FilterType)bs[0].Value, (FilterType)bs[1].Value, (FilterType)bs[2].Value, (FilterType)bs[3].Value, (FilterType)bs[4].Value, (FilterType)bs[5].Value };
      ext[0].Value = new ListValue(lv);

      IEnumParameterArray ms = _data.SafeGet<IEnumParameterArray>("AcpOffsetFilterTypeArrayMS");
      FilterType[] lv2 = { (FilterType)ms[0].Value, (FilterType)ms[1].Value, (FilterType)ms[2].Value, (FilterType)ms[3].Value, (FilterType)ms[4].Value, (FilterType)ms[5].Value };
      ext[1].Value = new ListValue(lv2);
    }

    private static Type[] m_superiors = new Type[] { typeof(OffsetFilterTypeArrayDepInfo_BS), typeof(OffsetFilterTypeArrayDepInfo_MS) };
  }

	/// <summary>
	/// For the BS inner offsets, copies "Resolution Bandwidth Shape" into the slots flagged in
	/// "AcpInnerOffsetResolutionBandwidthModeArrayBS".
	/// </summary>
	public class InnerOffsetFilterTypeArrayDepInfo_BS : ParameterArrayDepInfo
	{
    #region Constructors+Destructors
    public InnerOffsetFilterTypeArrayDepInfo_BS(IDataDictionary dictionary)
      : base((IParameterArray)dictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetFilterTypeArrayBS"), dictionary, Superiors)
    {
    }
    #endregion

    public override void Adjust()
    {
      #region Sync each value to RBW Shape
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayBS");
			IEnumParameter outsideFilterShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");

			// The external (inside) must have the same value as the outside shape.
			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterShape.Value;
				}
			}
      #endregion
    }

		protected static Type[] Superiors =
			new Type[]
				{ 
					typeof(InnerOffsetRbwModeArrayDepInfo_BS),
					typeof(AcpRbwFilterTypeDepInfo)
				};
	}
	
	/// <summary>
	/// MS twin of InnerOffsetFilterTypeArrayDepInfo_BS. It reads the MS inner mode flags but the
	/// same shared shape value.
	/// </summary>
	public class InnerOffsetFilterTypeArrayDepInfo_MS : ParameterArrayDepInfo
	{
    #region Constructors+Destructors
    public InnerOffsetFilterTypeArrayDepInfo_MS(IDataDictionary dictionary)
      : base((IParameterArray)dictionary.SafeGet<IEnumParameterArray>("AcpInnerOffsetFilterTypeArrayMS"), dictionary, Superiors)
    {
    }
    #endregion

    public override void Adjust()
    {
      #region Sync each value to RBW Shape
      IEnumParameterArray ext = ExternalObject as IEnumParameterArray;
			IBooleanParameterArray sync = _data.SafeGet<IBooleanParameterArray>("AcpInnerOffsetResolutionBandwidthModeArrayMS");
			IEnumParameter outsideFilterShape = _data.SafeGet<IEnumParameter>("Resolution Bandwidth Shape");

			// The external (inside) must have the same value as the outside shape.
			for (int x = 0; x < ext.Size; x++)
			{
				if (sync[x].Value)
				{
					ext[x].Value = outsideFilterShape.Value;
				}
			}
      #endregion
    }

		protected static Type[] Superiors =
			new Type[]
				{ 
					typeof(InnerOffsetRbwModeArrayDepInfo_MS),
					typeof(AcpRbwFilterTypeDepInfo)
				};
	}
#endregion

	/// <summary>
	/// Generic-base link between "AcpInnerOffsetFilterTypeListArray" and the two inner filter-type
	/// arrays, mirroring InnerOffsetFilterBwListArrayDepInfo.
	/// </summary>
	public class InnerOffsetFilterTypeListArrayDepInfo : ListArraySyncWithParameterArrraysDepInfoBase<FilterType>
	{
		#region Constructors+Destructors
		public InnerOffsetFilterTypeListArrayDepInfo(IDataDictionary dict)
			: base(dict, Superiors, DataObjectKeys)
		{
		}
		#endregion

		protected static readonly Type[] Superiors = new Type[] { typeof(InnerOffsetFilterTypeArrayDepInfo_BS), typeof(InnerOffsetFilterTypeArrayDepInfo_MS) };

		private static readonly ListArraySyncWithParameterArrraysDepInfoBase<FilterType>.ObjectKeys DataObjectKeys = new ListArraySyncWithParameterArrraysDepInfoBase<FilterType>.ObjectKeys("AcpInnerOffsetFilterTypeListArray", "AcpInnerOffsetFilterTypeArrayBS", "AcpInnerOffsetFilterTypeArrayMS");
	}

	/// <summary>
	/// Wraps the BS carrier-relative limit array. It has no superiors and no Adjust override, and
	/// it is listed as the superior of both BS limit classes.
	/// </summary>
	public class OffsetCarRelLimArrayDepInfo_BS : ParameterArrayDepInfo
	{
		public OffsetCarRelLimArrayDepInfo_BS(IDataDictionary dic)
      : base(dic.SafeGet("AcpOffsetCarrierRelativeLimitArrayBS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
			// Connects the inherited data-touched event for this array. None of the limit classes
			// below do this.
			ConnectDataTouchedEvent();
		}

    private static Type[] m_superiors = new Type[] {};
  }
    
	/// <summary>
	/// MS counterpart of OffsetCarRelLimArrayDepInfo_BS, wrapping
	/// "AcpOffsetCarrierRelativeLimitArrayMS".
	/// </summary>
	public class OffsetCarRelLimArrayDepInfo_MS : ParameterArrayDepInfo
	{
		public OffsetCarRelLimArrayDepInfo_MS(IDataDictionary dic)
      : base(dic.SafeGet("AcpOffsetCarrierRelativeLimitArrayMS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
			ConnectDataTouchedEvent();
		}

    private static Type[] m_superiors = new Type[] {};
  }
    
	/// <summary>
	/// Inner-offset BS carrier-relative limit wrapper. None of the limit classes in this file list
	/// it as a superior.
	/// </summary>
	public class InnerOffsetCarRelLimArrayDepInfo_BS : ParameterArrayDepInfo
	{
		public InnerOffsetCarRelLimArrayDepInfo_BS(IDataDictionary dic)
      : base(dic.SafeGet("AcpInnerOffsetCarrierRelativeLimitArrayBS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
			ConnectDataTouchedEvent();
		}

    private static Type[] m_superiors = new Type[] {};
  }
    
	/// <summary>
	/// Inner-offset MS carrier-relative limit wrapper, set up the same way as the BS one.
	/// </summary>
	public class InnerOffsetCarRelLimArrayDepInfo_MS : ParameterArrayDepInfo
	{
		public InnerOffsetCarRelLimArrayDepInfo_MS(IDataDictionary dic)
      : base(dic.SafeGet("AcpInnerOffsetCarrierRelativeLimitArrayMS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
			ConnectDataTouchedEvent();
		}

    private static Type[] m_superiors = new Type[] {};
  }
    
	/// <summary>
	/// Makes "AcpPositiveOffsetLimitArrayBS" a copy of the BS carrier-relative limit array.
	/// </summary>
	public class PositiveOffsetLimitArrayDepInfo_BS : ParameterArrayDepInfo
	{
		public PositiveOffsetLimitArrayDepInfo_BS(IDataDictionary dic)
      : base(dic.SafeGet("AcpPositiveOffsetLimitArrayBS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
		}

    private static Type[] m_superiors =
      new Type[] 
				{
					typeof(OffsetCarRelLimArrayDepInfo_BS)
				};

    /// <summary>
    /// Copies the first six limits element by element. If either array is missing or has another
    /// type, the null check skips the copy entirely.
    /// </summary>
    public override void Adjust()
    {
      IRelativeAmplitudeParameterArray limitArray = ExternalObject as IRelativeAmplitudeParameterArray;
			IRelativeAmplitudeParameterArray offsetRelLim = _data.SafeGet("AcpOffsetCarrierRelativeLimitArrayBS") as IRelativeAmplitudeParameterArray;
      if (limitArray != null && offsetRelLim != null)
			for (int i = 0; i < 6; i++) 
        limitArray[i].Value = offsetRelLim[i].Value;
    }
	}
    
	/// <summary>
	/// MS counterpart of PositiveOffsetLimitArrayDepInfo_BS. It copies the first six MS
	/// carrier-relative limits.
	/// </summary>
	public class PositiveOffsetLimitArrayDepInfo_MS : ParameterArrayDepInfo
	{
		public PositiveOffsetLimitArrayDepInfo_MS(IDataDictionary dic)
      : base(dic.SafeGet("AcpPositiveOffsetLimitArrayMS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
		}

		private static Type[] m_superiors =
      new Type[] 
				{
					typeof(OffsetCarRelLimArrayDepInfo_MS)
				};

    public override void Adjust()
    {
      IRelativeAmplitudeParameterArray limitArray = ExternalObject as IRelativeAmplitudeParameterArray;
			IRelativeAmplitudeParameterArray offsetRelLim = _data.SafeGet("AcpOffsetCarrierRelativeLimitArrayMS") as IRelativeAmplitudeParameterArray;
      if (limitArray != null && offsetRelLim != null)
			for (int i = 0; i < 6; i++) 
        limitArray[i].Value = offsetRelLim[i].Value;
    }
	}
    
	/// <summary>
	/// Reads the same BS carrier-relative source as the positive class. After both have adjusted,
	/// the negative and positive BS limit arrays hold equal values in their first six slots.
	/// </summary>
	public class NegativeOffsetLimitArrayDepInfo_BS : ParameterArrayDepInfo
	{
		public NegativeOffsetLimitArrayDepInfo_BS(IDataDictionary dic)
      : base(dic.SafeGet("AcpNegativeOffsetLimitArrayBS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
		}

		private static Type[] m_superiors =
			new Type[] 
				{
					typeof(OffsetCarRelLimArrayDepInfo_BS)
				};
 
    /// <summary>
    /// Same guarded six-element copy as PositiveOffsetLimitArrayDepInfo_BS.Adjust.
    /// </summary>
    public override void Adjust()
    {
      IRelativeAmplitudeParameterArray limitArray = ExternalObject as IRelativeAmplitudeParameterArray;
			IRelativeAmplitudeParameterArray offsetRelLim = _data.SafeGet("AcpOffsetCarrierRelativeLimitArrayBS") as IRelativeAmplitudeParameterArray;
      if (limitArray != null && offsetRelLim != null)
			for (int i = 0; i < 6; i++) 
        limitArray[i].Value = offsetRelLim[i].Value;
    }
	}
    
	/// <summary>
	/// MS negative limits, copied from the MS carrier-relative array exactly as the MS positive
	/// limits are.
	/// </summary>
	public class NegativeOffsetLimitArrayDepInfo_MS : ParameterArrayDepInfo
	{
		public NegativeOffsetLimitArrayDepInfo_MS(IDataDictionary dic)
      : base(dic.SafeGet("AcpNegativeOffsetLimitArrayMS")
				as IRelativeAmplitudeParameterArray, dic, m_superiors)
		{
		}

		private static Type[] m_superiors =
			new Type[] 
				{
					typeof(OffsetCarRelLimArrayDepInfo_MS)
				};
 
    /// <summary>
    /// Uses the same null guard and fixed six-element copy, so the MS source needs at least six
    /// limits.
    /// </summary>
    public override void Adjust()
    {
      IRelativeAmplitudeParameterArray limitArray = ExternalObject as IRelativeAmplitudeParameterArray;
			IRelativeAmplitudeParameterArray offsetRelLim = _data.SafeGet("AcpOffsetCarrierRelativeLimitArrayMS") as IRelativeAmplitudeParameterArray;
      if (limitArray != null && offsetRelLim != null)
			for (int i = 0; i < 6; i++) 
        limitArray[i].Value = offsetRelLim[i].Value;
    }
	}
    

}
