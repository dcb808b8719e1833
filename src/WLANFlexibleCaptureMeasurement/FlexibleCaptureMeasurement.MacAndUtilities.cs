/*
 * Links FlexibleCaptureMeasurement to its ListSequencerMac engine. InitialRadioStandardInterface
 * builds seven per-standard mode wrappers. UpdateModeInterface and SetParametersToMac then fan
 * dictionary updates and MAC setup out to them, so they require that method to have run first.
 * SetParametersToMac copies data-dictionary parameters onto the MAC, lets each mode push its own
 * measurements, and finally sets the SEM fields. PrepareResources resets results, subscribes MAC
 * events and enables the engines, while ReleaseResources undoes the subscriptions. Nested helpers
 * expose parameter arrays to SCPI list commands and queries, and the delegate types mirror
 * ListSequencerMac method signatures.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using BriroDor.Data;
using BriroDor.Types;
using BriroDor.FrameworkCore;
using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.Instrument.Shared;
using BriroDor.Graph.DrawEngine;
using BriroDor.MAC;


using System.Runtime.ExceptionServices;
using IMAP = Keysight.Ccl.Api.UI.Scpi;
using IMAT = Keysight.Ccl.Api.UI;
using System.Linq;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

using System.IO;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{   
	#region Class WLANFlexCapDataDictionary

	public partial class FlexibleCaptureMeasurement : MeasurementBase, ISAMMeasurement
	{
        /// <summary>
        /// Each wrapper is bound to the matching mode interface of m_macMeas. Its base constructor
        /// fills its measurement list at once. UpdateModeInterface and SetParametersToMac
        /// dereference all seven fields, so this must run before either of them.
        /// </summary>
        public void InitialRadioStandardInterface()
        {
            m_WLAN11AG = new FlexCapWLAN11AG(m_macMeas.WLAN11AG);
            m_WLAN11BG = new FlexCapWLAN11BG(m_macMeas.WLAN11BG);
            m_WLANDSSSOFDM = new FlexCapWLANDSSSOFDM(m_macMeas.WLANDSSSOFDM);
            m_WLAN11N20M = new FlexCapWLAN11N20M(m_macMeas.WLAN11N20M);
            m_WLAN11N40M = new FlexCapWLAN11N40M(m_macMeas.WLAN11N40M);
            m_WLAN11AC20M = new FlexCapWLAN11AC20M(m_macMeas.WLAN11AC20M);
            m_WLAN11AC40M = new FlexCapWLAN11AC40M(m_macMeas.WLAN11AC40M);
        }

        /// <summary>
        /// The seven modes are updated in a fixed order. Each mode forwards the dictionary to every
        /// measurement it holds.
        /// </summary>
        private void UpdateModeInterface(DataDictionary Dic)
        {
            m_WLAN11AG.UpdateApplication(Dic);
            m_WLAN11BG.UpdateApplication(Dic);
            m_WLANDSSSOFDM.UpdateApplication(Dic);
            m_WLAN11N20M.UpdateApplication(Dic);
            m_WLAN11N40M.UpdateApplication(Dic);
            m_WLAN11AC20M.UpdateApplication(Dic);
            m_WLAN11AC40M.UpdateApplication(Dic);
        }
		
		#region Mac Settings Routines

		/// <summary>
		/// Every value is looked up by string key and written onto m_macMeas cast to
		/// ListSequencerMac. If a key's parameter does not implement the requested
		/// IParameter&lt;T&gt;, the "as" cast yields null and the following .Value throws. A cast
		/// of m_macMeas to a type it is not also throws InvalidCastException.
		/// </summary>
		private void SetParametersToMac()
		{
            ((ListSequencerMac)m_macMeas).ListSequencerMechAtten = (base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("List Seq Mech Atten") as IParameter<double>).Value;
            ((ListSequencerMac)m_macMeas).ListSequencerUsePreselector = (base.DataDictionary.SafeGet<IBooleanParameter>("List Seq Use Presel") as IParameter<bool>).Value;
            ((ListSequencerMac)m_macMeas).ListSequencerLOMode = LOModeUtilities.LOModeForDemodMeas(base.DataDictionary, PhaseNoiseOpt.NotOption);
            ((ListSequencerMac)m_macMeas).AutoSetRfLevels = (base.DataDictionary.SafeGet<IBooleanParameter>("Auto Set RF Levels") as IParameter<bool>).Value;
            ((ListSequencerMac)m_macMeas).AutoSetRfLevelRules = (ListSequencerAutoRfLevelRules)(base.DataDictionary.SafeGet<IEnumParameter>("Auto Set Rf Level Rules")).Value;
            ((ListSequencerMac)m_macMeas).MinSnrMargin = (base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Min SNR Margin")  as IParameter<double>).Value;
            ((ListSequencerMac)m_macMeas).PeakPowerMargin = (base.DataDictionary.SafeGet<IRelativeAmplitudeParameter>("Peak Power Margin")  as IParameter<double>).Value;
            ((ListSequencerMac)m_macMeas).TriggerTimeout = (base.DataDictionary.SafeGet<ITimeParameter>("Trigger Timeout") as IParameter<double>).Value;
            ((ListSequencerMac)m_macMeas).TriggerTimeoutState = (base.DataDictionary.SafeGet<IBooleanParameter>("Trigger Timeout State") as IParameter<bool>).Value;
            ((ListSequencerMac)m_macMeas).IncludeSource = YesNo.No;
            ((ListSequencerMac)m_macMeas).AbortOnLimitFail = (base.DataDictionary.SafeGet<IBooleanParameter>("Abort On Limit Fail") as IParameter<bool>).Value;
            ((ListSequencerMac)m_macMeas).AbortOnError = (base.DataDictionary.SafeGet<IBooleanParameter>("Abort On Error") as IParameter<bool>).Value;
            ((ListSequencerMac)m_macMeas).ListSeqIFGain = (ListSequencerIFGain)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq IF Gain")).Value;
            ((ListSequencerMac)m_macMeas).RFBurstTrigSlope = (Slope)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq RF Burst Trig Slope")).Value;
            ((ListSequencerMac)m_macMeas).VideoTrigSlope = (Slope)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq Video Trig Slope")).Value;
            ((ListSequencerMac)m_macMeas).Ext1TrigSlope = (Slope)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq Ext1 Trig Slope")).Value;
            ((ListSequencerMac)m_macMeas).Ext2TrigSlope = (Slope)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq Ext2 Trig Slope")).Value;
            ((ListSequencerMac)m_macMeas).Ext1TrigLevel = (base.DataDictionary.SafeGet<IAmplitudeParameter>("List Seq Ext1 Trig Level") as IParameter<double>).Value;
            ((ListSequencerMac)m_macMeas).Ext2TrigLevel = (base.DataDictionary.SafeGet<IAmplitudeParameter>("List Seq Ext2 Trig Level") as IParameter<double>).Value;
         

            // Both the mask type and the mask time are read before branching, because the time is
            // written whatever the type.
            ListSequencerTrigGlitchMaskType trigMaskType = (ListSequencerTrigGlitchMaskType)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq Trig Mask Type")).Value;
            double trigMaskTime = (base.DataDictionary.SafeGet<ITimeParameter>("List Seq Trig Mask Time") as IParameter<double>).Value;

            // The type maps onto holdoff settings: None turns holdoff off, Auto turns it on as
            // Auto, and any other value turns it on as Manual. The holdoff time is still written
            // when holdoff is off.
            if (trigMaskType == ListSequencerTrigGlitchMaskType.None)
            {
                ((ListSequencerMac)m_macMeas).TrigHoldoffState = false;
            }
            else
            {
                ((ListSequencerMac)m_macMeas).TrigHoldoffState = true;

                if (trigMaskType == ListSequencerTrigGlitchMaskType.Auto)
                    ((ListSequencerMac)m_macMeas).TrigHoldoffType = ListSequencerTrigHoldoffType.Auto;
                else
                    ((ListSequencerMac)m_macMeas).TrigHoldoffType = ListSequencerTrigHoldoffType.Manual;
            }

            ((ListSequencerMac)m_macMeas).TrigHoldoffTime = trigMaskTime;

            ((ListSequencerMac)m_macMeas).ResultType = (ListSequencerResultType)(base.DataDictionary.SafeGet<IEnumParameter>("List Seq Result Type")).Value;
            ((ListSequencerMac)m_macMeas).InitPreparingState = (base.DataDictionary.SafeGet<IBooleanParameter>("List Seq Init Preparing State") as IParameter<bool>).Value;

            // start slow iq analysis add POP params
            ActiveDatabase activeDB = base.DataDictionary.SafeGet<ActiveDatabase>("ActiveDB");
            // The indexer result is unboxed to double, so an entry stored as another type throws
            // InvalidCastException.
            m_macMeas.RFIOLoss = (double)activeDB["AdditionalRfLoss"];

            ((ListSequencerMac)m_macMeas).SeqAnalyzerOpMode = (ListSequencerOperationMode)m_SeqAnalyzerOpMode.Value;
            ((ListSequencerMac)m_macMeas).SlowIQStoringPath = (m_SlowIQStoringPath as IParameter<string>).Value;
            ((ListSequencerMac)m_macMeas).SimulationState = (ListSequencerSimulationState) m_SimulationState.Value;
            ((ListSequencerMac)m_macMeas).SimulationFileType = (ListSequencerSimulationFileType)((IEnumParameter)base.DataDictionary.SafeGet<IEnumParameter>("Simulation File Type")).Value;
            ((ListSequencerMac)m_macMeas).SimulationFilePath = (base.DataDictionary.SafeGet<IStringParameter>("Simulation File Path") as IParameter<string>).Value;
            ((ListSequencerMac)m_macMeas).DiagLogBebopParameters = (base.DataDictionary.SafeGet<IBooleanParameter>("DiagLogBebopParameters") as IParameter<bool>).Value;
            // stop slow iq analysis add POP params
            ((ListSequencerMac)m_macMeas).AccelerateLevel = (base.DataDictionary.SafeGet<IIntParameter>("Accelerate Level") as IParameter<int>).Value;

            // The global sequencer settings above are written first, then each mode pushes the
            // setup of its own measurements in the fixed mode order.
            m_WLAN11AG.SetupToMac();
            m_WLAN11BG.SetupToMac();
            m_WLANDSSSOFDM.SetupToMac();
            m_WLAN11N20M.SetupToMac();
            m_WLAN11N40M.SetupToMac();
            m_WLAN11AC20M.SetupToMac();
            m_WLAN11AC40M.SetupToMac();

            // SEM fields are set after the modes. The combined list handed over here is the same
            // field that PrepareResources clears.
            m_macMeas.SEMEnable = (base.DataDictionary.SafeGet<IBooleanParameter>("SEM Enable") as IParameter<bool>).Value;
            m_macMeas.SEMAnalysisStepIndex = m_SEMAnalysisStepIndex;
            m_macMeas.WLANCombinedSemMeasList = m_WLANCombinedSEMMeasList;
        }

        /// <summary>
        /// Maps a radio standard to a frequency offset in Hz. WlanJapan gives 22e6. N40M and AC40M
        /// give 40e6. None, A, B, G, the N20M variants, AC20M and any unlisted value give 20e6
        /// (20e6 and 20e+6 are the same value).
        /// </summary>
        private double getFreqOffset(BriroDor.Types.ListSequencerRadioStandard radiostd)
        {
            switch (radiostd)
            {
                case ListSequencerRadioStandard.None:
                case ListSequencerRadioStandard.WlanA:
                case ListSequencerRadioStandard.WlanB:
                case ListSequencerRadioStandard.WlanG:
                  
                    return 20e6;
                case ListSequencerRadioStandard.WlanJapan:
                    return 22e6;
                
                case ListSequencerRadioStandard.WlanN20M:
                case ListSequencerRadioStandard.WlanN20ML:
                case ListSequencerRadioStandard.WlanN20MU:
                case ListSequencerRadioStandard.WlanAC20M:
                    return 20e+6;
               
                case ListSequencerRadioStandard.WlanN40M:
                case ListSequencerRadioStandard.WlanAC40M:
                    return 40e+6;
              
                default:
                    return 20e+6;
            }
        }

		#endregion

        #region Method Events

        /// <summary>
        /// Sets the flag that GetStatusForUpdate reports once.
        /// </summary>
        public void SetStatusForUpdate()
        {
            m_statusForUpdate = true;
        }

        /// <summary>
        /// Read-and-clear. After one SetStatusForUpdate, the first call returns true and later
        /// calls return false until the flag is set again.
        /// </summary>
        public bool GetStatusForUpdate()
        {
            bool status = m_statusForUpdate;
            m_statusForUpdate = false;
            return status;
        }

        /// <summary>
        /// The base class prepares first. The modes are then refreshed from the dictionary and the
        /// dirty marker is raised. The three sequence flags are all set so that parameters,
        /// operating mode and verification are treated as changed.
        /// </summary>
        public override void PrepareResources()
        {
            base.PrepareResources();
            UpdateModeInterface((DataDictionary)_dataDictionary);
            _dirtyMarker.Value = true;

            m_SequenceParameterChanged = true;
            m_SequenceOpModeChanged = true;
            m_SequenceVerifyRequired = true;

            // Results are reset before any new run: -1 for the pass/fail value, the three
            // first-failure entries and the fetch result, and 0 for the slow IQ acquisition
            // number.
            m_SeqPassFail.Value = -1.0;
            m_MeasReadFetchAllResults.ResetArray();
            m_FirstFailErrorInfo[0] = -1;
            m_FirstFailErrorInfo[1] = -1;
            m_FirstFailErrorInfo[2] = -1;
            m_SequenceFetchResult.Value = -1;
            m_SlowIQAcqNumber.Value = 0;
            // Handlers are added with +=, so a second PrepareResources without a ReleaseResources
            // in between makes each handler run twice per event. The conflict-message callback
            // below is assigned rather than added, so it is replaced rather than stacked.
            m_diagDataAcqParamGroup.UpdateDiagAcqData += new System.EventHandler(this.OnUpdateDiagAcqData);
            ((MacEngineBase)m_macMeas).Completed += new EventHandler(this.OnMacCompleted);
            ((ListSequencerMac)m_macMeas).AnalysisStepCompleted += new EventHandler(this.OnAnalysisStepCompleted);
            ((MacLseqMeasBase)m_macMeas).ClientBufferReady += new EventHandler(this.OnResetBuffer);
            ((ListSequencerMac)m_macMeas).PostSetup += new EventHandler(this.OnPostSetup);
            ((ListSequencerMac)m_macMeas).PostLseqSettingsConflictMessage = new ListSequencerMac.PostLseqSettingsConflictMessageDelegate(this.PostMacSettingsConflictMessage);
            ((MacEngineBase)m_macMeas).Enabled = true;
            ((MacEngineBase)m_Sequence).Enabled = true;
            // The combined SEM list is emptied on every prepare. SetParametersToMac then passes
            // this emptied list to the MAC unless entries are added in between.
            m_UpdateDisplayResult.Value = true;
            m_WLANCombinedSEMMeasList.Clear();
        }

        /// <summary>
        /// The base class releases first. Each handler added in PrepareResources is then removed
        /// and both engines are disabled.
        /// </summary>
        public override void ReleaseResources()
        {
            base.ReleaseResources();
            // A new delegate for the same instance and method compares equal, so -= removes the
            // one added in PrepareResources.
            this.m_diagDataAcqParamGroup.UpdateDiagAcqData -= new System.EventHandler(this.OnUpdateDiagAcqData);
            ((MacEngineBase)m_macMeas).Completed -= new EventHandler(this.OnMacCompleted);
            ((ListSequencerMac)m_macMeas).AnalysisStepCompleted -= new EventHandler(this.OnAnalysisStepCompleted);
            ((MacLseqMeasBase)m_macMeas).ClientBufferReady -= new EventHandler(this.OnResetBuffer);
            ((ListSequencerMac)m_macMeas).PostSetup -= new EventHandler(this.OnPostSetup);
            ((MacEngineBase)m_macMeas).Enabled = false;
            ((MacEngineBase)m_Sequence).Enabled = false;
        }
       
        #endregion
	
	#region Shared Utility Classes

	#region Slot utilities

	/// <summary>
	/// Helper class to make list param constraint checks easier to use
	/// This is a readonly array that must be initialized entirely in the constructor.
	/// It returns the value given in multiple indices form
	/// </summary>
	private class DoubleIndexedListParamCollection<T> : IDoubleIndexedParamCollection<T>
	{
		/// <summary>
		/// All three sources are required, and at least one list parameter is needed. When
		/// dataElement is null, element 0's ElementType decides the data element, and the SCPI
		/// parameter is always built from whichever element results.
		/// </summary>
		public DoubleIndexedListParamCollection(IListParameterArray listParamArray, 
										IIntParameter index1Constraint,
										IIntParameterArray index2Constraints,
										bool index1IsZeroBased, bool index2IsZeroBased, 
										DataElement dataElement)
		{
			if (null == listParamArray || null == index1Constraint || null == index2Constraints)
				throw new ArgumentNullException();
			if (listParamArray.Size < 1)
				throw new ArgumentException();

			m_listParamArray = listParamArray;
			m_index1Constraint = index1Constraint;
			m_index2Constraints = index2Constraints;
			m_index1IsZeroBased = index1IsZeroBased;
			m_index2IsZeroBased = index2IsZeroBased;
			if (null == dataElement)
				m_dataElement = FlexibleCaptureMeasurement.CreateDataElement(listParamArray[0].ElementType);
			else
				m_dataElement = dataElement;
			m_scpiParameter = FlexibleCaptureMeasurement.CreateScpiParameter(m_dataElement);
		}

		public DataElement DataElement
		{
			get { return m_dataElement; }
		}

		public Keysight.Ccl.Api.UI.Scpi.ScpiParameter ScpiParameter
		{
			get { return m_scpiParameter; }
		}

		/// <summary>
		/// CommandReceived fires before any index check, so it is raised even when the call later
		/// throws or changes nothing. With one-based flags, (2,3) becomes (1,2). An index past the
		/// array size or the current list length throws IndexOutOfRangeException. An index2 inside
		/// the list but at or above that row's constraint is ignored silently. For example, with
		/// length 5 and constraint 3, index2 4 changes nothing.
		/// </summary>
		public void SetValue(int index1, int index2, T newValue)
		{
			if (null != CommandReceived)
				CommandReceived(this, System.EventArgs.Empty);

			if (!m_index1IsZeroBased)
				index1 = index1 - 1;
			if (!m_index2IsZeroBased)
				index2 = index2 - 1;

			// Check the first range
			if (index1 < m_listParamArray.Size)
			{
				int maxIndex1 = m_index1Constraint.Value;
				IListParameter param = m_listParamArray[index1];
				// Check the second range, this array is dynamic size
				if (index2 < param.Value.Length)
				{
					int maxIndex2 = m_index2Constraints[index1].Value;
					// Check the second range, constraint
					if (index2 < maxIndex2)
					{
						// Update the array an set
						Array editableElementStore = param.Value.ToArray();
						// The list is copied to an array, one slot is changed, and a whole new
						// ListValue is assigned, so the parameter receives a complete new value.
						editableElementStore.SetValue(newValue, index2);
						param.Value = new Keysight.Ccl.Api.UI.ListValue(editableElementStore);
					}

					// On an error to to an index constraint, silently do nothing. This is identifcal
					// to the behavior of a scalar parameter where the instrument state prevents it from being adjusted.

				}
				else
					throw new IndexOutOfRangeException();
			}
			else
				throw new IndexOutOfRangeException();
			
		}

		/// <summary>
		/// Indices are converted and range-checked as in SetValue, except that the per-row
		/// constraint is not applied. With length 5 and constraint 3, zero-based index2 4 still
		/// returns a value. The cast to T throws InvalidCastException when the element is of
		/// another type.
		/// </summary>
		public T GetValue(int index1, int index2)
		{
			// Convert to zero based
			if (!m_index1IsZeroBased)
				index1 = index1 - 1;
			if (!m_index2IsZeroBased)
				index2 = index2 - 1;

			// Check the first range
			if (index1 < m_listParamArray.Size)
			{
				int maxIndex1 = m_index1Constraint.Value;
				Keysight.Ccl.Api.UI.ListValue targetList = m_listParamArray[index1].Value;
				// Check the second range, this array is dynamic size
				if (index2 < targetList.Length)
				{
					int maxIndex2 = m_index2Constraints[index1].Value;
					// Send back the value
					return (T)targetList[index2];
				}
				else
					throw new IndexOutOfRangeException();
			}
			else
				throw new IndexOutOfRangeException();
			
		}

		/// <summary>
		/// Raised on every SetValue call before validation, with empty event arguments.
		/// </summary>
		public event System.EventHandler CommandReceived;

		private IListParameterArray m_listParamArray;
		private bool m_index1IsZeroBased, m_index2IsZeroBased;
		private DataElement m_dataElement;
		private IMAP.ScpiParameter m_scpiParameter;

		private IIntParameter m_index1Constraint;
		private IIntParameterArray m_index2Constraints;
	}

	/// <summary>
	/// Two-index access that DoubleIndexedListParamCollection implements, together with the data
	/// element and SCPI parameter built for it.
	/// </summary>
	private interface IDoubleIndexedParamCollection<T>
	{
		DataElement DataElement { get; }
		IMAP.ScpiParameter ScpiParameter { get; }

		void SetValue(int index1, int index2, T newValue);
		T GetValue(int index1, int index2);
	}

	/// <summary>
	/// Binds one pair of SCPI list delegates to a parameter array looked up by name on every call.
	/// Commands also write a second array whose key is the name minus its last 7 characters. For a
	/// 20-character name, that key is the first 13 characters. A name shorter than 7 characters
	/// makes Substring throw ArgumentOutOfRangeException.
	/// </summary>
	public class ParameterArrayScpiDelegate<TArrayType> where TArrayType : IParameterArray
	{
		readonly IDataDictionary m_data;
		readonly string m_nameString;
		readonly ArrayList m_arrayList;
		private IMessageService m_messageService;

		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

		public ParameterArrayScpiDelegate(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;

			// 45 is only the starting capacity. ArrayList grows if a larger array is queried.
			m_arrayList = new ArrayList(45); // We don't need more than 45 elements for the max lists

			CommandDelegate = new ScpiNodeUtility.ListCommandDelegate(ArrayCommand);
			QueryDelegate = new ScpiNodeUtility.ListQueryDelegate(ArrayQuery);

			// The message service may be null. Commands check for that before posting an error.
			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		/// <summary>
		/// If there are more values than either array holds, one UnexpectedNumberOfParameters error
		/// is posted and neither array changes. If there are fewer, only the first values.Length
		/// elements of each array are written and the rest keep their values.
		/// </summary>
		private void ArrayCommand(Keysight.Ccl.Api.UI.ListValue values)
		{
			TArrayType parameterArray = (TArrayType)m_data.SafeGet(m_nameString);
			TArrayType parameterArrayCopy = (TArrayType)m_data.SafeGet(m_nameString.Substring(0, m_nameString.Length - 7));

			if (values.Length > parameterArray.Size || values.Length > parameterArrayCopy.Size)
			{
				if (null != m_messageService)
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.UnexpectedNumberOfParameters, "");

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				parameterArray[i].Value = values[i];

                // Radio-standard values are converted through int into
                // BriroDor.Types.ListSequencerRadioStandard for the second array. The two arrays
                // then hold different enum types with the same underlying number.
                if (values[i] is WlanListSequencerRadioStandard)
                    parameterArrayCopy[i].Value = (BriroDor.Types.ListSequencerRadioStandard)(int)values[i];
                else
                    parameterArrayCopy[i].Value = values[i];
          
			}

		}

		/// <summary>
		/// The incoming values are ignored. The runtime type of element 0's value sets the element
		/// type of the returned array, so ToArray throws InvalidCastException if any later element
		/// is of another type. The array must be non-empty for element 0 to be read. The reused
		/// list is cleared on each call.
		/// </summary>
		private Keysight.Ccl.Api.UI.ListValue ArrayQuery(Keysight.Ccl.Api.UI.ListValue values)
		{
			TArrayType parameterArray = (TArrayType)m_data.SafeGet(m_nameString);
			// Make a copy of the target C array type
			Type arrayType = parameterArray[0].Value.GetType();

			m_arrayList.Clear();
			for (int i = 0; i < parameterArray.Size; i++)
			{
				m_arrayList.Add(parameterArray[i].Value);
			}

			return new Keysight.Ccl.Api.UI.ListValue(m_arrayList.ToArray(arrayType));
		}

	}


	/// <summary>
	/// Non-generic variant for numeric arrays, which also looks up the second array by the name
	/// minus its last 7 characters.
	/// </summary>
	public class ParameterArrayScpiDelegates
	{
		readonly IDataDictionary m_data;
		readonly string m_nameString;
		private readonly IMessageService m_messageService;

		public ScpiNodeUtility.ListCommandDelegate CommandDelegate;
		public ScpiNodeUtility.ListQueryDelegate QueryDelegate;

		public ParameterArrayScpiDelegates(IDataDictionary data, string nameString)
		{
			m_data = data;
			m_nameString = nameString;

			CommandDelegate = new ScpiNodeUtility.ListCommandDelegate(ParameterCommand);
			QueryDelegate = new ScpiNodeUtility.ListQueryDelegate(ParameterQuery);

			m_messageService = InstrumentServiceProvider.GetService<IMessageService>();
		}

		/// <summary>
		/// The size check is the same as in ArrayCommand. Each value is unboxed as double and
		/// written to both arrays, so a value that is not a boxed double throws
		/// InvalidCastException partway through the loop.
		/// </summary>
		private void ParameterCommand(Keysight.Ccl.Api.UI.ListValue values)
		{
			IParameterArray array = m_data.SafeGet<IParameterArray>(m_nameString);
			IParameterArray arrayCopy = m_data.SafeGet<IParameterArray>(m_nameString.Substring(0, m_nameString.Length - 7));

			if (values.Length > array.Size || values.Length > arrayCopy.Size)
			{
				if (null != m_messageService)
					m_messageService.PostErrorMsg(Keysight.Ccl.Api.ScpiStatusNumber.UnexpectedNumberOfParameters, "");

				return;
			}

			for (int i = 0; i < values.Length; i++)
			{
				((Keysight.SA.Data.IDataObject)(array[i])).Value = (double)values[i];
				((Keysight.SA.Data.IDataObject)(arrayCopy[i])).Value = (double)values[i];
			}
		}

		/// <summary>
		/// The incoming values are ignored. Each element's value is unboxed as double into a new
		/// array of the current size.
		/// </summary>
		private Keysight.Ccl.Api.UI.ListValue ParameterQuery(Keysight.Ccl.Api.UI.ListValue values)
		{
			IParameterArray array = m_data.SafeGet<IParameterArray>(m_nameString);
			
			double[] tempArray = new double[array.Size];
			for (int i = 0; i < tempArray.Length; i++)
				tempArray[i] =(double)array[i].Value;

			return new Keysight.Ccl.Api.UI.ListValue(tempArray);
		}
	}

	/// <summary>
	/// Single-index counterpart of IDoubleIndexedParamCollection.
	/// </summary>
	private interface IIndexedParamCollection<T>
	{
		DataElement DataElement { get; }
		IMAP.ScpiParameter ScpiParameter { get; }

		void SetValue(int index, T newValue);
		T GetValue(int index);
	}

	#endregion

	#endregion


	#region ListSequencer CCL NODE delegates

	// Must match ListSequencerMac::SetAcquisitionSetup
	private delegate void AcquisitionSetupCmdDelegate(int index, ListSequencerRadioStandard radioStandard, double frequency, double peakPower, 
		double expectedPower, double prefixTime, double transitionTime, double duration, ListSequencerTriggerInput inputTrigger, 
		double inputTriggerLevel, double inputTriggerDelay);

	// Must match ListSequencerMac::GetAcquisitionSetup
	private delegate void AcquisitionSetupQueryDelegate(int index, out ListSequencerRadioStandard radioStandard, out double frequency, out double peakPower,
		out double expectedPower, out double prefixTime, out double transitionTime, out double duration, out ListSequencerTriggerInput inputTrigger, 
		out double inputTriggerLevel, out double inputTriggerDelay);

	// *SIC* Must match ListSequencerMac::GetActualAcqInstrumentGain
	private delegate void ActualAcqInstrumentGainQueryDelegate(int acqNumber, out double actualAcqInstrumentGain);

	// Must match ListSequencerMac::SetAnalysisStepSetup
	private delegate void AnalysisStepSetupCmdDelegate(int acquisitionIndex, int analysisStepindex, double offset, double interval, int measBitmap, double expectedPower);

	// Must match ListSequencerMac::GetAnalysisStepSetup
	private delegate void AnalysisStepSetupQueryDelegate(int acquisitionIndex, int analysisStepIndex, out double offset, out double interval, out int measBitmap, out double expectedPower);

	// Must match ListSequencerMac::SetNumberAnalysisSteps
	private delegate void NumberAnalysisStepsCmdDelegate(int index, int numberAnalysisSteps);

	// Must match ListSequencerMac::GetNumberAnalysisSteps
	private delegate void NumberAnalysisStepsQueryDelegate(int index, out int numberAnalysisSteps);

	// Must match ListSequencerMac::FetchAcquisitionResultsFloat
	private delegate ListValue AsynchFetchAcquisitionResultsQueryDelegate(int acqNumber, int measBitmap);
	// Must match ListSequencerMac::GetAsynchFetchAcquisitionResultsState
	private delegate void AsynchFetchAcquisitionResultsStateQueryDelegate(int acqNumber, out bool resultState);

	// Must match ListSequencerMac::SetResultsSpecifier
	private delegate void ResultsSpecifyCommandDelegate(int acqNumber, int stepNumber);
	// Must match ListSequencerMac::GetResultsSpecifier
	private delegate void ResultsSpecifyQueryDelegate(out int acqNumber, out int stepNumber);

    // Must match ListSequencerMac::GetSlowIQAcqPoints
    private delegate void SlowIQAcqPointsQueryDelegate(int acqNumber, out int acqIQPoints);

    // Must match ListSequencerMac::SetSlowIQAcquisitionDFactor
    private delegate void SlowIQAcquisitionDFactorCommandDelegate(int acqNumber, int acqDFactor);
    // Must match ListSequencerMac::SetAllSlowIQAcquisitionDFactor
    private delegate void SlowIQAllDFactorCommandDelegate(int acqDFactor);
    // Must match ListSequencerMac::GetSlowIQAcquisitionDFactor
    private delegate void SlowIQAcquisitionDFactorQueryDelegate(int acqNumber, out int acqDFactor);

    // Must match ListSequencerMac::SetSlowIQAcquisitionSampleInterval
    private delegate void SlowIQAcquisitionSampleIntervalCommandDelegate(int acqNumber, double acqSampleInterval);
    // Must match ListSequencerMac::SetAllSlowIQAcquisitionSampleInterval
    private delegate void SlowIQAllSampleIntervalCommandDelegate(double acqSampleInterval);
    // Must match ListSequencerMac::GetSlowIQAcquisitionSampleInterval
    private delegate void SlowIQAcquisitionSampleIntervalQueryDelegate(int acqNumber, out double acqSampleInterval);

    // Must match ListSequencerMac::SetSlowIQAcquisitionIFBW
    private delegate void SlowIQAcquisitionIFBWCommandDelegate(int acqNumber, double acqIFBW);
    // Must match ListSequencerMac::SetAllSlowIQAcquisitionIFBW
    private delegate void SlowIQAllIFBWCommandDelegate(double acqIFBW);
    // Must match ListSequencerMac::GetSlowIQAcquisitionIFBW
    private delegate void SlowIQAcquisitionIFBWQueryDelegate(int acqNumber, out double acqIFBW);

    // Must match ListSequencerMac::GetSlowIQActualSampleRate
    private delegate void SlowIQActualSampleRateQueryDelegate(int acqNumber, out double acqSampleRate);

    //StartFreqChange
    private delegate void DiagnosticAcqFrequencyQueryDelegate(int acqNumber, out double frequency);

    /// <summary>
    /// Command form of the time-stamp setting: it takes the state by value, while the query
    /// delegate below returns it through an out parameter.
    /// </summary>
    private delegate void DiagnosticTimeStampCommandDelegate(bool state);

    // Must match ListSequencerMac::GetSingleDiagnosticTimeStamp
    private delegate void DiagnosticTimeStampQueryDelegate(out bool state);

	#endregion
    }

    #endregion
}
