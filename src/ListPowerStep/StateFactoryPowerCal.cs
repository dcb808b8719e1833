/*
 * Builds the parameter set for a list power step measurement. The constructor reads frequency
 * limits and an optional default frequency from the platform database hashtable. It caps the sweep
 * count by whether hardware-accelerated acquisition is supported, then creates scalar and 50-entry
 * array parameters for setup, frequency, attenuation, timing, gating and results. Initialize runs
 * last and binds some of these parameters to SCPI commands under the "[:SENSe]:LPSTep" node
 * through SetupScpiCommand. It must come after every field is assigned, because SetupScpiCommand
 * reads those fields directly.
 */
namespace BriroDor.Measurements.ListPowerStep
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

	using BriroDor.Application;
	using BriroDor.InstInterfaces;
	using Keysight.Ccl.Api.UI;
	using Keysight.SA.Data;
	using BriroDor.GpsaEngine;
	using BriroDor.Graph.DrawEngine;
	using BriroDor.Physics;
	using BriroDor.Types;
	using Agilent.Physics;
	using BriroDor.PlatformDatabase;

	/// <summary>
	/// Instance of DataObjectFactory for List Power Step Meas
	/// </summary>
	[System.ComponentModel.DesignerCategory("")]
    public class StateFactoryPowerCal : StateFactoryBase
    {
		// *********************** 
		// Member Variables (Factory Objects)
		// ***********************
		#region MemberVariables
		private const int LIST_SIZE = 50;

		//	Setup
		BooleanParameter m_CheckHwAccListSweep;
		/// <summary>
		/// Number of sweeps, limited to 1..maxSweep. SaveRecallType.None keeps it out of saved
		/// state, unlike most parameters here.
		/// </summary>
		IIntParameter	 m_NumOfSweep;
		/// <summary>
		/// Step time and calculation width are both in seconds with the same 1 ns to 1 s range.
		/// </summary>
		ITimeParameter   m_MeasStepTime;
		ITimeParameter   m_MeasCalcTime;
		/// <summary>
		/// One time offset per list entry, limited to -1 s..+1 s.
		/// </summary>
		ITimeParameterArray m_MeasCalcListOffset;	

		// Freq
		IIntParameter m_FreqIndex;
		/// <summary>
		/// Per-entry step count (1..100). It is indexed in parallel with the frequency, attenuation
		/// and timing arrays, all of which are LIST_SIZE long.
		/// </summary>
		IIntParameterArray m_NumOfStepsArray;
		IFrequencyParameterArray m_SweepFreqArray;
			
		// Amptd
		IRelativeAmplitudeParameterArray m_SweepEAttArray;
	
		//	Timing
		ITimeParameterArray m_GateRecoveryTimeArray;
		/// <summary>
		/// Per-entry enable flags. By default only entry 0 is on.
		/// </summary>
		IBooleanParameterArray m_SweepStateArray;
		ITimeParameterArray m_SweepTimeArray;
		IEnumParameterArray m_SweepGateSourceArray;
		/// <summary>
		/// Total sweep points, limited to 100..20001.
		/// </summary>
		IIntParameter m_totalSweepPoints;
		

		//	Gating
		ITimeParameter      m_GateHoldoff;
		/// <summary>
		/// Holds a TriggerHoldoffType value; the default is Delay.
		/// </summary>
		IEnumParameter m_GateHoldoffType;

		// Measurement Results
		SAListParameterArray<double> m_ResultRMS;
		/// <summary>
		/// The RMS, MAX and MIN result arrays are parallel, with one slot per list entry.
		/// </summary>
		SAListParameterArray<double> m_ResultMAX;
		SAListParameterArray<double> m_ResultMIN;
		
		#endregion MemberVariables
		// *********************
		// Accessors
		// *********************
		#region Accessors
		#endregion Accessors

		// ===========================
		// Constructor Destructor
		// ===========================
		#region Constructors Destructor
		/// <summary>
		/// Gets the Unique Constructor
		/// </summary>
		/// <param name="data"></param>
		public StateFactoryPowerCal(IDataDictionary data) : base("StateFactoryPowerCal")
		{

			// The casts below unbox object values, so a missing FreqMin or FreqMax key (null) or a
			// value not stored as a double throws here.
			Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");

            double freqMin = (double)platformDatabase["FreqMin"];
            double freqMax = (double)platformDatabase["FreqMax"];

            // CFDefault is optional. Without it, the default frequency for every list entry is 1e9
            // Hz.
            double freqDefault = 1e9;
            if (platformDatabase.Contains("CFDefault"))
            {
                freqDefault = (double)platformDatabase["CFDefault"];
            }
			// Allows up to 50 sweeps, or only 1 when hardware-accelerated acquisition is
			// unsupported.
			int maxSweep = LIST_SIZE;

			if(IFPathStateHelpers.IsHWAccAcquisitionSupported(data) == false)
			{
				maxSweep = 1;
			}

            // Setup
			// Args
			m_NumOfSweep = new IntParameter();
			m_NumOfSweep.Key			= "NumOfSweep";
			m_NumOfSweep.DisplayName	= "Num of Sweep";
			m_NumOfSweep.FormatString   = "{0:D}";
			// For example, on hardware without accelerated acquisition, MaxValue becomes 1, so the
			// count is fixed at 1.
			m_NumOfSweep.MaxValue       = maxSweep;
			m_NumOfSweep.MinValue       = 1;
			m_NumOfSweep.DefaultValue	= 1;
			m_NumOfSweep.Value			= m_NumOfSweep.DefaultValue;
			m_NumOfSweep.SaveRecallType = SaveRecallType.None;

			m_MeasStepTime = new TimeParameter();
			m_MeasStepTime.Key = "MeasStepTime";
			m_MeasStepTime.DisplayName = "Step Time";
            m_MeasStepTime.FormatString = "{0:A10}s";
			m_MeasStepTime.NanAllowed = false;
			m_MeasStepTime.MaxValue = 1.0; //1000 ms
			m_MeasStepTime.MinValue = 1E-9;
			m_MeasStepTime.DefaultValue = 500e-6; //0.50ms default
			m_MeasStepTime.Value = m_MeasStepTime.DefaultValue;
			m_MeasStepTime.Accuracy = new ComplexAccuracy(10, 9);
			// Step and knob increments are 1e-4 and 1e-5 in the parameter's units (seconds).
			m_MeasStepTime.StepProvider = new LinearSequenceProvider(1e-4);
			m_MeasStepTime.RpgProvider = new LinearSequenceProvider(1e-5);
			m_MeasStepTime.SaveRecallType = SaveRecallType.Overriding;


			m_MeasCalcTime = new TimeParameter();
			m_MeasCalcTime.Key = "MeasCalcTime";
			m_MeasCalcTime.DisplayName = "Calculation Width";
            m_MeasCalcTime.FormatString = "{0:A10}s";
			m_MeasCalcTime.NanAllowed = false;
			m_MeasCalcTime.MaxValue = 1.0; //1000 ms
			m_MeasCalcTime.MinValue = 1E-9;
			// The default width (250 µs) is half the default step time (500 µs).
			m_MeasCalcTime.DefaultValue = 250e-6; //0.25ms default
			m_MeasCalcTime.Value = m_MeasCalcTime.DefaultValue;
			m_MeasCalcTime.Accuracy = new ComplexAccuracy(10, 9);
			m_MeasCalcTime.StepProvider = new LinearSequenceProvider(1e-4);
			m_MeasCalcTime.RpgProvider = new LinearSequenceProvider(1e-5);
			m_MeasCalcTime.SaveRecallType = SaveRecallType.Overriding;


			// =================
			// Create MeasCalcListOffset Tables
			// ================							
			m_MeasCalcListOffset = new TimeParameterArray();
			m_MeasCalcListOffset.Key			    = "MeasCalcListOffset";
			// The size is always LIST_SIZE, even when maxSweep is 1, so the table keeps 50 rows
			// either way.
			m_MeasCalcListOffset.Size			    = LIST_SIZE;
			m_MeasCalcListOffset.MaximumValue       = 1.0;
			m_MeasCalcListOffset.MinimumValue       = -1.0; // CL Based independent of Sweep setting Sweep Setting shall be verified basis Meas Calc Offset with in meassetup.
			m_MeasCalcListOffset.DefaultValue		= 0.0;		

			m_MeasCalcListOffset.SaveRecallType     = SaveRecallType.Overriding;
			// Step and knob providers are set per element, so each of the 50 entries gets its own
			// provider instance.
			for (int index = 0 ; index < m_MeasCalcListOffset.Size ; ++index)
			{
				m_MeasCalcListOffset[index].StepProvider = new ConstantStepProvider(1e-3);
				m_MeasCalcListOffset[index].RpgProvider = new ConstantStepProvider(1e-4);
			}
								
			
			// Freq and PowerStep List Data Table Setup
			m_FreqIndex = new IntParameter();
			m_FreqIndex.Key				= "FreqIndex";
			m_FreqIndex.DisplayName		= "Select Frequency";		
			m_FreqIndex.FormatString	= "{0:D}";
			m_FreqIndex.MaxValue		= LIST_SIZE;
			m_FreqIndex.MinValue		= 1;
			m_FreqIndex.DefaultValue	= 1;
			m_FreqIndex.Value			= m_FreqIndex.DefaultValue;
			m_FreqIndex.SaveRecallType  = SaveRecallType.Overriding;

			// NumOfSteps
			m_NumOfStepsArray = new IntParameterArray();
			m_NumOfStepsArray.Key					= "NumOfStepsArray";
			m_NumOfStepsArray.Size					= LIST_SIZE;
			m_NumOfStepsArray.MaximumValue			= 100;
			m_NumOfStepsArray.MinimumValue			= 1;
			m_NumOfStepsArray.DefaultValue			= 1;
			m_NumOfStepsArray.SaveRecallType		= SaveRecallType.Overriding;
			for (int index = 0 ; index < m_NumOfStepsArray.Size ; ++index)
			{
				// Sets the value explicitly to 1, matching the array-level default and minimum.
				m_NumOfStepsArray[index].Value = 1;
				m_NumOfStepsArray[index].StepProvider = new LinearSequenceProvider(10.0);
				m_NumOfStepsArray[index].RpgProvider = new LinearSequenceProvider(1.0);
			}
			// Freq Values
			m_SweepFreqArray = new FrequencyParameterArray();
			m_SweepFreqArray.Key					= "SweepFreqArray";
			m_SweepFreqArray.Size					= LIST_SIZE;
			// The frequency range comes from the platform database rather than fixed constants.
			m_SweepFreqArray.MaximumValue			= freqMax;
			m_SweepFreqArray.MinimumValue			= freqMin;
			m_SweepFreqArray.DefaultValue			= freqDefault;
			m_SweepFreqArray.SaveRecallType			= SaveRecallType.Overriding;
			for (int index = 0 ; index < m_SweepFreqArray.Size ; ++index)
			{
				// Each entry shows 11 digits in Hz and uses the center-frequency label from the
				// softpanel resources.
				m_SweepFreqArray[index].Accuracy					= new ComplexAccuracy(11, 0);
				m_SweepFreqArray[index].FormatString				= "{0:A11}Hz";
				m_SweepFreqArray[index].FormattedValue				= "10.000000000 GHz";
				m_SweepFreqArray[index].DisplayName					= BriroDor.Application.ResourceCatalog.SoftpanelResources.CenterFreq;
				m_SweepFreqArray[index].StepProvider				= new LinearSequenceProvider(10);
				m_SweepFreqArray[index].RpgProvider					= new LinearSequenceProvider(1);						
			}
								
			// =================
			// Amplitude Setup
			// E Att
			m_SweepEAttArray = new RelativeAmplitudeParameterArray();
			m_SweepEAttArray.Key					= "SweepEAttArray";
			m_SweepEAttArray.Size					= LIST_SIZE;
			// Attenuation range is 0..20, and a step of 20 covers the whole span.
			m_SweepEAttArray.MaximumValue			= 20;
			m_SweepEAttArray.MinimumValue			= 0; 
			m_SweepEAttArray.DefaultValue			= 0; 
			m_SweepEAttArray.SaveRecallType			= SaveRecallType.Overriding;
			for (int index = 0 ; index < m_SweepEAttArray.Size ; ++index)
			{
				m_SweepEAttArray[index].StepProvider = new ConstantStepProvider(20);
				m_SweepEAttArray[index].RpgProvider = new ConstantStepProvider(20);
				m_SweepEAttArray[index].Accuracy = AccuracyFactory.Fixed(0);
                // Even entries default to 20 and odd entries to 0. For example, entries 0, 1, 2
                // and 3 start at 20, 0, 20 and 0.
                if (index % 2 == 0)
                {
                    m_SweepEAttArray[index].DefaultValue = 20;
                    m_SweepEAttArray[index].Value = 20;
                }
                else
                {
                    m_SweepEAttArray[index].DefaultValue = 0;
                    m_SweepEAttArray[index].Value = 0;
                }
			}
				
			// =================
			// Create Timing Tables
			// ================
			// Gate Setting
			m_GateRecoveryTimeArray = new TimeParameterArray();
			m_GateRecoveryTimeArray.Key				= "SweepGateRecoveryTimeArray";
			m_GateRecoveryTimeArray.Size			= LIST_SIZE;
			// Recovery time ranges from 2 µs to 0.5 s, with a default of 500 µs per entry.
			m_GateRecoveryTimeArray.MaximumValue	= .5;
			m_GateRecoveryTimeArray.MinimumValue	= 2.0e-6;
			m_GateRecoveryTimeArray.DefaultValue	= 500.0e-6;
			m_GateRecoveryTimeArray.SaveRecallType	= SaveRecallType.Overriding;
			for (int index = 0 ; index < m_GateRecoveryTimeArray.Size ; ++index)
			{
				m_GateRecoveryTimeArray[index].Accuracy		= new ComplexAccuracy(7, 6);
				// Step and knob increments are 10 µs and 1 µs.
				m_GateRecoveryTimeArray[index].StepProvider	= new LinearSequenceProvider(10.0E-6);
				m_GateRecoveryTimeArray[index].RpgProvider	= new LinearSequenceProvider(1.0E-6);
			}
				
			// State Setting
			m_SweepStateArray = new BooleanParameterArray();
			m_SweepStateArray.Key				= "SweepStateArray";
			m_SweepStateArray.Size				= LIST_SIZE;
			m_SweepStateArray.DefaultValue		= false;								
			m_SweepStateArray.SaveRecallType	= SaveRecallType.Overriding;
			// Overrides the default for entry 0 only, so a fresh table has exactly one enabled
			// entry.
			m_SweepStateArray[0].DefaultValue	= true;

			// Time setting
			m_SweepTimeArray = new TimeParameterArray();
			m_SweepTimeArray.Key				= "SweepTimeArray";
			m_SweepTimeArray.Size				= LIST_SIZE;
			m_SweepTimeArray.MaximumValue		= 500e-3;
			m_SweepTimeArray.MinimumValue		= 1.0E-6;
			// Per-entry sweep time ranges from 1 µs to 500 ms, with a default of 10 ms. Steps are
			// 10 ms and 1 ms.
			m_SweepTimeArray.DefaultValue		= 10.0e-3;
			m_SweepTimeArray.SaveRecallType		= SaveRecallType.Overriding;
			for (int index = 0 ; index < m_SweepTimeArray.Size ; ++index)
			{
				m_SweepTimeArray[index].StepProvider	= new ConstantStepProvider(10e-3);
				m_SweepTimeArray[index].RpgProvider		= new ConstantStepProvider(1e-3);
			}

			// Gate source
			m_SweepGateSourceArray = EnumParameterArray<ListSweepGateSource>.EasyCreateEnumParameterArray(ListSweepGateSource.None, false);
			m_SweepGateSourceArray.Key					= "SweepGateSourceArray";				
			m_SweepGateSourceArray.Size					= LIST_SIZE;
			m_SweepGateSourceArray.DefaultValue			= ListSweepGateSource.None;
			m_SweepGateSourceArray.SaveRecallType		= SaveRecallType.Overriding;

			// Not shown to the user (CustomerVisible false) and defaults to true. It is reachable
			// through the LIST:SEQuence:CHECk command bound below.
			m_CheckHwAccListSweep = new BooleanParameter();
			m_CheckHwAccListSweep.Key = "CheckHwAccListSweep";
			m_CheckHwAccListSweep.DefaultValue = true;  
			m_CheckHwAccListSweep.Value = m_CheckHwAccListSweep.DefaultValue;
			m_CheckHwAccListSweep.SaveRecallType = SaveRecallType.Overriding;
			m_CheckHwAccListSweep.CustomerVisible = false;

			m_totalSweepPoints = new IntParameter();
			m_totalSweepPoints.Key = "TotalSweepPoints";
			m_totalSweepPoints.MaxValue = 20001;
			m_totalSweepPoints.MinValue = 100;
			m_totalSweepPoints.DefaultValue = 1001;
			// Unlike the other scalars, this one has no explicit Value assignment after
			// DefaultValue.
			m_totalSweepPoints.SaveRecallType = SaveRecallType.Overriding;

			
			// Gate Holdoff parameter
			m_GateHoldoff = new TimeParameter();
			m_GateHoldoff.Key = "LpstGateHoldoff";
			m_GateHoldoff.DisplayName = "Gate Holdoff";
			m_GateHoldoff.Accuracy = AccuracyFactory.Fixed(7);
			m_GateHoldoff.MinValue = 0;
			// Holdoff ranges from 0 to 0.5 s and is shown with four significant digits in seconds.
			m_GateHoldoff.MaxValue = 0.5;
			m_GateHoldoff.FormatString = "{0:A4} s";
			m_GateHoldoff.DefaultValue = 0.0;
			m_GateHoldoff.Value = m_GateHoldoff.DefaultValue;
			m_GateHoldoff.SaveRecallType = SaveRecallType.Overriding;

			m_GateHoldoffType = new EnumParameter<TriggerHoldoffType>(true, null);
			m_GateHoldoffType.Key = "LpstGateHoldoffType";
			m_GateHoldoffType.DisplayName = "Gate Holdoff Type";
			m_GateHoldoffType.DefaultValue = TriggerHoldoffType.Delay;
			m_GateHoldoffType.Value = m_GateHoldoffType.DefaultValue;
			m_GateHoldoffType.SaveRecallType = SaveRecallType.Overriding;
		

			// Results
			m_ResultRMS = new SAListParameterArray<double>();
			m_ResultRMS.Key					= "ResultRMS";
			m_ResultRMS.Size				= LIST_SIZE;
			m_ResultRMS.SaveRecallType		= SaveRecallType.None;
			m_ResultMAX = new SAListParameterArray<double>();
			m_ResultMAX.Key					= "ResultMAX";
			m_ResultMAX.Size				= LIST_SIZE;
			m_ResultMAX.SaveRecallType		= SaveRecallType.None;
			m_ResultMIN = new SAListParameterArray<double>();
			m_ResultMIN.Key					= "ResultMIN";
			m_ResultMIN.Size				= LIST_SIZE;
			m_ResultMIN.SaveRecallType		= SaveRecallType.None;
		


			// Must stay after all field assignments, since SCPI binding uses the fields created
			// above.
			Initialize();
		}
		#endregion Constructors Destructor

		// ===========================
		// Public methods
		// ===========================
		#region Public methods

		// ===========================
		// Private methods
		// ===========================
		#region Private methods
		private void Initialize()
		{
			// In SCPI notation, the bracketed SENSe keyword is optional, and uppercase letters
			// mark each keyword's short form.
			string node = "[:SENSe]:LPSTep";

			// Passing the node as an argument lets the same binding code build every command path
			// from one root.
			SetupScpiCommand(node);
		}
		#endregion Private methods

        // ===========================
        // Protected methods
        // ===========================
        #region Protected methods
		protected void SetupScpiCommand(string node)
		{
			// Setup
			SetScpiCommand(m_MeasStepTime, node + ":SWEep:STEP:TIME", true, true);
			// Resolves to "[:SENSe]:LPSTep:SWEep:STEP:LENGth", which binds the calculation width.
			// Step time uses STEP:TIME.
			SetScpiCommand(m_MeasCalcTime, node + ":SWEep:STEP:LENGth", true, true);
			// Only these scalar parameters are bound here. The per-entry arrays, FreqIndex and
			// NumOfSweep get no command in this method.
			SetScpiCommand(m_totalSweepPoints, node + ":SWEep:POINts",true,true);
			SetScpiCommand(m_CheckHwAccListSweep, node + ":LIST:SEQuence:CHECk", true, true);
			// Gating

			
			SetScpiCommand(m_GateHoldoff, node + ":SWEep:EGATe:HOLDoff", true, true);
			
			// The holdoff type command extends the holdoff path with ":TYPE", so both share the
			// EGATe:HOLDoff branch.
			SetScpiCommand(m_GateHoldoffType, node + ":SWEep:EGATe:HOLDoff:TYPE", true, true);
		}
		#endregion Protected methods

		#endregion Public methods
    }
}
