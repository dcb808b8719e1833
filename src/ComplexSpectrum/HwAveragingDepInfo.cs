/*
 * Defines dependency handlers that keep the hardware averaging parameter's enabled state, and its
 * auto flag, consistent with the installed option, the current IF path, the sample rate and the
 * acquisition time. HwAveragingDepInfo recomputes the enabled state on first change, on each
 * Adjust and on preset. HwAveragingAutoDepInfo copies that enabled state onto the auto flag and
 * clears the flag when a trigger source change leaves averaging on without a Periodic source. The
 * three average wrappers only bind a named parameter to the base class.
 */
using System;
using Common.DR;
using BriroDor.Application;
using BriroDor.Serialize;
using Keysight.SA.Data;
using BriroDor.Types;
using BriroDor.InstInterfaces;
using BriroDor.Application.ResourceCatalog.files;

namespace BriroDor.Measurements.ComplexSpectrum
{
	/// <summary>
	/// Computes whether "HwAveraging" may be enabled, using a superiors list that covers the IF
	/// path, input port, IF BW, sample rate, window length and combined acquisition.
	/// </summary>
	public class HwAveragingDepInfo : DataObjDepInfo
	{
        private IIntParameter _HwAvg = null; // external data
        private IEnumParameter _TrigSource = null;
        private ITimeParameter _PeriodicTimerPeriod = null;
        private IFrequencyParameter _ifBw = null;

        private BriroDor.Utils.ActiveIFDatabase _activeIFDB = null;
        private AcqCombinedManager _acqCombinedMgr = null;

        public HwAveragingDepInfo(IDataDictionary data, AcqCombinedManager acqCombinedManager)
            : base((IParameter)data.SafeGet<IIntParameter>("HwAveraging"), data, _superiors)
        {
            // This is the same "HwAveraging" object the base constructor received, cast back to
            // its integer-parameter type.
            _HwAvg = _externalObj as IIntParameter;
            (_HwAvg as IScpiFactoryObject).EnabledChanged += new EventHandler(OnChanged);

            _TrigSource = data.SafeGet<IEnumParameter>("TriggerSource");
            _PeriodicTimerPeriod = data.SafeGet<ITimeParameter>("Periodic Timer Period");
            _ifBw = data.SafeGet<IFrequencyParameter>("SPEC_Pre-FFT BW");
            _activeIFDB = data.SafeGet<BriroDor.Utils.ActiveIFDatabase>("ActiveIFDB");
            _acqCombinedMgr = acqCombinedManager;

            (data as ISaveRecallable).Presetted += new EventHandler(OnData_Presetted);
        }

        /// <summary>
        /// On preset, the check reads the "SPEC_SampleRate" and "SPEC_SweepTime" parameters by
        /// name, whereas Adjust derives both values.
        /// </summary>
        void OnData_Presetted(object sender, EventArgs e)
        {
            (_HwAvg as IScpiFactoryObject).Enabled = HwAvgUtilities.CheckHwAvgCondition(_data, "SPEC_SampleRate", "SPEC_SweepTime") ? true : false;
        }

        public override void DisconnectEvents()
        {
            base.DisconnectEvents();
            (_HwAvg as IScpiFactoryObject).EnabledChanged -= new EventHandler(OnChanged);
        }

        private static Type[] _superiors = new Type[]
        {
            typeof(IFPathSelectionDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(IFBwDepInfo),
            typeof(SampleRateDepInfo),
            typeof(WindowLengthInPointsDepInfo),
            typeof(WindowLengthInTimeDepInfo),
            typeof(AcqCombinedDepInfo)
        };

        /// <summary>
        /// Without the vector-averaging option, an error is posted and the method returns early.
        /// Otherwise the parameter is enabled only if the current IF path has a digitizer and the
        /// averaging condition holds.
        /// </summary>
        public override void FirstChange()
        {
            if (!IFPathStateHelpers.IsHWVectorAverageAvailable)
            {
                IFPathStateHelpers.PostErrorMsg_HwMissingOptionNotInstalled();

                if ((_HwAvg as IScpiFactoryObject).Enabled == true)
                {
                    // The value goes back to its default before the parameter is disabled, so a
                    // disabled parameter never keeps a non-default count.
                    _HwAvg.Value = _HwAvg.DefaultValue;
                    (_HwAvg as IScpiFactoryObject).Enabled = false;
                }

                return;
            }

            if (_activeIFDB.IsFeatureAvailableForCurrentPath(BriroDor.Utils.ActiveIFDatabase.AvailableFeatures.DIGITIZER) == false)
            {
                (_HwAvg as IScpiFactoryObject).Enabled = false;
            }
            else
            {
                (_HwAvg as IScpiFactoryObject).Enabled = HwAvgUtilities.CheckHwAvgCondition(_data, "SPEC_SampleRate", "SPEC_SweepTime") ? true : false; 
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            double acqTime = _acqCombinedMgr.AcqTime;
            // The sample rate is derived from the current pre-FFT BW through the active IF
            // database rather than read from a sample-rate parameter.
            double sampleRate = IFBwUtilities.GetSampleRateFromIFBW(_activeIFDB, _ifBw.Value);
            // The && chain short-circuits, so CheckHwAvgCondition runs only when the option and
            // the digitizer are both available.
            bool enable = IFPathStateHelpers.IsHWVectorAverageAvailable
                && _activeIFDB.IsFeatureAvailableForCurrentPath(BriroDor.Utils.ActiveIFDatabase.AvailableFeatures.DIGITIZER)
                && HwAvgUtilities.CheckHwAvgCondition(_data, sampleRate, acqTime);

            // The advisory is posted only when averaging is on and is about to be disabled;
            // Enabled is assigned in every case.
            if (HwAvgUtilities.IsHwAvgOn(_data) == true && enable == false)
            {
                // Post advisory message
                IMessageService messageService = BriroDor.InstInterfaces.InstrumentServiceProvider.GetService<IMessageService>();
                messageService.PostAdvisoryMsg(ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.Average_Disabled_SweepTimeAndTriggerSource));
            }
            (_HwAvg as IScpiFactoryObject).Enabled = enable;
        }
	}

    /// <summary>
    /// Manages "HwAveragingAuto", listing HwAveragingDepInfo among its superiors because Adjust
    /// copies that parameter's enabled state.
    /// </summary>
    public class HwAveragingAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _HwAvgAuto = null; // external data
        private IIntParameter _HwAvg = null; // external data

        private TriggerSourceSetParameter _TrigSource = null;

        public HwAveragingAutoDepInfo(IDataDictionary data)
            : base((IParameter)data.SafeGet<IBooleanParameter>("HwAveragingAuto"), data, _superiors)
        {
            _HwAvgAuto = _externalObj as IBooleanParameter;

            _HwAvg = data.SafeGet<IIntParameter>("HwAveraging");
            _TrigSource = data.SafeGet<TriggerSourceSetParameter>("TriggerSource");
        }

        private static Type[] _superiors = new Type[]
        {
            typeof(SpecTriggerSourceDepInfo),
            typeof(HwAveragingDepInfo),
            typeof(IFPathSelectionDepInfo),
            typeof(SignalInputPortDepInfo),
            typeof(SampleRateDepInfo),
            typeof(WindowLengthInTimeDepInfo)
        };

        public override void FirstChange()
        {
            base.FirstChange();
        }

        public override void Adjust()
        {
            base.Adjust();
            (_HwAvgAuto as IScpiFactoryObject).Enabled = (_HwAvg as IScpiFactoryObject).Enabled;

            // The instigator is matched by type name, so only a trigger-source change can clear
            // the auto flag here.
            if (_dependencyResolver.Instigator != null)
            {
                string instigatorType = _dependencyResolver.Instigator.Name;
                if (instigatorType == (typeof(SpecTriggerSourceDepInfo)).Name)
                {
                    // Nothing is cleared while the trigger source's selected key is still
                    // changing.
                    if (_TrigSource.SelectedKeyChangeInProcess == false)
                    {
                        // For example, averaging on and the source switched to any source other
                        // than Periodic sets auto to false.
                        if (HwAvgUtilities.IsHwAvgOn(_data) == true && _TrigSource.Value != TriggerSource.Periodic)
                        {
                            _HwAvgAuto.Value = false;
                        }
                    }
                }
            }
        }
    }

	/// <summary>
	/// Binds "Average Mode" to the base class without passing a superiors list.
	/// </summary>
	public class AvgModeDepInfo : DataObjDepInfo
	{
		public AvgModeDepInfo(IDataDictionary data)
			: base((IParameter)data.SafeGet<IEnumParameter>("Average Mode"), data)
		{
		}
	}

	public class AvgStateDepInfo : DataObjDepInfo
	{
		public AvgStateDepInfo(IDataDictionary data)
			: base((IParameter)data.SafeGet<IBooleanParameter>("Average State"), data)
		{
		}
	}

	public class AvgNumberDepInfo : DataObjDepInfo
	{
		public AvgNumberDepInfo(IDataDictionary data)
			: base((IParameter)data.SafeGet<IIntParameter>("Average Number"), data)
		{
		}
	}
}
