/*
 * Holds the settings of a list sweep, where each step of the sweep takes its frequency,
 * attenuation, bandwidths, sweep time, detector and trigger settings from matching positions in a
 * set of list parameters. The constructor builds every list with an empty default and wraps most
 * of them in an InitList, which keeps a separate length parameter in step with the list. When one
 * of those tracked lengths changes, LengthChangedHandler asks MaxListLength for the longest list,
 * which also records whether the lists agree in length, and copies that length into the shared
 * ListLength parameter. Preset and state recall set a flag that stops these updates until the
 * operation finishes. ConnectScpi then binds the length parameters, several of the lists and two
 * diagnostic switches to SCPI commands and queries.
 */
using System;
using Keysight.SA.AppCommon;
using Keysight.SA.Data;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.PlatformDatabase;
using BriroDor.Serialize;
using BriroDor.SmiTools;
using BriroDor.Types;
using Keysight.Ccl.Api.UI;

namespace BriroDor.GPSA
{
    /// <summary>
    /// Group of parameters for a list sweep, built for one measurement and subscribed to its parent
    /// application's preset and recall events.
    /// </summary>
    public class ListParamGroup : DataGroup
    {
        /// <summary>
        /// Reads the platform database table from the measurement's data dictionary and creates
        /// every parameter in a set order. Each list's Value is assigned before its InitList is
        /// built, because InitList takes its default length from the list's current length, which
        /// is 0 here. The length handler is attached only after the InitList exists. The preset and
        /// recall handlers are attached last.
        /// </summary>
        public ListParamGroup(MeasurementBase meas) : base("ListParamGroup")
        {
            var pdb = meas.DataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            
            m_freqList = new ListParameter();
            m_freqList.Key = "FreqList";
            m_freqList.Value = new ListValue(new double[0]);
            m_freqList.DefaultValue = m_freqList.Value;
            m_freqInit = new InitList(m_freqList);
            // A change in any tracked list's length reaches LengthChangedHandler through this
            // subscription; the same hookup is repeated for most lists below.
            m_freqInit.ListLength.ValueChanged += LengthChangedHandler;

            var dataDictionary = meas.DataDictionary;
            // Center-frequency parameter whose limits come from the platform database: the max and
            // min are offset from the database limits, and the default is snapped to a valid RF
            // center frequency before the default and the value are set together.
            m_inputTrackingCf = InputFreqSetParameter.CreateInputFreqSetParameter(":DIAG:LIST", ":CF",
                dataDictionary, SaveRecallType.DoNotSaveRecall, meas.Name + ":CF");

            var pdbFreq = dataDictionary.SafeGet<System.Collections.Hashtable>("PlatformDatabase");
            m_inputTrackingCf.Key = "InputTrackingCf";
            m_inputTrackingCf.SaveRecallType = 0;
            FreqAdjUtilities.OffsetMaxValueFromDbMax(m_inputTrackingCf, pdbFreq, 0, dataDictionary);
            FreqAdjUtilities.OffsetMinValueFromDbMin(m_inputTrackingCf, pdbFreq, 0, dataDictionary);
            var defaultValue = FreqAdjUtilities.SnapToValidRFCenterFreq(m_inputTrackingCf.DefaultValue, pdbFreq);
            FreqAdjUtilities.InitializeDefaultAndValue(m_inputTrackingCf, defaultValue, SignalInput.SingleEnded);
            
            m_mechAttenList = new ListParameter();
            m_mechAttenList.Key = "MechAttenList";
            m_mechAttenList.Value = new ListValue(new double[0]);
            m_mechAttenList.DefaultValue = m_mechAttenList.Value;
            m_mechAttenInit = new InitList(m_mechAttenList);
            m_mechAttenInit.ListLength.ValueChanged += LengthChangedHandler;

            m_elecAttenList = new ListParameter();
            m_elecAttenList.Key = "ElectAttenList";
            m_elecAttenList.Value = new ListValue(new double[0]);
            m_elecAttenList.DefaultValue = m_elecAttenList.Value;
            m_elecAttenInit = new InitList(m_elecAttenList);
            m_elecAttenInit.ListLength.ValueChanged += LengthChangedHandler;

            m_elecAttenBypass = new BooleanParameter();
            m_elecAttenBypass.Key = "Electrical Atten Bypass";
            m_elecAttenBypass.DefaultValue = false;
            m_elecAttenBypass.Value = false;
            m_elecAttenBypass.SaveRecallType = 0;
            // The "Electrical Atten" entry is unboxed straight to bool, so the table must hold a
            // boolean under that key. When it is false, bypass defaults to on and the electrical
            // attenuation list starts disabled, with a message for any attempt to use it.
            bool hasElectAttenuator = (bool) pdb["Electrical Atten"]; 
            if(!hasElectAttenuator) { 
                m_elecAttenBypass.Value = true; 
                m_elecAttenBypass.DefaultValue = true; 
                m_elecAttenList.Enabled = false; 
                m_elecAttenList.DefaultEnableState = false; 
                m_elecAttenList.DisabledErrorMessage = 
                ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.ConfigurationNotRequired);
            } 
            
            m_rbwTypeList = new ListParameter();
            m_rbwTypeList.Key = "RBWTypeList";
            m_rbwTypeList.ElementType = new RbwShapeEnumParam();
            m_rbwTypeList.Value = new ListValue(new RbwShape[0]);
            m_rbwTypeList.DefaultValue = m_rbwTypeList.Value;
            // m_maxLength is set by its field initializer, which runs before this constructor
            // body, so this cap is 2000 and not 0.
            m_rbwTypeList.MaxLength = m_maxLength;
            m_rbwTypeInit = new InitList(m_rbwTypeList);
            m_rbwTypeInit.ListLength.ValueChanged += LengthChangedHandler;

            m_rbwList = new ListParameter();
            m_rbwList.Key = "RBWList";
            m_rbwList.Value = new ListValue(new double[0]);
            m_rbwList.DefaultValue = m_rbwList.Value;
            m_rbwInit = new InitList(m_rbwList);
            m_rbwInit.ListLength.ValueChanged += LengthChangedHandler;

            m_vbwList = new ListParameter();
            m_vbwList.Key = "VBWList";
            m_vbwList.Value = new ListValue(new double[0]);
            m_vbwList.DefaultValue = m_vbwList.Value;
            m_vbwInit = new InitList(m_vbwList);
            m_vbwInit.ListLength.ValueChanged += LengthChangedHandler;

            m_sweepTimeList = new ListParameter();
            m_sweepTimeList.Key = "SweepTimeList";
            m_sweepTimeList.Value = new ListValue(new double[0]);
            m_sweepTimeList.DefaultValue = m_sweepTimeList.Value;
            m_sweepTimeInit = new InitList(m_sweepTimeList);
            m_sweepTimeInit.ListLength.ValueChanged += LengthChangedHandler;

            m_trigDelayList = new ListParameter();
            m_trigDelayList.Key = "TrigDelayList";
            m_trigDelayList.Value = new ListValue(new double[0]);
            m_trigDelayList.DefaultValue = m_trigDelayList.Value;
            m_trigDelayInit = new InitList(m_trigDelayList);
            m_trigDelayInit.ListLength.ValueChanged += LengthChangedHandler;

            // The LO mapping decides the upper limit of the phase-noise option below. With spur
            // avoidance the range is 1 to 5, otherwise 1 to 3; the value starts at 3 either way.
            var pdbMapping = (ILoMapping) pdbFreq["LOMapping"]; 
            m_freqSyn = new IntParameter();
            m_freqSyn.Key = "LSPhaseNoiseOpt";
            m_freqSyn.Value = 3;
            m_freqSyn.DefaultValue = m_freqSyn.Value;
            m_freqSyn.MaxValue = pdbMapping.HasSpurAvoidance ? 5 : 3;
            m_freqSyn.MinValue = 1;
            m_freSynAuto = new BooleanParameter();
            m_freSynAuto.Key = "LSPhaseNoiseOptAuto";
            m_freSynAuto.Value = true;
            m_freSynAuto.DefaultValue = m_freSynAuto.Value;              

            m_detectorList = new ListParameter();
            m_detectorList.Key = "LSDetectorType";
            m_detectorList.ElementType = new EnumParameter<LSDetectorType>(true, null);
            m_detectorList.DefaultValue = new ListValue(new LSDetectorType[0]);
            m_detectorList.Value = m_detectorList.DefaultValue;
            m_detectorList.MaxLength = m_maxLength;
            m_detectorInit = new InitList(m_detectorList);
            m_detectorInit.ListLength.ValueChanged += LengthChangedHandler;
              
            m_trigHoldOffList = new ListParameter();
            m_trigHoldOffList.Key = "TrigHoldOffList";
            m_trigHoldOffList.Value = new ListValue(new double[0]);
            m_trigHoldOffList.DefaultValue = m_trigHoldOffList.Value;
            m_trigHoldOffInit = new InitList(m_trigHoldOffList);
            m_trigHoldOffInit.ListLength.ValueChanged += LengthChangedHandler;

            m_trigLevelList = new ListParameter();
            m_trigLevelList.Key = "TrigLevelList";
            m_trigLevelList.Value = new ListValue(new double[0]);
            m_trigLevelList.DefaultValue = m_trigLevelList.Value;
            m_trigLevelInit = new InitList(m_trigLevelList);
            m_trigLevelInit.ListLength.ValueChanged += LengthChangedHandler;

            m_trigSlopeList = new ListParameter();
            m_trigSlopeList.Key = "TrigSlopeList";
            m_trigSlopeList.ElementType = new SlopeEnumParam();
            m_trigSlopeList.DefaultValue = new ListValue(new Slope[0]);
            m_trigSlopeList.Value = m_trigSlopeList.DefaultValue;
            // Slope, trigger source and PXI line lists are each capped at one element, so a single
            // setting covers the whole sweep.
            m_trigSlopeList.MaxLength = 1;
            m_trigSlopeInit = new InitList(m_trigSlopeList);
            m_trigSlopeInit.ListLength.ValueChanged += LengthChangedHandler;

            // The sequence list is skipped by MaxListLength, so its length never changes
            // ListLength or the consistency flag.
            m_listSeq = new ListParameter();
            m_listSeq.Key = "ListSequence";
            m_listSeq.Value = new ListValue(new double[0]);
            m_listSeq.DefaultValue = m_listSeq.Value;
            m_listSeq.MaxLength = m_maxLength;
            // The length of this InitList is not attached to LengthChangedHandler; it is only
            // exposed to SCPI as a points query.
            m_listSeqInit = new InitList(m_listSeq);
            m_listSeqAuto = new BooleanParameter();
            m_listSeqAuto.Key = "ListSeqAuto";
            m_listSeqAuto.Value = true;
            m_listSeqAuto.DefaultValue = m_listSeqAuto.Value;

            m_trigSourceList = new ListParameter();
            m_trigSourceList.Key = "TrigSourceList";
            m_trigSourceList.ElementType = new EnumParameter<LSTrigSource>(true, null);
            m_trigSourceList.DefaultValue = new ListValue(new LSTrigSource[0]);
            m_trigSourceList.Value = m_trigSourceList.DefaultValue;
            m_trigSourceList.MaxLength = 1;
            // The trigger source list's length is not attached to LengthChangedHandler either.
            m_trigSourceInit = new InitList(m_trigSourceList);
            m_currentTrigSource = new EnumParameter<TriggerSource>(true, null);
            m_currentTrigSource.Key = "CurrentListSweepTrigSource";
            m_currentTrigSource.DefaultValue = TriggerSource.FreeRun;
            m_currentTrigSource.Value = TriggerSource.FreeRun;

            var defPreSelValue = new ListValue(new bool[0]);
            m_preselCenterList = new ListParameter();
            m_preselCenterList.Key = "PreselectorCenterList";
            m_preselCenterList.ElementType = new BooleanParameter();
            m_preselCenterList.Value = defPreSelValue;
            m_preselCenterList.DefaultValue = m_preselCenterList.Value;
            m_preselCenterInit = new InitList(m_preselCenterList);
            m_preselCenterInit.ListLength.ValueChanged += LengthChangedHandler;

            m_preselAdjustList = new ListParameter();
            m_preselAdjustList.Key = "PreselectorAdjustList";
            m_preselAdjustList.Value = new ListValue(new double[0]);
            m_preselAdjustList.DefaultValue = m_preselAdjustList.Value;
            m_preselAdjustInit = new InitList(m_preselAdjustList);
            m_preselAdjustInit.ListLength.ValueChanged += LengthChangedHandler;

            m_pxiBackPlaneTrigLineList = new ListParameter();
            m_pxiBackPlaneTrigLineList.Key = "Pxi BackPlane Trigger Line List";
            m_pxiBackPlaneTrigLineList.ElementType = new IntParameter();
            m_pxiBackPlaneTrigLineList.Value = new ListValue(new int[0]);
            m_pxiBackPlaneTrigLineList.DefaultValue = m_pxiBackPlaneTrigLineList.Value;
            m_pxiBackPlaneTrigLineList.MaxLength = 1;
            m_pxiBackPlaneTrigLineInit = new InitList(m_pxiBackPlaneTrigLineList);
            m_pxiBackPlaneTrigLineInit.ListLength.ValueChanged += LengthChangedHandler;

            // Shared list length, updated by LengthChangedHandler from MaxListLength.
            m_listSize = new IntParameter();
            m_listSize.Key = "ListLength";
            m_listSize.Value = 0;
            m_listSize.DefaultValue = 0;

            m_consistentState = new BooleanParameter();
            m_consistentState.Key = "ConsistentListState";
            m_consistentState.Value = true;
            m_consistentState.DefaultValue = true;
            // Consistency is recomputed from the lists on every read of MaxListLength, and it is
            // excluded from save and recall.
            m_consistentState.SaveRecallType = SaveRecallType.DoNotSaveRecall;

            m_simulation = new BooleanParameter();
            m_simulation.Key = "SimulatingData";
            m_simulation.Value = false;
            m_simulation.DefaultValue = m_simulation.Value;

            m_batchMode = new BooleanParameter();
            m_batchMode.Key = "BatchMode";
            m_batchMode.Value = false;
            m_batchMode.DefaultValue = m_batchMode.Value;

            // Preset and state recall share these two handlers, so both operations suppress
            // list-length updates in the same way.
            meas.ParentApplication.Presetting += OnPresetting;
            meas.ParentApplication.StateRecalling += OnPresetting;
            meas.ParentApplication.Presetted += OnPresetted;
            meas.ParentApplication.StateRecalled += OnPresetted;
        } 
        
        /// <summary>
        /// Marks the start of a preset or recall. From then on LengthChangedHandler ignores length
        /// changes, so lists being reset one after another do not rewrite ListLength partway
        /// through.
        /// </summary>
        private void OnPresetting(object sender, EventArgs e)
        {
            m_presetOn = true;
        }
        
        /// <summary>
        /// Clears the flag after a preset or recall. No length recalculation is done here;
        /// ListLength is next updated by the next tracked length change.
        /// </summary>
        private void OnPresetted(object sender, EventArgs e)
        {
            m_presetOn = false;
        } 

        /// <summary>
        /// Runs when any tracked list length changes. Reading MaxListLength also rewrites the
        /// consistency flag, and ListLength is updated only when the lists agree. For example, with
        /// ListLength 3, lists of lengths 5 and 5 set it to 5. Lists of lengths 5 and 4 mark the
        /// state inconsistent and leave it at 3.
        /// </summary>
        private void LengthChangedHandler(object sender, EventArgs e)
        {
            if (m_presetOn)
            {
                return;
            }

            var length = MaxListLength;
            if (length != m_listSize.Value && m_consistentState.Value)
            {
                m_listSize.Value = length;
            }
        }

        #region Parameter helper for page code.
        /// <summary>
        /// Trigger source currently used for the list sweep, exposed for page code. It starts as
        /// FreeRun.
        /// </summary>
        public IEnumParameter CurrentTriggerSource
        {
            get { return m_currentTrigSource; }
        }


        /// <summary>
        /// Returns the maximum list length of the user defined list parameters and sets 
        /// ConsistentState to false when the user defined list parameters have different lengths.
        /// </summary>
        public int MaxListLength
        {
            // Walks this object's non-public instance fields by reflection, so any new field
            // declared as IListParameter is counted without further code. InitList fields and the
            // other parameter types are skipped by the type test.
            get
            {
                var maxLength = 0;
                var consistentState = true;
                var type = GetType();
                var fields = type.GetFields(System.Reflection.BindingFlags.Instance | 
                                            System.Reflection.BindingFlags.NonPublic);

                var listParamType = typeof(IListParameter);

                foreach(var field in fields)
                {
                    var fieldType = field.FieldType;
                    // Keeps fields declared as IListParameter itself or as a type that implements
                    // it.
                    if (fieldType != listParamType && !listParamType.IsAssignableFrom(fieldType))
                    {
                        continue;
                    }

                    var listParam = (IListParameter)field.GetValue(this);
                    
                    // ListSeq is special, the value may not match the other list sizes, so ignore it
                    if( listParam == m_listSeq)
                    {
                        continue; 
                    }

                    // Lengths of 0 or 1 never break consistency, because a single value can apply
                    // to every step. Each list is compared with the running maximum, not with
                    // every other list. For example, with lengths 5, 1 and 5 the result is
                    // consistent with max 5. With lengths 3 and then 5, the check sees 3 > 1, 5 >
                    // 1 and 3 ≠ 5, so the result is inconsistent with max 5.
                    if (maxLength > 1 && listParam.Value.Length > 1 &&
                        maxLength != listParam.Value.Length)
                    {
                        consistentState = false;
                    }

                    maxLength = Math.Max(maxLength, listParam.Value.Length);
                }

                // This getter has a side effect: every read overwrites the consistency parameter.
                m_consistentState.Value = consistentState;

                return maxLength;
            }
        }

        public IListParameter FreqList
        {
            get
            {
                return m_freqList;
            }
        }
        public InitList FreqInit
        {
            get { return m_freqInit; }
        }

        public IListParameter MechAttenList
        {
            get
            {
                return m_mechAttenList;
            }
        }
        public IListParameter ElecAttenList
        {
            get
            {
                return m_elecAttenList;
            }
        }
        public IBooleanParameter ElecAttenBypass
        {
            get
            {
                return m_elecAttenBypass;
            }
        }
        public IListParameter RBWList
        {
            get
            {
                return m_rbwList;
            }
        }      
        public IListParameter VBWList
        {
            get
            {
                return m_vbwList;
            }
        }
        public IListParameter SweepTimeList
        {
            get
            {
                return m_sweepTimeList;
            }
        }
        public IListParameter TrigDelayList
        {
            get
            {
                return m_trigDelayList;
            }
        }
        public IIntParameter FreqSyn
        {
            get
            {
                return m_freqSyn;
            }
        }
        public IBooleanParameter FreqSynAuto
        {
            get
            {
                return m_freSynAuto;
            }
        }
        public IListParameter TrigHoldOffList
        {
            get
            {
                return m_trigHoldOffList;
            }
        }
        public IListParameter TrigLevelList
        {
            get
            { 
                return m_trigLevelList;
            }
        }             
        public IListParameter RBWTypeList
        {
            get
            {
                return m_rbwTypeList;
            }
        }
        public IListParameter DetectorList
        {
            get 
            {
                return m_detectorList;
            }
        }
        public IListParameter ListSequence
        {
            get
            {
                return m_listSeq;
            }
        }
        public IBooleanParameter ListSeqAuto
        {
            get
            {
                return m_listSeqAuto;
            }
        }
        public IListParameter TrigSourceList
        {
            get
            {
                return m_trigSourceList;
            }           
        }
        public IListParameter TrigSlopeList
        {
            get
            {
                return m_trigSlopeList;
            }           
        }
        public IListParameter PreselectorCenterList
        {
            get
            {
                return m_preselCenterList;
            }
        }
        public IListParameter PreselectorAdjustList
        {
            get
            {
                return m_preselAdjustList;
            }
        }
        public IBooleanParameter SimulationMode
        {
            get 
            { 
                return m_simulation; 
            } 
        }
        public IBooleanParameter BatchMode
        {
            get
            {
                return m_batchMode;
            }
        }
        public IListParameter PxiBackPlaneTrigLineList
        {
            get 
            {
                return m_pxiBackPlaneTrigLineList;
            }
        }
        #endregion
        #region Scpi
        /// <summary>
        /// Registers the SCPI mapping. Most lists only get their length exposed as a :POINts query.
        /// The lists passed to InitList.AddScpi get a value command and query as well as a :POINts
        /// query: RBW type, detector, trigger source, trigger slope and PXI line. The BWIDth
        /// spellings are registered as aliases of the matching BANDwidth paths.
        /// </summary>
        public override void ConnectScpi(ScpiExtender scpiExtender)
        {
            scpiExtender.SetScpiQuery(m_mechAttenInit.ListLength, "[:SENSe]:LIST:ATTenuation:POINts");
            scpiExtender.SetScpiQuery(m_elecAttenInit.ListLength, "[:SENSe]:LIST:EATTenuation:POINts");
            var scpi = "[:SENSe]:LIST:BANDwidth:RESolution:TYPE";
            // AddScpi binds the RBW type list under the BANDwidth path first; the next two lines
            // add the BWIDth spelling as an alias of the list and of its points query.
            m_rbwTypeInit.AddScpi(scpiExtender, scpi); 
            scpi = "[:SENSe]:LIST:BWIDth:RESolution:TYPE";
            scpiExtender.SetScpiAlias(m_rbwTypeList, scpi, true, true);
            scpiExtender.SetScpiAlias(m_rbwTypeInit.ListLength, scpi + ":POINts", false, true);
            scpiExtender.SetScpiQuery(m_rbwInit.ListLength, "[:SENSe]:LIST:BANDwidth:RESolution:POINts");            
            scpiExtender.SetScpiAlias(m_rbwInit.ListLength, "[:SENSe]:LIST:BWIDth:RESolution:POINts", false, true);
            scpiExtender.SetScpiQuery(m_vbwInit.ListLength, "[:SENSe]:LIST:BANDwidth:VIDeo:POINts");
            scpiExtender.SetScpiAlias(m_vbwInit.ListLength, "[:SENSe]:LIST:BWIDth:VIDeo:POINts", false, true);
            scpiExtender.SetScpiQuery(m_sweepTimeInit.ListLength, "[:SENSe]:LIST:SWEep:TIME:POINts");
            scpiExtender.SetScpiQuery(m_trigDelayInit.ListLength, "[:SENSe]:LIST:TRIGger:DELay:POINts");
            scpiExtender.SetScpiQuery(m_trigHoldOffInit.ListLength, "[:SENSe]:LIST:TRIGger:HOLDoff:POINts");
            scpiExtender.SetScpiQuery(m_trigLevelInit.ListLength, "[:SENSe]:LIST:TRIGger:LEVel:POINts");
            scpi = "[:SENSe]:LIST:DETector";
            m_detectorInit.AddScpi(scpiExtender, scpi);
            scpi = "[:SENSe]:LIST:SEQuence";
            // For the sequence, only the points query is bound here, plus a command and a query
            // for its auto flag.
            scpiExtender.SetScpiQuery(m_listSeqInit.ListLength, scpi + ":POINts");
            scpiExtender.SetScpiCommand(m_listSeqAuto, scpi + ":AUTO");
            scpiExtender.SetScpiQuery(m_listSeqAuto, scpi + ":AUTO");                
            scpi = "[:SENSe]:LIST:TRIGger:SOURce";
            m_trigSourceInit.AddScpi(scpiExtender, scpi);           
            scpi = "[:SENSe]:LIST:TRIGger:SLOPe";
            m_trigSlopeInit.AddScpi(scpiExtender, scpi);                          
            scpi = "[:SENSe]:LIST:TRIGger:PXI:LINE";
            m_pxiBackPlaneTrigLineInit.AddScpi(scpiExtender, scpi);
            scpiExtender.SetScpiQuery(m_preselCenterInit.ListLength, "[:SENSe]:LIST:PCENter:POINts");
            scpiExtender.SetScpiQuery(m_preselAdjustInit.ListLength, "[:SENSe]:LIST:PADJust:POINts");             
            // Diagnostic switches for simulated data and batch mode, each settable and queryable.
            scpi = "DIAGnostic:LIST:SIM";       
            scpiExtender.SetScpiCommand(m_simulation, scpi);
            scpiExtender.SetScpiQuery(m_simulation, scpi);
            scpi = "DIAGnostic:LIST:BATCh";           
            scpiExtender.SetScpiCommand(m_batchMode, scpi);
            scpiExtender.SetScpiQuery(m_batchMode, scpi);
        }

        /// <summary>
        /// Pairs a list parameter with an integer parameter that mirrors the list's element count,
        /// so the length can be queried and watched on its own. The link runs one way: a list
        /// change updates the length, but nothing here changes the list when the length changes.
        /// </summary>
        public class InitList
        {
            /// <summary>
            /// The length key is the list key with "Length" appended, for example "FreqListLength".
            /// The default length is taken from the list's value at construction, so the list must
            /// already have a value.
            /// </summary>
            public InitList(IListParameter listParam)
            {
                m_listParam = listParam;
                m_length = new IntParameter();
                m_length.Key = m_listParam.Key + "Length";
                m_length.DefaultValue = m_listParam.Value.Length;
                m_length.Value = m_length.DefaultValue;
                listParam.ValueChanged += ListParamChanged;
            }

            public IIntParameter ListLength
            {
                get 
                {
                    return m_length;
                }
            }

            /// <summary>
            /// Copies the list's new element count into the length only when it differs, so an
            /// equal value is never written back.
            /// </summary>
            private void ListParamChanged(object sender, EventArgs e)
            {
                if (m_length.Value != m_listParam.Value.Length)
                {
                    m_length.Value = m_listParam.Value.Length;
                }
            }

            /// <summary>
            /// Binds the list to both a command and a query at the given path, and its length to a
            /// query at the same path with ":POINts" appended.
            /// </summary>
            public void AddScpi(ScpiExtender scpiExtender, string scpiString)
            {
                scpiExtender.SetScpiCommand(m_listParam, scpiString);
                scpiExtender.SetScpiQuery(m_listParam, scpiString);
                scpiExtender.SetScpiQuery(m_length, scpiString + ":POINts");
            }
            private IIntParameter m_length;
            private IListParameter m_listParam;
        }
        #endregion Scpi

        
        #region Member data
        /// <summary>
        /// Every field declared as IListParameter below is picked up by MaxListLength's reflection
        /// scan unless it is m_listSeq.
        /// </summary>
        private IListParameter m_freqList;
        private InitList m_freqInit;
        /// <summary>
        /// Declared as a frequency parameter, not a list, so MaxListLength does not count it.
        /// </summary>
        private IFrequencyParameter m_inputTrackingCf;
        private IListParameter m_mechAttenList;
        private InitList m_mechAttenInit;
        private IListParameter m_elecAttenList;
        private InitList m_elecAttenInit;
        private IBooleanParameter m_elecAttenBypass;
        private IListParameter m_rbwTypeList;
        private InitList m_rbwTypeInit;
        private IListParameter m_rbwList;
        private InitList m_rbwInit;
        private IListParameter m_vbwList;
        private InitList m_vbwInit;
        private IListParameter m_sweepTimeList;
        private InitList m_sweepTimeInit;
        private IListParameter m_trigDelayList;
        private InitList m_trigDelayInit;
        private IIntParameter m_freqSyn;
        private IBooleanParameter m_freSynAuto;
        private IListParameter m_trigSourceList;
        private InitList m_trigSourceInit;
        private IEnumParameter m_currentTrigSource;
        private IListParameter m_detectorList;
        private InitList m_detectorInit;
        private IListParameter m_trigHoldOffList;
        private InitList m_trigHoldOffInit;
        private IListParameter m_trigLevelList;
        private InitList m_trigLevelInit;
        private IListParameter m_trigSlopeList;
        private InitList m_trigSlopeInit;
        private IListParameter m_listSeq;
        private InitList m_listSeqInit;
        private IBooleanParameter m_listSeqAuto;
		private IListParameter m_preselCenterList;
        private InitList m_preselCenterInit;
        private IListParameter m_preselAdjustList;
        private InitList m_preselAdjustInit;
        private IListParameter m_pxiBackPlaneTrigLineList;
        private InitList m_pxiBackPlaneTrigLineInit;
        /// <summary>
        /// Last length copied from MaxListLength; it is left unchanged while the lists disagree or
        /// a preset or recall is running.
        /// </summary>
        private IIntParameter m_listSize;
        private IBooleanParameter m_consistentState;
        private IBooleanParameter m_simulation;
        private IBooleanParameter m_batchMode;

        /// <summary>
        /// Set by Presetting and StateRecalling and cleared by Presetted and StateRecalled; while
        /// it is set, LengthChangedHandler returns at once.
        /// </summary>
        private bool m_presetOn;
        /// <summary>
        /// Cap on the RBW type, detector and sequence lists, applied in the constructor.
        /// </summary>
        private int m_maxLength = 2000;
        #endregion
   }
}
