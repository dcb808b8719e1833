/*
 * Builds the parameter state for six inner offsets, A through F, holding each setting twice in
 * parallel BS and MS arrays plus two-slot list parameters that carry those values under SCPI paths
 * beginning [:SENSe]:ACPower:OFFSet<2>:INNer. The constructor fixes the call order: it first
 * decides from the MeasMode whether the auto power reference arrays exist, InitializeComponent
 * allocates and sizes the numeric and boolean arrays, and ConfigureComponent creates the enum and
 * list arrays, renames keys, configures every offset element, overwrites element values with
 * measurement tables and finally copies each array's six element values into its list. Slot 0 of
 * every list is fed from a BS array and slot 1 from the matching MS array. The private parameter
 * fields and the m_supportAutoPowerRefType flag are the only shared state, and every step that
 * touches the auto power reference fields is guarded by that flag, directly or through its caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.Application.ResourceCatalog;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using IDataObject = Keysight.SA.Data.IDataObject;

namespace BriroDor.Measurements.Acpr {
  /// <summary>
  /// Creates Inner Offset Limits Config state members
  /// </summary>
  [DesignerCategory("")]
  public class AcprInnerOffsetLimitsParamStateFactory : StateFactoryBase {

#region Constants
    /// <summary>
    /// Six matches the literal Size of 6 given to every per-offset array and the six
    /// ConfigureOffsetElement calls for Offset.A to Offset.F; the code uses the literal rather than
    /// this constant, so changing only this value leaves every array at six elements.
    /// </summary>
    public const int NumberOfOffsets = 6; /* number of Offset channel for the measurement */
#endregion

#region Members
    /// <summary>
    /// A single enum parameter rather than an array, created in ConfigureComponent with default and
    /// value Offset.A; no SCPI path is attached to it in this class and its save/recall type is
    /// DoMtcAndOpcOnRecall, unlike the arrays.
    /// </summary>
    private IEnumParameter<Offset> m_selectedOffset;
    /// <summary>
    /// Each array holds one element per offset, indexed by (int)Offset; the BS and MS frequency
    /// arrays are configured identically apart from their key strings.
    /// </summary>
    private IFrequencyParameterArray m_offsetFrequencyArrayBS, m_offsetFrequencyArrayMS;
    /// <summary>
    /// List arrays have two slots and SaveRecallType None; each is derived state, rebuilt from the
    /// BS and MS element arrays by its Set*List method rather than edited directly.
    /// </summary>
    private IListParameterArray m_offsetFrequencyStateListArray;
    private IBooleanParameterArray m_offsetFrequencyStateArrayBS, m_offsetFrequencyStateArrayMS;
    private IFrequencyParameterArray m_offsetIntegrationBandWidthArrayBS, m_offsetIntegrationBandWidthArrayMS;
    /// <summary>
    /// UI and HW resolution bandwidth arrays are separate: UI elements get RpgProvider and
    /// StepProvider objects built per RadioDevice and channel, HW elements get none and end with
    /// SaveRecallType None while the UI arrays keep DoMtcOnRecall.
    /// </summary>
    private IFrequencyParameterArray m_offsetResBwArrayBS_UI, m_offsetResBwArrayMS_UI, m_offsetResBwArrayBS_HW, m_offsetResBwArrayMS_HW;
    private IListParameterArray m_offsetResBwModeListArray;
    private IBooleanParameterArray m_offsetResBwModeArrayBS, m_offsetResBwModeArrayMS;
    private IFrequencyParameterArray m_offsetVideoBwArrayBS, m_offsetVideoBwArrayMS;
    private IListParameterArray m_offsetVideoBwStateListArray;
    private IBooleanParameterArray m_offsetVideoBwStateArrayBS, m_offsetVideoBwStateArrayMS;
    private IListParameterArray m_offsetFilterTypeListArray;
    private IEnumParameterArray<FilterType> m_offsetFilterTypeArrayBS, m_offsetFilterTypeArrayMS;
    private IListParameterArray m_offsetFilterBwListArray;
    private IEnumParameterArray<FilterBW> m_offsetFilterBwArrayBS, m_offsetFilterBwArrayMS;
    private IListParameterArray m_offsetMethodListArray;
    private IBooleanParameterArray m_offsetMethodArrayBS, m_offsetMethodArrayMS;
    /// <summary>
    /// The method setting has two forms per side: the boolean arrays feed the FILTer[:RRC][:STATe]
    /// list, while these OffsetMethod arrays are never linked to a list; ConfigureDataObjectsMsr
    /// switches both together, true and RRC for FDDLTEADV.
    /// </summary>
    private IEnumParameterArray<OffsetMethod> m_offsetMethodArrayBS_UI, m_offsetMethodArrayMS_UI;
    private IListParameterArray m_offsetPowerRefTypeListArray;
    private IEnumParameterArray<OffsetPowerRefType> m_offsetPowerRefTypeArrayBS, m_offsetPowerRefTypeArrayMS;
    private IListParameterArray m_offsetFilterAlphaListArray;
    private IDoubleParameterArray m_offsetFilterAlphaArrayBS, m_offsetFilterAlphaArrayMS;
    private IListParameterArray m_offsetSideListArray;
    private IEnumParameterArray<OffsetSideSelection> m_offsetSideArrayBS, m_offsetSideArrayMS;
    private IAmplitudeParameterArray m_offsetAbsLimitArrayBS, m_offsetAbsLimitArrayMS;
    private IListParameterArray m_offsetFailConditionListArray;
    private IEnumParameterArray<FailCondition> m_offsetFailConditionArrayBS, m_offsetFailConditionArrayMS;
    private IRelativeAmplitudeParameterArray m_offsetCarRelLimArrayBS, m_offsetCarRelLimArrayMS;
    private IRelativeAmplitudeParameterArray m_offsetPsdRelLimArrayBS, m_offsetPsdRelLimArrayMS;
    /// <summary>
    /// Only two elements, no BS/MS pair and no list wrapper: the INNer:TYPE SCPI path is attached
    /// directly to this enum array in ConfigureComponent.
    /// </summary>
    private IEnumParameterArray<InnerOffsetFreqDefineType> m_offsetFreqDefineArray;
    private IRelativeAmplitudeParameterArray m_positiveOffsetLimArrayBS, m_positiveOffsetLimArrayMS;
    private IRelativeAmplitudeParameterArray m_negativeOffsetLimArrayBS, m_negativeOffsetLimArrayMS;
    private IListParameterArray m_offsetAutoPowerRefTypeListArray;
    private IBooleanParameterArray m_offsetAutoPowerRefTypeArrayBS, m_offsetAutoPowerRefTypeArrayMS;
    /// <summary>
    /// Set only in the constructor, before any other step runs; when false the auto power reference
    /// list and both of its boolean arrays stay null, so every access to them sits behind a check
    /// of this flag.
    /// </summary>
    private bool m_supportAutoPowerRefType = false;
#endregion

#region Constructors

    /// <summary>
    /// Constructor for AcprInnerOffsetLimitsParamStateFactory class
    /// </summary>
    /// <param name="data">IDataDictionary</param>
    public AcprInnerOffsetLimitsParamStateFactory(IDataDictionary data, MeasMode measMode) 
      : base(typeof(AcprInnerOffsetLimitsParamStateFactory).Name) {

      // Only TDDLTEADV, FDDLTEADV and NR5G enable the auto power reference arrays; every other
      // MeasMode leaves the flag false.
      if ((measMode == MeasMode.TDDLTEADV) || (measMode == MeasMode.FDDLTEADV) || (measMode == MeasMode.NR5G)) {
        m_supportAutoPowerRefType = true;
      }
      // Order matters: InitializeComponent reads the flag set above to decide whether to allocate
      // the auto power reference arrays, and ConfigureComponent sets keys on arrays that
      // InitializeComponent allocated, so reversing these calls would dereference null fields.
      InitializeComponent();
      // ConfigureComponent receives the same measMode that set the flag and passes it on to
      // ConfigureDataObjectsMsr, where FDDLTEADV selects different tables.
      ConfigureComponent(data, measMode);
    }

#endregion

#region InitializeComponent methods

    /// <summary>
    /// Allocates the non-enum parameter arrays and, for each except the two auto power reference
    /// arrays, calls SetArrayScpiCommand and SetArrayScpiQuery with null and false, sets
    /// CustomerVisible, a zero or false DefaultValue, DoMtcOnRecall and Size 6. The Size must be
    /// set here because ConfigureOffsetElement indexes elements 0 to 5 of these arrays. Every Key
    /// assigned in this method is reassigned in ConfigureComponent, so none of these key strings
    /// remains after construction. The auto power reference arrays are only created here; their
    /// Size is set later in ConfigureComponent.
    /// </summary>
    private void InitializeComponent() {
      // Create Parameter Arrays
      m_offsetFrequencyArrayBS = new FrequencyParameterArray();
      m_offsetFrequencyArrayMS = new FrequencyParameterArray();

      m_offsetFrequencyStateArrayBS = new BooleanParameterArray();
      m_offsetFrequencyStateArrayMS = new BooleanParameterArray();

      m_offsetIntegrationBandWidthArrayBS = new FrequencyParameterArray();
      m_offsetIntegrationBandWidthArrayMS = new FrequencyParameterArray();

      m_offsetResBwArrayBS_UI = new FrequencyParameterArray();
      m_offsetResBwArrayMS_UI = new FrequencyParameterArray();
      m_offsetResBwArrayBS_HW = new FrequencyParameterArray();
      m_offsetResBwArrayMS_HW = new FrequencyParameterArray();

      m_offsetResBwModeArrayBS = new BooleanParameterArray();
      m_offsetResBwModeArrayMS = new BooleanParameterArray();

      m_offsetVideoBwArrayBS = new FrequencyParameterArray();
      m_offsetVideoBwArrayMS = new FrequencyParameterArray();

      m_offsetVideoBwStateArrayBS = new BooleanParameterArray();
      m_offsetVideoBwStateArrayMS = new BooleanParameterArray();

      m_offsetMethodArrayBS = new BooleanParameterArray();
      m_offsetMethodArrayMS = new BooleanParameterArray();

      m_offsetFilterAlphaArrayBS = new DoubleParameterArray();
      m_offsetFilterAlphaArrayMS = new DoubleParameterArray();

      m_offsetAbsLimitArrayBS = new AmplitudeParameterArray();
      m_offsetAbsLimitArrayMS = new AmplitudeParameterArray();

      m_offsetCarRelLimArrayBS = new RelativeAmplitudeParameterArray();
      m_offsetCarRelLimArrayMS = new RelativeAmplitudeParameterArray();

      m_offsetPsdRelLimArrayBS = new RelativeAmplitudeParameterArray();
      m_offsetPsdRelLimArrayMS = new RelativeAmplitudeParameterArray();

      m_positiveOffsetLimArrayBS = new RelativeAmplitudeParameterArray();
      m_positiveOffsetLimArrayMS = new RelativeAmplitudeParameterArray();
      m_negativeOffsetLimArrayBS = new RelativeAmplitudeParameterArray();
      m_negativeOffsetLimArrayMS = new RelativeAmplitudeParameterArray();

      if (m_supportAutoPowerRefType) {
        m_offsetAutoPowerRefTypeArrayBS = new BooleanParameterArray();
        m_offsetAutoPowerRefTypeArrayMS = new BooleanParameterArray();
      }

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetFrequencyArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetFrequencyArrayBS, null, false);
      this.m_offsetFrequencyArrayBS.CustomerVisible = true;
      this.m_offsetFrequencyArrayBS.DefaultValue = 0;
      this.m_offsetFrequencyArrayBS.DisabledErrorMessage = "";
      this.m_offsetFrequencyArrayBS.Key = "m_innerOffsetFrequencyArrayBS";
      this.m_offsetFrequencyArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetFrequencyArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetFrequencyArrayMS, null, false);
      this.m_offsetFrequencyArrayMS.CustomerVisible = true;
      this.m_offsetFrequencyArrayMS.DefaultValue = 0;
      this.m_offsetFrequencyArrayMS.DisabledErrorMessage = "";
      this.m_offsetFrequencyArrayMS.Key = "m_innerOffsetFrequencyArrayMS";
      this.m_offsetFrequencyArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyArrayMS.Size = 6;

      this._scpiExtender.SetArrayScpiCommand((IParameterArray)this.m_offsetFrequencyStateArrayBS, null, false);
      this._scpiExtender.SetArrayScpiQuery((IParameterArray)this.m_offsetFrequencyStateArrayBS, null, false);
      this.m_offsetFrequencyStateArrayBS.CustomerVisible = true;
      this.m_offsetFrequencyStateArrayBS.DefaultValue = false;
      this.m_offsetFrequencyStateArrayBS.DisabledErrorMessage = "";
      this.m_offsetFrequencyStateArrayBS.Key = "m_innerOffsetFrequencyStateArrayBS";
      this.m_offsetFrequencyStateArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyStateArrayBS.Size = 6;

      this._scpiExtender.SetArrayScpiCommand((IParameterArray)this.m_offsetFrequencyStateArrayMS, null, false);
      this._scpiExtender.SetArrayScpiQuery((IParameterArray)this.m_offsetFrequencyStateArrayMS, null, false);
      this.m_offsetFrequencyStateArrayMS.CustomerVisible = true;
      this.m_offsetFrequencyStateArrayMS.DefaultValue = false;
      this.m_offsetFrequencyStateArrayMS.DisabledErrorMessage = "";
      this.m_offsetFrequencyStateArrayMS.Key = "m_innerOffsetFrequencyStateArrayMS";
      this.m_offsetFrequencyStateArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyStateArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetIntegrationBandWidthArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetIntegrationBandWidthArrayBS, null, false);
      this.m_offsetIntegrationBandWidthArrayBS.CustomerVisible = true;
      this.m_offsetIntegrationBandWidthArrayBS.DefaultValue = 0;
      this.m_offsetIntegrationBandWidthArrayBS.DisabledErrorMessage = "";
      this.m_offsetIntegrationBandWidthArrayBS.Key = "m_innerOffsetIntegrationBandWidthArrayBS";
      this.m_offsetIntegrationBandWidthArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetIntegrationBandWidthArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetIntegrationBandWidthArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetIntegrationBandWidthArrayMS, null, false);
      this.m_offsetIntegrationBandWidthArrayMS.CustomerVisible = true;
      this.m_offsetIntegrationBandWidthArrayMS.DefaultValue = 0;
      this.m_offsetIntegrationBandWidthArrayMS.DisabledErrorMessage = "";
      this.m_offsetIntegrationBandWidthArrayMS.Key = "m_innerOffsetIntegrationBandWidthArrayMS";
      this.m_offsetIntegrationBandWidthArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetIntegrationBandWidthArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwArrayBS_UI, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwArrayBS_UI, null, false);
      this.m_offsetResBwArrayBS_UI.CustomerVisible = true;
      this.m_offsetResBwArrayBS_UI.DefaultValue = 0;
      this.m_offsetResBwArrayBS_UI.DisabledErrorMessage = "";
      this.m_offsetResBwArrayBS_UI.Key = "m_innerOffsetResBwArrayBS_UI";
      this.m_offsetResBwArrayBS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwArrayBS_UI.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwArrayMS_UI, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwArrayMS_UI, null, false);
      this.m_offsetResBwArrayMS_UI.CustomerVisible = true;
      this.m_offsetResBwArrayMS_UI.DefaultValue = 0;
      this.m_offsetResBwArrayMS_UI.DisabledErrorMessage = "";
      this.m_offsetResBwArrayMS_UI.Key = "m_innerOffsetResBwArrayMS_UI";
      this.m_offsetResBwArrayMS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwArrayMS_UI.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwArrayBS_HW, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwArrayBS_HW, null, false);
      this.m_offsetResBwArrayBS_HW.CustomerVisible = true;
      this.m_offsetResBwArrayBS_HW.DefaultValue = 0;
      this.m_offsetResBwArrayBS_HW.DisabledErrorMessage = "";
      this.m_offsetResBwArrayBS_HW.Key = "m_innerOffsetResBwArrayBS_HW";
      this.m_offsetResBwArrayBS_HW.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwArrayBS_HW.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwArrayMS_HW, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwArrayMS_HW, null, false);
      this.m_offsetResBwArrayMS_HW.CustomerVisible = true;
      this.m_offsetResBwArrayMS_HW.DefaultValue = 0;
      this.m_offsetResBwArrayMS_HW.DisabledErrorMessage = "";
      this.m_offsetResBwArrayMS_HW.Key = "m_innerOffsetResBwArrayMS_HW";
      this.m_offsetResBwArrayMS_HW.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwArrayMS_HW.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwModeArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwModeArrayBS, null, false);
      this.m_offsetResBwModeArrayBS.CustomerVisible = true;
      this.m_offsetResBwModeArrayBS.DefaultValue = false;
      this.m_offsetResBwModeArrayBS.DisabledErrorMessage = "";
      this.m_offsetResBwModeArrayBS.Key = "m_innerOffsetInfoBwModeArrayBS";
      this.m_offsetResBwModeArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwModeArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetResBwModeArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetResBwModeArrayMS, null, false);
      this.m_offsetResBwModeArrayMS.CustomerVisible = true;
      this.m_offsetResBwModeArrayMS.DefaultValue = false;
      this.m_offsetResBwModeArrayMS.DisabledErrorMessage = "";
      this.m_offsetResBwModeArrayMS.Key = "m_innerOffsetInfoBwModeArrayMS";
      this.m_offsetResBwModeArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwModeArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetVideoBwArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetVideoBwArrayBS, null, false);
      this.m_offsetVideoBwArrayBS.CustomerVisible = true;
      this.m_offsetVideoBwArrayBS.DefaultValue = 0;
      this.m_offsetVideoBwArrayBS.DisabledErrorMessage = "";
      this.m_offsetVideoBwArrayBS.Key = "m_innerOffsetVideoBwArrayBS";
      this.m_offsetVideoBwArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetVideoBwArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetVideoBwArrayMS, null, false);
      this.m_offsetVideoBwArrayMS.CustomerVisible = true;
      this.m_offsetVideoBwArrayMS.DefaultValue = 0;
      this.m_offsetVideoBwArrayMS.DisabledErrorMessage = "";
      this.m_offsetVideoBwArrayMS.Key = "m_innerOffsetVideoBwArrayMS";
      this.m_offsetVideoBwArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetVideoBwStateArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetVideoBwStateArrayBS, null, false);
      this.m_offsetVideoBwStateArrayBS.CustomerVisible = true;
      this.m_offsetVideoBwStateArrayBS.DefaultValue = false;
      this.m_offsetVideoBwStateArrayBS.DisabledErrorMessage = "";
      this.m_offsetVideoBwStateArrayBS.Key = "m_innerOffsetVideoBwStateArrayBS";
      this.m_offsetVideoBwStateArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwStateArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetVideoBwStateArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetVideoBwStateArrayMS, null, false);
      this.m_offsetVideoBwStateArrayMS.CustomerVisible = true;
      this.m_offsetVideoBwStateArrayMS.DefaultValue = false;
      this.m_offsetVideoBwStateArrayMS.DisabledErrorMessage = "";
      this.m_offsetVideoBwStateArrayMS.Key = "m_innerOffsetVideoBwStateArrayMS";
      this.m_offsetVideoBwStateArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwStateArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetMethodArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetMethodArrayBS, null, false);
      this.m_offsetMethodArrayBS.CustomerVisible = true;
      this.m_offsetMethodArrayBS.DefaultValue = false;
      this.m_offsetMethodArrayBS.DisabledErrorMessage = "";
      this.m_offsetMethodArrayBS.Key = "m_innerOffsetMethodArrayBS";
      this.m_offsetMethodArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetMethodArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetMethodArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetMethodArrayMS, null, false);
      this.m_offsetMethodArrayMS.CustomerVisible = true;
      this.m_offsetMethodArrayMS.DefaultValue = false;
      this.m_offsetMethodArrayMS.DisabledErrorMessage = "";
      this.m_offsetMethodArrayMS.Key = "m_innerOffsetMethodArrayMS";
      this.m_offsetMethodArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetMethodArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetFilterAlphaArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetFilterAlphaArrayBS, null, false);
      this.m_offsetFilterAlphaArrayBS.CustomerVisible = true;
      this.m_offsetFilterAlphaArrayBS.DefaultValue = 0;
      this.m_offsetFilterAlphaArrayBS.DisabledErrorMessage = "";
      this.m_offsetFilterAlphaArrayBS.Key = "m_innerOffsetFilterAlphaArrayBS";
      this.m_offsetFilterAlphaArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterAlphaArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetFilterAlphaArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetFilterAlphaArrayMS, null, false);
      this.m_offsetFilterAlphaArrayMS.CustomerVisible = true;
      this.m_offsetFilterAlphaArrayMS.DefaultValue = 0;
      this.m_offsetFilterAlphaArrayMS.DisabledErrorMessage = "";
      this.m_offsetFilterAlphaArrayMS.Key = "m_innerOffsetFilterAlphaArrayMS";
      this.m_offsetFilterAlphaArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterAlphaArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetAbsLimitArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetAbsLimitArrayBS, null, false);
      this.m_offsetAbsLimitArrayBS.CustomerVisible = true;
      this.m_offsetAbsLimitArrayBS.DefaultValue = 0;
      this.m_offsetAbsLimitArrayBS.DisabledErrorMessage = "";
      this.m_offsetAbsLimitArrayBS.Key = "m_innerOffsetAbsLimitArrayBS";
      this.m_offsetAbsLimitArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetAbsLimitArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetAbsLimitArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetAbsLimitArrayMS, null, false);
      this.m_offsetAbsLimitArrayMS.CustomerVisible = true;
      this.m_offsetAbsLimitArrayMS.DefaultValue = 0;
      this.m_offsetAbsLimitArrayMS.DisabledErrorMessage = "";
      this.m_offsetAbsLimitArrayMS.Key = "m_innerOffsetAbsLimitArrayMS";
      this.m_offsetAbsLimitArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetAbsLimitArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetCarRelLimArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetCarRelLimArrayBS, null, false);
      this.m_offsetCarRelLimArrayBS.CustomerVisible = true;
      this.m_offsetCarRelLimArrayBS.DefaultValue = 0;
      this.m_offsetCarRelLimArrayBS.DisabledErrorMessage = "";
      this.m_offsetCarRelLimArrayBS.Key = "m_innerOffsetCarRelLimArrayBS";
      this.m_offsetCarRelLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetCarRelLimArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetCarRelLimArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetCarRelLimArrayMS, null, false);
      this.m_offsetCarRelLimArrayMS.CustomerVisible = true;
      this.m_offsetCarRelLimArrayMS.DefaultValue = 0;
      this.m_offsetCarRelLimArrayMS.DisabledErrorMessage = "";
      this.m_offsetCarRelLimArrayMS.Key = "m_innerOffsetCarRelLimArrayMS";
      this.m_offsetCarRelLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetCarRelLimArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetPsdRelLimArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetPsdRelLimArrayBS, null, false);
      this.m_offsetPsdRelLimArrayBS.CustomerVisible = true;
      this.m_offsetPsdRelLimArrayBS.DefaultValue = 0;
      this.m_offsetPsdRelLimArrayBS.DisabledErrorMessage = "";
      this.m_offsetPsdRelLimArrayBS.Key = "m_innerOffsetPsdRelLimArrayBS";
      this.m_offsetPsdRelLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetPsdRelLimArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_offsetPsdRelLimArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_offsetPsdRelLimArrayMS, null, false);
      this.m_offsetPsdRelLimArrayMS.CustomerVisible = true;
      this.m_offsetPsdRelLimArrayMS.DefaultValue = 0;
      this.m_offsetPsdRelLimArrayMS.DisabledErrorMessage = "";
      this.m_offsetPsdRelLimArrayMS.Key = "m_innerOffsetPsdRelLimArrayMS";
      this.m_offsetPsdRelLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetPsdRelLimArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_positiveOffsetLimArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_positiveOffsetLimArrayBS, null, false);
      this.m_positiveOffsetLimArrayBS.CustomerVisible = true;
      this.m_positiveOffsetLimArrayBS.DefaultValue = 0;
      this.m_positiveOffsetLimArrayBS.DisabledErrorMessage = "";
      this.m_positiveOffsetLimArrayBS.Key = "m_innerOffsetPosLimArrayBS";
      this.m_positiveOffsetLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_positiveOffsetLimArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_positiveOffsetLimArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_positiveOffsetLimArrayMS, null, false);
      this.m_positiveOffsetLimArrayMS.CustomerVisible = true;
      this.m_positiveOffsetLimArrayMS.DefaultValue = 0;
      this.m_positiveOffsetLimArrayMS.DisabledErrorMessage = "";
      this.m_positiveOffsetLimArrayMS.Key = "m_innerOffsetPosLimArrayMS";
      this.m_positiveOffsetLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_positiveOffsetLimArrayMS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_negativeOffsetLimArrayBS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_negativeOffsetLimArrayBS, null, false);
      this.m_negativeOffsetLimArrayBS.CustomerVisible = true;
      this.m_negativeOffsetLimArrayBS.DefaultValue = 0;
      this.m_negativeOffsetLimArrayBS.DisabledErrorMessage = "";
      this.m_negativeOffsetLimArrayBS.Key = "m_innerOffsetNegLimArrayBS";
      this.m_negativeOffsetLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_negativeOffsetLimArrayBS.Size = 6;

      _scpiExtender.SetArrayScpiCommand((IParameterArray)m_negativeOffsetLimArrayMS, null, false);
      _scpiExtender.SetArrayScpiQuery((IParameterArray)m_negativeOffsetLimArrayMS, null, false);
      this.m_negativeOffsetLimArrayMS.CustomerVisible = true;
      this.m_negativeOffsetLimArrayMS.DefaultValue = 0;
      this.m_negativeOffsetLimArrayMS.DisabledErrorMessage = "";
      this.m_negativeOffsetLimArrayMS.Key = "m_innerOffsetNegLimArrayMS";
      this.m_negativeOffsetLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_negativeOffsetLimArrayMS.Size = 6;
    }
#endregion

#region ConfigureComponent methods

    /// <summary>
    /// Configure the object.
    /// </summary>
    /// <param name="data">Data Dictionary object of the Measurement Data Dictionary.</param>
    private void ConfigureComponent(IDataDictionary data, MeasMode measMode) {
      // create enum params
      m_selectedOffset = new EnumParameter<Offset>(true, null);
      // Default and current value both start at Offset.A, and FormatProvider is cleared to null;
      // nothing later in construction changes this parameter.
      this.m_selectedOffset.CustomerVisible = true;
      this.m_selectedOffset.DefaultValue = Offset.A;
      this.m_selectedOffset.DisabledErrorMessage = "";
      this.m_selectedOffset.FormatProvider = null;
      this.m_selectedOffset.Key = "AcpSelectedInnerOffset";
      this.m_selectedOffset.SaveRecallType = StateSaveRecallType.DoMtcAndOpcOnRecall;
      this.m_selectedOffset.Value = Offset.A;
      this.m_selectedOffset.WrapAround = true;

      // This replaces the Key set in InitializeComponent, so the Acp... string is the one the
      // array keeps; the same renaming is repeated for every array below.
      this.m_offsetFrequencyArrayBS.Key = "AcpInnerOffsetFrequencyArray_BS";
      this.m_offsetFrequencyArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyArrayMS.Key = "AcpInnerOffsetFrequencyArray_MS";
      this.m_offsetFrequencyArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      // List arrays are created here rather than in InitializeComponent; Size 2 is set before the
      // linking block further down indexes slots 0 and 1.
      m_offsetFrequencyStateListArray = new ListParameterArray();
      this.m_offsetFrequencyStateListArray.CustomerVisible = true;
      this.m_offsetFrequencyStateListArray.DefaultValue = null;
      this.m_offsetFrequencyStateListArray.DisabledErrorMessage = "";
      this.m_offsetFrequencyStateListArray.Key = "AcpInnerOffsetFrequencyStateListArray";
      this.m_offsetFrequencyStateListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetFrequencyStateListArray.Size = 2;
      // The SCPI path goes on the list, not on the six-element boolean arrays, whose SCPI calls in
      // InitializeComponent passed null instead of a path; every list gets false as the last
      // argument.
      this.SetScpiCommand(this.m_offsetFrequencyStateListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:STATe", false);

      this.m_offsetFrequencyStateArrayBS.Key = "AcpInnerOffsetFrequencyStateArrayBS";
      this.m_offsetFrequencyStateArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFrequencyStateArrayMS.Key = "AcpInnerOffsetFrequencyStateArrayMS";
      this.m_offsetFrequencyStateArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      this.m_offsetIntegrationBandWidthArrayBS.Key = "AcpInnerOffsetIntegrationBandwidthArray_BS";
      this.m_offsetIntegrationBandWidthArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetIntegrationBandWidthArrayMS.Key = "AcpInnerOffsetIntegrationBandwidthArray_MS";
      this.m_offsetIntegrationBandWidthArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      this.m_offsetResBwArrayBS_UI.Key = "AcpInnerOffsetResolutionBandwidthArrayUI_BS";
      this.m_offsetResBwArrayBS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwArrayMS_UI.Key = "AcpInnerOffsetResolutionBandwidthArrayUI_MS";
      this.m_offsetResBwArrayMS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      this.m_offsetResBwArrayBS_HW.Key = "AcpInnerOffsetResolutionBandwidthArrayHW_BS";
      // The HW resolution bandwidth arrays switch to SaveRecallType None here, replacing the
      // DoMtcOnRecall given in InitializeComponent, while the UI arrays above keep DoMtcOnRecall.
      this.m_offsetResBwArrayBS_HW.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetResBwArrayMS_HW.Key = "AcpInnerOffsetResolutionBandwidthArrayHW_MS";
      this.m_offsetResBwArrayMS_HW.SaveRecallType = StateSaveRecallType.None;

      this.m_offsetResBwModeListArray = new ListParameterArray();
      this.m_offsetResBwModeListArray.CustomerVisible = true;
      this.m_offsetResBwModeListArray.DefaultValue = null;
      this.m_offsetResBwModeListArray.DisabledErrorMessage = "";
      this.m_offsetResBwModeListArray.Key = "AcpInnerOffsetResolutionBandwidthModeListArray";
      this.m_offsetResBwModeListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetResBwModeListArray.Size = 2;
      // This list is fed from m_offsetResBwModeArrayBS and MS, whose elements start true in
      // ConfigureOffsetElement and are set true again by the ConfigureDataObjectsMsr tables.
      this.SetScpiCommand(this.m_offsetResBwModeListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:BANDwidth:RESolution:AUTO", false);

      this.m_offsetResBwModeArrayBS.Key = "AcpInnerOffsetResolutionBandwidthModeArrayBS";
      this.m_offsetResBwModeArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetResBwModeArrayMS.Key = "AcpInnerOffsetResolutionBandwidthModeArrayMS";
      this.m_offsetResBwModeArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      this.m_offsetVideoBwArrayBS.Key = "AcpInnerOffsetVideoBandwidthArray_BS";
      this.m_offsetVideoBwArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwArrayMS.Key = "AcpInnerOffsetVideoBandwidthArray_MS";
      this.m_offsetVideoBwArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      this.m_offsetVideoBwStateListArray = new ListParameterArray();
      this.m_offsetVideoBwStateListArray.CustomerVisible = true;
      this.m_offsetVideoBwStateListArray.DefaultValue = null;
      this.m_offsetVideoBwStateListArray.DisabledErrorMessage = "";
      this.m_offsetVideoBwStateListArray.Key = "AcpInnerOffsetVideoBandwidthStateListArray";
      this.m_offsetVideoBwStateListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetVideoBwStateListArray.Size = 2;
      // Video bandwidth state has a list, but the video bandwidth values themselves, like
      // frequency, integration bandwidth, resolution bandwidth and all limits, are never copied
      // into any list in this class.
      this.SetScpiCommand(this.m_offsetVideoBwStateListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:BANDwidth:VIDeo:AUTO", false);

      this.m_offsetVideoBwStateArrayBS.Key = "AcpInnerOffsetVideoBandwidthStateArrayBS";
      this.m_offsetVideoBwStateArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetVideoBwStateArrayMS.Key = "AcpInnerOffsetVideoBandwidthStateArrayMS";
      this.m_offsetVideoBwStateArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      m_offsetFilterTypeListArray = new ListParameterArray();
      this.m_offsetFilterTypeListArray.CustomerVisible = true;
      this.m_offsetFilterTypeListArray.DefaultValue = null;
      this.m_offsetFilterTypeListArray.DisabledErrorMessage = "";
      this.m_offsetFilterTypeListArray.Key = "AcpInnerOffsetFilterTypeListArray";
      this.m_offsetFilterTypeListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetFilterTypeListArray.Size = 2;
      this.SetScpiCommand(this.m_offsetFilterTypeListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:BANDwidth:SHAPe", false);

      // Enum arrays are made by EasyCreateEnumParameterArray with a starting enum value and true,
      // and only become six elements long when Size is set on the following lines, which must
      // precede ConfigureOffsetElement indexing them by (int)channel.
      this.m_offsetFilterTypeArrayBS = EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian, true);
      this.m_offsetFilterTypeArrayBS.Key = "AcpInnerOffsetFilterTypeArrayBS";
      this.m_offsetFilterTypeArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterTypeArrayBS.Size = 6;
      m_offsetFilterTypeArrayMS = EnumParameterArray<FilterType>.EasyCreateEnumParameterArray(FilterType.Gaussian, true);
      this.m_offsetFilterTypeArrayMS.Key = "AcpInnerOffsetFilterTypeArrayMS";
      this.m_offsetFilterTypeArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterTypeArrayMS.Size = 6;

      m_offsetFilterBwListArray = new ListParameterArray();
      this.m_offsetFilterBwListArray.CustomerVisible = true;
      this.m_offsetFilterBwListArray.DefaultValue = null;
      this.m_offsetFilterBwListArray.DisabledErrorMessage = "";
      this.m_offsetFilterBwListArray.Key = "AcpInnerOffsetFilterBandwidthListArray";
      this.m_offsetFilterBwListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetFilterBwListArray.Size = 2;
      this.SetScpiCommand(this.m_offsetFilterBwListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:BANDwidth:TYPE", false);

      // Filter bandwidth follows the same create-then-size pattern with FilterBW.Minus3dB, which
      // ConfigureOffsetElement writes again as each element's default and value.
      m_offsetFilterBwArrayBS = EnumParameterArray<FilterBW>.EasyCreateEnumParameterArray(FilterBW.Minus3dB, true);
      this.m_offsetFilterBwArrayBS.Key = "AcpInnerOffsetFilterBandwidthArrayBS";
      this.m_offsetFilterBwArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterBwArrayBS.Size = 6;
      m_offsetFilterBwArrayMS = EnumParameterArray<FilterBW>.EasyCreateEnumParameterArray(FilterBW.Minus3dB, true);
      this.m_offsetFilterBwArrayMS.Key = "AcpInnerOffsetFilterBandwidthArrayMS";
      this.m_offsetFilterBwArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterBwArrayMS.Size = 6;

      m_offsetMethodListArray = new ListParameterArray();
      this.m_offsetMethodListArray.CustomerVisible = true;
      this.m_offsetMethodListArray.DefaultValue = null;
      this.m_offsetMethodListArray.DisabledErrorMessage = "";
      this.m_offsetMethodListArray.Key = "AcpInnerOffsetMethodListArray";
      this.m_offsetMethodListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetMethodListArray.Size = 2;
      // The method list carries the boolean arrays, not the OffsetMethod enum arrays created just
      // below; those keep their own keys and sizes but no list.
      this.SetScpiCommand(this.m_offsetMethodListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:FILTer[:RRC][:STATe]", false);

      this.m_offsetMethodArrayBS.Key = "AcpInnerOffsetMethodArrayBS";
      this.m_offsetMethodArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetMethodArrayMS.Key = "AcpInnerOffsetMethodArrayMS";
      this.m_offsetMethodArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      m_offsetMethodArrayBS_UI = EnumParameterArray<OffsetMethod>.EasyCreateEnumParameterArray(OffsetMethod.IBW, true);
      this.m_offsetMethodArrayBS_UI.Key = "AcpInnerOffsetMethodArrayBS_UI";
      this.m_offsetMethodArrayBS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetMethodArrayBS_UI.Size = 6;
      m_offsetMethodArrayMS_UI = EnumParameterArray<OffsetMethod>.EasyCreateEnumParameterArray(OffsetMethod.IBW, true);
      this.m_offsetMethodArrayMS_UI.Key = "AcpInnerOffsetMethodArrayMS_UI";
      this.m_offsetMethodArrayMS_UI.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetMethodArrayMS_UI.Size = 6;

      m_offsetFilterAlphaListArray = new ListParameterArray();
      this.m_offsetFilterAlphaListArray.CustomerVisible = true;
      this.m_offsetFilterAlphaListArray.DefaultValue = null;
      this.m_offsetFilterAlphaListArray.DisabledErrorMessage = "";
      this.m_offsetFilterAlphaListArray.Key = "AcpInnerOffsetFilterAlphaListArray";
      this.m_offsetFilterAlphaListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetFilterAlphaListArray.Size = 2;
      // Filter alpha range and precision are set per element in ConfigureOffsetElement, not on
      // this list.
      this.SetScpiCommand(this.m_offsetFilterAlphaListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:FILTer:ALPHa", false);

      this.m_offsetFilterAlphaArrayBS.Key = "AcpInnerOffsetFilterAlphaArrayBS";
      this.m_offsetFilterAlphaArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFilterAlphaArrayMS.Key = "AcpInnerOffsetFilterAlphaArrayMS";
      this.m_offsetFilterAlphaArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      m_offsetPowerRefTypeListArray = new ListParameterArray();
      this.m_offsetPowerRefTypeListArray.CustomerVisible = true;
      this.m_offsetPowerRefTypeListArray.DefaultValue = null;
      this.m_offsetPowerRefTypeListArray.DisabledErrorMessage = "";
      this.m_offsetPowerRefTypeListArray.Key = "AcpInnerOffsetPowerRefTypeListArray";
      this.m_offsetPowerRefTypeListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetPowerRefTypeListArray.Size = 2;
      this.SetScpiCommand(this.m_offsetPowerRefTypeListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:PREFerence", false);

      // Power reference type arrays start at OffsetPowerRefType.Ch and must exist before the
      // linking block below reads their element 0.
      m_offsetPowerRefTypeArrayBS = EnumParameterArray<OffsetPowerRefType>.EasyCreateEnumParameterArray(OffsetPowerRefType.Ch, true);
      this.m_offsetPowerRefTypeArrayBS.Key = "AcpInnerOffsetPowerRefTypeArrayBS";
      this.m_offsetPowerRefTypeArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetPowerRefTypeArrayBS.Size = 6;
      m_offsetPowerRefTypeArrayMS = EnumParameterArray<OffsetPowerRefType>.EasyCreateEnumParameterArray(OffsetPowerRefType.Ch, true);
      this.m_offsetPowerRefTypeArrayMS.Key = "AcpInnerOffsetPowerRefTypeArrayMS";
      this.m_offsetPowerRefTypeArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetPowerRefTypeArrayMS.Size = 6;

      m_offsetSideListArray = new ListParameterArray();
      this.m_offsetSideListArray.CustomerVisible = true;
      this.m_offsetSideListArray.DefaultValue = null;
      this.m_offsetSideListArray.DisabledErrorMessage = "";
      this.m_offsetSideListArray.Key = "AcpInnerOffsetSideListArray";
      this.m_offsetSideListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetSideListArray.Size = 2;
      this.SetScpiCommand(this.m_offsetSideListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:SIDE", false);

      // Side starts at OffsetSideSelection.Both and no measurement table later overrides it, so
      // every offset on both sides keeps Both after construction.
      m_offsetSideArrayBS = EnumParameterArray<OffsetSideSelection>.EasyCreateEnumParameterArray(OffsetSideSelection.Both, true);
      this.m_offsetSideArrayBS.Key = "AcpInnerOffsetSideArrayBS";
      this.m_offsetSideArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetSideArrayBS.Size = 6;
      m_offsetSideArrayMS = EnumParameterArray<OffsetSideSelection>.EasyCreateEnumParameterArray(OffsetSideSelection.Both, true);
      this.m_offsetSideArrayMS.Key = "AcpInnerOffsetSideArrayMS";
      this.m_offsetSideArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetSideArrayMS.Size = 6;

      m_offsetAbsLimitArrayBS.Key = "AcpInnerOffsetAbsoluteLimitArrayBS";
      this.m_offsetAbsLimitArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_offsetAbsLimitArrayMS.Key = "AcpInnerOffsetAbsoluteLimitArrayMS";
      this.m_offsetAbsLimitArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      m_offsetFailConditionListArray = new ListParameterArray();
      this.m_offsetFailConditionListArray.CustomerVisible = true;
      this.m_offsetFailConditionListArray.DefaultValue = null;
      this.m_offsetFailConditionListArray.DisabledErrorMessage = "";
      this.m_offsetFailConditionListArray.Key = "AcpInnerOffsetFailConditionListArray";
      this.m_offsetFailConditionListArray.SaveRecallType = StateSaveRecallType.None;
      this.m_offsetFailConditionListArray.Size = 2;
      this.SetScpiCommand(this.m_offsetFailConditionListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:TEST", false);

      // Relative is only the starting value: ConfigureDataObjectsMsr later replaces every element
      // with a table value.
      m_offsetFailConditionArrayBS = EnumParameterArray<FailCondition>.EasyCreateEnumParameterArray(FailCondition.Relative, true);
      this.m_offsetFailConditionArrayBS.Key = "AcpInnerOffsetFailConditionArrayBS";
      this.m_offsetFailConditionArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFailConditionArrayBS.Size = 6;
      m_offsetFailConditionArrayMS = EnumParameterArray<FailCondition>.EasyCreateEnumParameterArray(FailCondition.Relative, true);
      this.m_offsetFailConditionArrayMS.Key = "AcpInnerOffsetFailConditionArrayMS";
      this.m_offsetFailConditionArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      this.m_offsetFailConditionArrayMS.Size = 6;

      // Carrier relative, PSD relative, positive and negative limit arrays have no list and no
      // SCPI path here beyond the null-path calls made in InitializeComponent.
      m_offsetCarRelLimArrayBS.Key = "AcpInnerOffsetCarrierRelativeLimitArrayBS";
      this.m_offsetCarRelLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_offsetCarRelLimArrayMS.Key = "AcpInnerOffsetCarrierRelativeLimitArrayMS";
      this.m_offsetCarRelLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      m_offsetPsdRelLimArrayBS.Key = "AcpInnerOffsetPsdRelativeLimitArrayBS";
      this.m_offsetPsdRelLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_offsetPsdRelLimArrayMS.Key = "AcpInnerOffsetPsdRelativeLimitArrayMS";
      this.m_offsetPsdRelLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      // Created with OneFiveM, but both elements are reassigned further down to the value cast
      // from 4, which is what they hold after construction.
      m_offsetFreqDefineArray = EnumParameterArray<InnerOffsetFreqDefineType>.EasyCreateEnumParameterArray(InnerOffsetFreqDefineType.OneFiveM, true);
      this.m_offsetFreqDefineArray.Key = "AcpInnerOffsetFreqDefineArray";
      this.m_offsetFreqDefineArray.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      // Two elements only, matching the two elements configured below, unlike the six-element
      // offset arrays.
      this.m_offsetFreqDefineArray.Size = 2;
      SetScpiCommand(this.m_offsetFreqDefineArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:TYPE", false);

      m_positiveOffsetLimArrayBS.Key = "AcpPositiveInnerOffsetLimitArrayBS";
      this.m_positiveOffsetLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_positiveOffsetLimArrayMS.Key = "AcpPositiveInnerOffsetLimitArrayMS";
      this.m_positiveOffsetLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_negativeOffsetLimArrayBS.Key = "AcpNegativeInnerOffsetLimitArrayBS";
      this.m_negativeOffsetLimArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
      m_negativeOffsetLimArrayMS.Key = "AcpNegativeInnerOffsetLimitArrayMS";
      this.m_negativeOffsetLimArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;

      // The list is created only under the flag, and the two boolean arrays it wraps were
      // allocated under the same flag in InitializeComponent; their Size of 6 is set here because
      // InitializeComponent did not size them.
      if (m_supportAutoPowerRefType) {
        m_offsetAutoPowerRefTypeListArray = new ListParameterArray();
        this.m_offsetAutoPowerRefTypeListArray.CustomerVisible = true;
        this.m_offsetAutoPowerRefTypeListArray.DefaultValue = null;
        this.m_offsetAutoPowerRefTypeListArray.Key = "AcpInnerOffsetAutoPowerRefTypeListArray";
        this.m_offsetAutoPowerRefTypeListArray.SaveRecallType = StateSaveRecallType.None;
        this.m_offsetAutoPowerRefTypeListArray.Size = 2;
        this.SetScpiCommand(this.m_offsetAutoPowerRefTypeListArray, "[:SENSe]:ACPower:OFFSet<2>:INNer:LIST:PREFerence:AUTO", false);

        // Default true on the array, repeated per element in ConfigureOffsetElement;
        // ConfigureDataObjectsMsr has no table for it, so every auto power reference element
        // starts true.
        this.m_offsetAutoPowerRefTypeArrayBS.DefaultValue = true;
        this.m_offsetAutoPowerRefTypeArrayBS.Key = "AcpInnerOffsetAutoPowerRefTypeArrayBS";
        this.m_offsetAutoPowerRefTypeArrayBS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
        this.m_offsetAutoPowerRefTypeArrayBS.Size = 6;

        this.m_offsetAutoPowerRefTypeArrayMS.DefaultValue = true;
        this.m_offsetAutoPowerRefTypeArrayMS.Key = "AcpInnerOffsetAutoPowerRefTypeArrayMS";
        this.m_offsetAutoPowerRefTypeArrayMS.SaveRecallType = StateSaveRecallType.DoMtcOnRecall;
        this.m_offsetAutoPowerRefTypeArrayMS.Size = 6;
      }

      // Link arrays to list
      m_offsetFrequencyStateListArray[0].ElementType = m_offsetFrequencyStateArrayBS[0];
      // Each list slot takes element 0 of its source array as ElementType, slot 0 from the BS
      // array and slot 1 from the MS array; these assignments run after all source arrays exist
      // and ahead of the Set*List calls at the end of this method.
      m_offsetFrequencyStateListArray[1].ElementType = m_offsetFrequencyStateArrayMS[0];
      m_offsetResBwModeListArray[0].ElementType = m_offsetResBwModeArrayBS[0];
      m_offsetResBwModeListArray[1].ElementType = m_offsetResBwModeArrayMS[0];

      m_offsetVideoBwStateListArray[0].ElementType = m_offsetVideoBwStateArrayBS[0];
      m_offsetVideoBwStateListArray[1].ElementType = m_offsetVideoBwStateArrayMS[0];
      m_offsetFilterTypeListArray[0].ElementType = m_offsetFilterTypeArrayBS[0];
      m_offsetFilterTypeListArray[1].ElementType = m_offsetFilterTypeArrayMS[0];
      m_offsetFilterBwListArray[0].ElementType = m_offsetFilterBwArrayBS[0];
      m_offsetFilterBwListArray[1].ElementType = m_offsetFilterBwArrayMS[0];
      m_offsetMethodListArray[0].ElementType = m_offsetMethodArrayBS[0];
      m_offsetMethodListArray[1].ElementType = m_offsetMethodArrayMS[0];
      m_offsetFilterAlphaListArray[0].ElementType = m_offsetFilterAlphaArrayBS[0];
      m_offsetFilterAlphaListArray[1].ElementType = m_offsetFilterAlphaArrayMS[0];
      m_offsetSideListArray[0].ElementType = m_offsetSideArrayBS[0];
      m_offsetSideListArray[1].ElementType = m_offsetSideArrayMS[0];

      // Power reference type and fail condition lists use enum arrays created earlier in this
      // method, so these lines must stay below those creations or they would read null fields.
      m_offsetPowerRefTypeListArray[0].ElementType = m_offsetPowerRefTypeArrayBS[0];
      m_offsetPowerRefTypeListArray[1].ElementType = m_offsetPowerRefTypeArrayMS[0];

      m_offsetFailConditionListArray[0].ElementType = m_offsetFailConditionArrayBS[0];
      m_offsetFailConditionListArray[1].ElementType = m_offsetFailConditionArrayMS[0];

      if (m_supportAutoPowerRefType) {
        // Guarded by the same flag because the auto power reference list and both source arrays
        // are null when it is false.
        m_offsetAutoPowerRefTypeListArray[0].ElementType = m_offsetAutoPowerRefTypeArrayBS[0];
        m_offsetAutoPowerRefTypeListArray[1].ElementType = m_offsetAutoPowerRefTypeArrayMS[0];
      }
      // setup array parameters
      InnerOffsetFreqDefineType DEFAULT_INNEROFFSETFREQ = (InnerOffsetFreqDefineType)4;

      // Default and value of both elements become the value cast from 4, replacing OneFiveM from
      // creation; nothing later in construction touches these two elements.
      this.m_offsetFreqDefineArray[0].DefaultValue = DEFAULT_INNEROFFSETFREQ;
      this.m_offsetFreqDefineArray[0].DisabledErrorMessage = "";
      // string.Format yields m_innerOffsetFreqDefineArray_0 here and
      // m_innerOffsetFreqDefineArray_1 for the second element.
      this.m_offsetFreqDefineArray[0].Key = string.Format("m_innerOffsetFreqDefineArray_{0}", 0);
      // Override value set in MOTC
      this.m_offsetFreqDefineArray[0].Value = DEFAULT_INNEROFFSETFREQ;

      this.m_offsetFreqDefineArray[1].DefaultValue = DEFAULT_INNEROFFSETFREQ;
      this.m_offsetFreqDefineArray[1].DisabledErrorMessage = "";
      this.m_offsetFreqDefineArray[1].Key = string.Format("m_innerOffsetFreqDefineArray_{0}", 1);
      // Override value set in MOTC
      this.m_offsetFreqDefineArray[1].Value = DEFAULT_INNEROFFSETFREQ;

      //configures A-F channel data
      ConfigureOffsetElement(Offset.A, "A", data);
      // Each call configures element (int)channel of every per-offset array and builds element
      // keys from the suffix, for example m_innerOffsetFrequencyBS_B for this call; each call also
      // reads the PlatformDatabase from data again.
      ConfigureOffsetElement(Offset.B, "B", data);
      ConfigureOffsetElement(Offset.C, "C", data);
      ConfigureOffsetElement(Offset.D, "D", data);
      ConfigureOffsetElement(Offset.E, "E", data);
      ConfigureOffsetElement(Offset.F, "F", data);

      // Runs after all six ConfigureOffsetElement calls because it overwrites DefaultValue and
      // Value of many of the same elements; run first, its tables would be reset by
      // ConfigureOffsetElement, for example offset frequency back to 0.
      ConfigureDataObjectsMsr(measMode);

      // The Set*List calls come last so each list slot holds the element values after the table
      // overrides; for example the BS frequency state slot receives true, true, false, false,
      // false, false, and the MS slot true followed by five false.
      SetOffsetFrequencyStateList();
      SetOffsetInfoBwModeList();
      SetOffsetVideoBwStateList();
      SetOffsetFilterTypeList();
      SetOffsetFilterBwList();
      SetOffsetMethodList();
      SetOffsetSideList();
      SetOffsetFilterAlphaList();
      SetOffsetPowerRefTypeList();
      SetOffsetFailConditionList();

      // Called only under the flag because the method reads the auto power reference arrays and
      // list with no null check of its own.
      if (m_supportAutoPowerRefType) {
        SetOffsetAutoPowerRefTypeList();
      }
    }

    /// <summary>
    /// Configures one offset's element in every per-offset array, indexing by (int)channel, which
    /// must fall within 0 to 5 for the six-element arrays; suffix becomes the tail of each element
    /// key. The values set here are generic starting points: ConfigureDataObjectsMsr later
    /// overwrites many of them, while filter type, filter bandwidth, side, power reference type,
    /// video bandwidth state and auto power reference elements keep what is set here.
    /// </summary>
    void ConfigureOffsetElement(Offset channel, string suffix, IDataDictionary data) {
      // The entries read below must be present with exactly these types: a Hashtable returns null
      // for an absent key, so the double[] casts pass null on, while unboxing null for the double
      // SpanMax throws, and an entry of another type throws InvalidCastException.
      Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");
      double[] arr = (double[])platformDatabase["RbwSetTenPercent"];
      // rbwExplicitSequenceProvider becomes the EntryQuantizer of four elements per call, the UI
      // and HW resolution bandwidth elements of both BS and MS; a new provider is built on every
      // call, so different offsets do not share one instance.
      ExplicitSequence rbwSeq = new ExplicitSequence(arr);
      ExplicitSequenceProvider rbwExplicitSequenceProvider = new ExplicitSequenceProvider(rbwSeq);
      double[] arr2 = (double[])platformDatabase["VbwSetRpgTenPercent"];
      ExplicitSequence vbwSeq = new ExplicitSequence(arr2);
      // The video bandwidth provider is likewise shared by this offset's BS and MS video bandwidth
      // elements.
      ExplicitSequenceProvider vbwExplicitSequenceProvider = new ExplicitSequenceProvider(vbwSeq);
      // spanMax caps the offset frequency; the same key is read again below as maxValue for
      // integration bandwidth, so both caps come from one database entry.
      double spanMax = (double)platformDatabase["SpanMax"];

      // Offset frequency elements range from 0 to spanMax and start at 0 here;
      // ConfigureDataObjectsMsr then sets 2.5e6 for offset A, 7.5e6 for B and 0 for C to F on both
      // sides.
      this.m_offsetFrequencyArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(0);
      this.m_offsetFrequencyArrayBS[(int)channel].AllowReentrantCalls = false;
      this.m_offsetFrequencyArrayBS[(int)channel].DefaultValue = 0;
      this.m_offsetFrequencyArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFrequencyArrayBS[(int)channel].DisplayName = "Offset Freq";
      this.m_offsetFrequencyArrayBS[(int)channel].EntryQuantizer = null;
      this.m_offsetFrequencyArrayBS[(int)channel].FormatString = "{0:A8}Hz";
      this.m_offsetFrequencyArrayBS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetFrequencyArrayBS[(int)channel].MaxValue = spanMax;
      this.m_offsetFrequencyArrayBS[(int)channel].MinValue = 0;
      this.m_offsetFrequencyArrayBS[(int)channel].Key = string.Format("m_innerOffsetFrequencyBS_{0}", suffix);
      // RpgProvider and StepProvider are separate LogarithmicSequenceProvider instances built with
      // identical arguments, a new pair for every element.
      this.m_offsetFrequencyArrayBS[(int)channel].RpgProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
      this.m_offsetFrequencyArrayBS[(int)channel].StepProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
      this.m_offsetFrequencyArrayBS[(int)channel].Value = 0;

      this.m_offsetFrequencyArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(0);
      this.m_offsetFrequencyArrayMS[(int)channel].AllowReentrantCalls = false;
      this.m_offsetFrequencyArrayMS[(int)channel].DefaultValue = 0;
      this.m_offsetFrequencyArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFrequencyArrayMS[(int)channel].DisplayName = "Offset Freq";
      this.m_offsetFrequencyArrayMS[(int)channel].EntryQuantizer = null;
      this.m_offsetFrequencyArrayMS[(int)channel].FormatString = "{0:A8}Hz";
      this.m_offsetFrequencyArrayMS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetFrequencyArrayMS[(int)channel].MaxValue = spanMax;
      this.m_offsetFrequencyArrayMS[(int)channel].MinValue = 0;
      this.m_offsetFrequencyArrayMS[(int)channel].Key = string.Format("m_innerOffsetFrequencyMS_{0}", suffix);
      this.m_offsetFrequencyArrayMS[(int)channel].RpgProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
      this.m_offsetFrequencyArrayMS[(int)channel].StepProvider = new LogarithmicSequenceProvider(24, AccuracyFactory.Relative(2));
      this.m_offsetFrequencyArrayMS[(int)channel].Value = 0;

      // Offset frequency state elements start false here; the tables in ConfigureDataObjectsMsr
      // turn on A and B for BS and only A for MS.
      this.m_offsetFrequencyStateArrayBS[(int)channel].DefaultValue = false;
      this.m_offsetFrequencyStateArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFrequencyStateArrayBS[(int)channel].FormatProvider = null;
      this.m_offsetFrequencyStateArrayBS[(int)channel].FormattedValue = "Off";
      this.m_offsetFrequencyStateArrayBS[(int)channel].Key = string.Format("m_innerOffsetFrequencyStateBS_{0}", suffix);
      this.m_offsetFrequencyStateArrayBS[(int)channel].Value = false;
      this.m_offsetFrequencyStateArrayBS[(int)channel].WrapAround = true;

      this.m_offsetFrequencyStateArrayMS[(int)channel].DefaultValue = false;
      this.m_offsetFrequencyStateArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFrequencyStateArrayMS[(int)channel].FormatProvider = null;
      this.m_offsetFrequencyStateArrayMS[(int)channel].FormattedValue = "Off";
      this.m_offsetFrequencyStateArrayMS[(int)channel].Key = string.Format("m_innerOffsetFrequencyStateMS_{0}", suffix);
      this.m_offsetFrequencyStateArrayMS[(int)channel].Value = false;
      this.m_offsetFrequencyStateArrayMS[(int)channel].WrapAround = true;

      double maxValue = (double)platformDatabase["SpanMax"];

      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(0);
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].DefaultValue = 0;
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].DisplayName = "Integ BW";
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].EntryQuantizer = null;
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].FormatString = "{0:A8}Hz";
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].Key = string.Format("m_innerOffsetIntegrationBandWidthBS_{0}", suffix);
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].MaxValue = maxValue;
      // Integration bandwidth runs from 10 up to the SpanMax value; no Value is set here, and
      // ConfigureDataObjectsMsr writes 4.515e6 for BS and 4.5e6 for MS, or 3.84e6 on both sides
      // for FDDLTEADV.
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].MinValue = 10;
      // RpgProvider comes from StepFactory.Param with data, the name Span and 0.005, and
      // StepProvider from StepFactory.PPD with SixPPD; the video bandwidth elements below use
      // TwoPPD instead.
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].RpgProvider = StepFactory.Param(data, "Span", 0.005);
      this.m_offsetIntegrationBandWidthArrayBS[(int)channel].StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);

      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(0);
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].DefaultValue = 0;
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].DisplayName = "Integ BW";
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].EntryQuantizer = null;
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].FormatString = "{0:A8}Hz";
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].Key = string.Format("m_innerOffsetIntegrationBandWidthMS_{0}", suffix);
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].MaxValue = maxValue;
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].MinValue = 10.0;
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].RpgProvider = StepFactory.Param(data, "Span", 0.005);
      this.m_offsetIntegrationBandWidthArrayMS[(int)channel].StepProvider = StepFactory.PPD(SequenceTypeEnum.SixPPD);

      // UI resolution bandwidth elements range from 1 to 8e6 with NaN not allowed and start at
      // 100000; entry goes through the shared sequence quantizer, and the RpgProvider and
      // StepProvider receive RadioDevice.BS, the channel and data, so they are built per side and
      // per offset.
      this.m_offsetResBwArrayBS_UI[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetResBwArrayBS_UI[(int)channel].CustomerVisible = true;
      this.m_offsetResBwArrayBS_UI[(int)channel].DefaultValue = 100000;
      this.m_offsetResBwArrayBS_UI[(int)channel].DisabledErrorMessage = "";
      this.m_offsetResBwArrayBS_UI[(int)channel].DisplayName = "RBW";
      this.m_offsetResBwArrayBS_UI[(int)channel].DynamicMax = null;
      this.m_offsetResBwArrayBS_UI[(int)channel].DynamicMin = null;
      this.m_offsetResBwArrayBS_UI[(int)channel].EntryQuantizer = rbwExplicitSequenceProvider;
      this.m_offsetResBwArrayBS_UI[(int)channel].FormatString = "{0:A2}Hz";
      this.m_offsetResBwArrayBS_UI[(int)channel].FormattedValue = "100 kHz";
      this.m_offsetResBwArrayBS_UI[(int)channel].MaxValue = 8e6;
      this.m_offsetResBwArrayBS_UI[(int)channel].MinValue = 1;
      this.m_offsetResBwArrayBS_UI[(int)channel].NanAllowed = false;
      this.m_offsetResBwArrayBS_UI[(int)channel].RpgProvider = new InnerOffsetRbwRpgProvider(RadioDevice.BS, channel, data);
      this.m_offsetResBwArrayBS_UI[(int)channel].StepProvider = new InnerOffsetRbwStepProvider(RadioDevice.BS, channel, data);
      this.m_offsetResBwArrayBS_UI[(int)channel].Value = 100000;

      // Mirror of the BS block above except that both providers are built with RadioDevice.MS.
      this.m_offsetResBwArrayMS_UI[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetResBwArrayMS_UI[(int)channel].CustomerVisible = true;
      this.m_offsetResBwArrayMS_UI[(int)channel].DefaultValue = 100000;
      this.m_offsetResBwArrayMS_UI[(int)channel].DisabledErrorMessage = "";
      this.m_offsetResBwArrayMS_UI[(int)channel].DisplayName = "RBW";
      this.m_offsetResBwArrayMS_UI[(int)channel].DynamicMax = null;
      this.m_offsetResBwArrayMS_UI[(int)channel].DynamicMin = null;
      this.m_offsetResBwArrayMS_UI[(int)channel].EntryQuantizer = rbwExplicitSequenceProvider;
      this.m_offsetResBwArrayMS_UI[(int)channel].FormatString = "{0:A2}Hz";
      this.m_offsetResBwArrayMS_UI[(int)channel].FormattedValue = "100 kHz";
      this.m_offsetResBwArrayMS_UI[(int)channel].MaxValue = 8e6;
      this.m_offsetResBwArrayMS_UI[(int)channel].MinValue = 1;
      this.m_offsetResBwArrayMS_UI[(int)channel].NanAllowed = false;
      this.m_offsetResBwArrayMS_UI[(int)channel].RpgProvider = new InnerOffsetRbwRpgProvider(RadioDevice.MS, channel, data);
      this.m_offsetResBwArrayMS_UI[(int)channel].StepProvider = new InnerOffsetRbwStepProvider(RadioDevice.MS, channel, data);
      this.m_offsetResBwArrayMS_UI[(int)channel].Value = 100000;

      // HW elements share the UI elements' quantizer, 1 to 8e6 range and 100000 default, but get
      // an empty DisplayName, no providers and no Value here; ConfigureDataObjectsMsr sets their
      // Value to 100e3, equal to the default.
      this.m_offsetResBwArrayBS_HW[(int)channel].DefaultValue = 100000;
      this.m_offsetResBwArrayBS_HW[(int)channel].DisplayName = "";
      this.m_offsetResBwArrayBS_HW[(int)channel].EntryQuantizer = rbwExplicitSequenceProvider;
      this.m_offsetResBwArrayBS_HW[(int)channel].FormatString = "{0:A2}Hz";
      this.m_offsetResBwArrayBS_HW[(int)channel].FormattedValue = "100 kHz";
      this.m_offsetResBwArrayBS_HW[(int)channel].Key = string.Format("m_innerOffsetInfoBwBS_{0}", suffix);
      this.m_offsetResBwArrayBS_HW[(int)channel].MaxValue = 8e6;
      this.m_offsetResBwArrayBS_HW[(int)channel].MinValue = 1;

      this.m_offsetResBwArrayMS_HW[(int)channel].DefaultValue = 100000;
      this.m_offsetResBwArrayMS_HW[(int)channel].DisplayName = "";
      this.m_offsetResBwArrayMS_HW[(int)channel].EntryQuantizer = rbwExplicitSequenceProvider;
      this.m_offsetResBwArrayMS_HW[(int)channel].FormatString = "{0:A2}Hz";
      this.m_offsetResBwArrayMS_HW[(int)channel].FormattedValue = "100 kHz";
      this.m_offsetResBwArrayMS_HW[(int)channel].Key = string.Format("m_innerOffsetInfoBwMS_{0}", suffix);
      this.m_offsetResBwArrayMS_HW[(int)channel].MaxValue = 8e6;
      this.m_offsetResBwArrayMS_HW[(int)channel].MinValue = 1;

      // Resolution bandwidth mode elements start true and feed the list under the RESolution:AUTO
      // path through SetOffsetInfoBwModeList; their keys use InfoBwMode rather than ResBwMode.
      this.m_offsetResBwModeArrayBS[(int)channel].DefaultValue = true;
      this.m_offsetResBwModeArrayBS[(int)channel].FormattedValue = "Off";
      this.m_offsetResBwModeArrayBS[(int)channel].Key = string.Format("m_innerOffsetInfoBwModeBS_{0}", suffix);
      this.m_offsetResBwModeArrayBS[(int)channel].Value = true;
      this.m_offsetResBwModeArrayBS[(int)channel].WrapAround = true;

      this.m_offsetResBwModeArrayMS[(int)channel].DefaultValue = true;
      this.m_offsetResBwModeArrayMS[(int)channel].FormattedValue = "Off";
      this.m_offsetResBwModeArrayMS[(int)channel].Key = string.Format("m_innerOffsetInfoBwModeMS_{0}", suffix);
      this.m_offsetResBwModeArrayMS[(int)channel].Value = true;
      this.m_offsetResBwModeArrayMS[(int)channel].WrapAround = true;

      // Video bandwidth runs from 1 to 50000000 with default and value 1e6 and entry quantized by
      // the video sequence; the display name comes from a delegate, so SoftpanelResources.VideoBw
      // is read each time that delegate is invoked rather than fixed here.
      this.m_offsetVideoBwArrayBS[(int)channel].DefaultValue = 1e6;
      this.m_offsetVideoBwArrayBS[(int)channel].DisplayNameGetMethod = () => SoftpanelResources.VideoBw;
      this.m_offsetVideoBwArrayBS[(int)channel].EntryQuantizer = vbwExplicitSequenceProvider;
      this.m_offsetVideoBwArrayBS[(int)channel].FormatString = "{0:A5}Hz";
      this.m_offsetVideoBwArrayBS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetVideoBwArrayBS[(int)channel].Key = string.Format("m_innerOffsetVideoBwBS_{0}", suffix);
      this.m_offsetVideoBwArrayBS[(int)channel].MaxValue = 50000000;
      this.m_offsetVideoBwArrayBS[(int)channel].MinValue = 1;
      // InnerOffsetVbwRpgProvider receives only data, unlike the resolution bandwidth providers,
      // which also receive a RadioDevice and the channel.
      this.m_offsetVideoBwArrayBS[(int)channel].RpgProvider = new InnerOffsetVbwRpgProvider(data);
      this.m_offsetVideoBwArrayBS[(int)channel].StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
      this.m_offsetVideoBwArrayBS[(int)channel].Value = 1e6;

      this.m_offsetVideoBwArrayMS[(int)channel].DefaultValue = 1e6;
      this.m_offsetVideoBwArrayMS[(int)channel].DisplayNameGetMethod = () => SoftpanelResources.VideoBw;
      this.m_offsetVideoBwArrayMS[(int)channel].EntryQuantizer = vbwExplicitSequenceProvider;
      this.m_offsetVideoBwArrayMS[(int)channel].FormatString = "{0:A5}Hz";
      this.m_offsetVideoBwArrayMS[(int)channel].FormattedValue = "1.0000 MHz";
      this.m_offsetVideoBwArrayMS[(int)channel].Key = string.Format("m_innerOffsetVideoBwMS_{0}", suffix);
      this.m_offsetVideoBwArrayMS[(int)channel].MaxValue = 50000000;
      this.m_offsetVideoBwArrayMS[(int)channel].MinValue = 1;
      this.m_offsetVideoBwArrayMS[(int)channel].RpgProvider = new InnerOffsetVbwRpgProvider(data);
      this.m_offsetVideoBwArrayMS[(int)channel].StepProvider = StepFactory.PPD(SequenceTypeEnum.TwoPPD);
      this.m_offsetVideoBwArrayMS[(int)channel].Value = 1e6;

      // Video bandwidth state elements start true and no table changes them, so
      // SetOffsetVideoBwStateList puts six true values in each slot.
      this.m_offsetVideoBwStateArrayBS[(int)channel].DefaultValue = true;
      this.m_offsetVideoBwStateArrayBS[(int)channel].FormattedValue = "Off";
      this.m_offsetVideoBwStateArrayBS[(int)channel].Key = string.Format("m_innerOffsetVideoBwStateBS_{0}", suffix);
      this.m_offsetVideoBwStateArrayBS[(int)channel].Value = true;
      this.m_offsetVideoBwStateArrayBS[(int)channel].WrapAround = true;

      this.m_offsetVideoBwStateArrayMS[(int)channel].DefaultValue = true;
      this.m_offsetVideoBwStateArrayMS[(int)channel].FormattedValue = "Off";
      this.m_offsetVideoBwStateArrayMS[(int)channel].Key = string.Format("m_innerOffsetVideoBwStateMS_{0}", suffix);
      this.m_offsetVideoBwStateArrayMS[(int)channel].Value = true;
      this.m_offsetVideoBwStateArrayMS[(int)channel].WrapAround = true;

      // Filter type and filter bandwidth are set to the same values their arrays were created
      // with, and no measurement table changes them later.
      this.m_offsetFilterTypeArrayBS[(int)channel].DefaultValue = FilterType.Gaussian;
      this.m_offsetFilterTypeArrayBS[(int)channel].Value = FilterType.Gaussian;
      this.m_offsetFilterTypeArrayMS[(int)channel].DefaultValue = FilterType.Gaussian;
      this.m_offsetFilterTypeArrayMS[(int)channel].Value = FilterType.Gaussian;

      this.m_offsetFilterBwArrayBS[(int)channel].DefaultValue = FilterBW.Minus3dB;
      this.m_offsetFilterBwArrayBS[(int)channel].Value = FilterBW.Minus3dB;
      this.m_offsetFilterBwArrayMS[(int)channel].DefaultValue = FilterBW.Minus3dB;
      this.m_offsetFilterBwArrayMS[(int)channel].Value = FilterBW.Minus3dB;

      // Boolean method elements start false and OffsetMethod elements IBW; ConfigureDataObjectsMsr
      // sets both again, to true and RRC for FDDLTEADV, or to false and the zero value of
      // OffsetMethod for every other mode.
      this.m_offsetMethodArrayBS[(int)channel].DefaultValue = false;
      this.m_offsetMethodArrayBS[(int)channel].Value = false;
      this.m_offsetMethodArrayMS[(int)channel].DefaultValue = false;
      this.m_offsetMethodArrayMS[(int)channel].Value = false;

      this.m_offsetMethodArrayBS_UI[(int)channel].DefaultValue = OffsetMethod.IBW;
      this.m_offsetMethodArrayBS_UI[(int)channel].Value = OffsetMethod.IBW;
      this.m_offsetMethodArrayMS_UI[(int)channel].DefaultValue = OffsetMethod.IBW;
      this.m_offsetMethodArrayMS_UI[(int)channel].Value = OffsetMethod.IBW;

      // Filter alpha ranges from 0.01 to 1 with two fixed decimals and starts at 0.22; its
      // RpgProvider is a LinearSequenceProvider built with 0.01.
      this.m_offsetFilterAlphaArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetFilterAlphaArrayBS[(int)channel].CustomerVisible = true;
      this.m_offsetFilterAlphaArrayBS[(int)channel].DefaultValue = 0.22;
      this.m_offsetFilterAlphaArrayBS[(int)channel].DisplayName = "Offset Filter Alpha";
      this.m_offsetFilterAlphaArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFilterAlphaArrayBS[(int)channel].DynamicMax = null;
      this.m_offsetFilterAlphaArrayBS[(int)channel].DynamicMin = null;
      this.m_offsetFilterAlphaArrayBS[(int)channel].EntryQuantizer = null;
      this.m_offsetFilterAlphaArrayBS[(int)channel].FormatString = "{0:F2}";
      this.m_offsetFilterAlphaArrayBS[(int)channel].FormattedValue = "0.22";
      this.m_offsetFilterAlphaArrayBS[(int)channel].Key = string.Format("m_innerOffsetFilterAlphaBS_{0}", suffix);
      this.m_offsetFilterAlphaArrayBS[(int)channel].MaxValue = 1;
      this.m_offsetFilterAlphaArrayBS[(int)channel].MinValue = .01;
      this.m_offsetFilterAlphaArrayBS[(int)channel].NanAllowed = false;
      this.m_offsetFilterAlphaArrayBS[(int)channel].RpgProvider = new LinearSequenceProvider(.01);
      // The step provider is handed this same element, read back through the array indexer, so the
      // element must already exist, which the Size of 6 set in InitializeComponent ensures.
      this.m_offsetFilterAlphaArrayBS[(int)channel].StepProvider = new AcpFilterAlphaStepProvider(m_offsetFilterAlphaArrayBS[(int)channel]);
      this.m_offsetFilterAlphaArrayBS[(int)channel].Value = 0.22;

      this.m_offsetFilterAlphaArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetFilterAlphaArrayMS[(int)channel].CustomerVisible = true;
      this.m_offsetFilterAlphaArrayMS[(int)channel].DefaultValue = 0.22;
      this.m_offsetFilterAlphaArrayMS[(int)channel].DisplayName = "Offset Filter Alpha";
      this.m_offsetFilterAlphaArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetFilterAlphaArrayMS[(int)channel].DynamicMax = null;
      this.m_offsetFilterAlphaArrayMS[(int)channel].DynamicMin = null;
      this.m_offsetFilterAlphaArrayMS[(int)channel].EntryQuantizer = null;
      this.m_offsetFilterAlphaArrayMS[(int)channel].FormatString = "{0:F2}";
      this.m_offsetFilterAlphaArrayMS[(int)channel].FormattedValue = "0.22";
      this.m_offsetFilterAlphaArrayMS[(int)channel].Key = string.Format("m_innerOffsetFilterAlphaMS_{0}", suffix);
      this.m_offsetFilterAlphaArrayMS[(int)channel].MaxValue = 1;
      this.m_offsetFilterAlphaArrayMS[(int)channel].MinValue = .01;
      this.m_offsetFilterAlphaArrayMS[(int)channel].NanAllowed = false;
      this.m_offsetFilterAlphaArrayMS[(int)channel].RpgProvider = new LinearSequenceProvider(.01);
      this.m_offsetFilterAlphaArrayMS[(int)channel].StepProvider = new AcpFilterAlphaStepProvider(m_offsetFilterAlphaArrayMS[(int)channel]);
      this.m_offsetFilterAlphaArrayMS[(int)channel].Value = 0.22;

      // Side and power reference type elements receive only a per-offset key, a default and a
      // value.
      this.m_offsetSideArrayBS[(int)channel].Key = string.Format("m_innerOffsetSideArrayBS_{0}", suffix);
      this.m_offsetSideArrayBS[(int)channel].DefaultValue = OffsetSideSelection.Both;
      this.m_offsetSideArrayBS[(int)channel].Value = OffsetSideSelection.Both;
      this.m_offsetSideArrayMS[(int)channel].Key = string.Format("m_innerOffsetSideArrayMS_{0}", suffix);
      this.m_offsetSideArrayMS[(int)channel].DefaultValue = OffsetSideSelection.Both;
      this.m_offsetSideArrayMS[(int)channel].Value = OffsetSideSelection.Both;

      this.m_offsetPowerRefTypeArrayBS[(int)channel].Key = string.Format("m_innerOffsetPowerRefTypeArrayBS_{0}", suffix);
      this.m_offsetPowerRefTypeArrayBS[(int)channel].DefaultValue = OffsetPowerRefType.Ch;
      this.m_offsetPowerRefTypeArrayBS[(int)channel].Value = OffsetPowerRefType.Ch;
      this.m_offsetPowerRefTypeArrayMS[(int)channel].Key = string.Format("m_innerOffsetPowerRefTypeArrayMS_{0}", suffix);
      this.m_offsetPowerRefTypeArrayMS[(int)channel].DefaultValue = OffsetPowerRefType.Ch;
      this.m_offsetPowerRefTypeArrayMS[(int)channel].Value = OffsetPowerRefType.Ch;

      // Absolute limit elements use dBm both as the unit parameter's value and as InternalUnit,
      // range from -200 to 50 and default to 50, the top of that range; no Value is set here, and
      // ConfigureDataObjectsMsr later writes -8.45 for BS and -50 for MS on every offset.
      this.m_offsetAbsLimitArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      // A new AmplitudeUnitParameter is created per element, so each side and offset holds its own
      // unit parameter rather than sharing one.
      this.m_offsetAbsLimitArrayBS[(int)channel].AmplitudeUnit = new AmplitudeUnitParameter(null);
      this.m_offsetAbsLimitArrayBS[(int)channel].AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayBS[(int)channel].AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayBS[(int)channel].CustomerVisible = true;
      this.m_offsetAbsLimitArrayBS[(int)channel].DefaultValue = 50;
      this.m_offsetAbsLimitArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetAbsLimitArrayBS[(int)channel].DisplayName = "Abs Limit";
      this.m_offsetAbsLimitArrayBS[(int)channel].DynamicMax = null;
      this.m_offsetAbsLimitArrayBS[(int)channel].DynamicMin = null;
      this.m_offsetAbsLimitArrayBS[(int)channel].EntryQuantizer = null;
      this.m_offsetAbsLimitArrayBS[(int)channel].FormattedValue = "1.0000 dBm";
      this.m_offsetAbsLimitArrayBS[(int)channel].InternalUnit = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayBS[(int)channel].Key = string.Format("m_innerOffsetAbsLimitBS_{0}", suffix);
      this.m_offsetAbsLimitArrayBS[(int)channel].MaxValue = 50;
      this.m_offsetAbsLimitArrayBS[(int)channel].MinValue = -200;
      this.m_offsetAbsLimitArrayBS[(int)channel].NanAllowed = false;
      // RpgProvider Fixed(1) and StepProvider Fixed(5) are reused by every relative limit element
      // below.
      this.m_offsetAbsLimitArrayBS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetAbsLimitArrayBS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_offsetAbsLimitArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetAbsLimitArrayMS[(int)channel].AmplitudeUnit = new AmplitudeUnitParameter(null);
      this.m_offsetAbsLimitArrayMS[(int)channel].AmplitudeUnit.DefaultValue = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayMS[(int)channel].AmplitudeUnit.Value = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayMS[(int)channel].CustomerVisible = true;
      this.m_offsetAbsLimitArrayMS[(int)channel].DefaultValue = 50;
      this.m_offsetAbsLimitArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetAbsLimitArrayMS[(int)channel].DisplayName = "Abs Limit";
      this.m_offsetAbsLimitArrayMS[(int)channel].DynamicMax = null;
      this.m_offsetAbsLimitArrayMS[(int)channel].DynamicMin = null;
      this.m_offsetAbsLimitArrayMS[(int)channel].EntryQuantizer = null;
      this.m_offsetAbsLimitArrayMS[(int)channel].FormattedValue = "1.0000 dBm";
      this.m_offsetAbsLimitArrayMS[(int)channel].InternalUnit = AntennaAmplitudeUnit.dBm;
      this.m_offsetAbsLimitArrayMS[(int)channel].Key = string.Format("m_innerOffsetAbsLimitMS_{0}", suffix);
      this.m_offsetAbsLimitArrayMS[(int)channel].MaxValue = 50;
      this.m_offsetAbsLimitArrayMS[(int)channel].MinValue = -200;
      this.m_offsetAbsLimitArrayMS[(int)channel].NanAllowed = false;
      this.m_offsetAbsLimitArrayMS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetAbsLimitArrayMS[(int)channel].StepProvider = StepFactory.Fixed(5);

      // Fail condition keys omit the word Array that side and power reference keys contain, giving
      // m_innerOffsetFailConditionBS_A for offset A.
      this.m_offsetFailConditionArrayBS[(int)channel].Key = string.Format("m_innerOffsetFailConditionBS_{0}", suffix);
      this.m_offsetFailConditionArrayBS[(int)channel].DefaultValue = FailCondition.Relative;
      this.m_offsetFailConditionArrayBS[(int)channel].Value = FailCondition.Relative;

      this.m_offsetFailConditionArrayMS[(int)channel].Key = string.Format("m_innerOffsetFailConditionMS_{0}", suffix);
      this.m_offsetFailConditionArrayMS[(int)channel].DefaultValue = FailCondition.Relative;
      this.m_offsetFailConditionArrayMS[(int)channel].Value = FailCondition.Relative;

      // Carrier relative limits range from -150 to 50 with two fixed decimals and default 0;
      // ConfigureDataObjectsMsr sets -44.2 for BS and -29.2 for MS.
      this.m_offsetCarRelLimArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetCarRelLimArrayBS[(int)channel].DefaultValue = 0;
      this.m_offsetCarRelLimArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetCarRelLimArrayBS[(int)channel].DisplayName = "Rel Lim (Car)";
      this.m_offsetCarRelLimArrayBS[(int)channel].Key = string.Format("m_innerOffsetCarRelLimBS_{0}", suffix);
      this.m_offsetCarRelLimArrayBS[(int)channel].MaxValue = 50;
      this.m_offsetCarRelLimArrayBS[(int)channel].MinValue = -150;
      this.m_offsetCarRelLimArrayBS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetCarRelLimArrayBS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_offsetCarRelLimArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetCarRelLimArrayMS[(int)channel].DefaultValue = 0;
      this.m_offsetCarRelLimArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetCarRelLimArrayMS[(int)channel].DisplayName = "Rel Lim (Car)";
      this.m_offsetCarRelLimArrayMS[(int)channel].Key = string.Format("m_innerOffsetCarRelLimMS_{0}", suffix);
      this.m_offsetCarRelLimArrayMS[(int)channel].MaxValue = 50;
      this.m_offsetCarRelLimArrayMS[(int)channel].MinValue = -150;
      this.m_offsetCarRelLimArrayMS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetCarRelLimArrayMS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_offsetPsdRelLimArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetPsdRelLimArrayBS[(int)channel].DefaultValue = 0;
      this.m_offsetPsdRelLimArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetPsdRelLimArrayBS[(int)channel].DisplayName = "Rel Lim (PSD)";
      // Built by concatenation instead of string.Format but in the same form, for example
      // m_innerOffsetPsdRelLimBS_C for offset C; the table later sets every element to 0 from an
      // unfilled double[6].
      this.m_offsetPsdRelLimArrayBS[(int)channel].Key = "m_innerOffsetPsdRelLimBS_" + suffix;
      this.m_offsetPsdRelLimArrayBS[(int)channel].MaxValue = 50;
      this.m_offsetPsdRelLimArrayBS[(int)channel].MinValue = -150;
      this.m_offsetPsdRelLimArrayBS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetPsdRelLimArrayBS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_offsetPsdRelLimArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_offsetPsdRelLimArrayMS[(int)channel].DefaultValue = 0;
      this.m_offsetPsdRelLimArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_offsetPsdRelLimArrayMS[(int)channel].DisplayName = "Rel Lim (PSD)";
      this.m_offsetPsdRelLimArrayMS[(int)channel].Key = "m_innerOffsetPsdRelLimMS_" + suffix;
      this.m_offsetPsdRelLimArrayMS[(int)channel].MaxValue = 50;
      this.m_offsetPsdRelLimArrayMS[(int)channel].MinValue = -150;
      this.m_offsetPsdRelLimArrayMS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_offsetPsdRelLimArrayMS[(int)channel].StepProvider = StepFactory.Fixed(5);

      // Positive and negative limits share the carrier relative limits' range and providers but
      // get no DisplayName; their tables match the carrier relative limits, -44.2 for BS and -29.2
      // for MS.
      this.m_positiveOffsetLimArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_positiveOffsetLimArrayBS[(int)channel].DefaultValue = 0;
      this.m_positiveOffsetLimArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_positiveOffsetLimArrayBS[(int)channel].Key = string.Format("m_positiveOffsetLimArrayBS_{0}", suffix);
      this.m_positiveOffsetLimArrayBS[(int)channel].MaxValue = 50;
      this.m_positiveOffsetLimArrayBS[(int)channel].MinValue = -150;
      this.m_positiveOffsetLimArrayBS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_positiveOffsetLimArrayBS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_positiveOffsetLimArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_positiveOffsetLimArrayMS[(int)channel].DefaultValue = 0;
      this.m_positiveOffsetLimArrayMS[(int)channel].DisabledErrorMessage = "";
      // The MS key begins m_PositiveOffsetLimArrayMS_ with a capital P while the BS key begins
      // m_positiveOffsetLimArrayBS_, so anything matching these keys must use the exact case.
      this.m_positiveOffsetLimArrayMS[(int)channel].Key = string.Format("m_PositiveOffsetLimArrayMS_{0}", suffix);
      this.m_positiveOffsetLimArrayMS[(int)channel].MaxValue = 50;
      this.m_positiveOffsetLimArrayMS[(int)channel].MinValue = -150;
      this.m_positiveOffsetLimArrayMS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_positiveOffsetLimArrayMS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_negativeOffsetLimArrayBS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_negativeOffsetLimArrayBS[(int)channel].DefaultValue = 0;
      this.m_negativeOffsetLimArrayBS[(int)channel].DisabledErrorMessage = "";
      this.m_negativeOffsetLimArrayBS[(int)channel].Key = string.Format("m_negativeOffsetLimArrayBS_{0}", suffix);
      this.m_negativeOffsetLimArrayBS[(int)channel].MaxValue = 50;
      this.m_negativeOffsetLimArrayBS[(int)channel].MinValue = -150;
      this.m_negativeOffsetLimArrayBS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_negativeOffsetLimArrayBS[(int)channel].StepProvider = StepFactory.Fixed(5);

      this.m_negativeOffsetLimArrayMS[(int)channel].Accuracy = AccuracyFactory.Fixed(2);
      this.m_negativeOffsetLimArrayMS[(int)channel].DefaultValue = 0;
      this.m_negativeOffsetLimArrayMS[(int)channel].DisabledErrorMessage = "";
      this.m_negativeOffsetLimArrayMS[(int)channel].Key = string.Format("m_negativeOffsetLimArrayMS_{0}", suffix);
      this.m_negativeOffsetLimArrayMS[(int)channel].MaxValue = 50;
      this.m_negativeOffsetLimArrayMS[(int)channel].MinValue = -150;
      this.m_negativeOffsetLimArrayMS[(int)channel].RpgProvider = StepFactory.Fixed(1);
      this.m_negativeOffsetLimArrayMS[(int)channel].StepProvider = StepFactory.Fixed(5);

      // Touched only under the flag because both arrays are null when the measurement mode does
      // not enable auto power reference; FormattedValue On matches the true value set here.
      if (m_supportAutoPowerRefType) {
        // auto power ref type
        this.m_offsetAutoPowerRefTypeArrayBS[(int)channel].DefaultValue = true;
        this.m_offsetAutoPowerRefTypeArrayBS[(int)channel].FormattedValue = "On";
        this.m_offsetAutoPowerRefTypeArrayBS[(int)channel].Key = string.Format("m_offsetAutoPowerRefTypeArrayBS_{0}", suffix);
        this.m_offsetAutoPowerRefTypeArrayBS[(int)channel].Value = true;
        this.m_offsetAutoPowerRefTypeArrayBS[(int)channel].WrapAround = true;

        this.m_offsetAutoPowerRefTypeArrayMS[(int)channel].DefaultValue = true;
        this.m_offsetAutoPowerRefTypeArrayMS[(int)channel].FormattedValue = "On";
        this.m_offsetAutoPowerRefTypeArrayMS[(int)channel].Key = string.Format("m_offsetAutoPowerRefTypeArrayMS_{0}", suffix);
        this.m_offsetAutoPowerRefTypeArrayMS[(int)channel].Value = true;
        this.m_offsetAutoPowerRefTypeArrayMS[(int)channel].WrapAround = true;
      }
    }

    /// <summary>
    /// Configure the state members for the measurement and mode specific values that are needed.
    /// </summary>
    void ConfigureDataObjectsMsr(MeasMode measMode) {
      // Tables of six entries, index 0 for offset A through index 5 for F, applied as both default
      // and value by SetParameterArrayValues; each must have at least six entries because that
      // helper loops up to the array's Size.
      double[]      frequency_BS_Yaml                       = new double[] { 2.5e6, 7.5e6, 0, 0, 0, 0 };
      double[]      frequency_MS_Yaml                       = new double[] { 2.5e6, 7.5e6, 0, 0, 0, 0 };
      // BS turns on offsets A and B, MS only A, so the MS side holds 7.5e6 for offset B with its
      // state false.
      bool[]        frequencyState_BS_Yaml                  = new bool[] { true, true, false, false, false, false };
      bool[]        frequencyState_MS_Yaml                  = new bool[] { true, false, false, false, false, false };
      // Integration bandwidth is 4.515e6 for BS and 4.5e6 for MS unless the mode is FDDLTEADV,
      // where both sides become 3.84e6; NR5G, for example, keeps 4.515e6 and 4.5e6.
      double[]      integBW_BS_Yaml                         = new double[] { 4.515e6, 4.515e6, 4.515e6, 4.515e6, 4.515e6, 4.515e6 };
      double[]      integBW_MS_Yaml                         = new double[] { 4.5e6, 4.5e6, 4.5e6, 4.5e6, 4.5e6, 4.5e6 };
      if (measMode == MeasMode.FDDLTEADV) {
        integBW_BS_Yaml                                     = new double[] { 3.84e6, 3.84e6, 3.84e6, 3.84e6, 3.84e6, 3.84e6 };
        integBW_MS_Yaml                                     = new double[] { 3.84e6, 3.84e6, 3.84e6, 3.84e6, 3.84e6, 3.84e6 };
      }
      double[]      resBW_BS_UI_Yaml                        = new double[] { 100e3, 100e3, 100e3, 100e3, 100e3, 100e3 };
      double[]      resBW_MS_UI_Yaml                        = new double[] { 100e3, 100e3, 100e3, 100e3, 100e3, 100e3 };
      bool[]        resBwMode_BS_Yaml                       = new bool[] { true, true, true, true, true, true };
      bool[]        resBwMode_MS_Yaml                       = new bool[] { true, true, true, true, true, true };
      double[]      resBW_HW_BS_Yaml                        = new double[] { 100e3, 100e3, 100e3, 100e3, 100e3, 100e3 };
      double[]      resBW_HW_MS_Yaml                        = new double[] { 100e3, 100e3, 100e3, 100e3, 100e3, 100e3 };
      double[]      videoBW_BS_Yaml                         = new double[] { 1e6, 1e6, 1e6, 1e6, 1e6, 1e6 };
      double[]      videoBW_MS_Yaml                         = new double[] { 1e6, 1e6, 1e6, 1e6, 1e6, 1e6 };
      // new bool[6] is six false values; only FDDLTEADV replaces them with true, so in every other
      // mode the FILTer[:RRC][:STATe] list holds six false values per side.
      bool[]        method_BS_Yaml                          = new bool[6];
      bool[]        method_MS_Yaml                          = new bool[6];
      if (measMode == MeasMode.FDDLTEADV) {
        method_BS_Yaml                                      = new bool[] { true, true, true, true, true, true };
        method_MS_Yaml                                      = new bool[] { true, true, true, true, true, true };
      }
      // new OffsetMethod[6] holds the enum's zero value in every slot, whichever member that is,
      // and only FDDLTEADV replaces it with six OffsetMethod.RRC.
      OffsetMethod[] method_BS_UI_Yaml                      = new OffsetMethod[6];
      OffsetMethod[] method_MS_UI_Yaml                      = new OffsetMethod[6];
      if (measMode == MeasMode.FDDLTEADV) {
        method_BS_UI_Yaml                                   = new OffsetMethod[] { OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC };
        method_MS_UI_Yaml                                   = new OffsetMethod[] { OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC, OffsetMethod.RRC };
      }
      double[]      filterAlpha_BS_Yaml                     = new double[] { .22, .22, .22, .22, .22, .22 };
      double[]      filterAlpha_MS_Yaml                     = new double[] { .22, .22, .22, .22, .22, .22 };
      // Absolute limits differ by side, -8.45 for BS and -50 for MS, both inside the -200 to 50
      // range set per element.
      double[]      absLimit_BS_Yaml                        = new double[] { -8.45, -8.45, -8.45, -8.45, -8.45, -8.45 };
      double[]      absLimit_MS_Yaml                        = new double[] { -50, -50, -50, -50, -50, -50 };
      double[]      relLimCar_BS_Yaml                       = new double[] { -44.2, -44.2, -44.2, -44.2, -44.2, -44.2 };
      double[]      relLimCar_MS_Yaml                       = new double[] { -29.2, -29.2, -29.2, -29.2, -29.2, -29.2 };
      double[]      relLimPos_BS_Yaml                       = new double[] { -44.2, -44.2, -44.2, -44.2, -44.2, -44.2 };
      double[]      relLimPos_MS_Yaml                       = new double[] { -29.2, -29.2, -29.2, -29.2, -29.2, -29.2 };
      double[]      relLimNeg_BS_Yaml                       = new double[] { -44.2, -44.2, -44.2, -44.2, -44.2, -44.2 };
      double[]      relLimNeg_MS_Yaml                       = new double[] { -29.2, -29.2, -29.2, -29.2, -29.2, -29.2 };
      // These unfilled arrays set PSD relative limits to 0 and fail conditions to FailCondition's
      // zero value on every offset of both sides, replacing the Relative value set earlier.
      double[]      relLimPSD_BS_Yaml                       = new double[6];
      double[]      relLimPSD_MS_Yaml                       = new double[6];
      FailCondition[] failCondition_BS_Yaml                 = new FailCondition[6];
      FailCondition[] failCondition_MS_Yaml                 = new FailCondition[6];

      // Only arrays with a table here are overwritten; filter type, filter bandwidth, side, power
      // reference type, video bandwidth state, frequency define and auto power reference arrays
      // keep their earlier values, and no list is touched, which is why ConfigureComponent runs
      // the Set*List methods afterward.
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetFrequencyArrayBS, frequency_BS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetFrequencyArrayMS, frequency_MS_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetFrequencyStateArrayBS, frequencyState_BS_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetFrequencyStateArrayMS, frequencyState_MS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetIntegrationBandWidthArrayBS, integBW_BS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetIntegrationBandWidthArrayMS, integBW_MS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetResBwArrayBS_UI, resBW_BS_UI_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetResBwArrayMS_UI, resBW_MS_UI_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetResBwModeArrayBS, resBwMode_BS_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetResBwModeArrayMS, resBwMode_MS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetResBwArrayBS_HW, resBW_HW_BS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetResBwArrayMS_HW, resBW_HW_MS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetVideoBwArrayBS, videoBW_BS_Yaml);
      SetParameterArrayValues<IFrequencyParameterArray, double>(m_offsetVideoBwArrayMS, videoBW_MS_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetMethodArrayBS, method_BS_Yaml);
      SetParameterArrayValues<IBooleanParameterArray, bool>(m_offsetMethodArrayMS, method_MS_Yaml);
      SetParameterArrayValues<IEnumParameterArray<OffsetMethod>, OffsetMethod>(m_offsetMethodArrayBS_UI, method_BS_UI_Yaml);
      SetParameterArrayValues<IEnumParameterArray<OffsetMethod>, OffsetMethod>(m_offsetMethodArrayMS_UI, method_MS_UI_Yaml);
      SetParameterArrayValues<IDoubleParameterArray, double>(m_offsetFilterAlphaArrayBS, filterAlpha_BS_Yaml);
      SetParameterArrayValues<IDoubleParameterArray, double>(m_offsetFilterAlphaArrayMS, filterAlpha_MS_Yaml);
      SetParameterArrayValues<IAmplitudeParameterArray, double>(m_offsetAbsLimitArrayBS, absLimit_BS_Yaml);
      SetParameterArrayValues<IAmplitudeParameterArray, double>(m_offsetAbsLimitArrayMS, absLimit_MS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_offsetCarRelLimArrayBS, relLimCar_BS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_offsetCarRelLimArrayMS, relLimCar_MS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_positiveOffsetLimArrayBS, relLimPos_BS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_positiveOffsetLimArrayMS, relLimPos_MS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_negativeOffsetLimArrayBS, relLimNeg_BS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_negativeOffsetLimArrayMS, relLimNeg_MS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_offsetPsdRelLimArrayBS, relLimPSD_BS_Yaml);
      SetParameterArrayValues<IRelativeAmplitudeParameterArray, double>(m_offsetPsdRelLimArrayMS, relLimPSD_MS_Yaml);
      SetParameterArrayValues<IEnumParameterArray<FailCondition>, FailCondition>(m_offsetFailConditionArrayBS, failCondition_BS_Yaml);
      SetParameterArrayValues<IEnumParameterArray<FailCondition>, FailCondition>(m_offsetFailConditionArrayMS, failCondition_MS_Yaml);
    }

    /// <summary>
    /// Set parameter items from array to default values.
    /// </summary>
    /// <typeparam name="TParameterArray">Type of parameter contained in array</typeparam>
    /// <typeparam name="TElement">Type of element in the array</typeparam>
    /// <param name="parameterArray">The Parameter</param>
    /// <param name="values">The array of values to use to update items in the Parameter.</param>
    private static void SetParameterArrayValues<TParameterArray, TElement>(TParameterArray parameterArray, System.Collections.Generic.IList<TElement> values) where TParameterArray : IParameterArray {
      // Writes DefaultValue and then Value for each element through IDataObject, so both hold the
      // same table entry afterward. The loop runs to parameterArray.Size, not to the list length:
      // a shorter list throws on indexing, and entries beyond Size are ignored.
      for (int i = 0; i < parameterArray.Size; i++) {
        ((IDataObject)parameterArray[i]).DefaultValue = values[i];
        ((IDataObject)parameterArray[i]).Value = values[i];
      }
    }
    #endregion

#region SetLists methods
    /// <summary>
    /// Copies the six BS state values into list slot 0 and the six MS values into slot 1, each as a
    /// new array wrapped in ListValue; later changes to the elements do not alter the arrays built
    /// here, and the remaining Set*List methods follow the same pattern.
    /// </summary>
    void SetOffsetFrequencyStateList() {
      bool[] ofsStArr1 = new bool[] { m_offsetFrequencyStateArrayBS[0].Value, m_offsetFrequencyStateArrayBS[1].Value, m_offsetFrequencyStateArrayBS[2].Value, 
                                                m_offsetFrequencyStateArrayBS[3].Value, m_offsetFrequencyStateArrayBS[4].Value, m_offsetFrequencyStateArrayBS[5].Value };
      m_offsetFrequencyStateListArray[0].Value = new ListValue(ofsStArr1);

      bool[] ofsStArr2 = new bool[] { m_offsetFrequencyStateArrayMS[0].Value, m_offsetFrequencyStateArrayMS[1].Value, m_offsetFrequencyStateArrayMS[2].Value, 
                                                m_offsetFrequencyStateArrayMS[3].Value, m_offsetFrequencyStateArrayMS[4].Value, m_offsetFrequencyStateArrayMS[5].Value };
      m_offsetFrequencyStateListArray[1].Value = new ListValue(ofsStArr2);
    }

    /// <summary>
    /// Reads elements 0 to 5 by literal index, so it depends on the six-element Size of both source
    /// arrays; after the tables, both slots receive six true values.
    /// </summary>
    void SetOffsetInfoBwModeList() {
      bool[] resOffsetModeArr1 = new bool[] { m_offsetResBwModeArrayBS[0].Value, m_offsetResBwModeArrayBS[1].Value, m_offsetResBwModeArrayBS[2].Value, m_offsetResBwModeArrayBS[3].Value,
                                                m_offsetResBwModeArrayBS[4].Value, m_offsetResBwModeArrayBS[5].Value };
      m_offsetResBwModeListArray[0].Value = new ListValue(resOffsetModeArr1);

      bool[] resOffsetModeArr2 = new bool[] { m_offsetResBwModeArrayMS[0].Value, m_offsetResBwModeArrayMS[1].Value, m_offsetResBwModeArrayMS[2].Value,
                                                m_offsetResBwModeArrayMS[3].Value, m_offsetResBwModeArrayMS[4].Value, m_offsetResBwModeArrayMS[5].Value };
      m_offsetResBwModeListArray[1].Value = new ListValue(resOffsetModeArr2);
    }


    /// <summary>
    /// After construction both slots hold six true values, since these elements are set true in
    /// ConfigureOffsetElement and no table changes them.
    /// </summary>
    void SetOffsetVideoBwStateList() {
      bool[] vidOffsetBwStArr1 = new bool[] { m_offsetVideoBwStateArrayBS[0].Value, m_offsetVideoBwStateArrayBS[1].Value, m_offsetVideoBwStateArrayBS[2].Value,
                                                      m_offsetVideoBwStateArrayBS[3].Value, m_offsetVideoBwStateArrayBS[4].Value, m_offsetVideoBwStateArrayBS[5].Value };
      m_offsetVideoBwStateListArray[0].Value = new ListValue(vidOffsetBwStArr1);

      bool[] vidOffsetBwStArr2 = new bool[] { m_offsetVideoBwStateArrayMS[0].Value, m_offsetVideoBwStateArrayMS[1].Value, m_offsetVideoBwStateArrayMS[2].Value,
                                                      m_offsetVideoBwStateArrayMS[3].Value, m_offsetVideoBwStateArrayMS[4].Value, m_offsetVideoBwStateArrayMS[5].Value };
      m_offsetVideoBwStateListArray[1].Value = new ListValue(vidOffsetBwStArr2);
    }

    /// <summary>
    /// After construction each slot holds six FilterType.Gaussian entries.
    /// </summary>
    void SetOffsetFilterTypeList() {
      FilterType[] filType1 = new FilterType[] { m_offsetFilterTypeArrayBS[0].Value, m_offsetFilterTypeArrayBS[1].Value, m_offsetFilterTypeArrayBS[2].Value,
                                                    m_offsetFilterTypeArrayBS[3].Value, m_offsetFilterTypeArrayBS[4].Value, m_offsetFilterTypeArrayBS[5].Value };
      m_offsetFilterTypeListArray[0].Value = new ListValue(filType1);

      FilterType[] filType2 = new FilterType[] { m_offsetFilterTypeArrayMS[0].Value, m_offsetFilterTypeArrayMS[1].Value,
                                                    m_offsetFilterTypeArrayMS[2].Value, m_offsetFilterTypeArrayMS[3].Value, m_offsetFilterTypeArrayMS[4].Value, m_offsetFilterTypeArrayMS[5].Value };
      m_offsetFilterTypeListArray[1].Value = new ListValue(filType2);
    }

    /// <summary>
    /// After construction each slot holds six FilterBW.Minus3dB entries.
    /// </summary>
    void SetOffsetFilterBwList() {
      FilterBW[] filBW1 = new FilterBW[] { m_offsetFilterBwArrayBS[0].Value, m_offsetFilterBwArrayBS[1].Value, m_offsetFilterBwArrayBS[2].Value,
                                                m_offsetFilterBwArrayBS[3].Value, m_offsetFilterBwArrayBS[4].Value, m_offsetFilterBwArrayBS[5].Value };
      m_offsetFilterBwListArray[0].Value = new ListValue(filBW1);

      FilterBW[] filBW2 = new FilterBW[] { m_offsetFilterBwArrayMS[0].Value, m_offsetFilterBwArrayMS[1].Value, m_offsetFilterBwArrayMS[2].Value,
                                                m_offsetFilterBwArrayMS[3].Value, m_offsetFilterBwArrayMS[4].Value, m_offsetFilterBwArrayMS[5].Value };
      m_offsetFilterBwListArray[1].Value = new ListValue(filBW2);
    }

    /// <summary>
    /// Built from the boolean method arrays, so each slot holds six true values for FDDLTEADV and
    /// six false values otherwise; the OffsetMethod enum arrays play no part here.
    /// </summary>
    void SetOffsetMethodList() {
      bool[] meth1 = new bool[] {m_offsetMethodArrayBS[0].Value, m_offsetMethodArrayBS[1].Value, m_offsetMethodArrayBS[2].Value,
                                              m_offsetMethodArrayBS[3].Value, m_offsetMethodArrayBS[4].Value, m_offsetMethodArrayBS[5].Value };
      m_offsetMethodListArray[0].Value = new ListValue(meth1);

      bool[] meth2 = new bool[] {m_offsetMethodArrayMS[0].Value, m_offsetMethodArrayMS[1].Value, m_offsetMethodArrayMS[2].Value,
                                              m_offsetMethodArrayMS[3].Value, m_offsetMethodArrayMS[4].Value, m_offsetMethodArrayMS[5].Value };
      m_offsetMethodListArray[1].Value = new ListValue(meth2);
    }

    /// <summary>
    /// After construction each slot holds six OffsetSideSelection.Both entries.
    /// </summary>
    void SetOffsetSideList() {
      OffsetSideSelection[] side1 = new OffsetSideSelection[] { m_offsetSideArrayBS[0].Value, m_offsetSideArrayBS[1].Value, m_offsetSideArrayBS[2].Value,
                                                                  m_offsetSideArrayBS[3].Value, m_offsetSideArrayBS[4].Value, m_offsetSideArrayBS[5].Value };
      m_offsetSideListArray[0].Value = new ListValue(side1);

      OffsetSideSelection[] side2 = new OffsetSideSelection[] { m_offsetSideArrayMS[0].Value, m_offsetSideArrayMS[1].Value, m_offsetSideArrayMS[2].Value,
                                                                  m_offsetSideArrayMS[3].Value, m_offsetSideArrayMS[4].Value, m_offsetSideArrayMS[5].Value };
      m_offsetSideListArray[1].Value = new ListValue(side2);
    }

    /// <summary>
    /// Each slot holds six 0.22 values after construction, the value set by both
    /// ConfigureOffsetElement and the table.
    /// </summary>
    void SetOffsetFilterAlphaList() {
      double[] offAlphaArr1 = new double[] { m_offsetFilterAlphaArrayBS[0].Value, m_offsetFilterAlphaArrayBS[1].Value, m_offsetFilterAlphaArrayBS[2].Value,
                                                    m_offsetFilterAlphaArrayBS[3].Value, m_offsetFilterAlphaArrayBS[4].Value, m_offsetFilterAlphaArrayBS[5].Value };
      m_offsetFilterAlphaListArray[0].Value = new ListValue(offAlphaArr1);

      double[] offAlphaArr2 = new double[] { m_offsetFilterAlphaArrayMS[0].Value, m_offsetFilterAlphaArrayMS[1].Value, m_offsetFilterAlphaArrayMS[2].Value,
                                                    m_offsetFilterAlphaArrayMS[3].Value, m_offsetFilterAlphaArrayMS[4].Value, m_offsetFilterAlphaArrayMS[5].Value };
      m_offsetFilterAlphaListArray[1].Value = new ListValue(offAlphaArr2);
    }

    /// <summary>
    /// After construction each slot holds six OffsetPowerRefType.Ch entries.
    /// </summary>
    void SetOffsetPowerRefTypeList() {
      OffsetPowerRefType[] ofstPowRefTyp1 = new OffsetPowerRefType[] { m_offsetPowerRefTypeArrayBS[0].Value, m_offsetPowerRefTypeArrayBS[1].Value,
                                                            m_offsetPowerRefTypeArrayBS[2].Value, m_offsetPowerRefTypeArrayBS[3].Value, m_offsetPowerRefTypeArrayBS[4].Value, m_offsetPowerRefTypeArrayBS[5].Value };
      m_offsetPowerRefTypeListArray[0].Value = new ListValue(ofstPowRefTyp1);

      OffsetPowerRefType[] ofstPowRefTyp2 = new OffsetPowerRefType[] { m_offsetPowerRefTypeArrayMS[0].Value, m_offsetPowerRefTypeArrayMS[1].Value,
                                                            m_offsetPowerRefTypeArrayMS[2].Value, m_offsetPowerRefTypeArrayMS[3].Value, m_offsetPowerRefTypeArrayMS[4].Value, m_offsetPowerRefTypeArrayMS[5].Value };
      m_offsetPowerRefTypeListArray[1].Value = new ListValue(ofstPowRefTyp2);
    }

    /// <summary>
    /// Each slot receives FailCondition's zero value six times, because the table in
    /// ConfigureDataObjectsMsr replaced the Relative value before this runs.
    /// </summary>
    void SetOffsetFailConditionList() {
      FailCondition[] failType1 = new FailCondition[] { m_offsetFailConditionArrayBS[0].Value, m_offsetFailConditionArrayBS[1].Value, m_offsetFailConditionArrayBS[2].Value,
                                                            m_offsetFailConditionArrayBS[3].Value, m_offsetFailConditionArrayBS[4].Value, m_offsetFailConditionArrayBS[5].Value };
      m_offsetFailConditionListArray[0].Value = new ListValue(failType1);

      FailCondition[] failType2 = new FailCondition[] { m_offsetFailConditionArrayMS[0].Value, m_offsetFailConditionArrayMS[1].Value, m_offsetFailConditionArrayMS[2].Value,
                                                            m_offsetFailConditionArrayMS[3].Value, m_offsetFailConditionArrayMS[4].Value, m_offsetFailConditionArrayMS[5].Value };
      m_offsetFailConditionListArray[1].Value = new ListValue(failType2);
    }

    /// <summary>
    /// Sets the value of the Offset Auto power type.
    /// </summary>
    void SetOffsetAutoPowerRefTypeList() {
      // Reads the auto power reference arrays and list with no null check, so it may only run when
      // m_supportAutoPowerRefType is true; after construction both slots hold six true values.
      bool[] autoPowerRefType1 = new bool[] { m_offsetAutoPowerRefTypeArrayBS[0].Value, m_offsetAutoPowerRefTypeArrayBS[1].Value, m_offsetAutoPowerRefTypeArrayBS[2].Value,
                                                              m_offsetAutoPowerRefTypeArrayBS[3].Value, m_offsetAutoPowerRefTypeArrayBS[4].Value, m_offsetAutoPowerRefTypeArrayBS[5].Value };
      m_offsetAutoPowerRefTypeListArray[0].Value = new ListValue(autoPowerRefType1);

      bool[] autoPowerRefType2 = new bool[] { m_offsetAutoPowerRefTypeArrayMS[0].Value, m_offsetAutoPowerRefTypeArrayMS[1].Value, m_offsetAutoPowerRefTypeArrayMS[2].Value,
                                                              m_offsetAutoPowerRefTypeArrayMS[3].Value, m_offsetAutoPowerRefTypeArrayMS[4].Value, m_offsetAutoPowerRefTypeArrayMS[5].Value };
      m_offsetAutoPowerRefTypeListArray[1].Value = new ListValue(autoPowerRefType2);
    }



    #endregion
  }
}
