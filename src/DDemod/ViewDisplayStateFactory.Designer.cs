using System;
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using System.ComponentModel;
using Keysight.SA.Data;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.DDemod
{
    [DesignerCategory("")]
    public class ViewDisplayStateFactory : StateFactoryBase
    {
        // Data Members
        protected IEnumParameter _view;
        protected IIntParameter _currentWindow;
        protected IBooleanParameter _interpolation;

        protected IEnumParameterArray _windowDataSelection;
        protected IEnumParameterArray _windowDataFormat;

        protected IBooleanParameter _isDefaultViewSwitch;

        protected IEnumParameter _displayBitsFormat;
        protected IEnumParameter _demodSymbolShape;
        protected IEnumParameter _demodStateShape;
        protected IDoubleParameter _demodStateSize;
        protected IBooleanParameter _demodStateSizeEnable;

        // Constructor
        public ViewDisplayStateFactory(String measNode, IMeasParamsConfig paramsConfig, MeasMode mode)
            : base(measNode + "ViewDisplayStateFactory")
        {
            InitDataObjects(paramsConfig);
            SetupScpiCommand(measNode, mode);
        }

        // Create parameters
        private void InitDataObjects(IMeasParamsConfig paramsConfig)
        {
            _view = new EnumParameter<DDemodView>(false, null);
            _view.Key = "View";
            _view.Value = _view.DefaultValue = DDemodView.Normal;
            _view.Members.Add(new EnumMemberInfo(DDemodView.Normal, "Normal", "NORMal", 0, true, true));
            _view.Members.Add(new EnumMemberInfo(DDemodView.DemodTrace, "Demod Traces", "DTRace", 1, true, true));
            _view.Members.Add(new EnumMemberInfo(DDemodView.DemodError, "Demod Error", "DERRor", 2, true, true));
            if (paramsConfig.IsDecodeAvailable)
            {
                _view.Members.Add(new EnumMemberInfo(DDemodView.Decode, "Decode", "DECode", 3, true, true));
            }
            _view.Members.Add(new EnumMemberInfo(DDemodView.NumericResults, "Result Summary", "NRESults", 4, true, true));
            _view.SaveRecallType = SaveRecallType.UndoRedo;

            _currentWindow = new IntParameter
            {
                Key = "CurrentWindow",
                DefaultValue = 1,
                Value = 1,
                SaveRecallType = SaveRecallType.Recall
            };

            _interpolation = new BooleanParameter
            {
                Key = "Interpolation",
                DefaultValue = true,
                DisabledErrorMessage = "",
                FormatProvider = null,
                FormattedValue = "Off",
                SaveRecallType = SaveRecallType.UndoRedo,
                Value = true,
                WrapAround = true
            };

            _displayBitsFormat = new EnumParameter<BitsFormatType>(true, null)
            {
                Key = "DisplayBitsFormat",
                DefaultValue = BitsFormatType.BINARY_FORMAT,
                Value = BitsFormatType.BINARY_FORMAT,
                SaveRecallType = SaveRecallType.UndoRedo
            };

            _demodSymbolShape = new EnumParameter<SymbolShape>(true, null)
            {
                Key = "DemodSymbolShape",
                DefaultValue = SymbolShape.Bars,
                Value = SymbolShape.Bars,
                SaveRecallType = SaveRecallType.UndoRedo
            };

            _demodStateShape = new EnumParameter<StateShape>(true, null)
            {
                Key = "DemodStateShape",
                DefaultValue = StateShape.Circle,
                Value = StateShape.Circle,
                SaveRecallType = SaveRecallType.UndoRedo
            };

            _demodStateSize = new DoubleParameter()
            {
                Key = "DemodStateSize",
                DisplayName = "State Size",
                FormatString = "{0:F1}",
                FormattedValueSuffix = "%",
                DefaultValue = 5.0,
                MinValue = 0.1,
                MaxValue = 50.0,
                Value = 5.0,
                StepProvider = new ConstantStepProvider(1),
                RpgProvider = new ConstantStepProvider(1),
                RpgTicksPerRevolution = 24,
                SaveRecallType = SaveRecallType.UndoRedo
            };

            _demodStateSizeEnable = new BooleanParameter()
            {
                Key = "DemodStateSizeEnable",
                DefaultValue = true,
                DisabledErrorMessage = "",
                FormatProvider = null,
                FormattedValue = "Off",
                SaveRecallType = SaveRecallType.UndoRedo,
                Value = true,
                WrapAround = true
            };

            _windowDataSelection = EnumParameterArray<TraceDataType>.EasyCreateEnumParameterArray(TraceDataType.NoData, true);
            _windowDataSelection.Key = "WindowResultSelection";
            _windowDataSelection.Size = 6;
            _windowDataSelection.SaveRecallType = SaveRecallType.UndoRedo;
            for (int i = 0; i < 6; i++)
            {
                _windowDataSelection[i].Members[TraceDataType.ChFreqResponse].DisabledErrorMessage = SoftpanelResources.Methods.ChFreqRespNotAvailForZWave();
                _windowDataSelection[i].Members[TraceDataType.EqImpulseResponse].DisabledErrorMessage = SoftpanelResources.Methods.EqImpulseRespNotAvailForZWave();
            }

            // remove unsupported datatypes
            if (!paramsConfig.IsDecodeAvailable)
            {
                for (int window = 0; window < 6; window++)
                {
                    _windowDataSelection[window].Members.Remove(TraceDataType.DecodeResults);
                }
            }

            _windowDataSelection[0].DefaultValue = TraceDataType.IqMeasTime;
            _windowDataSelection[0].Value = TraceDataType.IqMeasTime;
            _windowDataSelection[1].DefaultValue = TraceDataType.RawMainTime;
            _windowDataSelection[1].Value = TraceDataType.RawMainTime;
            _windowDataSelection[2].DefaultValue = TraceDataType.Spectrum;
            _windowDataSelection[2].Value = TraceDataType.Spectrum;
            _windowDataSelection[3].DefaultValue = TraceDataType.DemodResults;
            _windowDataSelection[3].Value = TraceDataType.DemodResults;
            _windowDataSelection[4].DefaultValue = TraceDataType.NoData;
            _windowDataSelection[4].Value = TraceDataType.NoData;
            _windowDataSelection[5].DefaultValue = TraceDataType.NoData;
            _windowDataSelection[5].Value = TraceDataType.NoData;

            _windowDataFormat = EnumParameterArray<TraceFormatType>.EasyCreateEnumParameterArray(TraceFormatType.LogMag, true);
            _windowDataFormat.Key = "WindowResultFormat";
            _windowDataFormat.Size = 6;
            _windowDataFormat.SaveRecallType = SaveRecallType.UndoRedo;

            _windowDataFormat[0].DefaultValue = TraceFormatType.IQ;
            _windowDataFormat[0].Value = TraceFormatType.IQ;
            _windowDataFormat[1].DefaultValue = TraceFormatType.LogMag;
            _windowDataFormat[1].Value = TraceFormatType.LogMag;
            _windowDataFormat[2].DefaultValue = TraceFormatType.LogMag;
            _windowDataFormat[2].Value = TraceFormatType.LogMag;
            _windowDataFormat[3].DefaultValue = TraceFormatType.None;
            _windowDataFormat[3].Value = TraceFormatType.None;
            _windowDataFormat[4].DefaultValue = TraceFormatType.None;
            _windowDataFormat[4].Value = TraceFormatType.None;
            _windowDataFormat[5].DefaultValue = TraceFormatType.None;
            _windowDataFormat[5].Value = TraceFormatType.None;

            _isDefaultViewSwitch = new BooleanParameter
            {
                Key = "IsDefaultViewSwitch",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.UndoRedo
            };

        }

        // setup the scpi commands
        private void SetupScpiCommand(String measNode, MeasMode mode)
        {
            SetScpiCommand(_view, "DISPlay:" + measNode + ":VIEW[:SELect]");
            SetScpiCommand(_displayBitsFormat, "DISPlay:" + measNode + ":BITS:FORMat");
            if (mode == MeasMode.Vma)
            {
                SetScpiCommand(_demodStateShape, "DISPlay:" + measNode + ":SYMBol:SHAPe");
                SetScpiCommand(_demodStateSize, "DISPlay:" + measNode + ":SYMBol:SIZE");
            }
            SetScpiCommand(_windowDataSelection, "DISPlay:" + measNode + ":WINDow<6>[:TRACe]:DATA", false);
            SetScpiCommand(_windowDataFormat, "DISPlay:" + measNode + ":WINDow<6>[:TRACe]:FORMat", false);
        }

    }// end class

}// end namespace
