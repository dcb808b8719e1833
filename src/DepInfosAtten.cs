/*
 * Adapts attenuation, span, report-mode and scaling dependency rules to a measurement that covers
 * a table of frequency ranges. The attenuation subclasses replace the base stop-frequency lookup
 * with SpurAttenDepInfoUtil.GetStopFrequency, so their decisions follow the highest stop frequency
 * among enabled ranges, or the center frequency if that is higher. FastSpurMeasDepInfo and
 * SpurReportModeDepInfo name each other as superiors and keep the fast-measurement flag and the
 * report mode consistent in both directions. SpurSpanDepInfo derives one span from the enabled
 * ranges, and AutoScalingDepInfo runs auto scaling on first change when its flag is set. Every
 * object reads its inputs from a shared IDataDictionary, including a "PlatformDatabase" hashtable
 * of platform values.
 */
using System;
using BriroDor.Utils;
using Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.SpuriousEmission;
using Keysight.SA.Data;
using System.Collections.Generic;

namespace BriroDor.Measurements
{
    internal class SpurElecAttenOnDepInfo : ElecAttenOnDepInfo
    {
        public SpurElecAttenOnDepInfo(IDataDictionary dic, params Type[] superiors)
            : base(dic, dic.SafeGet<IFrequencyParameter>("Center Frequency"),
                 (IFrequencyParameter)null, superiors)
        {
            // The name is set to the base class's name, so this instance carries that name rather
            // than its own. The same pattern recurs in the other Spur* subclasses below.
            _name = typeof(ElecAttenOnDepInfo).Name;
        }
        protected override double GetStopFrequency()
        {
            return SpurAttenDepInfoUtil.GetStopFrequency(_data);
        }
    }
     
    internal class SpurPreAdjustForMinClipDepInfo : PreAdjustForMinClipDepInfo
    {
        public SpurPreAdjustForMinClipDepInfo(IDataDictionary dic)
            : base(dic, dic.SafeGet<IFrequencyParameter>("Center Frequency"), (IFrequencyParameter)null)
        {
            _name = typeof(PreAdjustForMinClipDepInfo).Name;
        }
        protected override double GetStopFrequency()
        {
            return SpurAttenDepInfoUtil.GetStopFrequency(_data);
        }
    }

    internal class SpurRFInputAutoRangeDepInfo : RFInputAutoRangeDepInfo
    {
        public SpurRFInputAutoRangeDepInfo(IDataDictionary dic)
            :
            base(dic, (IFrequencyParameter)null)
        {
            _name = typeof(RFInputAutoRangeDepInfo).Name;
        }

        protected override double GetStopFrequency()
        {
            return SpurAttenDepInfoUtil.GetStopFrequency(_data);
        }
    }

    internal class SpurElecAttBypassDepInfo : ElecAttBypassDepInfo
    {
        public SpurElecAttBypassDepInfo(IDataDictionary dic, params Type[] superiors)
            : base(dic, dic.SafeGet<IBooleanParameter>("Electrical Atten Bypass"),
            dic.SafeGet<IBooleanParameter>("Electrical Atten State"),
            dic.SafeGet<IFrequencyParameter>("Center Frequency"),
            null, superiors)
        {
            _name = typeof(ElecAttBypassDepInfo).Name;
        }
        protected override double GetStopFrequency()
        {
            return SpurAttenDepInfoUtil.GetStopFrequency(_data);
        }
    }
    

    public class SpurAttenStepSizeDepInfo : AttenStepSizeDepInfo
    {
        public SpurAttenStepSizeDepInfo(IDataDictionary info, IFrequencyParameter centerFrequency,
            IFrequencyParameter spanInfoBw, IBooleanParameter preampOn, params Type[] m_superiors)
            : base(info, centerFrequency, spanInfoBw, preampOn, m_superiors)
        { }
        /// <summary>
        /// Decides whether only 10 dB attenuation steps are allowed and also writes that decision
        /// into the "TenDbStepOnly" parameter as a side effect.
        /// </summary>
        protected override bool Is10dbAttenStepOnly(IDataDictionary data)
        {
            System.Collections.Hashtable hash =
                data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");

            // Unboxes the platform value as a double, so the hashtable entry must hold a boxed
            // double.
            double PreampMaxFreq = (double)hash["PreampMaxFreq"];
            double maxFreq = 0.0;
            
            bool preampOn = false;
            bool tenDbStepOnly = false;

            maxFreq = SpurAttenDepInfoUtil.GetStopFrequency(data);

            // The preamp only counts when the platform reports a nonzero preamp limit and a
            // PreampOn parameter exists; otherwise preampOn stays false.
            if (PreampMaxFreq != 0 && PreampOn != null)
                preampOn = PreampOn.Value;

            // True when the highest active frequency reaches the 2 dB-step limit, or when the
            // preamp is on. For example, a stop of 6 GHz against a 3.6 GHz limit forces 10 dB
            // steps even with the preamp off.
            tenDbStepOnly = (maxFreq >= InputOutputUtility.GetTwodbStepMaxFrequency(data)) | preampOn;

            data.SafeGet<IBooleanParameter>("TenDbStepOnly").Value = tenDbStepOnly;
            return tenDbStepOnly;
        }
    }

    public class SpurTotalAttenDepInfo : TotalAttenDepInfo
    {
        /// <summary>
        /// Superiors are given by type name, so the base class matches them by name rather than by
        /// Type.
        /// </summary>
        private static List<string> BuildSups()
        {
            var sups = new List<string>();
            sups.Add(typeof(CenterFreqParentOnlyDepInfo).Name);
            sups.Add(typeof(SpanDepInfo).Name);
            return sups;
        }
        public SpurTotalAttenDepInfo(IDataDictionary data)
            : base(data, null, null, BuildSups())
        { 
        }

        protected override double GetStopFrequency()
        {
            return SpurAttenDepInfoUtil.GetStopFrequency(_data);
        }
    }

    internal static class SpurAttenDepInfoUtil
    {
        /// <summary>
        /// Returns the largest stop frequency among enabled ranges, raised to the center frequency
        /// if that is higher. Example: enabled stops of 3 GHz and 6 GHz, a disabled stop of 8 GHz
        /// and a 1 GHz center give 6 GHz. If either array is missing it returns 0 without reading
        /// the center frequency.
        /// </summary>
        internal static double GetStopFrequency(IDataDictionary dic)
        {
            // Despite the variable name, this reads the range stop frequencies.
            var startFrequencyParams 
                = dic.SafeGet(SpuriousEmissionNameStrings.RangeStopFrequencyArray)
                    as IFrequencyParameterArray;
            var rangeStateParams 
                = dic.SafeGet(SpuriousEmissionNameStrings.RangeStateArray)
                    as IBooleanParameterArray;
            var centerFreq = dic.SafeGet<IFrequencyParameter>("Center Frequency");

            double maxFreq = 0;

            if ((startFrequencyParams != null) && (rangeStateParams != null))
            {
                // The loop is bounded by the state array's size, so the stop array must have at
                // least as many entries.
                for (int index = 0; index < rangeStateParams.Size; index++)
                {

                    if (rangeStateParams[index].Value &&
                        (maxFreq < startFrequencyParams[index].Value))
                    {
                        maxFreq = startFrequencyParams[index].Value;
                    }
                }
                // This runs only when both arrays exist, so with no enabled ranges the result is
                // just the center frequency.
                if (maxFreq < centerFreq.Value)
                {
                    maxFreq = centerFreq.Value;
                }
            } 
            return maxFreq;
        }
    }

    public class FastSpurMeasDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Lists SpurReportModeDepInfo as its superior, while that class lists this one, so the two
        /// rules form a pair that each follow the other.
        /// </summary>
        public FastSpurMeasDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.FastSpuriousMeas),
                 dict, new Type[] { typeof(SpurReportModeDepInfo) })
        { }

        IBooleanParameter GetExternalObject()
        {
            var retVal = ExternalObject as IBooleanParameter;
            AssertUtil.DebugAssert("FastSpurMeasDepInfo::GetExternalObject",
                retVal != null, "Missing DataObject in DataDictionary",
                "Couldn't get a DataObject: SpuriousEmissionNameStrings.FastSpuriousMeas");
            return retVal;
        }

        /// <summary>
        /// Maps the report mode onto the fast-measurement flag: All and MinimumMargin turn it off,
        /// LimitTest turns it on, and any other mode leaves it unchanged.
        /// </summary>
        public override void Adjust()
        {
            var thisObj = GetExternalObject();
            var rep = _data.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ReportModeSelection);
            switch ((ReportMode)rep.Value)
            {
                default:
                    break;
                case ReportMode.All:
                case ReportMode.MinimumMargin:
                    thisObj.Value = false;
                    break;
                case ReportMode.LimitTest:
                    thisObj.Value = true;
                    break;
            }
        }
    }

    public class SpurReportModeDepInfo : DataObjDepInfo
    {
        public SpurReportModeDepInfo(IDataDictionary dict) :
            base(dict.SafeGet<IEnumParameter>(SpuriousEmissionNameStrings.ReportModeSelection),
                 dict, new Type[] { typeof(FastSpurMeasDepInfo) })
        { }

        IEnumParameter GetExternalObject()
        {
            var retVal = ExternalObject as IEnumParameter;
            AssertUtil.DebugAssert("SpurReportModeDepInfo::GetExternalObject",
                retVal != null, "Missing DataObject in DataDictionary",
                "Couldn't get a DataObject: SpuriousEmissionNameStrings.FastSpuriousMeas");
            return retVal;
        }
        
        /// <summary>
        /// Only acts when resolving as the dependent side, so the report mode is not rewritten
        /// whenever this rule is adjusted for another reason.
        /// </summary>
        public override void Adjust()
        {
            if (ResolveType != Types.DependencyResolveType.Update_DependentType)
                return;

            var thisObj = GetExternalObject();
            var fastMeas = _data.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.FastSpuriousMeas);
            // Only LimitTest or All can come out of this mapping. For example, MinimumMargin
            // clears the fast flag in FastSpurMeasDepInfo, and if this rule then runs, the mode
            // becomes All.
            if (fastMeas.Value)
                thisObj.Value = ReportMode.LimitTest;
            else
                thisObj.Value = ReportMode.All;
        }
    }

	/// <summary>
	/// DepInfoForTotalSpan
	/// 
	/// </summary>
	public class SpurSpanDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superior names cover the range-state rule plus start and stop frequency rules for range
		/// indexes 0 to 19, so a change to any listed range start or stop, or to the range states,
		/// re-triggers the span.
		/// </summary>
		private static readonly string[] superiors = { typeof(SpurRangeStateArrayDepInfo).Name,
													"RangeStartFrequencyDepInfo_0",
													"RangeStartFrequencyDepInfo_1",
													"RangeStartFrequencyDepInfo_2",
													"RangeStartFrequencyDepInfo_3",
													"RangeStartFrequencyDepInfo_4",
													"RangeStartFrequencyDepInfo_5",
													"RangeStartFrequencyDepInfo_6",
													"RangeStartFrequencyDepInfo_7",
													"RangeStartFrequencyDepInfo_8",
													"RangeStartFrequencyDepInfo_9",
													"RangeStartFrequencyDepInfo_10",
													"RangeStartFrequencyDepInfo_11",
													"RangeStartFrequencyDepInfo_12",
													"RangeStartFrequencyDepInfo_13",
													"RangeStartFrequencyDepInfo_14",
													"RangeStartFrequencyDepInfo_15",
													"RangeStartFrequencyDepInfo_16",
													"RangeStartFrequencyDepInfo_17",
													"RangeStartFrequencyDepInfo_18",
													"RangeStartFrequencyDepInfo_19",
													"RangeStopFrequencyDepInfo_0",
													"RangeStopFrequencyDepInfo_1",
													"RangeStopFrequencyDepInfo_2",
													"RangeStopFrequencyDepInfo_3",
													"RangeStopFrequencyDepInfo_4",
													"RangeStopFrequencyDepInfo_5",
													"RangeStopFrequencyDepInfo_6",
													"RangeStopFrequencyDepInfo_7",
													"RangeStopFrequencyDepInfo_8",
													"RangeStopFrequencyDepInfo_9",
													"RangeStopFrequencyDepInfo_10",
													"RangeStopFrequencyDepInfo_11",
													"RangeStopFrequencyDepInfo_12",
													"RangeStopFrequencyDepInfo_13",
													"RangeStopFrequencyDepInfo_14",
													"RangeStopFrequencyDepInfo_15",
													"RangeStopFrequencyDepInfo_16",
													"RangeStopFrequencyDepInfo_17",
													"RangeStopFrequencyDepInfo_18",
                                                    "RangeStopFrequencyDepInfo_19"};

		public SpurSpanDepInfo(IDataDictionary dataDictionary)
			: base(GetExternalObject(dataDictionary), dataDictionary,
			superiors, typeof(SpanDepInfo).Name)
		{ }

		private static IFrequencyParameter GetExternalObject(IDataDictionary dataDictionary)
		{
			return dataDictionary.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.Span);
		}

		/// <summary>
		/// Each of these properties looks its object up again in the dictionary on every access,
		/// not from a cached reference.
		/// </summary>
		private IFrequencyParameter Span
		{
			get { return _data.SafeGet<IFrequencyParameter>(SpuriousEmissionNameStrings.Span); }
		}

		private IBooleanParameterArray RangeStateArray
		{
			get
			{
				return _data.SafeGet<IBooleanParameterArray>(SpuriousEmissionNameStrings.RangeStateArray);
			}
		}

		private IFrequencyParameterArray RangeStartFrequencyArray
		{
			get
			{
				return _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStartFrequencyArray);
			}
		}

		private IFrequencyParameterArray RangeStopFrequencyArray
		{
			get
			{
				return _data.SafeGet<IFrequencyParameterArray>(SpuriousEmissionNameStrings.RangeStopFrequencyArray);
			}
		}

		/// <summary>
		/// Unboxes platform limits as doubles; Adjust uses them as the starting bounds before the
		/// ranges narrow them.
		/// </summary>
		private double FrequencyMax
		{
			get
			{
				var hash = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
				return (double)hash["FreqMax"];
			}
		}

		private double FrequencyMin
		{
			get
			{
				var hash = _data.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
				return (double)hash["FreqMin"];
			}
		}

		/// <summary>
		/// Computes the span from the smallest start and the largest stop among enabled ranges.
		/// Example: ranges 1–2 GHz and 5–6 GHz give 6 − 1 = 5 GHz.
		/// </summary>
		public override void Adjust()
		{
			var anyRangeActive = false;
			// frequencyMax starts at the platform maximum and is lowered to the smallest active
			// start. frequencyMin starts at the platform minimum and is raised to the largest
			// active stop.
			var frequencyMax = FrequencyMax;
			var frequencyMin = FrequencyMin;

			// Iterates over c_NumberOfRanges entries, so each range array must have at least that
			// many elements.
			for (var i = 0; i < SpuriousEmissionRangeParamStateFactory.c_NumberOfRanges; i++)
            {
                if (RangeStateArray[i].Value)
                {
                    if (frequencyMax > RangeStartFrequencyArray[i].Value)
                    {
                        frequencyMax = RangeStartFrequencyArray[i].Value;
                    }
                    if (frequencyMin < RangeStopFrequencyArray[i].Value)
                    {
                        frequencyMin = RangeStopFrequencyArray[i].Value;
                    }
                    anyRangeActive = true;
                }
			}

			// When no range is enabled, the span keeps its previous value instead of being set
			// from the unadjusted platform limits.
			if (anyRangeActive)
			{
				Span.Value = frequencyMin - frequencyMax;
			}
		}
	}
        
    /// <summary>
    /// DepInfoForSweepTimeRules
    /// </summary>
    public class SpurSweepTimeRulesDepInfo : DataObjDepInfo
    {
        private IEnumParameter m_autoSweepTimeRules;

        public SpurSweepTimeRulesDepInfo(IEnumParameter autoSweepTimeRules)
            : base(autoSweepTimeRules)
        {
            // Keeps its own reference to the parameter in addition to handing it to the base
            // class.
            m_autoSweepTimeRules = autoSweepTimeRules;
        }
    }

	class AutoScalingDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// The empty superiors array means no other rule triggers this one.
		/// </summary>
		private static System.Type[] m_superiors = new System.Type[0];

		public AutoScalingDepInfo(IDataDictionary data)
			: base(GetExternalObject(data), data, m_superiors)
		{
		}

		private static IBooleanParameter GetExternalObject(IDataDictionary data)
		{
			return data.SafeGet<IBooleanParameter>(SpuriousEmissionNameStrings.AutoScaling);
		}

		/// <summary>
		/// Runs auto scaling once, on first change, only if the auto-scaling flag exists and is
		/// true; a missing or false flag does nothing.
		/// </summary>
		public override void FirstChange()
		{
			var internalObject = ExternalObject as IBooleanParameter;
			if (internalObject != null &&
				internalObject.Value == true)
			{
				AutoScale.Execute(_data, false);
			}
		}
	}

}
