/*
 * Creates and configures the setup parameters of a frequency-scan measurement: scan type and mode,
 * scan count, peak and subrange search, scan-table display, final-measurement auto range and
 * preamp, and a hidden diagnostic attenuation. Everything happens in the constructor, which sets
 * each parameter's key, default and value and binds most of them to SCPI paths built from the
 * measNode string; with measNode "FSCan", the scan type becomes "[:SENSe]:FSCan:SCAN<>:TYPE". The
 * platform database in the shared data dictionary decides whether time-domain scanning starts
 * enabled, and IsCXA reads the license handler's model number to choose an extra disabled message.
 * The constructor also writes the scan count into the dictionary's existing "Average Number"
 * parameter.
 */
using System;
using System.Collections;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.LicenseHandlerInterfaces;
using BriroDor.PlatformDatabase;
using BriroDor.Application;
using BriroDor.Types;
namespace BriroDor.Measurements.FrequencyScan
{
    [System.ComponentModel.DesignerCategory("")]
    public class MeasSetupStateFactory : StateFactoryBase
    {
        IEnumParameter m_scanType;
		IEnumParameter m_tdscanType;
        IEnumParameter m_stepTimeControl;
        IIntParameter m_scanNumber;
        IEnumParameter m_searchCriteria;
        IIntParameter m_numofPeaks;
        IIntParameter m_numofSubranges;
        IBooleanParameter m_numofPeaksState;
		IEnumParameter m_scanSequence;
		IEnumParameter m_remeasureType;
        IEnumParameter m_scanPauseResume;
		IEnumParameter m_displayScanTable;
		IBooleanParameter m_autoRangeContScan;

		IBooleanParameter m_autoRange;
        IBooleanParameter m_autoPreamp;
        IRelativeAmplitudeParameter m_attenScan;
        IDataDictionary m_data;
        private string m_measNode;
        ISAResourceManager m_resources;
        ISAResourceManagerFactory factory;

        /// <summary>
        /// The base name is measNode + "MeasSetupStateFactory", so factories for different
        /// measurement nodes get different names: "FSCan" gives "FSCanMeasSetupStateFactory".
        /// </summary>
        public MeasSetupStateFactory(IDataDictionary data, string measNode) : base(measNode + "MeasSetupStateFactory")
        {
            m_data = data;
            m_measNode = measNode;
            factory = InstrumentServiceProvider.GetService<ISAResourceManagerFactory>();
            // This resource manager supplies the text for every DisabledErrorMessage set below,
            // looked up by key through GetMessage.
            m_resources = factory.GetResourceManager("EMIReceiver");
			// The only entry read from the platform database is the TdsAvailable flag used below.
			Hashtable platformDatabase = data.SafeGet<Hashtable>("PlatformDatabase");


			//------------------
			// SCAN_TYPE
			//------------------
			m_scanType = new EnumParameter<ScanType>(true, (EnumDisplayNameDelegate)null);
			// When the TdsAvailable lookup gives false, the TimeDomain member starts disabled, so
			// Swept and the other members remain selectable.
			if (!ExtensionMethods.SafeGet<bool>(platformDatabase, "TdsAvailable"))
			{
				m_scanType.Members[ScanType.TimeDomain].DefaultEnableState = false;
			}
			// The chained assignment sets DefaultValue to Swept first and then copies it into
			// Value, so a new factory starts at its default.
			m_scanType.Value = m_scanType.DefaultValue = ScanType.Swept;
			m_scanType.Key = NameStrings.ScanType;
			m_scanType.SaveRecallType = 22;
			m_scanType.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_scanType, "[:SENSe]:" + m_measNode + ":SCAN<>:TYPE");


			// This branch only attaches a message to the Stepped member and does not disable it;
			// IsCXA runs here, during construction.
			if (IsCXA())
            {
                m_scanType.GetEnumMemberInfo(ScanType.Stepped).DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.NoSteppedScanType");
            }

			//----------------------
			// Td Scan Type
			//----------------------
			m_tdscanType = new EnumParameter<TimeDomainScanType>(true, (EnumDisplayNameDelegate)null);
			m_tdscanType.Value = m_tdscanType.DefaultValue = TimeDomainScanType.Impulse;
			m_tdscanType.Key = NameStrings.TimeDomainScanType;
			m_tdscanType.SaveRecallType = 22;
			// This path uses the fixed node FSCan instead of measNode, so it stays the same for
			// every measurement node.
			SetScpiCommand(m_tdscanType, "[:SENSe]:FSCan:SCAN<>:TDOMain:TYPE");

			//---------------
			// Step Time Control
			//---------------
			m_stepTimeControl = new EnumParameter<StepTimeControl>(true, (EnumDisplayNameDelegate)null);
			m_stepTimeControl.Value = m_stepTimeControl.DefaultValue = StepTimeControl.Auto;
			m_stepTimeControl.Key = NameStrings.StepTimeControl;
			m_stepTimeControl.SaveRecallType = 22;
			SetScpiCommand(m_stepTimeControl, "[:SENSe]:" + m_measNode + ":SCAN<>:CONTrol");

			//---------------------
			// SCAN_SEQUENCE - Precompliance Measurement
			//---------------------
			m_scanSequence = new EnumParameter<ScanSequence>(true, (EnumDisplayNameDelegate)null);
			m_scanSequence.Value = m_scanSequence.DefaultValue = ScanSequence.ScanOnly;
			m_scanSequence.Key = NameStrings.ScanSequence;
			m_scanSequence.SaveRecallType = 22;
			m_scanSequence.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			// The sequence command also has a fixed FSCan node, while the remeasure and
			// pause/resume commands below use measNode.
			SetScpiCommand(m_scanSequence, "[:SENSe]:FSCan:SEQuence");

			//--------------------------
			// REMEASURE_TYPE
			//--------------------------
			m_remeasureType = new EnumParameter<RemeasureType>(true, (EnumDisplayNameDelegate)null);
			m_remeasureType.Value = m_remeasureType.DefaultValue = RemeasureType.Current;
			m_remeasureType.Key = NameStrings.RemeasureType;
			m_remeasureType.SaveRecallType = 22;
			m_remeasureType.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_remeasureType, "[:SENSe]:" + measNode + ":SEQuence:REMeasure");

			//--------------------------
			// SCAN_PAUSE_RESUME
			//--------------------------
			m_scanPauseResume = new EnumParameter<ScanPauseResume>(true, (EnumDisplayNameDelegate)null);
			m_scanPauseResume.Value = m_scanPauseResume.DefaultValue = ScanPauseResume.Stop;
			m_scanPauseResume.Key = NameStrings.ScanPauseResume;
			m_scanPauseResume.SaveRecallType = 22;
			m_scanPauseResume.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_scanPauseResume, "[:SENSe]:" + measNode + ":SCAN<>:PRESume");


			//---------------
			// Number of Scans
			//---------------
			m_scanNumber = new IntParameter();
			m_scanNumber.Key = NameStrings.NumberOfScans;
			m_scanNumber.DisplayName = "Number of Scans";
			// The scan count ranges from 1 to 999, and both the step keys and the knob move it by
			// 1, with 48 knob ticks per revolution.
			m_scanNumber.MinValue = 1;
			m_scanNumber.MaxValue = 999;
			m_scanNumber.RpgTicksPerRevolution = 48;
			m_scanNumber.StepProvider = new ConstantStepProvider(1);
			m_scanNumber.RpgProvider = new ConstantStepProvider(1);
			m_scanNumber.Value = m_scanNumber.DefaultValue = 1;
			m_scanNumber.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_scanNumber, "[:SENSe]:" + m_measNode + ":SWEep:COUNt");
            // The alias lets the generic "[:SENSe]:SWEep:COUNt" command set the same scan count as
            // the node-specific path.
            SetScpiCommandAlias(m_scanNumber, "[:SENSe]:SWEep:COUNt");

			//--------------------
			// Search Criteria
			//--------------------
			m_searchCriteria = new EnumParameter<SearchCriteria>(true, (EnumDisplayNameDelegate)null);
			m_searchCriteria.Value = m_searchCriteria.DefaultValue = SearchCriteria.PeakCriteriaAndLimits;
			m_searchCriteria.Key = NameStrings.SearchCriteria;
			m_searchCriteria.SaveRecallType = 22;
			SetScpiCommand(m_searchCriteria, "[:SENSe]:" + m_measNode + ":SEARch:MODE");

			//--------------
			// #OfPeaks
			//--------------
			m_numofPeaks = new IntParameter();
			m_numofPeaks.Key = NameStrings.NumOfPeaks;
			m_numofPeaks.DisplayName = "# of Peaks";
			m_numofPeaks.MinValue = 1;
			// The peak count ranges from 1 to 500 and defaults to 25; the subrange count below
			// uses the same limits and default.
			m_numofPeaks.MaxValue = 500;
            m_numofPeaks.RpgTicksPerRevolution = 48;
            m_numofPeaks.StepProvider = new ConstantStepProvider(1);
            m_numofPeaks.RpgProvider = new ConstantStepProvider(1);
			m_numofPeaks.Value = m_numofPeaks.DefaultValue = 25;
			SetScpiCommand(m_numofPeaks, "[:SENSe]:" + m_measNode + ":SEARch:PEAK:COUNt");

			//-----------------
			// # Of SubRange
			//-----------------
			m_numofSubranges = new IntParameter();
			m_numofSubranges.Key = NameStrings.NumOfSubranges;
			m_numofSubranges.DisplayName = "# of Subranges";
			m_numofSubranges.MinValue = 1;
			m_numofSubranges.MaxValue = 500;
            m_numofSubranges.RpgTicksPerRevolution = 48;
            m_numofSubranges.StepProvider = new ConstantStepProvider(1);
            m_numofSubranges.RpgProvider = new ConstantStepProvider(1);
			m_numofSubranges.Value = m_numofSubranges.DefaultValue = 25;
			SetScpiCommand(m_numofSubranges, "[:SENSe]:" + m_measNode + ":SEARch:SUBRange:COUNt");

			//---------------------
			// NumOfPeaks  State
			//---------------------
			m_numofPeaksState = new BooleanParameter();
			m_numofPeaksState.Key = NameStrings.NumOfPeaksState;
			m_numofPeaksState.Value = m_numofPeaksState.DefaultValue = false;
			// This boolean is bound to a separate ":STATe" path under the peak-count command, is
			// bound separately from the count, and starts false.
			SetScpiCommand(m_numofPeaksState, "[:SENSe]:" + m_measNode + ":SEARch:PEAK:COUNt:STATe");

			//-------------------------
			// DISPLAY_SCAN_TABLE
			//-------------------------
			m_displayScanTable = new EnumParameter<DisplayScanTable>(true, (EnumDisplayNameDelegate)null);
			m_displayScanTable.Key = NameStrings.DisplayScanTable;
			m_displayScanTable.SaveRecallType = 22;
			m_displayScanTable.Value = m_displayScanTable.DefaultValue = DisplayScanTable.Range1_5;
			// The table display is bound in the CALCulate subsystem rather than SENSe and defaults
			// to Range1_5.
			SetScpiCommand(m_displayScanTable, ":CALCulate:" + m_measNode + ":SCAN:DISPlay");


			//-----------------
			// Auto Range Cont Scan 
			//------------------
			m_autoRangeContScan = new BooleanParameter();
			m_autoRangeContScan.Key = NameStrings.AutoRangeContScan;
			m_autoRangeContScan.SaveRecallType = 22;
			m_autoRangeContScan.Value = m_autoRangeContScan.DefaultValue = false;


            // The value is copied once, so "Average Number" starts at the scan count's default of
            // 1 and does not follow later changes. If the entry is missing or is not an
            // IIntParameter, the cast gives null and the next line throws.
            IIntParameter intParm = m_data["Average Number"] as IIntParameter;
            intParm.Value = m_scanNumber.Value;
			//-----------------
			// Auto Range 
			//------------------
			m_autoRange = new BooleanParameter();
			m_autoRange.Key = NameStrings.FinalMeasAutoRange;
			m_autoRange.Value = m_autoRange.DefaultValue = false;
			m_autoRange.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_autoRange, "[:SENSe]:" + m_measNode + ":FINal:ATTenuation:AUTO");

			//-----------------
			// Auto Preamp 
			//------------------
			m_autoPreamp = new BooleanParameter();
			m_autoPreamp.Key = NameStrings.FinalMeasAutoPreamp;
			m_autoPreamp.Value = m_autoPreamp.DefaultValue = false;
			m_autoPreamp.DisabledErrorMessage = m_resources.GetMessage("EMIReceiver.MeasurementRunning");
			SetScpiCommand(m_autoPreamp, "[:SENSe]:" + m_measNode + ":FINal:GAIN:AUTO");
			
			//------------------------
			// DIG_SCAN_ATTEN
			//------------------------
			m_attenScan = new RelativeAmplitudeParameter();
			m_attenScan.Key = NameStrings.DiagnosticScanAtten;
			m_attenScan.Accuracy = AccuracyFactory.Fixed(0);
			m_attenScan.SaveRecallType = 0;
			m_attenScan.Value = m_attenScan.DefaultValue = 0;
			m_attenScan.CustomerVisible = false;
			SetScpiCommand(m_attenScan, ":DIAGnostic:" + m_measNode + ":SCAN:INPut:ATTenuation", false, true);
		}

        //------------------------------
        // CHecks that the Product is CXA
        //------------------------------
        public bool IsCXA()
        {
            bool blCXAInstrument = false;
            ILicenseHandler licenseHandler = LicenseHandlerInterfaces.LicenseHandlerHelper.GetLicenseHandler();

            if (licenseHandler != null)
            {
                string modelNumber = licenseHandler.GetModelNumber();
                if (modelNumber == "N9000A")
                {
                    blCXAInstrument = true;
                }
                else
                {
                    blCXAInstrument = false;
                }

            }
            return blCXAInstrument;
        }
	}
}
