using System;
using System.Collections.Generic;
using System.Linq;
using Keysight.SA.Data;
using PDep = Common.DR;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Application;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// The following 8 DepInfos are all for exceptions cases where they both need to do adjusts
    /// and use some custom things (Such as force off) to undo the resolveFrequency. Don't think we 
    /// actually have to have them be the same class. 
    /// </summary>
    public class StartDepInfoBase : NFDataObjDepInfo
    {
        IFrequencyParameter _startFrequency;
        IFrequencyParameter _stopFrequency;
        IFrequencyParameter _span;
        IEnumParameter _dut;
        IEnumParameter _freqContext;
        protected FrequencyContext _paramContext = FrequencyContext.RF;

        public StartDepInfoBase(IDataDictionary info, string startFreqParamKey, string stopFreqParamKey, string spanParamKey)
            : base(info[startFreqParamKey], info, null, false, true)
        {
            _startFrequency = info.SafeGet<IFrequencyParameter>(startFreqParamKey);
            _stopFrequency = info.SafeGet<IFrequencyParameter>(stopFreqParamKey);
            _span = info.SafeGet<IFrequencyParameter>(spanParamKey);
            _dut = info.SafeGet<IEnumParameter>(NameStrings.DUT);
            _freqContext = info.SafeGet<IEnumParameter>(NameStrings.Context);
        }

        /// <summary>
        /// Applies the incoming start, evens up an odd start-to-stop distance by 1 Hz toward the
        /// span, and then clamps stop to keep span within limits.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            _startFrequency.Value = (double)_externalObj.Value;
            double stopFreq = _stopFrequency.Value;
            // Truncated to whole hertz, so the parity test only looks at the integer part.
            long span = (long)(stopFreq - _startFrequency.Value);

            if (span / 2 * 2 != span) //odd
            {
                if (span < _span.Value)
                {
                    _stopFrequency.Value = stopFreq - 1.0;
                }
                else if (span > _span.Value)
                {
                    _stopFrequency.Value = stopFreq + 1.0;
                }
            }

            // For a source calibrator working outside this parameter's context, start may sit
            // above stop. Only the minimum span is kept, in either direction, and the maximum is
            // not checked.
            if ((DUTTypes)_dut.Value == DUTTypes.SourceCalibrator &&
                (FrequencyContext)_freqContext.Value != _paramContext)
            {
                if (_stopFrequency.Value - _startFrequency.Value < _span.MinValue &&
                    _stopFrequency.Value - _startFrequency.Value >= 0.0)
                {
                    _stopFrequency.Value = _startFrequency.Value + _span.MinValue;
                }
                else if (_startFrequency.Value - _stopFrequency.Value < _span.MinValue &&
                    _startFrequency.Value - _stopFrequency.Value > 0.0)
                {
                    _stopFrequency.Value = _startFrequency.Value - _span.MinValue;
                }
            }
            else
            {
                // Otherwise stop is moved so that stop minus start lies within [span.MinValue,
                // span.MaxValue]. For example, start 1e9 with min span 10 and stop 1e9 gives stop
                // 1e9+10.
                if (_stopFrequency.Value - _startFrequency.Value < _span.MinValue)
                {
                    _stopFrequency.Value = _startFrequency.Value + _span.MinValue;
                }
                else if (_stopFrequency.Value - _startFrequency.Value > _span.MaxValue)
                {
                    _stopFrequency.Value = _startFrequency.Value + _span.MaxValue;
                }
            }
        }
    }

    public class StopDepInfoBase : NFDataObjDepInfo
    {
        IFrequencyParameter _startFrequency;
        IFrequencyParameter _stopFrequency;
        IFrequencyParameter _span;
        IEnumParameter _dut;
        IEnumParameter _freqContext;
        protected FrequencyContext _paramContext = FrequencyContext.RF;

        public StopDepInfoBase(IDataDictionary info, string startFreqParamKey, string stopFreqParamKey, string spanParamKey)
            : base(info[stopFreqParamKey], info, null, false, true)
        {
            _startFrequency = info.SafeGet<IFrequencyParameter>(startFreqParamKey);
            _stopFrequency = info.SafeGet<IFrequencyParameter>(stopFreqParamKey);
            _span = info.SafeGet<IFrequencyParameter>(spanParamKey);
            _dut = info.SafeGet<IEnumParameter>(NameStrings.DUT);
            _freqContext = info.SafeGet<IEnumParameter>(NameStrings.Context);
        }

        /// <summary>
        /// Mirror of StartDepInfoBase. The incoming stop is kept, and start is the value that
        /// moves.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            _stopFrequency.Value = (double)_externalObj.Value;
            double startFreq = _startFrequency.Value;
            long span = (long)(_stopFrequency.Value - startFreq);

            if (span / 2 * 2 != span) //odd
            {
                if (span < _span.Value)
                {
                    _startFrequency.Value = startFreq + 1.0;
                }
                else if (span > _span.Value)
                {
                    _startFrequency.Value = startFreq - 1.0;
                }
            }

            if ((DUTTypes)_dut.Value == DUTTypes.SourceCalibrator &&
                (FrequencyContext)_freqContext.Value != _paramContext)
            {
                if (_stopFrequency.Value - _startFrequency.Value < _span.MinValue &&
                    _stopFrequency.Value - _startFrequency.Value >= 0.0)
                {
                    _startFrequency.Value = _stopFrequency.Value - _span.MinValue;
                }
                else if (_startFrequency.Value - _stopFrequency.Value < _span.MinValue &&
                    _startFrequency.Value - _stopFrequency.Value > 0.0)
                {
                    _startFrequency.Value = _stopFrequency.Value + _span.MinValue;
                }
            }
            else
            {
                if (_stopFrequency.Value - _startFrequency.Value < _span.MinValue)
                {
                    _startFrequency.Value = _stopFrequency.Value - _span.MinValue;
                }
                else if (_stopFrequency.Value - _startFrequency.Value > _span.MaxValue)
                {
                    _startFrequency.Value = _stopFrequency.Value - _span.MaxValue;
                }
            }
        }
    }
    /// <summary>
    /// Represents a dependency on the FrequencyMode Parameter. This DepInfo was added
    /// to take care of any housekeeping actions that need to be done when Frequencyode is changed.
    /// </summary>
    public class FrequencyModeDepInfo : NFDataObjDepInfo
    {
        static System.Type[] m_superiors = new System.Type[] { typeof(LayoutDepInfo) };

        IListParameter m_UserFrequencyList; //whose list should we shove when in freqMode List?
        NoiseFigureMeasurement m_TheMeas;

        public FrequencyModeDepInfo(IDataDictionary info, IMeasurement theMeas)
            : base(info[NameStrings.FrequencyMode], info, m_superiors, true, true)
        {
            m_UserFrequencyList = _data.SafeGet<IListParameter>(NameStrings.UserFrequencyList);
            m_TheMeas = (NoiseFigureMeasurement)theMeas;
        }

        public override void FirstChange()
        {
            // Base first-change handling runs before the list copy below.
            base.FirstChange();

            // When user switches to freqmode list, we want to give an "edit list" experience
            // we do that by moving the current user list to the rf,lo, or if.
            if ((NoiseFigureEnums.FreqMode)_externalObj.Value == NoiseFigureEnums.FreqMode.List)
            {
                //MeasFrequencyList is no longer the same variable as UserFrequencyList.
                //We just need to need to switch the value of MeasFrequencyList to the UserFrequencyList.
                NoiseFigureFunctions.GetCurrentFrequencyList(_data).Value = 
                    new ListValue(m_UserFrequencyList.Value.ToArray());
            }
        }

        public override void Adjust()
        {
            base.Adjust();
            // A null instigator means no dependency pass is driving this, and OnChanged already
            // notifies in that case.
            if (_dependencyResolver.Instigator != null)
            {
                m_TheMeas.DoFrequencyModeChanged();
            }
        }

        /// <summary>
        /// Responds to changes of the FrequencyMode Parameter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnChanged(object sender, EventArgs e)
        {
            base.OnChanged(sender, e);

            m_TheMeas.DoFrequencyModeChanged();
        }
    }

    public class RFFrequencyListDepInfo : NFDataObjDepInfo
    {
        public RFFrequencyListDepInfo(IDataDictionary info)
            : base(info[NameStrings.RFFrequencyList], info, null, false, true)
        {
        }
    }

    public class LOFrequencyListDepInfo : NFDataObjDepInfo
    {
        public LOFrequencyListDepInfo(IDataDictionary info)
            : base(info[NameStrings.LOFrequencyList], info, null, false, true)
        {
        }
    }

    public class IFFrequencyListDepInfo : NFDataObjDepInfo
    {
        public IFFrequencyListDepInfo(IDataDictionary info)
            : base(info[NameStrings.IFFrequencyList], info, null, false, true)
        {
        }
    }

    /// <summary> 
    /// This class is what allows a supplied list to be truncated depending up frequency resolution.
    /// It is the MeasFrequency. RF, LO, IF just have pointers to this
    /// and defer on Adjusting. If there is a complex list supplied in RF, the 
    /// LO or IF as well as MeasFrequency need to be truncated.
    /// </summary> 
    public class MeasFrequencyListDepInfo : NFDataObjDepInfo
    {
        private IMessageService m_messageService;
        private double m_PreampRange;
        System.Collections.Hashtable m_PlatformDB;
        public MeasFrequencyListDepInfo(IDataDictionary info)
            : base(info.SafeGet<IListParameter>(NameStrings.MeasFreqList), info, null, true, false)
        {
            m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
            m_PlatformDB = info.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            // When the platform database has no preamp maximum, the range is 0, so any positive
            // frequency counts as out of range.
            if (m_PlatformDB[NameStrings.PreampMaxFreq] != null)
            {
                m_PreampRange = (double)m_PlatformDB[NameStrings.PreampMaxFreq];
            }
            else
            {
                m_PreampRange = 0;
            }
        }
        public override void OnChanged(object sender, System.EventArgs e)
        {
            base.OnChanged(sender, e);
            Keysight.Ccl.Api.UI.ListValue lv = ((IListParameter)_externalObj).Value;

            //We want to pop up a pop up if we are measuring above the preamp range and still have a preamp
            //If we are commanded to go above that range, remove the preamp and post a warning
            if (lv.Length > 0)
            {
                // Treats the last entry as the highest frequency, which holds only if the list is
                // sorted ascending.
                double highFreq = (double)lv[lv.Length - 1];
                // Warns only when a preamp exists but does not cover the full range. The list
                // itself is not changed here.
                if ((NoiseFigureFunctions.IsPreampExist(_data) == true) && (NoiseFigureFunctions.IsPreampFullRange(_data) == false))
                {
                    if (highFreq > m_PreampRange)
                    {
                        m_messageService.PostWarningMsg(ScpiStatusNumber.Hardware_Missing,
                        NoiseFigureResources.MeasOutsidePreampRange);
                    }
                }
            }

        }
    }

    /// <summary>
    /// this class is used by rf, lo and if user list and the meas list. All this class does is
    /// clamps and removes duplicates in a supplied list. Then we let the super classes do whatever they normally do.
    /// </summary>
    public abstract class CustomerFreqListDepInfoBase : NFDataObjDepInfo
    {
        protected bool _checkFreqContext = false;
        protected FrequencyContext _expectedFreqContext;
        IEnumParameter _freqContext;
        IEnumParameter _freqMode;

        protected CustomerFreqListDepInfoBase(object parameter, IDataDictionary info)
            : base(parameter, info, null, true, true)
        {
            _checkFreqContext = false;
            _freqContext = info.SafeGet<IEnumParameter>(NameStrings.Context);
            _freqMode = info.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
        }

        /// <summary>
        /// Clamps every entry into [1e4, 3.25e11] Hz, then removes duplicates only in List mode
        /// and, where context checking is on, only in the expected context.
        /// </summary>
        public override void FirstChange()
        {
            base.FirstChange();
            double[] values = (double[])((IListParameter)_externalObj).Value.ToArray();
            bool adjust = false;
            for (int i = 0; i < values.Length; i++)
            {
                if (values[i] > 3.25e11)
                {
                    values[i] = 3.25e11;
                    adjust = true;
                }
                else if (values[i] < 10000.0)
                {
                    values[i] = 10000.0;
                    adjust = true;
                }
            }

            // Writes back only when something was clamped, which avoids a change event for a list
            // already in range.
            if (adjust)
            {
                ((IListParameter)_externalObj).Value = new ListValue(values);
            }

            bool doSort = true;
            if (_checkFreqContext && (FrequencyContext)_freqContext.Value != _expectedFreqContext)
            {
                doSort = false;
            }
            if ((NoiseFigureEnums.FreqMode)_freqMode.Value != NoiseFigureEnums.FreqMode.List)
            {
                doSort = false;
            }

            if (doSort)
            {
                IListParameter freq = (IListParameter)_externalObj;
                List<double> list = new List<double>();
                for (int i = 0; i < freq.Value.Length; i++)
                {
                    list.Add((double)freq.Value[i]);
                }
                // Distinct keeps first occurrences in their order and does no sorting. For
                // example, [2,1,2] becomes [2,1].
                List<double> values2 = list.Distinct().ToList();
                // Writes back only when duplicates were actually removed.
                if (values2.Count < list.Count)
                {
                    freq.Value = new ListValue(values2.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Unique DepInfo for the one custom list that is the base list that the MeasList, RF, LO and IF user
    /// lists all pull from. Responsible for doing some sorting and some housekeeping.
    /// </summary>
    public class UserFrequencyListDepInfo : CustomerFreqListDepInfoBase
    {
        IBooleanParameter m_MeasValid;
        IEnumParameter m_FrequencyMode;
        IEnumParameter m_DUT;


        public UserFrequencyListDepInfo(IDataDictionary info)
            : base(info[NameStrings.UserFrequencyList], info)
        {
            m_MeasValid = _data.SafeGet<IBooleanParameter>(NameStrings.MeasValid);
            m_FrequencyMode = _data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_DUT = _data.SafeGet<IEnumParameter>(NameStrings.DUT);
        }

        /// <summary>
        /// This sort and pop of the meas valid flag when the user list is empty is because
        /// the user list dependencies is not a obj/obj relationship. It is through a custom
        /// DepInfo. Therefore, we don't really get the kinds of end user experiences a 
        /// completely normal obj/obj relationship would give. This is better than nothing.
        /// </summary>
        public override void FirstChange()
        {
            // The base clamping and dedup run before the sort, so the sort works on the corrected
            // list.
            base.FirstChange();
            double[] userFreq = (double[])((IListParameter)_externalObj).Value.ToArray();
            if (userFreq.Length == 0)
            {
                // An empty list clears MeasValid and leaves the current frequency list unchanged.
                m_MeasValid.Value = false;
                return;
            }
            else
            {
                // Sorted ascending, so later readers can take the last entry as the highest
                // frequency.
                Array.Sort(userFreq);
                ListValue lv = new ListValue(userFreq);
                _externalObj.Value = lv;

                // The current measurement list follows the user list only in List mode and not for
                // a source calibrator.
                if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List &&
                    (DUTTypes)m_DUT.Value != DUTTypes.SourceCalibrator)
                {
                    NoiseFigureFunctions.GetCurrentFrequencyList(_data).Value = lv;
                }
            }
        }
    }

    public class RFUserFreqListDepInfo : CustomerFreqListDepInfoBase
    {
        public RFUserFreqListDepInfo(IDataDictionary info)
            : base(info[NameStrings.RFUserFreqList], info)
        {
            // These lists are deduplicated only while the context matches the RF, IF or LO context
            // set here.
            _checkFreqContext = true;
            _expectedFreqContext = FrequencyContext.RF;
        }
    }

    public class IFUserFreqListDepInfo : CustomerFreqListDepInfoBase
    {
        public IFUserFreqListDepInfo(IDataDictionary info)
            : base(info[NameStrings.IFUserFreqList], info)
        {
            _checkFreqContext = true;
            _expectedFreqContext = FrequencyContext.IF;
        }
    }

    public class LOUserFreqListDepInfo : CustomerFreqListDepInfoBase
    {
        public LOUserFreqListDepInfo(IDataDictionary info)
            : base(info[NameStrings.LOUserFreqList], info)
        {
            _checkFreqContext = true;
            _expectedFreqContext = FrequencyContext.LO;
        }
    }

    #region RF dependencies

    public class RFFixedDepInfo : NFDataObjDepInfo
    {
        public RFFixedDepInfo(IDataDictionary info)
            : base(info.SafeGet<IFrequencyParameter>(NameStrings.RFFixedFreq), info, null, false, true)
        {
        }
    }

    public class RFStartDepInfo : StartDepInfoBase
    {
        public RFStartDepInfo(IDataDictionary info)
            : base(info, NameStrings.RFFreqStart, NameStrings.RFFreqStop, NameStrings.RFSpan)
        {
            _paramContext = FrequencyContext.RF;
        }
    }

    public class RFStopDepInfo : StopDepInfoBase
    {
        public RFStopDepInfo(IDataDictionary info)
            : base(info, NameStrings.RFFreqStart, NameStrings.RFFreqStop, NameStrings.RFSpan)
        {
            _paramContext = FrequencyContext.RF;
        }
    }
    #endregion
}
