/*
 * Defines dependency-resolver rules for the APD measurement: each class overrides hooks such as
 * FirstChange, Adjust or ElementChanged to keep related parameters from the shared data dictionary
 * in step, or to fire dictionary actions. The Limit1 classes mirror a scalar "Limit1" parameter
 * with element 0 of a matching array parameter, and name that array's thin ParameterArrayDepInfo
 * wrapper as a superior. A pair of probability classes convert both ways between a Probability
 * enum array and a decimal value array. Other classes enforce an attenuator floor, trigger sorting
 * or the "Reset Exceeded Limit" action, pick the analog-out default mode, or restart the
 * measurement.
 */
using System;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Apd
{
    /// <summary>
    /// Summary description for MecAttenDepInfo.
    /// </summary>
    public class MecAttenDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// When true, FirstChange raises the mechanical attenuation to a floor of 10.0.
        /// </summary>
        IBooleanParameter m_autorangeMinAten;
        IRelativeAmplitudeParameter m_atten;
        ApdMeasurement m_meas;
        /// <summary>
        /// The "Mechanical Atten" parameter is fetched twice, once for the base class and once for
        /// the typed field. The cast requires meas to be an ApdMeasurement, otherwise it throws
        /// InvalidCastException.
        /// </summary>
        public MecAttenDepInfo(IDataDictionary data, IMeasurement meas) : base((IParameter)data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten"),data)
        {
            m_autorangeMinAten = data.SafeGet<IBooleanParameter>(Names.AutoRangeAttenProtection);
            m_atten = data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten");
            m_meas = (ApdMeasurement)meas;
        }
        /// <summary>
        /// The clamp runs before the counter reset. For example, 6.0 with protection on becomes
        /// 10.0. With protection off, or with 12.0, the value is left as is. AttenCounter is reset
        /// to 0 only when IsMacOverload is false.
        /// </summary>
        public override void FirstChange()
        {
            if (m_atten.Value < 10.0 && m_autorangeMinAten.Value)
                m_atten.Value = 10.0;
            //If the attenuator is being changed manually, reset the iterative scan counter
            if(!m_meas.IsMacOverload)
                m_meas.AttenCounter = 0;
        }
    }
    /// <summary>
    /// Summary description for ApdAbortAndRestartDepInfo.
    /// </summary>
    public class ApdAbortAndRestartDepInfo : global::Common.DR.GeneralAbortAndRestartDepInfo
    {
        /// <summary>
        /// Read in Adjust, which compares its current and previous value to detect a switch from
        /// continuous to single.
        /// </summary>
        IBooleanParameter m_continuousMode;
        ApdMeasurement m_apdMeas;
        /// <summary>
        /// the constructor
        /// </summary>
        public ApdAbortAndRestartDepInfo(IMeasurement meas, string[] superiors) : base(meas, superiors)
        {

            // The cast throws unless meas is an ApdMeasurement.
            m_apdMeas = (ApdMeasurement)meas;
            m_continuousMode = meas.DataDictionary.SafeGet<IBooleanParameter>("Continuous Mode");			
        }
        /// <summary>
        /// Three outcomes depend on the instigator. With no instigator, or one not named
        /// "Continuous Mode", base.Adjust runs. With "Continuous Mode" going from true to false,
        /// SetToSingle runs instead. With "Continuous Mode" in any other transition, such as false
        /// to true, neither call is made.
        /// </summary>
        public override void Adjust()
        {
            global::Common.DR.DependencyInfo dir = _dependencyResolver.Instigator;
            if (dir != null)
            {
                // Exact, case-sensitive name match; any other spelling falls through to
                // base.Adjust.
                if (dir.Name == "Continuous Mode")
                {
                    //if we have switched to single, then we adjust the settings
                    if (!m_continuousMode.Value && m_continuousMode.PreviousValue)
                    {
                        //set to single measure time
                        m_apdMeas.SetToSingle();
                        // Leaving here means base.Adjust is not called for a continuous-to-single
                        // switch.
                        return;
                    }
                }		
                else
                    //This handles forcing a adjustion of the MEASURE TIME and other settings.
                    base.Adjust();
            }
            else //This handles forcing a adjustment of the MEASURE TIME and other settings.
                base.Adjust();
        }
    }
        /// <summary>
        /// Summary description for Limit1DisplayDepInfo.
        /// </summary>
    public class Limit1DisplayDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Scalar mirror of element 0 of the "LimitDisplay" array.
        /// </summary>
        IBooleanParameter m_limitDisplayLimit1;
        IBooleanParameterArray m_limitDisplay;
        /// <summary>
        /// Static, so one superiors array is shared by every instance; it ties this rule to the
        /// array's rule.
        /// </summary>
        static Type[] m_superiors = new Type[]{typeof(LimitDisplayArrayDepInfo)};
        /// <summary>
        /// The base gets the parameter through the dictionary indexer, while the fields use
        /// SafeGet.
        /// </summary>
        public Limit1DisplayDepInfo(IDataDictionary info) : base((IParameter)info["Limit Display Limit1"],info,m_superiors)
        {
            m_limitDisplayLimit1 = info.SafeGet<IBooleanParameter>("Limit Display Limit1");
            m_limitDisplay = info.SafeGet<IBooleanParameterArray>("LimitDisplay");
        }
        /// <summary>
        /// Pushes the scalar into element 0. Adjust copies the other way, so after either runs the
        /// two values are equal.
        /// </summary>
        public override void FirstChange()
        {
            m_limitDisplay[0].Value = m_limitDisplayLimit1.Value;
        }
		    public override void Adjust() 
        { 
            // Pulls element 0 back into the scalar, so a change made through the array reaches the
            // Limit1 parameter.
            m_limitDisplayLimit1.Value = m_limitDisplay[0].Value;
        }
    }
        /// <summary>
        /// Summary description for APDLimit1.
        /// </summary>
    public class Limit1APDMethodDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Scalar mirror of element 0 of the "APD Method" enum array.
        /// </summary>
        IEnumParameter m_apdMethodLimit1;
		    IEnumParameterArray m_apdMethod;
        static Type[] m_superiors = new Type[]{typeof(APDMethodArrayDepInfo)};
        public Limit1APDMethodDepInfo(IDataDictionary info) : base((IParameter)info["APD Method Limit1"],info,m_superiors)
        {
            m_apdMethodLimit1 = info.SafeGet<IEnumParameter>("APD Method Limit1");
            m_apdMethod = info.SafeGet<IEnumParameterArray>("APD Method");
        }
        /// <summary>
        /// Scalar to element 0, the same pattern as Limit1DisplayDepInfo.
        /// </summary>
        public override void FirstChange()
        {
            m_apdMethod[0].Value = m_apdMethodLimit1.Value;
        }
		    public override void Adjust() 
        { 
            // Element 0 back to the scalar.
            m_apdMethodLimit1.Value = m_apdMethod[0].Value;
        }
    }
        /// <summary>
        /// LevelDist Limit
        /// </summary>
    public class Limit1DistLevelAtPrbltyDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Mirrors element 0 of "Dist Level At Prblty", the enum array that
        /// DistLvlAtPrbltyEnumDepInfo converts to decimals.
        /// </summary>
        IEnumParameter m_distLevelAtPrbltyLimit1;
        IEnumParameterArray m_distLevelAtPrblty;
        static Type[] m_superiors = new Type[]{typeof(DistLevelAtPrbltyArrayDepInfo)};
        public Limit1DistLevelAtPrbltyDepInfo(IDataDictionary info) : base((IParameter)info["Dist Level At Prblty Limit1"],info,m_superiors)
        {
            m_distLevelAtPrbltyLimit1 = info.SafeGet<IEnumParameter>("Dist Level At Prblty Limit1");
            m_distLevelAtPrblty = info.SafeGet<IEnumParameterArray>("Dist Level At Prblty");
        }
        /// <summary>
        /// Writing element 0 here is a change to the enum array, which the enum-to-value rule below
        /// reacts to per element.
        /// </summary>
        public override void FirstChange()
        {
            m_distLevelAtPrblty[0].Value = m_distLevelAtPrbltyLimit1.Value;
        }
        public override void Adjust()
        {
            m_distLevelAtPrbltyLimit1.Value = m_distLevelAtPrblty[0].Value;
        }
    }
        /// <summary>
        /// Probabilty Limit
        /// </summary>
    public class Limit1PrbltyAtDistLevelDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Both fields are amplitude-typed; only element 0 of the array is mirrored.
        /// </summary>
        IAmplitudeParameter m_prbltyAtDistLevelLimit1;
		    IAmplitudeParameterArray m_prbltyAtDistLevel;
        static Type[] m_superiors = new Type[]{typeof(PrbltyAtDistLevelArrayDepInfo)};
        public Limit1PrbltyAtDistLevelDepInfo(IDataDictionary info) : base((IParameter)info["Prblty At Dist Level Limit1"],info,m_superiors)
        {
            m_prbltyAtDistLevelLimit1 = info.SafeGet<IAmplitudeParameter>("Prblty At Dist Level Limit1");
            m_prbltyAtDistLevel = info.SafeGet<IAmplitudeParameterArray>("Prblty At Dist Level");
        }
		    /// <summary>
		    /// Scalar to element 0.
		    /// </summary>
		    public override void  FirstChange()
		    {
			    m_prbltyAtDistLevel[0].Value = m_prbltyAtDistLevelLimit1.Value;
		    }
		    /// <summary>
		    /// Element 0 back to the scalar.
		    /// </summary>
		    public override void Adjust()
        {
            m_prbltyAtDistLevelLimit1.Value = m_prbltyAtDistLevel[0].Value;
        }
    }
    /// <summary>
    /// Same Limit1 mirroring, here for list parameters; Value is assigned directly between the
    /// scalar and element 0.
    /// </summary>
    public class Limit1LimitXDistLevelDepInfo : global::Common.DR.DataObjDepInfo
    {
        IListParameter m_limitXDistLevelLimit1;
        IListParameterArray m_limitXDistLevel;
        static Type[] m_superiors = new Type[]{typeof(LimitXDistLevelArrayDepInfo)};
        public Limit1LimitXDistLevelDepInfo(IDataDictionary info) : base((IParameter)info["Limit X Dist Level Limit1"],info,m_superiors)
        {
            m_limitXDistLevelLimit1 = info.SafeGet<IListParameter>("Limit X Dist Level Limit1");
            m_limitXDistLevel = info.SafeGet<IListParameterArray>("Limit X Dist Level");
        }
        /// <summary>
        /// Copies the list value of the scalar into element 0.
        /// </summary>
        public override void  FirstChange()
        {
            m_limitXDistLevel[0].Value = m_limitXDistLevelLimit1.Value;
        }
        public override void Adjust()
        {
            m_limitXDistLevelLimit1.Value = m_limitXDistLevel[0].Value;
        }
    }
    /// <summary>
    /// List-parameter mirror for "Limit X Prblty" element 0.
    /// </summary>
    public class Limit1LimitXPrbltyDepInfo : global::Common.DR.DataObjDepInfo
    {
        IListParameter m_limitXPrbltyLimit1;
        IListParameterArray m_limitXPrblty;
        static Type[] m_superiors = new Type[]{typeof(LimitXPrbltyArrayDepInfo)};
        public Limit1LimitXPrbltyDepInfo(IDataDictionary info) : base((IParameter)info["Limit X Prblty Limit1"],info,m_superiors)
        {
            m_limitXPrbltyLimit1 = info.SafeGet<IListParameter>("Limit X Prblty Limit1");
            m_limitXPrblty = info.SafeGet<IListParameterArray>("Limit X Prblty");
        }
        /// <summary>
        /// Scalar to element 0.
        /// </summary>
        public override void  FirstChange()
        {
            m_limitXPrblty[0].Value = m_limitXPrbltyLimit1.Value;
        }
        public override void Adjust()
        {
            m_limitXPrbltyLimit1.Value = m_limitXPrblty[0].Value;
        }
    }
    /// <summary>
    /// List-parameter mirror for "Limit Y Dist Level" element 0.
    /// </summary>
    public class Limit1LimitYDistLevelDepInfo : global::Common.DR.DataObjDepInfo
    {
        IListParameter m_limitYDistLevelLimit1;
        IListParameterArray m_limitYDistLevel;
        static Type[] m_superiors = new Type[]{typeof(LimitYDistLevelArrayDepInfo)};
        public Limit1LimitYDistLevelDepInfo(IDataDictionary info) : base((IParameter)info["Limit Y Dist Level Limit1"],info,m_superiors)
        {
            m_limitYDistLevelLimit1 = info.SafeGet<IListParameter>("Limit Y Dist Level Limit1");
            m_limitYDistLevel = info.SafeGet<IListParameterArray>("Limit Y Dist Level");
        }
        /// <summary>
        /// Scalar to element 0.
        /// </summary>
        public override void FirstChange()
        {
            m_limitYDistLevel[0].Value = m_limitYDistLevelLimit1.Value;
        }
        public override void Adjust()
        {
            m_limitYDistLevelLimit1.Value = m_limitYDistLevel[0].Value;
        }
    }
    /// <summary>
    /// List-parameter mirror for "Limit Y Prblty" element 0.
    /// </summary>
    public class Limit1LimitYPrbltyDepInfo : global::Common.DR.DataObjDepInfo
    {
        IListParameter m_limitYPrbltyLimit1;
        IListParameterArray m_limitYPrblty;
        static Type[] m_superiors = new Type[]{typeof(LimitYPrbltyArrayDepInfo)};
        public Limit1LimitYPrbltyDepInfo(IDataDictionary info) : base((IParameter)info["Limit Y Prblty Limit1"],info,m_superiors)
        {
            m_limitYPrbltyLimit1 = info.SafeGet<IListParameter>("Limit Y Prblty Limit1");
            m_limitYPrblty = info.SafeGet<IListParameterArray>("Limit Y Prblty");
        }
        /// <summary>
        /// Scalar to element 0.
        /// </summary>
        public override void FirstChange()
        {
            m_limitYPrblty[0].Value = m_limitYPrbltyLimit1.Value;
        }
        public override void Adjust()
        {
            m_limitYPrbltyLimit1.Value = m_limitYPrblty[0].Value;
        }
    }
        /// <summary>
        /// Trace
        /// </summary>
    public class Limit1TraceDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// The scalar's key is "Limit Trace Limit1", but the array's key is "Limit Trace Type".
        /// Both this class and LimitTraceArrayDepInfo must use that array key.
        /// </summary>
        IEnumParameter m_limitTraceLimit1;
        IEnumParameterArray m_limitTrace;
        static Type[] m_superiors = new Type[]{typeof(LimitTraceArrayDepInfo)};
        public Limit1TraceDepInfo(IDataDictionary info) : base((IParameter)info["Limit Trace Limit1"],info,m_superiors)
        {
            m_limitTraceLimit1 = info.SafeGet<IEnumParameter>("Limit Trace Limit1");
            m_limitTrace = info.SafeGet<IEnumParameterArray>("Limit Trace Type");
        }
        /// <summary>
        /// Scalar to element 0 of "Limit Trace Type".
        /// </summary>
        public override void FirstChange()
        {
            m_limitTrace[0].Value = m_limitTraceLimit1.Value;
        }
        public override void Adjust()
        {
            m_limitTraceLimit1.Value = m_limitTrace[0].Value;
        }
    }
    /// <summary>
    /// Rule for the whole "LimitDisplay" array, which every Limit1DisplayDepInfo names as a
    /// superior.
    /// </summary>
    public class LimitDisplayArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IBooleanParameterArray m_limitDisplay;
        IDataDictionary m_info;
        /// <summary>
        /// Superiors named by string, not by type, unlike the Limit1 classes.
        /// </summary>
        static string[] m_sups = new string[]{"PerMHzState"};
        public LimitDisplayArrayDepInfo(IDataDictionary info) : base(info, "LimitDisplay", m_sups, "LimitDisplayArrayDepInfo")
        {
            m_limitDisplay = info.SafeGet<IBooleanParameterArray>("LimitDisplay");
            m_info = info;
        }
        /// <summary>
        /// Scans elements 0 to LIMIT_NUM - 1 and keeps reset true only if none is displayed. For
        /// example, with all elements false the "Reset Exceeded Limit" action runs; one true
        /// element skips it. The loop does not stop at the first true element, but the outcome is
        /// the same.
        /// </summary>
        public override void FirstChange()
        {
            bool reset = true;
            for (int i = 0; i < ApdMeasurement.LIMIT_NUM; i++)
            {
                if(m_limitDisplay[i].Value)
                    reset = false;
            }
            if (reset)
            {
                ImmediateAction reflimit = m_info.SafeGet<ImmediateAction>("Reset Exceeded Limit");
                // Skips the call when the action is null or has no delegate. The delegate is
                // invoked with an empty argument list.
                if(reflimit != null && reflimit.CallbackDelegate != null)
                    reflimit.CallbackDelegate.DynamicInvoke(new object[] { });
            }
        }
        public override void Adjust() 
        {
            // Hands the base class's _data dictionary to PerMHzUtilities; the shown code does not
            // reveal the swap condition.
            PerMHzUtilities.SwapApdLimitsIfNeeded(_data);
        }
    }
    /// <summary>
    /// This and the following wrappers only bind a dep info to one array parameter. This gives the
    /// Limit1 classes a type to list as their superior.
    /// </summary>
    public class APDMethodArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public APDMethodArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["APD Method"])){}
    }
    public class DistLevelAtPrbltyArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public DistLevelAtPrbltyArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Dist Level At Prblty"])) { }
    }
    public class PrbltyAtDistLevelArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public PrbltyAtDistLevelArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Prblty At Dist Level"])) { }
    }
    public class LimitXDistLevelArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public LimitXDistLevelArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Limit X Dist Level"])) { }
    }
    public class LimitXPrbltyArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public LimitXPrbltyArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Limit X Prblty"])) { }
    }
    public class LimitYDistLevelArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public LimitYDistLevelArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Limit Y Dist Level"])) { }
    }
    public class LimitYPrbltyArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public LimitYPrbltyArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Limit Y Prblty"])) { }
    }
    /// <summary>
    /// Must use "Limit Trace Type" to match the key Limit1TraceDepInfo reads.
    /// </summary>
    public class LimitTraceArrayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        public LimitTraceArrayDepInfo(IDataDictionary info) : base((IParameterArray)(info["Limit Trace Type"])) { }
    }

        /// <summary>
        /// When array changes display array
        /// </summary>
    public class DistLvlAtPrbltyEnumDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        /// <summary>
        /// Enum array whose entries are translated into "Dist Level At Prblty Value" at the same
        /// index.
        /// </summary>
        IEnumParameterArray m_distLevelAtPrblty;
        IDoubleParameterArray m_distLevelAtPrbltyVal;
        public DistLvlAtPrbltyEnumDepInfo(IDataDictionary info) : base((IParameterArray)(info["Dist Level At Prblty"]))
        {
            m_distLevelAtPrblty = info.SafeGet<IEnumParameterArray>("Dist Level At Prblty");
            m_distLevelAtPrbltyVal = info.SafeGet<IDoubleParameterArray>("Dist Level At Prblty Value");
        }
        /// <summary>
        /// Only the element that changed is translated. NegOne gives 0.1, and each later member
        /// divides by ten, down to NegSeven giving 0.0000001. An enum value outside these seven
        /// leaves the decimal untouched.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            // The stored value is cast to Probability, so the switch below matches against that
            // enum.
            Probability val = (Probability)m_distLevelAtPrblty[indexThatChanged].Value;
            switch( val )
            {
            case Probability.NegOne:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.1;
                break;
            case Probability.NegTwo:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.01;
                break;
            case Probability.NegThree:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.001;
                break;
            case Probability.NegFour:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.0001;
                break;
            case Probability.NegFive:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.00001;
                break;
            case Probability.NegSix:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.000001;
                break;
            case Probability.NegSeven:
                m_distLevelAtPrbltyVal[indexThatChanged].Value = 0.0000001;
                break;
            }
        }
    }
        /// <summary>
        /// When Level changes
        /// </summary>
    public class DistLvlAtPrbltyValueDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        /// <summary>
        /// Works on the same two arrays as DistLvlAtPrbltyEnumDepInfo, but is driven by the decimal
        /// array.
        /// </summary>
        IEnumParameterArray m_distLevelAtPrblty;
        IDoubleParameterArray m_distLevelAtPrbltyVal;
        public DistLvlAtPrbltyValueDepInfo(IDataDictionary info) : base((IParameterArray)(info["Dist Level At Prblty Value"]))
        {
            m_distLevelAtPrblty = info.SafeGet<IEnumParameterArray>("Dist Level At Prblty");
            m_distLevelAtPrbltyVal = info.SafeGet<IDoubleParameterArray>("Dist Level At Prblty Value");
        }
        /// <summary>
        /// Reverse of the enum rule, using exact double equality. 0.001 sets NegThree. A value such
        /// as 0.005 matches no branch and leaves the enum unchanged. Because both rules use the
        /// same literals, a value written by the enum rule maps back to the same enum member.
        /// </summary>
        public override void ElementChanged(int indexThatChanged)
        {
            if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.1)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegOne;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.01)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegTwo;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.001)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegThree;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.0001)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegFour;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.00001)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegFive;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.000001)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegSix;
            else if (m_distLevelAtPrbltyVal[indexThatChanged].Value == 0.0000001)
                m_distLevelAtPrblty[indexThatChanged].Value = Probability.NegSeven;
        }
    }
        /// <summary>
        /// When sort signal by changes adjust
        /// </summary>
    public class SortSignalByDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// No hook is overridden; the constructor only calls ConnectDataTouchedEvent. The type also
        /// serves as a superior of AutoSortDepInfo.
        /// </summary>
        public SortSignalByDepInfo(IDataDictionary info) : base((IParameter)info["Sort Signal By"], info)
        {
            this.ConnectDataTouchedEvent();
        }
    }
        /// <summary>
        /// When order changes adjust
        /// </summary>
    public class SortOrderDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Same as SortSignalByDepInfo, but for "Sort Order"; also listed as an AutoSortDepInfo
        /// superior.
        /// </summary>
        public SortOrderDepInfo(IDataDictionary info) : base((IParameter)info["Sort Order"], info)
        {
            this.ConnectDataTouchedEvent();
        }
    }

        /// <summary>
        /// When auto sort changes adjust
        /// </summary>
    public class AutoSortDepInfo : global::Common.DR.DataObjDepInfo
    {
        /// <summary>
        /// Both sort-setting rules are superiors of the auto-sort rule.
        /// </summary>
        static Type[] m_superiors = new Type[]{typeof(SortSignalByDepInfo),typeof(SortOrderDepInfo)};
        IBooleanParameter m_autoSort;
        ImmediateAction action;
        /// <summary>
        /// This base constructor takes no dictionary, so _data is assigned by hand before the
        /// SafeGet calls.
        /// </summary>
        public AutoSortDepInfo(IDataDictionary info) : base((IParameter)info["Auto Sort"], m_superiors)
        {
            _data = info;
            m_autoSort = _data.SafeGet<IBooleanParameter>("Auto Sort");
            action = _data.SafeGet<ImmediateAction>("PerformSorting");
        }
        /// <summary>
        /// Sorts at the first change only while Auto Sort is on.
        /// </summary>
        public override void FirstChange()
        {
            if (m_autoSort.Value)
                action.CallbackDelegate.DynamicInvoke(new object[] { });
        }
        /// <summary>
        /// The order is base.Adjust, then force Auto Sort on, then sort. Any adjustment, such as a
        /// changed sort key, turns Auto Sort back on and runs "PerformSorting" once.
        /// </summary>
        public override void Adjust()
        {
            base.Adjust();
            if (!m_autoSort.Value)
                m_autoSort.Value = true;
            action.CallbackDelegate.DynamicInvoke(new object[] { });
        }
    }

    public class ApdAnalogOutDepInfo : AnalogOutDepInfo.ActionEngine
    {
        /// <summary>
        /// Public static list of extra superior types; it links this rule to
        /// AnalogOutDemodTypeDepInfo.
        /// </summary>
        public static readonly Type[] AdditionalSuperiors = new Type[] {
                typeof(AnalogOutDemodTypeDepInfo)};

        IEnumParameter m_demodType;

        public ApdAnalogOutDepInfo(IDataDictionary data)
            : base(data)
        {
            // The as cast gives null if "DemodType" is not an IEnumParameter.
            m_demodType = data["DemodType"] as IEnumParameter;
        }

        /// <summary>
        /// Sets AutoModeDefault before calling base.Adjust, so the base works with the new default.
        /// FmVideo selects FmDemod; every other demod type selects CwWave.
        /// </summary>
        public override void Adjust()
        {
            DemodType demodType = (DemodType)m_demodType.Value;

            if (demodType == DemodType.FmVideo)
                AutoModeDefault = AnalogOutMode.FmDemod;
            else
                AutoModeDefault = AnalogOutMode.CwWave;

            base.Adjust();
        }
    }
    /// <summary>
    /// Adds only the same extra superior as ApdAnalogOutDepInfo; all behaviour comes from the base
    /// engine.
    /// </summary>
    public class ApdAnalogOutConflictDepInfo : AnalogOutConflictDepInfo.ActionEngine
    {
        public static readonly Type[] AdditionalSuperiors = new Type[] {
                typeof(AnalogOutDemodTypeDepInfo)};

        public ApdAnalogOutConflictDepInfo(IDataDictionary data)
            : base(data)
        {
        }
    }

    /// <summary>
    /// Combined IF class derived to support combinedIF helper file
    /// </summary>
    public class ApdCombinedIfOutDepInfo : CombinedIfOutDepInfo
    {
        ApdMeasurement m_meas;

        /// <summary>
        /// Constructor
        /// </summary>
        public ApdCombinedIfOutDepInfo(IMeasurement meas)
            : base(meas)
        {
            // The cast throws unless meas is an ApdMeasurement.
            m_meas = (ApdMeasurement)meas;
        }

        /// <summary>
        /// FirstChange simply calls the combined IF first change after updating
        /// data dependent setups
        /// </summary>
        public override void FirstChange()
        {
            // The measurement is aborted and restarted before the base first-change logic runs.
            m_meas.AbortAndRestart();
            base.FirstChange();
        }
    }
    /// <summary>
    /// A dependency just to get events from the app.
    /// </summary>
    public class PresetEventDepInfo : global::Common.DR.DependencyInfo
    {
        /// <summary>
        /// Registers OnChanged for Names.EventPresetted on the measurement's parent application.
        /// </summary>
        public PresetEventDepInfo(MeasurementBase meas, EventConnectionManager eventsManager)
        {
            eventsManager.Add(meas.ParentApplication, new EventHandler(OnChanged), Names.EventPresetted);
        }
        /// <summary>
        /// The same registration, given the application directly instead of through a measurement.
        /// </summary>
        public PresetEventDepInfo(IApplication app, EventConnectionManager eventsManager)
        {
            eventsManager.Add(app, new EventHandler(OnChanged), Names.EventPresetted);
        }
    }
        /// <summary>
        /// TraceDisplayDepInfo to update Max Hold if trace display is turned on
        /// </summary>
    public class TraceDisplayDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IBooleanParameterArray m_traceDisplay;
        ImmediateAction m_resetExceededLimit;
		    /// <summary>
		    /// CenterFreqDepInfo is named as the only superior of this rule.
		    /// </summary>
		    static Type[] m_superiors = new Type[]{typeof(CenterFreqDepInfo)};
        public TraceDisplayDepInfo(IDataDictionary info) : base((IParameterArray)(IBooleanParameterArray)(info["Trace Display"]), info, m_superiors)
        {
            m_traceDisplay = info.SafeGet<IBooleanParameterArray>("Trace Display");
            m_resetExceededLimit = info.SafeGet<ImmediateAction>("Reset Exceeded Limit");
        }
        /// <summary>
        /// Acts only on element 2 of "Trace Display", so the array must have at least three
        /// elements. When that element is true, the "Reset Exceeded Limit" action is invoked, if
        /// present; changes to other elements do nothing here.
        /// </summary>
        public override void Adjust()
        {
            //Currently, the Max Hold trace is the least significant trace
            //therefore when it gets turned on, signal may not be statified.
            //In this case, signal must be reset.

            //This is because Max Hold trace can only be  turned on during post measure
			      //Reset exceeded limits should fire during Max Hold turned on to accumulate
            if (m_traceDisplay[2].Value) 
            {
                if (m_resetExceededLimit != null && m_resetExceededLimit.CallbackDelegate != null)
                    m_resetExceededLimit.CallbackDelegate.DynamicInvoke(new object[] { });
            }
        }
    }
    /// <summary>
    /// TraceUpdateDepInfo
    /// </summary>
    public class TraceUpdateDepInfo : global::Common.DR.ParameterArrayDepInfo
    {
        IBooleanParameterArray m_traceDisplay;
        IBooleanParameterArray m_traceUpdate;
        /// <summary>
        /// An empty superiors list, so this rule names no other rule as superior.
        /// </summary>
        static Type[] m_superiors = new Type[]{};
        public TraceUpdateDepInfo(IDataDictionary info) : base((IParameterArray)(IBooleanParameterArray)(info["Trace Update"]), info, m_superiors)
        {
            m_traceDisplay = info.SafeGet<IBooleanParameterArray>("Trace Display");
            m_traceUpdate = info.SafeGet<IBooleanParameterArray>("Trace Update");
        }
        /// <summary>
        /// Only a true Trace Update forces the display on at the same index. For example, setting
        /// update[1] true sets display[1] true, while setting it false leaves display[1] as it was.
        /// </summary>
        public override void ElementFirstChanged(int indexThatChanged)
        {
            if (m_traceUpdate[indexThatChanged].Value)
                m_traceDisplay[indexThatChanged].Value = true;
        }
    }
}
