/*
 * Builds the display-scaling parameters for a complex-spectrum measurement with two views: a
 * spectrum view and an IQ view. Each scale setting is a two-element parameter array, and the
 * constructor pulls out element 0 for the spectrum view and element 1 for the IQ view. It gives
 * each element its own key, range, format, unit and step behaviour. Reference-level stepping is
 * then tied to the matching scale-per-division value, and knob turns on scale-per-division use a
 * tenth-of-value step. Last, each array is registered as a SCPI command under a node path, so the
 * arrays must already exist when SetupScpiCommand runs.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.Instrument.Shared;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Keysight.Ccl.Api.UI;
namespace BriroDor.Measurements.ComplexSpectrum
{
[DesignerCategory("")]
public class StateFactoryDisplay : StateFactoryBase
{
    /// <summary>
    /// Internal, parsing and default unit for the IQ amplitude parameters (Y ref and Y scale/div)
    /// and the default of the IQ unit parameter.
    /// </summary>
    private const Keysight.SA.Data.AntennaAmplitudeUnit IqAmplitudeUnit = (Keysight.SA.Data.AntennaAmplitudeUnit)3;
    /// <summary>
    /// The only other unit enabled for the IQ Y reference level besides IqAmplitudeUnit.
    /// </summary>
    private const Keysight.SA.Data.AntennaAmplitudeUnit IqAlternateAmplitudeUnit = (Keysight.SA.Data.AntennaAmplitudeUnit)1;
    /// <summary>
    /// Static, so every instance reads the same knob resolution; the value is copied into
    /// RpgTicksPerRevolution at construction, so later changes reach only parameters built
    /// afterwards.
    /// </summary>
    private static int _refLevelRpgRate = 24;
    private static int _scalePdivRpgRate = 24;
    /// <summary>
    /// Each array has two elements: element 0 backs the spectrum view and element 1 backs the IQ
    /// view. The array as a whole is what gets saved, recalled and addressed by SCPI.
    /// </summary>
    private Keysight.SA.Data.ITimeParameterArray _XRefLevelArray;
    private Keysight.SA.Data.ITimeParameterArray _XScalePerDivArray;
    private Keysight.SA.Data.IEnumParameterArray _XRefPositionArray;
    private Keysight.SA.Data.IBooleanParameterArray _XScaleAutoArray;
    private Keysight.SA.Data.IAmplitudeParameterArray _YRefLevelArray;
    private SpecialAmplitudeParameterArray _YScalePerDivArray;
    private Keysight.SA.Data.IEnumParameterArray _YRefPositionArray;
    private Keysight.SA.Data.IBooleanParameterArray _YScaleAutoArray;
    /// <summary>
    /// Spectrum-view parameters, each taken from element 0 of the matching array above.
    /// </summary>
    private Keysight.SA.Data.ITimeParameter _XRefLevel;
    private Keysight.SA.Data.ITimeParameter _XScalePerDiv;
    private Keysight.SA.Data.IEnumParameter _XRefPosition;
    private Keysight.SA.Data.IBooleanParameter _XScaleAuto;
    private Keysight.SA.Data.IAmplitudeParameter _YRefLevel;
    private Keysight.SA.Data.IRelativeAmplitudeParameter _YScalePerDiv;
    private Keysight.SA.Data.IEnumParameter _YRefPosition;
    private Keysight.SA.Data.IBooleanParameter _YScaleAuto;
    private Keysight.SA.Data.IAmplitudeUnitParameter _units;
    /// <summary>
    /// IQ-view parameters, each taken from element 1 of the matching array above.
    /// </summary>
    private Keysight.SA.Data.ITimeParameter _XRefLevelIQ;
    private Keysight.SA.Data.ITimeParameter _XScalePerDivIQ;
    private Keysight.SA.Data.IEnumParameter _XRefPositionIQ;
    private Keysight.SA.Data.IBooleanParameter _XScaleAutoIQ;
    private Keysight.SA.Data.IAmplitudeParameter _YRefLevelIQ;
    private Keysight.SA.Data.IAmplitudeParameter _YScalePerDivIQ;
    private Keysight.SA.Data.IEnumParameter _YRefPositionIQ;
    private Keysight.SA.Data.IBooleanParameter _YScaleAutoIQ;
    private Keysight.SA.Data.IAmplitudeUnitParameter _unitsIQ;
    /// <summary>
    /// Standalone parameters that are not array elements; they have their own keys and no SCPI
    /// command registered here.
    /// </summary>
    private Keysight.SA.Data.IEnumParameter _ActiveWindow;
    private Keysight.SA.Data.IBooleanParameter _DoYAutoScale_Spec;
    private Keysight.SA.Data.IBooleanParameter _DoYAutoScale_IQ;
    private Keysight.SA.Data.IEnumParameter _YScaleType;
    private Keysight.SA.Data.IBooleanParameter _ResultsUpdated;
    private Keysight.SA.Data.IBooleanParameter _PendingUpdateUI;
    [DesignerCategory("")]
    public class RefLevelStepProvider : INumericStepProvider, INumericStepProvider<double>
    {
        private IDoubleParameter _ScaleDiv;
        public RefLevelStepProvider(IDoubleParameter scaleDiv)
        {
            _ScaleDiv = scaleDiv;
        }
        /// <summary>
        /// Only the sign of stepCount matters; its size is ignored, and zero steps up. The scale
        /// value is read on each call, so a changed scale/div takes effect at once. Example: curVal
        /// -10, scale 10, stepCount -3 gives -20.
        /// </summary>
        public double GetNextValue(double curVal, int stepCount)
        {
            double scaleDiv = ((IParameter<double>)_ScaleDiv).Value;
            if (stepCount < 0)
            {
                return curVal - scaleDiv;
            }
            return curVal + scaleDiv;
        }
    }
    [DesignerCategory("")]
    public class ScaleDivRpgProvider : INumericStepProvider, INumericStepProvider<double>
    {
        /// <summary>
        /// The step grows with the value, so each tick changes it by a fixed 10 percent of the
        /// current value. Example: curVal 10 with 2 ticks gives 12, and with -3 ticks gives 7. At
        /// -10 ticks the result is exactly 0, and the provider itself applies no limit.
        /// </summary>
        public double GetNextValue(double curVal, int numTicks)
        {
            double tickStep = curVal / 10d;
            return curVal + numTicks * tickStep;
        }
    }
    public StateFactoryDisplay(IDataDictionary data) : base("StateFactoryDisplay")
    {
        // One impedance parameter from the data dictionary is shared by the spectrum Y reference
        // and both IQ amplitude parameters.
        IImpedanceParameter impedance = data.SafeGet<IImpedanceParameter>("Impedance");

        _units = new AmplitudeUnitParameter((EnumDisplayNameDelegate)null);
        _units.Key = "Y Axis Unit";
        ((IParameter<AntennaAmplitudeUnit>)_units).Value = ((IParameter<AntennaAmplitudeUnit>)_units).DefaultValue = default(AntennaAmplitudeUnit);

        _unitsIQ = new AmplitudeUnitParameter((EnumDisplayNameDelegate)null);
        _unitsIQ.Key = "Y Axis Unit IQ";
        ((IParameter<AntennaAmplitudeUnit>)_unitsIQ).Value = ((IParameter<AntennaAmplitudeUnit>)_unitsIQ).DefaultValue = IqAmplitudeUnit;

        _XRefLevelArray = new TimeParameterArray();
        _XRefLevelArray.Key = "SPEC_XRefLevelArray";
        _XRefLevelArray.Size = 2;
        ((IParameterArray<double>)_XRefLevelArray).DefaultValue = 0d;
        _XRefLevelArray.SaveRecallType = 22;

        _XScalePerDivArray = new TimeParameterArray();
        _XScalePerDivArray.Key = "SPEC_XScalePerDivArray";
        _XScalePerDivArray.Size = 2;
        ((IParameterArray<double>)_XScalePerDivArray).DefaultValue = 0d;
        _XScalePerDivArray.SaveRecallType = 22;

        _XRefPositionArray = new EnumParameterArray();
        // The created array replaces the one from the line above, and its default enum value is
        // Left; Size and Key are set on this new instance.
        _XRefPositionArray = EnumParameterArray<XRefPositionEnum>.EasyCreateEnumParameterArray(XRefPositionEnum.Left, true);
        _XRefPositionArray.Size = 2;
        _XRefPositionArray.Key = "SPEC_XRefPositionArray";
        _XRefPositionArray.SaveRecallType = 22;

        _XScaleAutoArray = new BooleanParameterArray();
        _XScaleAutoArray.Key = "SPEC_XAutoScaleArray";
        _XScaleAutoArray.Size = 2;
        ((IParameterArray<bool>)_XScaleAutoArray).DefaultValue = true;
        _XScaleAutoArray.SaveRecallType = 22;

        _YRefLevelArray = new AmplitudeParameterArray();
        _YRefLevelArray.Key = "SPEC_YRefLevelArray";
        _YRefLevelArray.Size = 2;
        ((IParameterArray<double>)_YRefLevelArray).DefaultValue = 0d;
        _YRefLevelArray.SaveRecallType = 22;

        _YScalePerDivArray = new SpecialAmplitudeParameterArray();
        _YScalePerDivArray.Key = "SPEC_YScalePerDivArray";
        _YScalePerDivArray.Size = 2;
        ((NumericParameterArray<double, IDoubleParameter>)_YScalePerDivArray).DefaultValue = 0d;
        _YScalePerDivArray.SaveRecallType = 22;

        _YRefPositionArray = new EnumParameterArray();
        _YRefPositionArray = EnumParameterArray<YRefPositionEnum>.EasyCreateEnumParameterArray(YRefPositionEnum.Top, true);
        _YRefPositionArray.Size = 2;
        _YRefPositionArray.Key = "SPEC_YRefPositionArray";
        _YRefPositionArray.SaveRecallType = 22;

        _YScaleAutoArray = new BooleanParameterArray();
        _YScaleAutoArray.Key = "SPEC_YAutoScaleArray";
        _YScaleAutoArray.Size = 2;
        ((IParameterArray<bool>)_YScaleAutoArray).DefaultValue = false;
        _YScaleAutoArray.SaveRecallType = 22;

        // Each element is given its own key, separate from the array key, so that it can be told
        // apart from the array and from its IQ sibling.
        _XRefLevel = _XRefLevelArray[0];
        _XRefLevel.Key = "SPEC_XRefLevel";

        _XScalePerDiv = _XScalePerDivArray[0];
        _XScalePerDiv.Key = "SPEC_XScalePerDiv";

        _XRefPosition = _XRefPositionArray[0];
        _XRefPosition.Key = "SPEC_XRefPosition";

        _XScaleAuto = _XScaleAutoArray[0];
        _XScaleAuto.Key = "SPEC_XAutoScale";
        ((IParameter<bool>)_XScaleAuto).DefaultValue = true;
        ((IParameter<bool>)_XScaleAuto).Value = ((IParameter<bool>)_XScaleAuto).DefaultValue;

        _YRefLevel = _YRefLevelArray[0];
        _YRefLevel.Key = "YRefValue";
        _YRefLevel.Impedance = impedance;
        _YRefLevel.DisplayName = "Reference Level";
        _YRefLevel.AllowReentrantCalls = true;
        _YRefLevel.FormatString = "{0:F2} dBm";
        _YRefLevel.FormattedValue = "0.000 dBm";
        ((IFloatingPointParameter<double>)_YRefLevel).Accuracy = (Accuracy)AccuracyFactory.Fixed(3);
        _YRefLevel.RpgTicksPerRevolution = _refLevelRpgRate;
        _YRefLevel.AmplitudeUnit = _units;
        ((INumericParameter<double>)_YRefLevel).MaxValue = 250d;
        ((INumericParameter<double>)_YRefLevel).MinValue = -250d;
        ((IParameter<double>)_YRefLevel).DefaultValue = 0d;
        ((IParameter<double>)_YRefLevel).Value = 0d;

        // The double cast through object is needed because the array element type does not
        // statically implement IRelativeAmplitudeParameter; if the element does not implement it
        // at runtime, this throws InvalidCastException.
        _YScalePerDiv = (IRelativeAmplitudeParameter)(object)_YScalePerDivArray[0];
        _YScalePerDiv.Key = "YScalePerDiv";
        _YScalePerDiv.DisplayName = SoftpanelResources.ScalePerDiv;
        ((INumericParameter<double>)_YScalePerDiv).MaxValue = 20d;
        ((INumericParameter<double>)_YScalePerDiv).MinValue = 0.1;
        _YScalePerDiv.FormatString = "{0:F2}dB";
        ((IFloatingPointParameter<double>)_YScalePerDiv).Accuracy = (Accuracy)AccuracyFactory.Fixed(2);
        _YScalePerDiv.StepProvider = new ThreePPDStepProvider();
        _YScalePerDiv.RpgTicksPerRevolution = _scalePdivRpgRate;
        ((IParameter<double>)_YScalePerDiv).DefaultValue = 10d;
        ((IParameter<double>)_YScalePerDiv).Value = 10d;

        _YRefPosition = _YRefPositionArray[0];
        _YRefPosition.Key = "YRefPosition";
        ((IDataObject)_YRefPosition).DefaultValue = YRefPositionEnum.Top;
        ((IDataObject)_YRefPosition).Value = YRefPositionEnum.Top;

        _YScaleAuto = _YScaleAutoArray[0];
        _YScaleAuto.Key = "SPEC_YAutoScale";
        ((IParameter<bool>)_YScaleAuto).DefaultValue = false;
        ((IParameter<bool>)_YScaleAuto).Value = ((IParameter<bool>)_YScaleAuto).DefaultValue;

        _DoYAutoScale_Spec = new BooleanParameter();
        _DoYAutoScale_Spec.Key = "SPEC_DoYAutoScale_Spec";
        ((IParameter<bool>)_DoYAutoScale_Spec).DefaultValue = false;
        ((IParameter<bool>)_DoYAutoScale_Spec).Value = ((IParameter<bool>)_DoYAutoScale_Spec).DefaultValue;
        _DoYAutoScale_Spec.SaveRecallType = 22;

        // The IQ X reference covers -1 s to 10 s. Keys and knob both move it by a constant 2e-07
        // s, so one knob tick from 0 gives 2e-07.
        _XRefLevelIQ = _XRefLevelArray[1];
        _XRefLevelIQ.Key = "SPEC_XRefLevelIQ";
        _XRefLevelIQ.DisplayName = "X Ref";
        _XRefLevelIQ.FormatString = "{0:A4}s";
        _XRefLevelIQ.FormattedValue = "0 s";
        _XRefLevelIQ.StepProvider = new ConstantStepProvider(2e-07);
        _XRefLevelIQ.RpgProvider = new ConstantStepProvider(2e-07);
        _XRefLevelIQ.RpgTicksPerRevolution = _refLevelRpgRate;
        ((INumericParameter<double>)_XRefLevelIQ).MaxValue = 10d;
        ((INumericParameter<double>)_XRefLevelIQ).MinValue = -1d;
        ((IParameter<double>)_XRefLevelIQ).DefaultValue = 0d;
        ((IParameter<double>)_XRefLevelIQ).Value = 0d;

        // The IQ X scale covers 1e-09 s to 1 s per division. The knob step is 10 percent of the
        // current value (set near the end), so one tick from the default 1.883e-06 gives
        // 2.0713e-06.
        _XScalePerDivIQ = _XScalePerDivArray[1];
        _XScalePerDivIQ.Key = "SPEC_XScalePerDivIQ";
        _XScalePerDivIQ.DisplayName = "X Scale/Div";
        _XScalePerDivIQ.FormatString = "{0:A4}s";
        _XScalePerDivIQ.FormattedValue = "0.1 s";
        _XScalePerDivIQ.StepProvider = new ThreePPDStepProvider();
        _XScalePerDivIQ.RpgTicksPerRevolution = _scalePdivRpgRate;
        ((INumericParameter<double>)_XScalePerDivIQ).MaxValue = 1d;
        ((INumericParameter<double>)_XScalePerDivIQ).MinValue = 1e-09;
        ((IParameter<double>)_XScalePerDivIQ).DefaultValue = 1.883e-06;
        ((IParameter<double>)_XScalePerDivIQ).Value = 1.883e-06;

        _XRefPositionIQ = _XRefPositionArray[1];
        _XRefPositionIQ.Key = "SPEC_XRefPositionIQ";
        ((IDataObject)_XRefPositionIQ).DefaultValue = XRefPositionEnum.Left;
        ((IDataObject)_XRefPositionIQ).Value = XRefPositionEnum.Left;

        _XScaleAutoIQ = _XScaleAutoArray[1];
        _XScaleAutoIQ.Key = "SPEC_XAutoScaleIQ";
        ((IParameter<bool>)_XScaleAutoIQ).DefaultValue = true;
        ((IParameter<bool>)_XScaleAutoIQ).Value = ((IParameter<bool>)_XScaleAutoIQ).DefaultValue;

        _YRefLevelIQ = _YRefLevelArray[1];
        _YRefLevelIQ.Key = "SPEC_YRefLevelIQ";
        _YRefLevelIQ.DisplayName = "Y Ref";
        _YRefLevelIQ.Impedance = impedance;
        ((IParameter<double>)_YRefLevelIQ.Impedance).Value = ((IParameter<double>)impedance).Value;
        _YRefLevelIQ.InternalUnit = IqAmplitudeUnit;
        // Setting the parsing adapter's unit as well as InternalUnit means typed entries without a
        // unit are read in IqAmplitudeUnit.
        SAQuantityUIAdapter refLevelAdapter = ((IQuantityParameter)_YRefLevelIQ).ParsingUIAdapter;
        refLevelAdapter.UnitDataElement.Value = IqAmplitudeUnit;
        _YRefLevelIQ.Reference = 0.001;
        // Only these two units are offered for the IQ Y reference, and _unitsIQ supplies the
        // displayed one.
        _YRefLevelIQ.SetEnabledUnits(new AntennaAmplitudeUnit[] { IqAlternateAmplitudeUnit, IqAmplitudeUnit });
        _YRefLevelIQ.AmplitudeUnit = _unitsIQ;
        _YRefLevelIQ.FormatString = "{0:A2}V";
        _YRefLevelIQ.FormattedValue = "0V";
        ((IFloatingPointParameter<double>)_YRefLevelIQ).Accuracy = (Accuracy)AccuracyFactory.Fixed(9);
        ((INumericParameter<double>)_YRefLevelIQ).MaxValue = 250d;
        ((INumericParameter<double>)_YRefLevelIQ).MinValue = -250d;
        ((IParameter<double>)_YRefLevelIQ).DefaultValue = 0d;
        ((IParameter<double>)_YRefLevelIQ).Value = 0d;

        // The same cast-through-object pattern as the spectrum scale, here to IAmplitudeParameter
        // for element 1.
        _YScalePerDivIQ = (IAmplitudeParameter)(object)_YScalePerDivArray[1];
        _YScalePerDivIQ.Key = "SPEC_YScalePerDivIQ";
        _YScalePerDivIQ.DisplayName = "Y Scale/Div";
        _YScalePerDivIQ.Impedance = impedance;
        ((IParameter<double>)_YScalePerDivIQ.Impedance).Value = ((IParameter<double>)impedance).Value;
        _YScalePerDivIQ.InternalUnit = IqAmplitudeUnit;
        SAQuantityUIAdapter scaleDivAdapter = ((IQuantityParameter)_YScalePerDivIQ).ParsingUIAdapter;
        scaleDivAdapter.UnitDataElement.Value = IqAmplitudeUnit;
        _YScalePerDivIQ.Reference = 0.001;
        // The IQ scale/div is limited to the single IQ unit and gets its own local unit parameter
        // rather than _unitsIQ. Switching the IQ reference unit therefore leaves the scale/div
        // unit unchanged.
        _YScalePerDivIQ.SetEnabledUnits(new AntennaAmplitudeUnit[] { IqAmplitudeUnit });
        IAmplitudeUnitParameter scaleDivUnitIQ = new AmplitudeUnitParameter((EnumDisplayNameDelegate)null);
        scaleDivUnitIQ.Key = "SPEC_YScalePerDiv_IQ_Unit";
        ((IParameter<AntennaAmplitudeUnit>)scaleDivUnitIQ).DefaultValue = IqAmplitudeUnit;
        ((IParameter<AntennaAmplitudeUnit>)scaleDivUnitIQ).Value = ((IParameter<AntennaAmplitudeUnit>)scaleDivUnitIQ).DefaultValue;
        _YScalePerDivIQ.AmplitudeUnit = scaleDivUnitIQ;
        _YScalePerDivIQ.FormatString = "{0:A4}V";
        ((INumericParameter<double>)_YScalePerDivIQ).MaxValue = 20d;
        ((INumericParameter<double>)_YScalePerDivIQ).MinValue = 1e-09;
        _YScalePerDivIQ.StepProvider = new ThreePPDStepProvider();
        _YScalePerDivIQ.RpgTicksPerRevolution = _scalePdivRpgRate;
        ((IParameter<double>)_YScalePerDivIQ).DefaultValue = 0.1;
        ((IParameter<double>)_YScalePerDivIQ).Value = 0.1;

        _YRefPositionIQ = _YRefPositionArray[1];
        _YRefPositionIQ.Key = "SPEC_YRefPositionIQ";
        ((IDataObject)_YRefPositionIQ).DefaultValue = YRefPositionEnum.Center;
        ((IDataObject)_YRefPositionIQ).Value = YRefPositionEnum.Center;

        _YScaleAutoIQ = _YScaleAutoArray[1];
        _YScaleAutoIQ.Key = "SPEC_YAutoScaleIQ";
        ((IParameter<bool>)_YScaleAutoIQ).DefaultValue = false;
        ((IParameter<bool>)_YScaleAutoIQ).Value = ((IParameter<bool>)_YScaleAutoIQ).DefaultValue;

        _DoYAutoScale_IQ = new BooleanParameter();
        _DoYAutoScale_IQ.Key = "SPEC_DoYAutoScale_IQ";
        ((IParameter<bool>)_DoYAutoScale_IQ).DefaultValue = false;
        ((IParameter<bool>)_DoYAutoScale_IQ).Value = ((IParameter<bool>)_DoYAutoScale_IQ).DefaultValue;
        _DoYAutoScale_IQ.SaveRecallType = 22;

        // The scale type starts at the enum's zero value and, unlike most settings here, has no
        // SaveRecallType set.
        _YScaleType = new EnumParameter<ScaleType>(true, (EnumDisplayNameDelegate)null);
        _YScaleType.Key = "Y Scale Type";
        ((IDataObject)_YScaleType).Value = ((IDataObject)_YScaleType).DefaultValue = default(ScaleType);

        // The active window starts on the spectrum view, and its display names come from
        // EnumUtils.GetEnumNullableDisplayName.
        _ActiveWindow = new EnumParameter<ActiveWindowEnum>(true, new EnumDisplayNameDelegate(EnumUtils.GetEnumNullableDisplayName));
        _ActiveWindow.Key = "SPEC_ActiveWindow";
        ((IDataObject)_ActiveWindow).DefaultValue = ActiveWindowEnum.Spectrum;
        ((IDataObject)_ActiveWindow).Value = ActiveWindowEnum.Spectrum;
        _ActiveWindow.SaveRecallType = 22;

        _ResultsUpdated = new BooleanParameter();
        _ResultsUpdated.Key = "SPEC_ResultsUpdated";
        ((IParameter<bool>)_ResultsUpdated).DefaultValue = false;
        ((IParameter<bool>)_ResultsUpdated).Value = ((IParameter<bool>)_ResultsUpdated).DefaultValue;
        // These two status flags use save/recall type 0, unlike the display settings, which use
        // 22.
        _ResultsUpdated.SaveRecallType = 0;

        _PendingUpdateUI = new BooleanParameter();
        _PendingUpdateUI.Key = "SPEC_PendingUpdateUI";
        ((IParameter<bool>)_PendingUpdateUI).DefaultValue = false;
        ((IParameter<bool>)_PendingUpdateUI).Value = ((IParameter<bool>)_PendingUpdateUI).DefaultValue;
        _PendingUpdateUI.SaveRecallType = 0;

        // Wired last because each provider holds a reference to its scale/div parameter, which
        // must be fully set up first. The spectrum reference then steps by 10 from the default
        // scale, and the IQ reference steps by 0.1.
        _YRefLevel.StepProvider = new RefLevelStepProvider(_YScalePerDiv);
        _YRefLevelIQ.StepProvider = new RefLevelStepProvider(_YScalePerDivIQ);
        // These replace knob behaviour only; the key StepProviders set earlier on the scale
        // parameters stay in place.
        _YScalePerDiv.RpgProvider = new ScaleDivRpgProvider();
        _YScalePerDivIQ.RpgProvider = new ScaleDivRpgProvider();
        _XScalePerDivIQ.RpgProvider = new ScaleDivRpgProvider();

        // Runs after all arrays are built, because SetupScpiCommand reads every array field.
        SetupScpiCommand(":DISPlay:SPECtrum:VIEW1");
    }
    /// <summary>
    /// Registers the eight display arrays under the given node. The X and Y axes each get the same
    /// four subcommands: RLEVel, PDIVision, RPOSition and COUPle. The per-element parameters and
    /// the standalone flags are not registered here.
    /// </summary>
    protected void SetupScpiCommand(string node)
    {
        SetScpiCommand((IParameterArray)_XRefLevelArray, node + ":WINDow<2>:TRACe:X[:SCALe]:RLEVel", true, true, false);
        SetScpiCommand((IParameterArray)_XScalePerDivArray, node + ":WINDow<2>:TRACe:X[:SCALe]:PDIVision", true, true, false);
        SetScpiCommand((IParameterArray)_XRefPositionArray, node + ":WINDow<2>:TRACe:X[:SCALe]:RPOSition", true, true, false);
        SetScpiCommand((IParameterArray)_XScaleAutoArray, node + ":WINDow<2>:TRACe:X[:SCALe]:COUPle", true, true, false);
        SetScpiCommand((IParameterArray)_YRefLevelArray, node + ":WINDow<2>:TRACe:Y[:SCALe]:RLEVel", true, true, false);
        SetScpiCommand((IParameterArray)_YScalePerDivArray, node + ":WINDow<2>:TRACe:Y[:SCALe]:PDIVision", true, true, false);
        SetScpiCommand((IParameterArray)_YRefPositionArray, node + ":WINDow<2>:TRACe:Y[:SCALe]:RPOSition", true, true, false);
        SetScpiCommand((IParameterArray)_YScaleAutoArray, node + ":WINDow<2>:TRACe:Y[:SCALe]:COUPle", true, true, false);
    }
}
}
