using System;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using BriroDor.Measurements.PvT;
using Keysight.SA.Data;

namespace BriroDor.Measurements.CombinedGsm
{
	#region Dependency Packages

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Absolute Limit start limit and
	/// the lower Absolute Limit limit start limit array
	/// </summary>
	public class RegionLowerAbsStartArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerAbsStartArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix) 
			:base(data, "PvT LowerAbsStartArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerAbsStartArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			// The suffix is zero-based while FreqIndex counts from one, so suffix 0 matches
			// FreqIndex 1. Changing either base breaks the match and this job never copies.
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			// The copy runs only when some change started this pass. Without an instigator, for
			// example on a plain resolve, the array keeps its current values.
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				// Only the package whose channel is selected copies back. The other channels keep
				// their own arrays, even though every package reads the same region list.
				if ((data != null) && (data.Value == m_index))
				{
					// The count of 25 regions is fixed here and in every sibling job. The region
					// list and the target array must both hold at least 25 entries, or the cast or
					// index fails.
					for (int i = 0; i < 25; i++)
					{
						// The cast throws InvalidCastException if any entry is not a
						// RegionParameters. A null entry instead fails on the next line's member
						// access.
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						ExternalObject[i].Value = regionParams.LowerAbsLimitStart;
					}
				}
			}
		}
	}

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Absolute Limit stop limit auto and
	/// the lower Absolute Limit limit stop limit auto array
	/// </summary>
	public class RegionLowerAbsStopAutoArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerAbsStopAutoArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
			: base(data, "PvT LowerAbsStopAutoArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerAbsStopAutoArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			// The suffix is zero-based and FreqIndex is one-based, as in
			// RegionLowerAbsStartArrayDepInfo.
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				if ((data != null) && (data.Value == m_index))
				{
					for (int i = 0; i < 25; i++)
					{
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						// This copies the "stop same as start" flag into the auto array, so auto
						// on means the stop limit follows the start limit.
						ExternalObject[i].Value = regionParams.IsLowerAbsLimitStopSame;
					}
				}
			}
		}
	}

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Absolute Limit Stop limit and
	/// the lower Absolute Limit limit Stop limit array
	/// </summary>
	public class RegionLowerAbsStopArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerAbsStopArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
			: base(data, "PvT LowerAbsStopArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerAbsStopArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				if ((data != null) && (data.Value == m_index))
				{
					for (int i = 0; i < 25; i++)
					{
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						ExternalObject[i].Value = regionParams.LowerAbsLimitStop;
					}
				}
			}
		}
	}

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Relative Limit start limit and
	/// the lower Relative Limit limit start limit array
	/// </summary>
	public class RegionLowerRelStartArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerRelStartArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
			: base(data, "PvT LowerRelStartArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerRelStartArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				if ((data != null) && (data.Value == m_index))
				{
					for (int i = 0; i < 25; i++)
					{
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						ExternalObject[i].Value = regionParams.LowerRelLimitStart;
					}
				}
			}
		}
	}

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Relative Limit stop limit auto and
	/// the lower Relative Limit limit stop limit auto array
	/// </summary>
	public class RegionLowerRelStopAutoArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerRelStopAutoArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
			: base(data, "PvT LowerRelStopAutoArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerRelStopAutoArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				if ((data != null) && (data.Value == m_index))
				{
					for (int i = 0; i < 25; i++)
					{
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						ExternalObject[i].Value = regionParams.IsLowerRelLimitStopSame;
					}
				}
			}
		}
	}

	/// <summary>
	/// This contains the dependeny job that describes the relationship between the per channels Lower Relative Limit Stop limit and
	/// the lower Relative Limit limit Stop limit array
	/// </summary>
	public class RegionLowerRelStopArrayDepInfo : ParameterArrayDepInfo
	{
		readonly ArrayList m_OldRegionParameterList;
		readonly int m_index;
		public RegionLowerRelStopArrayDepInfo(ArrayList regParams, IDataDictionary data, int suffix)
			: base(data, "PvT LowerRelStopArray_" + suffix, new string[] { typeof(PresetMaskDepInfo).Name }, "RegionLowerRelStopArrayDepInfo" + suffix)
		{
			m_OldRegionParameterList = regParams;
			m_index = suffix + 1;
		}

		public override void Adjust()
		{
			if (_dependencyResolver.Instigator != null)
			{
				var data = _data["FreqIndex"] as IIntParameter;
				if ((data != null) && (data.Value == m_index))
				{
					for (int i = 0; i < 25; i++)
					{
						var regionParams = (RegionParameters)m_OldRegionParameterList[i];
						ExternalObject[i].Value = regionParams.LowerRelLimitStop;
					}
				}
			}
		}
	}


	/// <summary>
	/// This is the region limit package dependency info class.
	/// This will read per channel data and inform the region parameter class.
	/// </summary>
	public class RegionLimitPackageDepInfo : DependencyInfo
	{
		readonly ArrayList m_RegionParameterList;

		readonly IBooleanParameterArray m_RegionStateArray;
		readonly IDoubleParameterArray m_StartTimeArray;
		readonly IDoubleParameterArray m_StopTimeArray;

		readonly IEnumParameterArray m_UpperFailConditionArray;
		readonly IDoubleParameterArray m_UpperAbsLimitStartArray;
		readonly IBooleanParameterArray m_UpperAbsLimitStopAutoArray;
		readonly IDoubleParameterArray m_UpperAbsLimitStopArray;
		readonly IDoubleParameterArray m_UpperRelLimitStartArray;
		readonly IBooleanParameterArray m_UpperRelLimitStopAutoArray;
		readonly IDoubleParameterArray m_UpperRelLimitStopArray;

		readonly IEnumParameterArray m_LowerFailConditionArray;
		readonly IDoubleParameterArray m_LowerAbsLimitStartArray;
		readonly IBooleanParameterArray m_LowerAbsLimitStopAutoArray;
		readonly IDoubleParameterArray m_LowerAbsLimitStopArray;
		readonly IDoubleParameterArray m_LowerRelLimitStartArray;
		readonly IBooleanParameterArray m_LowerRelLimitStopAutoArray;
		readonly IDoubleParameterArray m_LowerRelLimitStopArray;

		/// <summary>
		/// This suffix is a string, unlike the int suffix of the array jobs. The dependency names
		/// and the data keys are built from it and must match exactly.
		/// </summary>
		public RegionLimitPackageDepInfo(ArrayList regParams, IDataDictionary data, string suffix)
			:base(new string[]{
									"RegionStateArrayDepInfo" + suffix,
									"RegionStartTimeArrayDepInfo" + suffix,
									"RegionStopTimeArrayDepInfo" + suffix,
									"RegionUpperFailConditionArrayDepInfo" + suffix,
									"RegionUpperAbsStartArrayDepInfo" + suffix,
									"RegionUpperAbsStopAutoArrayDepInfo" + suffix,
									"RegionUpperAbsStopArrayDepInfo" + suffix,
									"RegionUpperRelStartArrayDepInfo" + suffix,
									"RegionUpperRelStopAutoArrayDepInfo" + suffix,
									"RegionUpperRelStopArrayDepInfo" + suffix,
									"RegionLowerFailConditionArrayDepInfo" + suffix,
									"RegionLowerAbsStartArrayDepInfo" + suffix,
									"RegionLowerAbsStopAutoArrayDepInfo" + suffix,
									"RegionLowerAbsStopArrayDepInfo" + suffix,
									"RegionLowerRelStartArrayDepInfo" + suffix,
									"RegionLowerRelStopAutoArrayDepInfo" + suffix,
									"RegionLowerRelStopArrayDepInfo" + suffix
									}, 
					"RegionLimitPackageDepInfo" + suffix)
		{
			m_RegionParameterList = regParams;

			m_RegionStateArray = data.SafeGet<IBooleanParameterArray>("PvT RegionStateArray_" + suffix);
			m_StartTimeArray = data.SafeGet<IDoubleParameterArray>("PvT StartTimeArray_" + suffix);
			m_StopTimeArray = data.SafeGet<IDoubleParameterArray>("PvT StopTimeArray_" + suffix);

			// Unlike its neighbours, the fail-condition arrays are fetched with a plain indexer
			// and a cast rather than SafeGet. A missing key or a different type fails here in the
			// constructor.
			m_UpperFailConditionArray = (IEnumParameterArray)data["PvT UpperFailConditionArray_" + suffix];
			m_UpperAbsLimitStartArray = data.SafeGet<IDoubleParameterArray>("PvT UpperAbsStartArray_" + suffix);
			m_UpperAbsLimitStopAutoArray = data.SafeGet<IBooleanParameterArray>("PvT UpperAbsStopAutoArray_" + suffix);
			m_UpperAbsLimitStopArray = data.SafeGet<IDoubleParameterArray>("PvT UpperAbsStopArray_" + suffix);
			m_UpperRelLimitStartArray = data.SafeGet<IDoubleParameterArray>("PvT UpperRelStartArray_" + suffix);
			m_UpperRelLimitStopAutoArray = data.SafeGet<IBooleanParameterArray>("PvT UpperRelStopAutoArray_" + suffix);
			m_UpperRelLimitStopArray = data.SafeGet<IDoubleParameterArray>("PvT UpperRelStopArray_" + suffix);

			m_LowerFailConditionArray = (IEnumParameterArray)data["PvT LowerFailConditionArray_" + suffix];
			m_LowerAbsLimitStartArray = data.SafeGet<IDoubleParameterArray>("PvT LowerAbsStartArray_" + suffix);
			m_LowerAbsLimitStopAutoArray = data.SafeGet<IBooleanParameterArray>("PvT LowerAbsStopAutoArray_" + suffix);
			m_LowerAbsLimitStopArray = data.SafeGet<IDoubleParameterArray>("PvT LowerAbsStopArray_" + suffix);
			m_LowerRelLimitStartArray = data.SafeGet<IDoubleParameterArray>("PvT LowerRelStartArray_" + suffix);
			m_LowerRelLimitStopAutoArray = data.SafeGet<IBooleanParameterArray>("PvT LowerRelStopAutoArray_" + suffix);
			m_LowerRelLimitStopArray = data.SafeGet<IDoubleParameterArray>("PvT LowerRelStopArray_" + suffix);
		}

		/// <summary>
		/// This always copies all 25 regions, whether or not the channel is selected. Because every
		/// channel's package writes into the same list, the package adjusted last decides what the
		/// list holds.
		/// </summary>
		public override void Adjust()
		{
			for (int i = 0; i < 25; i++)
			{
				var regionParams = (RegionParameters)m_RegionParameterList[i];

				// The index is rewritten each pass, so a region's position in the list stays its
				// identity.
				regionParams.Index = i;

				regionParams.IsEnable = m_RegionStateArray[i].Value;
				regionParams.StartTime = m_StartTimeArray[i].Value;
				regionParams.StopTime = m_StopTimeArray[i].Value;

				// The enum array's raw value is cast to AbsRelAndOrType. The enum order must match
				// the array's enum entries.
				regionParams.UpperLimitFailCondition = (AbsRelAndOrType) m_UpperFailConditionArray[i].Value;
				regionParams.UpperAbsLimitStart = m_UpperAbsLimitStartArray[i].Value;
				regionParams.IsUpperAbsLimitStopSame = m_UpperAbsLimitStopAutoArray[i].Value;
				regionParams.UpperAbsLimitStop = m_UpperAbsLimitStopArray[i].Value;
				regionParams.UpperRelLimitStart = m_UpperRelLimitStartArray[i].Value;
				regionParams.IsUpperRelLimitStopSame = m_UpperRelLimitStopAutoArray[i].Value;
				regionParams.UpperRelLimitStop = m_UpperRelLimitStopArray[i].Value;

				regionParams.LowerLimitFailCondition = (AbsRelAndOrType) m_LowerFailConditionArray[i].Value;
				regionParams.LowerAbsLimitStart = m_LowerAbsLimitStartArray[i].Value;
				regionParams.IsLowerAbsLimitStopSame = m_LowerAbsLimitStopAutoArray[i].Value;
				regionParams.LowerAbsLimitStop = m_LowerAbsLimitStopArray[i].Value;
				regionParams.LowerRelLimitStart = m_LowerRelLimitStartArray[i].Value;
				regionParams.IsLowerRelLimitStopSame = m_LowerRelLimitStopAutoArray[i].Value;
				regionParams.LowerRelLimitStop = m_LowerRelLimitStopArray[i].Value;
			}
		}
	}
	/// <summary>
	/// This is the num of harmonics data object dependency.
	/// </summary>
	class NumOfHarmonicsDepInfo : DataObjDepInfo
	{
		public NumOfHarmonicsDepInfo(IDataDictionary data) : base(data.SafeGet<IIntParameter>("NumOfHarmonics"))
		{
		}
	}

	/// <summary>
	/// This is the enabled harmonics dependency.
	/// </summary>
	class EnabledHarmonicsDepInfo : ParameterArrayDepInfo
	{
		IBooleanParameterArray m_enabledHarmonics;
		IIntParameter m_numOfHarmonics;
		public EnabledHarmonicsDepInfo(IDataDictionary data)
			:base(data.SafeGet<IBooleanParameterArray>("EnabledHarmonics"), typeof(NumOfHarmonicsDepInfo))
		{
			m_enabledHarmonics = data.SafeGet<IBooleanParameterArray>("EnabledHarmonics");
			m_numOfHarmonics = data.SafeGet<IIntParameter>("NumOfHarmonics");
		}

		/// <summary>
		/// Enables has referred the numOfHarmonics from left one by one
		/// </summary>
		public override void Adjust()
		{
			for (int i = 0; i < m_enabledHarmonics.Size; i++)
			{
				if (i < m_numOfHarmonics.Value)
					m_enabledHarmonics[i].Value = true;
				else
					m_enabledHarmonics[i].Value = false;
			}
		}
	}

	/// <summary>
	/// This is the harmonics interval dependency inheritance.
	/// </summary>
	class HarmonicsIntervalDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_sweepTime;
		IDoubleParameter m_harmonicsInterval;

		public HarmonicsIntervalDepInfo(IDataDictionary data)
			:base(data.SafeGet<IDoubleParameter>("HarmonicsInterval"), new string[] { "SweepTimeDepInfo" })
		{
			m_sweepTime = data.SafeGet<IDoubleParameter>("Sweep Time");
			m_harmonicsInterval = data.SafeGet<IDoubleParameter>("HarmonicsInterval");
		}

		/// <summary>
		/// The interval is held at or above the sweep time. For example, with sweep time 0.02 and
		/// interval 0.01, the interval is raised to 0.02, while a larger interval is left alone.
		/// The same rule runs on the first change and on every adjust, so a user entry below the
		/// sweep time is raised too.
		/// </summary>
		public override void FirstChange()
		{
			if (m_harmonicsInterval.Value < m_sweepTime.Value)
				m_harmonicsInterval.Value = m_sweepTime.Value;
		}

		public override void Adjust()
		{
			if (m_harmonicsInterval.Value < m_sweepTime.Value)
				m_harmonicsInterval.Value = m_sweepTime.Value;
		}
	}
	#endregion

	#region ORFS Dependency Packages

	/// <summary>
	/// Dependency between mod freq and mod freq array
	/// </summary> 
	public class ModFreqOffsArrayDepInfo : ParameterArrayDepInfo
	{
		readonly IFrequencyParameterArray m_ModFreqOffsArray;

		public ModFreqOffsArrayDepInfo(IDataDictionary data, string suffix) :
			base(data, "ORFS ModFreqOffsArray_" + suffix, null, "ModFreqOffsArrayDepInfo" + suffix)
        {
			m_ModFreqOffsArray = (IFrequencyParameterArray) ExternalObject;
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{   // This method is called the very first time a parameter in this family changed.  
			// If you need to update the other members of the array once, you should do it here.
			// better not used to respond to instrument state changes outside of this parameter family.

			// For position 0, we need to keep the ModOffs at zero until we need to set the value
			if ((indexThatChanged == 0) && (m_ModFreqOffsArray[0].Value != 0.0))
				m_ModFreqOffsArray[0].Value = 0.0;
		}
	}

	/// <summary>
	/// Dependency between mod state and mod state array
	/// </summary>
	public class ModStateArrayDepInfo : ParameterArrayDepInfo
	{
		readonly IBooleanParameterArray m_ModStateArray;

		public ModStateArrayDepInfo(IDataDictionary data, string suffix) :
			base(data, "ORFS ModStateArray_" + suffix, null, "ModStateArrayDepInfo" + suffix)
        {
			m_ModStateArray = (IBooleanParameterArray)ExternalObject;
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{   // This method is called the very first time a parameter in this family changed.  
			// If you need to update the other members of the array once, you should do it here.
			// better not used to respond to instrument state changes outside of this parameter family.

			// For position 0, we can't set the ModState to False.
			if ((indexThatChanged == 0) && (!m_ModStateArray[0].Value))
				m_ModStateArray[0].Value = true;
		}
	}

	/// <summary>
	/// Dependency between trans freq offs and trans freq offs array
	/// </summary> 
	public class TransFreqOffsArrayDepInfo : ParameterArrayDepInfo
	{
		readonly IFrequencyParameterArray m_TransFreqOffsArray;

		public TransFreqOffsArrayDepInfo(IDataDictionary data, string suffix) :
			base(data, "ORFS TransFreqOffsArray_" + suffix, null, "TransFreqOffsArrayDepInfo" + suffix)
        {
			m_TransFreqOffsArray = (IFrequencyParameterArray) ExternalObject;
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{   // This method is called the very first time a parameter in this family changed.  
			// If you need to update the other members of the array once, you should do it here.
			// better not used to respond to instrument state changes outside of this parameter family.

			// For position 0, we need to keep the TransOffs at zero until we need to set the value
			if ((indexThatChanged == 0) && (m_TransFreqOffsArray[0].Value != 0.0))
				m_TransFreqOffsArray[0].Value = 0.0;
		}
	}

	/// <summary>
	/// Dependency between setting channel 0 trans state and setting channel 1 trans state.
	/// Channel 0 trans state is always true.  It refers to the carrier.
	/// </summary>
	public class TransStateArrayDepInfo : ParameterArrayDepInfo
	{
		readonly IBooleanParameterArray m_TransStateArray;

		public TransStateArrayDepInfo(IDataDictionary data, string suffix) :
			base(data, "ORFS TransStateArray_" + suffix, null, "TransStateArrayDepInfo" + suffix)
        {
			m_TransStateArray = (IBooleanParameterArray)ExternalObject;
		}

		public override void ElementFirstChanged(int indexThatChanged)
		{   // This method is called the very first time a parameter in this family changed.  
			// If you need to update the other members of the array once, you should do it here.
			// better not used to respond to instrument state changes outside of this parameter family.

			// For position 0, we can't set the TransState to False.
			if ((indexThatChanged == 0) && (!m_TransStateArray[0].Value))
				m_TransStateArray[0].Value = true;
		}
	}
	#endregion

	#region Rbw/Vbw dependency

	/// <summary>
	/// This is the data object dependency type for vbw.
	/// This has the dependency relationship between vbw, rbw and vbw rbw ratio.
	/// </summary>
	class VbwDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_vbw;
		IDoubleParameter m_rbw;
		IDoubleParameter m_vbwRbwRatio;

		/// <summary>
		/// The tracked object is the RBW parameter, not VBW. The job is ordered after the RBW and
		/// ratio jobs so that VBW is written from their final values.
		/// </summary>
		public VbwDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("Resolution Band Width"),
			typeof(RbwDepInfo), typeof(VbwRbwRatioDepInfo))
		{
			m_vbw = data.SafeGet<IDoubleParameter>("Video Bandwidth");
			m_rbw = data.SafeGet<IDoubleParameter>("Resolution Band Width");
			m_vbwRbwRatio = data.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio");
		}

		/// <summary>
		/// If vbw/rbw is auto, the vbw is changing as the rbw's is changed. And also vbw could be changed as vbw rbw ratio is changed.
		/// vbw rbw ratio has derived class, which means only when auto is on could it be changed.
		/// </summary>
		public override void Adjust()
		{
			// Note, there could be scenario, where vbw depends on vbw rbw ratio(whose dependency has derived class), but ratio actually didn't change.
			// So we filtered it here.
			if(_dependencyResolver.Instigator != null)
				m_vbw.Value = m_rbw.Value * m_vbwRbwRatio.Value;
		}
	}

	class RbwDepInfo : DataObjDepInfo
	{
		public RbwDepInfo(IDataDictionary data) : base(data.SafeGet<IDoubleParameter>("Resolution Band Width"))
		{
		}
	}

	class VbwRbwAutoDepInfo : DataObjDepInfo
	{
		IBooleanParameter m_vbwRbwAuto;
		IDoubleParameter m_vbwRbwRatio;

		public VbwRbwAutoDepInfo(IDataDictionary data) : base(data.SafeGet<IBooleanParameter>("Video Bandwidth Resolution Bandwidth Auto"))
		{
			m_vbwRbwAuto = data.SafeGet<IBooleanParameter>("Video Bandwidth Resolution Bandwidth Auto");
			m_vbwRbwRatio = data.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio");
		}

		public override void FirstChange()
		{
			// Turning auto on restores the ratio's preset value. Turning auto off leaves the
			// current ratio unchanged.
			if(m_vbwRbwAuto.Value)
				m_vbwRbwRatio.Preset();
		}
	}

	class VbwRbwRatioDepInfo : DataObjDepInfo
	{
		IDoubleParameter m_vbwRbwRatio;
		IBooleanParameter m_vbwRbwAuto;

		public VbwRbwRatioDepInfo(IDataDictionary data) : 
			base (data.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio"))
		{
			m_vbwRbwRatio = data.SafeGet<IDoubleParameter>("Video Bandwidth Resolution Bandwidth Ratio");
			m_vbwRbwAuto = data.SafeGet<IBooleanParameter>("Video Bandwidth Resolution Bandwidth Auto");
		}


		/// <summary>
		/// the ratio should not be manually changed when auto is on, otherwise the mock update's behavior might be undefined
		/// </summary>
		public override void FirstChange()
		{
			// Any manual change to the ratio turns auto off, so the ratio and auto stay
			// consistent.
			m_vbwRbwAuto.Value = false;
		}
	}

	#endregion

	/// <summary>
	/// This is the detector object dependency.
	/// </summary>
	class DetectorDepInfo : DataObjDepInfo
	{
		public DetectorDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("Detector"))
		{
		}
	}


    public class BooleanParameterArrayScpiDelegates
    {
        readonly IDataDictionary m_data;
        readonly string m_nameString;

        public BooleanParameterArrayScpiDelegates(IDataDictionary data, string nameString)
        {
            m_data = data;
            m_nameString = nameString;
            CommandDelegate = BoolStateCommand;
            QueryDelegate = BoolStateQuery;
        }

        #region Scpi delegates

        public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

        /// <summary>
        /// Only the first min(list length, array size) elements are written. A shorter list leaves
        /// the remaining elements unchanged, and extra list values are ignored. Each value must
        /// unbox as bool, or the cast throws.
        /// </summary>
        private void BoolStateCommand(Keysight.Ccl.Api.UI.ListValue values)
        {
            var parameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

            int count = Math.Min(values.Length, parameterArray.Size);
            for (int i = 0; i < count; i++)
                parameterArray[i].Value = (bool)values[i];
        }

        /// <summary>
        /// The incoming list is ignored. The query always returns the whole array.
        /// </summary>
        private Keysight.Ccl.Api.UI.ListValue BoolStateQuery(Keysight.Ccl.Api.UI.ListValue values)
        {
            var parameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString);

            bool[] array = new bool[parameterArray.Size];

            for (int i = 0; i < array.Length; i++)
                array[i] = parameterArray[i].Value;

            return new Keysight.Ccl.Api.UI.ListValue(array);
        }
        #endregion
    }
    public class BooleanParameterArrayScpiDelegatesWithNumericSuffix
    {
        readonly IDataDictionary m_data;
        readonly string m_nameString;

        public BooleanParameterArrayScpiDelegatesWithNumericSuffix(IDataDictionary data, string nameString)
        {
            m_data = data;
            m_nameString = nameString;
            CommandDelegate = BoolStateCommand;
            QueryDelegate = BoolStateQuery;
        }

        #region Scpi delegates

        public ScpiNodeUtility.ListCommandWithNumericSufficsDelegate CommandDelegate;
        public ScpiNodeUtility.ListQueryWithNumericSufficsDelegate QueryDelegate;

        /// <summary>
        /// The SCPI numeric suffix is one-based and the data keys are zero-based. For example,
        /// suffix 1 reads the key nameString + "0".
        /// </summary>
        private void BoolStateCommand(int numericSuffix, Keysight.Ccl.Api.UI.ListValue values)
        {
            var parameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString + (numericSuffix-1));

            int count = Math.Min(values.Length, parameterArray.Size);
            for (int i = 0; i < count; i++)
                parameterArray[i].Value = (bool)values[i];
        }

        private Keysight.Ccl.Api.UI.ListValue BoolStateQuery(int numericSuffix, Keysight.Ccl.Api.UI.ListValue values)
        {
            var parameterArray = m_data.SafeGet<IBooleanParameterArray>(m_nameString + (numericSuffix-1));

            bool[] array = new bool[parameterArray.Size];

            for (int i = 0; i < array.Length; i++)
                array[i] = parameterArray[i].Value;

            return new Keysight.Ccl.Api.UI.ListValue(array);
        }
        #endregion
    }
}
