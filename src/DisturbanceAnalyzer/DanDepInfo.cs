using System;
using System.Collections;
using Common.DR;

using Agilent.Physics;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog.files.Common;
using BriroDor.Data;
using BriroDor.InstInterfaces;
using BriroDor.InternalSource;
using BriroDor.Types;
using BriroDor.Vsa;
using Keysight.Ccl.Api;
#if KS_CODE
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI.Scpi;
using ScpiCommand = Keysight.SA.Data.DeprecatedScpiAttribute;
#else
#endif
using Keysight.SA.Data;

namespace BriroDor.Measurements.DisturbanceAnalyzer
{
	#region Measurement related Dep Infos
	//Motherboard- change Adjust to adjust attenuation value
	public class AttenuationDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_attenAuto;
		private IAmplitudeParameter m_limit;
		private IEnumParameter m_rfInput;
		private double m_maxMechAtten;
		private double m_newAtten;

		public AttenuationDepInfo(IDataDictionary data)
			: base(data.SafeGet<IRelativeAmplitudeParameter>(NameStrings.Attenuation), data, m_superiors)
		{
            var database = _data.SafeGet<Hashtable>("PlatformDatabase");
			m_attenAuto = data.SafeGet<IBooleanParameter>(NameStrings.AttenuationState);
			m_limit = data.SafeGet<IAmplitudeParameter>(NameStrings.Limit);
			m_maxMechAtten = (double)database["MaxMechAttenuation"];
			m_rfInput = data.SafeGet<IEnumParameter>("RF Input Port");
            UpdateAttenValue();
        }

        public override void FirstChange()
		{
			base.FirstChange();
			m_attenAuto.Value = false;
		}

		public override void Adjust()
		{
			base.Adjust();
            UpdateAttenValue();
		}

        private void UpdateAttenValue()
        {
            if (m_attenAuto.Value) 
            {
                double inputOffset = (RfInputPort)m_rfInput.Value == RfInputPort.Port2 ? 10.0 : 0;
                m_newAtten = 82.0 + m_limit.Value - inputOffset;
                base.ExternalObject.Value = Math.Min(m_maxMechAtten, m_newAtten);
            }
        }

        private static Type[] m_superiors =
			new Type[] { typeof(LimitDepInfo), typeof(AttenAutoDepInfo), typeof(RFInputPortDepInfo) };
	}

	public class AttenAutoDepInfo : DataObjDepInfo
	{
		public AttenAutoDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>(NameStrings.AttenuationState), data, m_superiors)
		{
		}
		private static Type[] m_superiors = new Type[] { typeof(AttenuationDepInfo) };
	}

	public class FrequencyDepInfo : DataObjDepInfo
	{
		private IEnumParameter _frequencyEnums;

		public FrequencyDepInfo(IDataDictionary data)
			: base(data.SafeGet<IFrequencyParameter>(NameStrings.Frequency), data)
		{
			_frequencyEnums = data.SafeGet<IEnumParameter>(NameStrings.FrequencyRange);
		}

		public override void FirstChange()
		{
			_frequencyEnums.Value = FrequencyRange.MANUAL;
		}
	}

	public class DANCurrentCFMinMaxDepInfo : ActiveCFMinMaxDepInfo
	{
        private ISAResourceManager m_resources;
        private ISAResourceManagerFactory factory;
		public DANCurrentCFMinMaxDepInfo(IDataDictionary data) : base(data)
		{
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            m_resources = factory.GetResourceManager("EMIReceiver");
        }

		protected override void CurrentCFMinMaxChanged(double clipMin, double clipMax)
        {
           
            Hashtable _database = _dic.SafeGet<Hashtable>("PlatformDatabase");
            double maxFreqRangeP2 = (double)_database["RFPreselFreqRangePort2"];
            var freq = _dic.SafeGet<IFrequencyParameter>(NameStrings.Frequency);
            var rfInputPort = _dic.SafeGet<IEnumParameter>("RF Input Port");
           
            if ((RfInputPort)rfInputPort.Value ==RfInputPort.Port2 && freq.Value > maxFreqRangeP2)
            {
                var messageService = InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostErrorMsg(ScpiStatusNumber.SETTINGS_CONFLICT, m_resources.GetMessage("EMIReceiver.FreqGreater1GHzUnavailable"));
            }
            
       
            FreqAdjUtilities.SafeSetMinMaxValue(freq, clipMin, clipMax);
            
        }
    }

	public class AcqPointsDepInfo : DataObjDepInfo
	{
		public AcqPointsDepInfo(IDataDictionary data) :
			base(data.SafeGet<IIntParameter>(NameStrings.AcqPoints), data)
		{
		}
	}

	//Dep Info from Total Segment
	public class TotalSegmentDepInfo : DataObjDepInfo
	{
		private IDoubleParameter _danMaxDuration;
		private ITimeParameter _measTime;
		private IIntParameter _totalSegment;
        private DanMeasurement _meas;
		private static string[] _superior = new[] { typeof(MaxDurationDepInfo).Name };

        public TotalSegmentDepInfo(DanMeasurement meas, IDataDictionary data)
			: base(data.SafeGet<IIntParameter>(NameStrings.TotalSegment), data, _superior)
		{
			_danMaxDuration = _data.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration);
			_measTime = _data.SafeGet<ITimeParameter>(NameStrings.MeasTime);
			_totalSegment = _data.SafeGet<IIntParameter>(NameStrings.TotalSegment);
            _meas = meas;
		}
		public override void Adjust()
		{
			int tNum = (int)(_danMaxDuration.Value / _measTime.Value);
			if (_totalSegment.Value != tNum)
			{
				_totalSegment.Value = tNum;
			}
		}
	}
	#endregion

	#region SetupOnlyDepInfo
	public class SetupOnlyDepInfo: BriroDor.Measurements.SetupOnlyDepInfo
    {
        public SetupOnlyDepInfo(IMeasurement meas, IDataDictionary data) : base(meas, data)
        {
        }

        public override bool IsMeasRunning()
        {
            var start = _data.SafeGet<IBooleanParameter>(NameStrings.m_isStart);
            return start.Value;
        }
    }
    #endregion

	#region SignalList
	public class SortSignalsByDepInfo : DataObjDepInfo
	{
		private static string[] _superiors = new[] { typeof(SortByDepInfo).Name };
		private IEnumParameter _sortDisturbances;
		private IEnumParameter _sortBy;
		private IEnumParameter _sortByDet;

		public SortSignalsByDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>(NameStrings.SortDisturbances),
				   data,
				   _superiors)
		{
			ConnectDataTouchedEvent();
			_sortDisturbances = _data.SafeGet<EnumParameter>(NameStrings.SortDisturbances);
			_sortBy = _data.SafeGet<EnumParameter>("SortBy");
			_sortByDet = _data.SafeGet<EnumParameter>(NameStrings.SortByDetectorAmptd);
		}

		public override void Adjust()
		{
			switch ((DanListSortBy)_sortBy.Value)
			{
				case DanListSortBy.Duration:
					_sortDisturbances.Value = SortDisturbances.Duration;
					break;
				case DanListSortBy.Time:
					_sortDisturbances.Value = SortDisturbances.Time;
					break;
				case DanListSortBy.TypeOfDisturbance:
					_sortDisturbances.Value = SortDisturbances.TypeOfDisturbance;
					break;
				case DanListSortBy.PeakAmplitude:
					_sortDisturbances.Value = SortDisturbances.DetectorAmplitude;
					_sortByDet.Value = SelectDetector.Peak;
					break;
				case DanListSortBy.QpdAmplitude:
					_sortDisturbances.Value = SortDisturbances.DetectorAmplitude;
					_sortByDet.Value = SelectDetector.QuasiPeak;
					break;
			}
		}
	}

	public class SortByDetectorAmptdDepInfo : DataObjDepInfo
	{
		private IEnumParameter _sortDisturbances;

		public SortByDetectorAmptdDepInfo(IDataDictionary data)
			: base(data.SafeGet<IEnumParameter>(NameStrings.SortByDetectorAmptd), data)
		{
			ConnectDataTouchedEvent();
			_sortDisturbances = _data.SafeGet<EnumParameter>(NameStrings.SortDisturbances);
		}

		public override void FirstChange()
		{
			if ((SortDisturbances)_sortDisturbances.Value != SortDisturbances.DetectorAmplitude)
			{
				_sortDisturbances.Value = SortDisturbances.DetectorAmplitude;
			}
		}
	}

	public class SortOrderDepInfo : DataObjDepInfo
	{
		public SortOrderDepInfo(IDataDictionary data) 
			: base(data.SafeGet<IEnumParameter>(NameStrings.SortOrder),
				   data)
		{
			ConnectDataTouchedEvent();
		}
	}

	public class AutoSortDepInfo : DataObjDepInfo
	{
		private IBooleanParameter m_autoSort;
		private ImmediateAction action;
		private static Type[] m_superiors = new Type[]
			{
				typeof(SortSignalsByDepInfo),
				typeof(SortByDetectorAmptdDepInfo),
				typeof(SortOrderDepInfo),
				typeof(SortByDepInfo)
			};

		public AutoSortDepInfo(IDataDictionary data)
			: base(data.SafeGet<IBooleanParameter>(NameStrings.AutoSort), m_superiors)
		{
			_data = data;
			m_autoSort = data.SafeGet<IBooleanParameter>(NameStrings.AutoSort);
			action = _data.SafeGet<ImmediateAction>(NameStrings.PerformDistSorting);
		}

		public override void FirstChange()
		{
			if (m_autoSort.Value)
			{
				action.CallbackDelegate.DynamicInvoke();
			}
		}

		public override void Adjust()
		{
			base.Adjust();
			if (!m_autoSort.Value)
			{
				m_autoSort.Value = true;
			}
			action.CallbackDelegate.DynamicInvoke();
		}
	}

	public class SortByDepInfo : DataObjDepInfo
	{
		private static string[] _superiors = new[] { typeof(SortSignalsByDepInfo).Name, 
			typeof(SortByDetectorAmptdDepInfo).Name};
		private IEnumParameter _sortDisturbances;
		private IEnumParameter _sortBy;
		private IEnumParameter _sortByDet;

        public SortByDepInfo(IDataDictionary data)
            : base((EnumParameter)data["SortBy"],
                   data,
                   _superiors)
		{
			_sortDisturbances = _data.SafeGet<EnumParameter>(NameStrings.SortDisturbances);
			_sortBy = _data.SafeGet<EnumParameter>("SortBy");
			_sortByDet = _data.SafeGet<EnumParameter>(NameStrings.SortByDetectorAmptd);
		}

		public override void Adjust()
		{
			base.Adjust();
			if ((SortDisturbances)_sortDisturbances.Value == SortDisturbances.Time)
			{
				_sortBy.Value = DanListSortBy.Time;
			}
			else if ((SortDisturbances)_sortDisturbances.Value == SortDisturbances.Duration)
			{
				_sortBy.Value = DanListSortBy.Duration;
			}
			else if ((SortDisturbances)_sortDisturbances.Value == SortDisturbances.TypeOfDisturbance)
			{
				_sortBy.Value = DanListSortBy.TypeOfDisturbance;
			}
			else if ((SelectDetector)_sortByDet.Value == SelectDetector.Peak)
			{
                _sortBy.Value = DanListSortBy.PeakAmplitude;
			}
			else 
			{
				_sortBy.Value = DanListSortBy.QpdAmplitude;
			}
			
		}
	}
	#endregion

	#region Duration
	public class MaxDurationDepInfo : DataObjDepInfo
	{
		private static string[] m_superiors = new[] { typeof(HoursDepInfo).Name, typeof(MinutesDepInfo).Name, 
													  typeof(SecondsDepInfo).Name };
		private IIntParameter _hours, _minutes, _seconds;
		private IDoubleParameter _danMaxDuration;
        private IMessageService _messageService;

        public MaxDurationDepInfo(IDataDictionary data)
            : base(data.SafeGet<IDoubleParameter>(NameStrings.DanMaxDuration),
                   data,
                   m_superiors)
        {
            _hours = _data.SafeGet<IIntParameter>(NameStrings.Hours);
            _minutes = _data.SafeGet<IIntParameter>(NameStrings.Minutes);
            _seconds = _data.SafeGet<IIntParameter>(NameStrings.Seconds);
            _danMaxDuration = (IDoubleParameter)_externalObj;
            _messageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void Adjust()
        {
            bool greaterThanMax = (_hours.Value > 2 || ((_hours.Value == 2) && ((_minutes.Value > 0) || (_seconds.Value > 0))));
            if (greaterThanMax)
            {
                _messageService.PostErrorMsg(ScpiStatusNumber.DATA_OUT_OF_RANGE, CommonResources.GreaterThanOneHourNotSupported);
                _hours.Value = 2;
                _minutes.Value = 0;
                _seconds.Value = 0;
            }
            _danMaxDuration.Value = (_hours.Value * 3600 + _minutes.Value * 60 + _seconds.Value);
        }
    }

	public class HoursDepInfo : DataObjDepInfo
	{
        public HoursDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.Hours), data)
		{
		}
	}

	public class MinutesDepInfo : DataObjDepInfo
	{
        public MinutesDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.Minutes), data)
		{
		}
	}

	public class SecondsDepInfo : DataObjDepInfo
	{
        public SecondsDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.Seconds), data)
		{
		}
	}

	public class DurationDepInfo : DataObjDepInfo
	{
		private IDoubleParameter m_danMaxDuration;
		private ITimeOfDayParameter m_duration;

        public DurationDepInfo(IDataDictionary data)
            : base(data.SafeGet<ITimeOfDayParameter>(NameStrings.Duration), data)
		{
			m_danMaxDuration = _data[NameStrings.DanMaxDuration] as IDoubleParameter;
			m_duration = _data[NameStrings.Duration] as ITimeOfDayParameter;
		}
		public override void OnChanged(object sender, EventArgs e)
		{
			base.OnChanged(sender, e);
			var t = (int)m_duration.Value;
			var hours = t / 10000;
			var minutes = (t - hours * 10000) / 100;
			var seconds = (t - hours * 10000 - minutes * 100);
			m_danMaxDuration.Value = (hours * 3600) + (minutes * 60) + seconds;
		}
	}
	#endregion

    public class EmcStandardDepInfo : DataObjDepInfo
    {
        private IBooleanParameter m_rbwMode;
        private IEnumParameter m_presetEmcStd;

        public EmcStandardDepInfo(IDataDictionary info) : base((Parameter)info[Names.EmcStandard])
        {
            base._data = info;
            base.ConnectDataTouchedEvent();
            m_rbwMode = _data.SafeGet<IBooleanParameter>("RbwMode");
            m_presetEmcStd = _data.SafeGet<IEnumParameter>(Names.EmcStandardPresetTo);
        }

        public override void FirstChange()
        {
            this.CommonEmcStdChanges();
        }

        public override void Adjust()
        {
            DependencyInfo instigator = base._dependencyResolver.Instigator;
            if (instigator != null)
            {
                if (instigator is PresetEventDepInfo)
                {
                    base._externalObj.Value = (EmcStandard)m_presetEmcStd.Value;
                }
                base.Adjust();
                if ((StateHelpersBase.AnyEmiDetector(base._data) && (((EmcStandard)base._externalObj.Value) != EmcStandard.Cispr)))
                {
                    base._externalObj.Value = EmcStandard.Cispr;
                    this.CommonEmcStdChanges();
                }
            }
        }

        private void CommonEmcStdChanges()
        {
            EmcStandard standard = (EmcStandard)base._externalObj.Value;
            IBooleanParameter param = _data.SafeGet<IBooleanParameter>("Rbw ZspanMode");
            param.Value = m_rbwMode.Value;

            if(standard != EmcStandard.UserDefined)/* any of "CISPR 16-1 (Emi Only)", "MIL STD 461E", "MIL STD 461F", "MIL STD 461G"*/
            {   
                m_rbwMode.Enabled = true;
                m_rbwMode.Value = param.Value;
            }
            else if(standard == EmcStandard.UserDefined)
            {               
                /* to retain the RBW mode chanes in both Auto and Manual modes while switching back to User-defined         */
                param.Value = m_rbwMode.Value;
                m_rbwMode.Enabled = false;
            }
        }
    }
}
