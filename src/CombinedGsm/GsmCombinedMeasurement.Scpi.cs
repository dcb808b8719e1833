/*
 * Binds the combined GSM measurement to remote (SCPI) commands and to its XML result serializer.
 * AddScpi builds the [:SENSe]:CGSM and :CALCulate:CGSM trees, and each leaf is tied to a named
 * DataDictionary array. Every per-frequency leaf hangs under an FLISt node created with a numeric
 * suffix maximum of 8. The array-node helpers both attach a tree node and register the command
 * with the UI manager; the suffixed helper registers one copy per suffix value. Event handlers
 * mirror a command-written list into the actual harmonics list, preset the limit mask for the
 * current radio format, and switch the diagnostic data source, which restarts the measurement.
 */
using System;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC;
using BriroDor.MacUtilities;
using BriroDor.Physics;
using BriroDor.Serialize;
using BriroDor.Types;

using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements.CombinedGsm
{
	/// <summary>
	/// Implements a protocol-aware Combined Triggered GSM measurement (auto or manual demodulation).
	/// </summary>
	unsafe public partial class GsmCombinedMeasurement : MeasurementBase, ISAMMeasurement
	{
        #region scpi setup function overrides
        /// <summary>
        /// Mirrors a list written by a remote command into the actual harmonics frequency list.
        /// Only the leading entries the command supplied are overwritten, so a shorter list keeps
        /// the existing trailing values. Command entries beyond the length of the actual list are
        /// ignored, because the array length comes from the actual list.
        /// </summary>
        private void HarmonicsFreqListSCPI_ValueChanged(object sender, EventArgs e)
        {
            // The sender is the command-side list parameter whose value just changed; the actual
            // list is looked up by name in the same DataDictionary.
            IListParameter harmonicsFreqListScpi = (IListParameter)sender;
            IListParameter harmonicsFreqListActual = DataDictionary.SafeGet<IListParameter>("HarmonicsFreqListActual");
            // Working on a copy of the actual list fixes the result length to the actual list's
            // length. For example, actual [1, 2, 3, 4] with command [10, 20] gives [10, 20, 3, 4].
            double[] actualFreqVals = (double[])harmonicsFreqListActual.Value.ToArray();
            // The bound is the shorter of the two lengths, so neither array is indexed past its
            // end when the command list is longer or shorter than the actual list.
            for (int i = 0; i < Math.Min(harmonicsFreqListScpi.Value.Length, actualFreqVals.Length); i++)
            {
                actualFreqVals[i] = (double)harmonicsFreqListScpi.Value[i];
            }
            // A new ListValue is assigned rather than the existing one being edited, so the
            // parameter receives a new value object.
            harmonicsFreqListActual.Value = new ListValue(actualFreqVals);
            // The merged array is also written back to the command-side list, so after the example
            // above it reads [10, 20, 3, 4] rather than the two values that were sent.
            harmonicsFreqListScpi.Value = new ListValue(actualFreqVals);
        }

        /// <summary>
        /// Serves a remote command: it copies the standard limit mask for the present settings into
        /// m_OldRegionParameterList and then flips PresetMask. If another measurement is active, it
        /// posts a command error instead.
        /// </summary>
        public void FirePresetMask()
        {
            // Compares exact runtime types, so a derived measurement class running as current
            // would also take the error branch.
            if (ParentApplication.CurrentMeasurement.GetType() == this.GetType())
            {
                // All five parameters are read by name at call time, so the mask reflects the
                // settings in effect when the command arrives.
                IEnumParameter gsmRadioBandParam = (IEnumParameter)DataDictionary.SafeGet("RadioBand");
                IIntParameter pwrCtrlLvl = (IIntParameter)DataDictionary.SafeGet("PwrCtrlLvl");
                IEnumParameterArray radioFormatParam = (IEnumParameterArray)DataDictionary.SafeGet("RadioFormat");
                IIntParameter freqIndex = (IIntParameter)DataDictionary.SafeGet("FreqIndex");
                IEnumParameter hsrPulseShape = (IEnumParameter)DataDictionary.SafeGet("HsrPulseShapeFilter");

                // Measurement mode and burst mode both come from the radio format of the selected
                // frequency entry. FreqIndex is 1-based while RadioFormat is 0-based, so a
                // FreqIndex of 1 reads RadioFormat[0].
                GsmLimitMask.CopyStandardLimitMask(m_OldRegionParameterList,
                    GetMeasMode((MAC.CombinedGsm.RadioFormatType)radioFormatParam[(freqIndex.Value - 1)].Value),  //freqIndex is 1-based
                    (GsmRadioBand)gsmRadioBandParam.Value,
                    GetBurstMode((MAC.CombinedGsm.RadioFormatType)radioFormatParam[(freqIndex.Value - 1)].Value),
                    m_radioDevice.Value,
                    (GsmHsrPulseShapeFilter)hsrPulseShape.Value,
                    pwrCtrlLvl.Value,
                    25);

                // The mask is copied before this flag changes, so anything reacting to the
                // PresetMask change sees the new mask.
                IBooleanParameter presetMask = (IBooleanParameter)DataDictionary.SafeGet("PresetMask");
                // Negating the flag instead of setting it to true means its value changes on every
                // call, whatever it held before.
                presetMask.Value = !presetMask.Value;
            }
            else
            {
                // Reports a SCPI command error when this measurement is not the current one; no
                // mask is copied and PresetMask is left unchanged.
                m_messageService.PostErrorMsg(ScpiStatusNumber.CommandError, "Command error");
            }
        }

        #endregion

        //responds to events raised by helper class - see CGsmDiagAcqParamUI class for detail
        private void DiagDataAcqParamGroup_UpdateDiagAcqData(object sender, EventArgs e)
        {
            // The event argument type decides what changed. A DiagAcqEventArgs carries a new
            // source location; any other argument means the sweep physics data file name changed.
            DiagAcqEventArgs evalue = e as DiagAcqEventArgs;
            // With a source-location event, PhysicsDataForSweep is not touched, and in the other
            // branch the location settings are left as they were.
            if (evalue != null)
            {
                //source locaiton
                m_macMeas.DataSourceLocationType = evalue.PhysicsSourceLocationType;
                // Location type, location and simulation type are copied together from the same
                // event, so the three stay consistent in m_macMeas.
                m_macMeas.DataSourceLocation = evalue.PhysicsSourceLocation;
                m_macMeas.DataSourceSimulationType = evalue.SimulationType;
            }
            else
            {
                //file name
                m_macMeas.PhysicsDataForSweep = ((IStringParameter)DataDictionary.SafeGet("PhysicsDataForSweep")).Value;
            }
            // Runs after either branch, so every diagnostic acquisition change aborts and restarts
            // the running measurement.
            AbortAndRestart();
        }

        /// <summary>
        /// Builds the XML result serializer and registers it with the measurement's
        /// DataSerializers.
        /// </summary>
        private void InitializeMeasResultSerializer()
        {
            // Each entry is the name of a DataDictionary object to record. The names ending in an
            // underscore are the same names AddScpi binds to the per-frequency FLISt# commands,
            // and the comments group the names by settings area.
            string[] dataObjectsToBeSerialized = new string[] {
                        // Table: CGSM
                        "ARFCN", 
                        "TimeSlot", 
                        "TimeSlotStateOn", 
                        "BurstType", 
                        "TSC", 
                        "TSCStateAutoDet", 
                        // Common Settings
                        "Center Frequency",
                        "Radio Device",
                        "RadioBand",
                        "BTSType",
                        "FreqHoppingOn", 
                        "Carrier",
                        "PwrCtrlLvl",
                        "PwrCtrlLvlStateAutorange", 
                        "BurstAlign", 
                        "CarrierBandpassFilter",
                        "RFSyncDelay",
                        // Common Input Settings section
                        "TotalAtten",
                        "Electrical Atten Bypass", 
                        "Electrical Atten", 
                        "Electrical Atten Auto", 
                        "Electrical Atten State", 
                        "Mechanical Atten", 
                        "Mechanical Atten Auto", 
                        "Internal Preamp",
                        "Internal Preamp Band", 
                        "Internal Preamp Mode",
                        "PreampHighBandGainDb",
                        "PreampLowBandGainDb",
                        // Mode Setup - Common Trigger Parameter
                        "TriggerSource", 
                        "Video Trigger Delay", 
                        "Video Trigger Delay State", 
                        "Video Trigger Level", 
                        "Video Trigger Slope", 
                        "Line Trigger Delay", 
                        "Line Trigger Delay State", 
                        "Line Trigger Level", 
                        "Line Trigger Slope", 
                        "External1 Trigger Delay", 
                        "External1 Trigger Delay State", 
                        "External1 Trigger Level", 
                        "External1 Trigger Slope", 
                        "External2 Trigger Delay", 
                        "External2 Trigger Delay State", 
                        "External2 Trigger Level", 
                        "External2 Trigger Slope", 
                        "RFBurst Trigger Delay", 
                        "RFBurst Trigger Delay State", 
                        "RFBurst Trigger Level Abs", 
                        "RFBurst Trigger Level Rel", 
                        "RFBurst Trigger Level Type", 
                        "RFBurst Trigger Slope", 
                        "Periodic Timer Offset", 
                        "Periodic Timer Period", 
                        "Periodic Timer Sync Source", 
                        "Periodic Timer Trigger Delay", 
                        "Periodic Timer Trigger Delay State", 
                        "Automatic Trigger Time", 
                        "Automatic Trigger Time State", 
                        "Trigger Holdoff", 
                        "Trigger Holdoff State", 
                        "Trigger Holdoff Type",
                        // GSM Settings
                        "IFGain",
                        "IFGainAuto", 
                        "RadioFormat",
                        "Average State",
                        "Average Mode",
                        "Average Number",
                        "AverageDemodNumber",
                        "AverageOrfsNumber",
                        "AveragePvTNumber",
                        "EEVM DroopComp", 
                        "EEVM PolarModAlign",
                        "PvtAverageType", 
                        "PvT RegionStateArray_", 
                        "PvT StartTimeArray_", 
                        "PvT StopTimeArray_", 
                        "PvT LowerFailConditionArray_", 
                        "PvT LowerAbsStartArray_", 
                        "PvT LowerAbsStopAutoArray_", 
                        "PvT LowerAbsStopArray_", 
                        "PvT LowerRelStartArray_", 
                        "PvT LowerRelStopAutoArray_", 
                        "PvT LowerRelStopArray_", 
                        "PvT UpperFailConditionArray_", 
                        "PvT UpperAbsStartArray_", 
                        "PvT UpperAbsStopAutoArray_", 
                        "PvT UpperAbsStopArray_", 
                        "PvT UpperRelStartArray_", 
                        "PvT UpperRelStopAutoArray_", 
                        "PvT UpperRelStopArray_",
                        "ORFS MeasType", 
                        "ORFS FilterType", 
                        "ORFS FastAverage", 
                        "ORFS ModAverageMethod", 
                        "ORFS ModAverageMethodLogBts", 
                        "ORFS ModAverageMethodLogMs", 
                        "ORFS ModStateArray_", 
                        "ORFS ModFreqOffsArray_", 
                        "ORFS ModResBwArray_", 
                        "ORFS ModAbsLimitArray_", 
                        "ORFS ModRelLimitArray_", 
                        "ORFS TransStateArray_", 
                        "ORFS TransFreqOffsArray_", 
                        "ORFS TransResBwArray_", 
                        "ORFS TransAbsLimitArray_", 
                        "ORFS TransRelLimitArray_",
                    };

            // The serializer receives the UI update sync root, the name list, the DataDictionary,
            // the application's SCPI name and the "CGSM" tag.
            CGsmMeasResultSerializer measResultSerializer = new CGsmMeasResultSerializer(m_manager.UIUpdateSyncRoot, dataObjectsToBeSerialized, DataDictionary, ParentApplication.ApplicationInfo.ScpiName, "CGSM");
            // Registered under the XmlDataRecord container type, so this serializer handles XML
            // data records for this measurement.
            DataSerializers.Add(DataContainerType.XmlDataRecord, measResultSerializer);
        }
        #region IDisposable
        /// <summary>
        /// The MAC measurement and both acquisition objects are disposed only on an explicit
        /// dispose (disposing true), and each is null-checked first. The fields are cleared in both
        /// cases, and the base class is called last.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Dispose of managed resources
            if (disposing)
            {
                // The null checks let Dispose run when a field was never created, or when a
                // previous call has already cleared it.
                if (m_macMeas != null)
                {
                    m_macMeas.Dispose();
                }
                if (m_commonIQAcq != null)
                {
                    m_commonIQAcq.Dispose();
                }

                if (m_commonSweptAcq != null)
                {
                    m_commonSweptAcq.Dispose();
                }
            }

            //setting this for safety when doing emulation to make sure that dispose gets called once
            m_macMeas = null;
            // Clearing all three fields even when disposing is false means a second call finds
            // nothing left to dispose.
            m_commonIQAcq = null;
            m_commonSweptAcq = null;
        
            // Call the base class
            base.Dispose (disposing);
        }
        #endregion
        #region scpi override
        /// <summary>
        /// Adds the base class commands first and then the diagnostic store commands, so the CGSM
        /// nodes below join a tree that already holds them.
        /// </summary>
        public override void AddScpi(ScpiTree theTree)
        {
            base.AddScpi(theTree);

            // The parameter and output store commands are bound to StoreBebopParams and
            // StoreBebopOutputs; the last two callback slots are passed as null.
            StoreBebopInfo.AddDiagStoreBebopCommands(theTree, ScpiName,
                new StoreBebopInfo.ImmediateCommandWithStringParam(StoreBebopParams),
                new StoreBebopInfo.ImmediateCommandWithStringParam(StoreBebopOutputs),
                null,
                null);
            #region SENS:CGSM
            // The brackets mark SENSe as an optional mnemonic. The lookup strips them, and the
            // node is created with the bracketed text.
            ScpiNode sENSeNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");
            ScpiNode cGSMNode = ApplicationBase.FindOrCreateScpiNode(sENSeNode, "CGSM");

            //SENS:CGSM:LIST
            ScpiNode lISTNode = ApplicationBase.FindOrCreateScpiNode(cGSMNode, "LIST");

            //SENS:CGSM:LIST:STATe <bool> Freq, State List
            ScpiNode lSTATeNode = CreateBoolArrayScpiNode("STATe", "SweepStateArray", "[:SENSe]:CGSM:LIST:STATe", "State List");
            // The LIST nodes have no numeric suffix, so they use the helpers without a suffix, and
            // each registers a single command.
            lISTNode.AddChild(lSTATeNode);
            //SENS:CGSM:LIST:FREQuency <float> Freq
            ScpiNode fREQuencyNode = CreateFreqArrayScpiNode("FREQuency", "SweepFreqArray", "[:SENSe]:CGSM:LIST:FREQuency", "Frequency List");
            lISTNode.AddChild(fREQuencyNode);
            //SENS:CGSM:LIST:FORMat <enum>
            ScpiNode fORMatNode = CreateGsmEdgeEnumArrayScpiNode("FORMat", "RadioFormat", "[:SENSe]:CGSM:LIST:FORMat", "Format List");
            lISTNode.AddChild(fORMatNode);

            //SENS:CGSM:FLISt#:ORFSpectrum
            ScpiNode fLISTNode = FindOrCreateScpiNode(cGSMNode, "FLISt", 8);
            // From here on, nodes are built under the FLISt node created just above with a suffix
            // maximum of 8, so they are per-frequency commands.
            ScpiNode oRFSpectrumNode = ApplicationBase.FindOrCreateScpiNode(fLISTNode, "ORFSpectrum");
            ScpiNode mODulationNode = ApplicationBase.FindOrCreateScpiNode(oRFSpectrumNode, "MODulation");
            ScpiNode lIMitNode = ApplicationBase.FindOrCreateScpiNode(mODulationNode, "LIMit");
            // This suffix object is shared by all the MODulation and SWITching leaves below. Every
            // one of them registers one command per suffix value and reads the suffix as its first
            // argument.
            NumericSuffixDataElement numericSuffix = fLISTNode.NumericSuffix;
            //SENS:CGSM:FLISt#:ORFSpectrum:MODulation:STATe <bool> Freq#, ORFS Mod State
            ScpiNode sTATeNode = CreateBoolArrayScpiNode("STATe", "ORFS ModStateArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:MODulation:STATe", "Freq#, ORFS Mod State");
            // The STATe, FREQuency and BANDwidth leaves attach to MODulation itself, while the
            // RELative and ABSolute limits attach to its LIMit child.
            mODulationNode.AddChild(sTATeNode);
            //SENS:CGSM:FLISt#:ORFSpectrum:MODulation:FREQuency <float> Freq#, ORFS Mod Offset Freq
            ScpiNode fREQuencyNode2 = CreateFreqArrayScpiNode("FREQuency", "ORFS ModFreqOffsArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:MODulation:FREQuency", "Freq#, ORFS Mod Offset Freq");
            mODulationNode.AddChild(fREQuencyNode2);
            //SENS:CGSM:FLISt#:ORFSpectrum:MODulation:BANDwidth <float> Freq#, ORFS Mod Bandwidth
            ScpiNode bANDwidthNode = CreateFreqArrayScpiNode("BANDwidth", "ORFS ModResBwArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:MODulation:BANDwidth", "Freq#, ORFS Mod Bandwidth");
            mODulationNode.AddChild(bANDwidthNode);
            //SENS:CGSM:FLISt#:ORFSpectrum:MODulation:LIMit:RELative <float> Freq#, ORFS Mod Rel Limit
            ScpiNode rELativeNode = CreateRelAmpArrayScpiNode("RELative", "ORFS ModRelLimitArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:MODulation:LIMit:RELative", "Freq#, ORFS Mod Rel Limit");
            lIMitNode.AddChild(rELativeNode);
            //SENS:CGSM:FLISt#:ORFSpectrum:MODulation:LIMit:ABSolute <float> Freq#, ORFS Mod Abs Limit
            ScpiNode aBSoluteNode = CreateAbsAmpArrayScpiNode("ABSolute", "ORFS ModAbsLimitArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:MODulation:LIMit:ABSolute", "Freq#, ORFS Mod Abs Limit");
            lIMitNode.AddChild(aBSoluteNode);

            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching

            ScpiNode sWITchingNode = ApplicationBase.FindOrCreateScpiNode(oRFSpectrumNode, "SWITching");
            ScpiNode lIMitNode2 = ApplicationBase.FindOrCreateScpiNode(sWITchingNode, "LIMit");
            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching:STATe <bool> Freq#, ORFS Swt State
            ScpiNode sTATeNode2 = CreateBoolArrayScpiNode("STATe", "ORFS TransStateArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:SWITching:STATe", "Freq#, ORFS Swt State");
            sWITchingNode.AddChild(sTATeNode2);
            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching:FREQuency <float> Freq#, ORFS Swt Offset Freq
            ScpiNode fREQuencyNode3 = CreateFreqArrayScpiNode("FREQuency", "ORFS TransFreqOffsArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:SWITching:FREQuency", "Freq#, ORFS Swt Offset Freq");
            sWITchingNode.AddChild(fREQuencyNode3);
            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching:BANDwidth <float> Freq#, ORFS Swt Bandwidth
            ScpiNode bANDwidthNode2 = CreateFreqArrayScpiNode("BANDwidth", "ORFS TransResBwArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:SWITching:BANDwidth", "Freq#, ORFS Swt Bandwidth");
            sWITchingNode.AddChild(bANDwidthNode2);
            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching:LIMit:RELative <float> Freq#, ORFS Swt Rel Limit
            ScpiNode rELativeNode2 = CreateRelAmpArrayScpiNode("RELative", "ORFS TransRelLimitArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:SWITching:LIMit:RELative", "Freq#, ORFS Swt Rel Limit");
            lIMitNode2.AddChild(rELativeNode2);
            //SENS:CGSM:FLISt#:ORFSpectrum:SWITching:LIMit:ABSolute <float> Freq#, ORFS Swt Abs Limit
            ScpiNode aBSoluteNode2 = CreateAbsAmpArrayScpiNode("ABSolute", "ORFS TransAbsLimitArray_", numericSuffix, "[:SENSe]:CGSM:FLISt#:ORFSpectrum:SWITching:LIMit:ABSolute", "Freq#, ORFS Swt Abs Limit");
            lIMitNode2.AddChild(aBSoluteNode2);

            //SENS:CGSM:DEMod
            ScpiNode dEModNode = ApplicationBase.FindOrCreateScpiNode(cGSMNode, "DEMod");
            #region SENS:CGSM:DEMod:PFERror
            ScpiNode pFERrorNode = ApplicationBase.FindOrCreateScpiNode(dEModNode, "PFERror");
            //SENS:CGSM:DEMod:PFERror:RESult <bool> GSM Result Selection
            ScpiNode rESultNode = CreateBoolArrayScpiNode("RESult", "PferMeasSelArray", "[:SENSe]:CGSM:DEMod:PFERror:RESult", "GSM Result Selection");
            pFERrorNode.AddChild(rESultNode);
            #endregion
            #region SENS:CGSM:DEMod:EEVM
            ScpiNode eEVMNode = ApplicationBase.FindOrCreateScpiNode(dEModNode, "EEVM");
            //SENS:CGSM:DEMod:EEVM:RESult <bool>  EDGE Result Selection
            ScpiNode rESultNode2 = CreateBoolArrayScpiNode("RESult", "EdgeMeasSelArray", "[:SENSe]:CGSM:DEMod:EEVM:RESult", "EDGE Result Selection");
            eEVMNode.AddChild(rESultNode2);
            #endregion
            //SENS:CGSM:PVTime
            ScpiNode pVTimeNode = ApplicationBase.FindOrCreateScpiNode(cGSMNode, "PVTime");
            //SENS:CGSM:PVTime:RESult <bool> PVT Result Selection
            ScpiNode rESultNode3 = CreateBoolArrayScpiNode("RESult", "PvtMeasSelArray", "[:SENSe]:CGSM:PVTime:RESult", "PVT Result Selection");
            pVTimeNode.AddChild(rESultNode3);
            //SENS:CGSM:ORFSpectrum
            ScpiNode oRFSpectrumNode2 = ApplicationBase.FindOrCreateScpiNode(cGSMNode, "ORFSpectrum");
            //SENS:CGSM:ORFSpectrum:RESult <bool> ORFS Result Selection
            ScpiNode rESultNode4 = CreateBoolArrayScpiNode("RESult", "OrfsMeasSelArray", "[:SENSe]:CGSM:ORFSpectrum:RESult", "ORFS Result Selection");
            oRFSpectrumNode2.AddChild(rESultNode4);
            #endregion

            #region CALC:CGSM
            ScpiNode cALCulateNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "CALCulate");
            ScpiNode cGSMNode2 = ApplicationBase.FindOrCreateScpiNode(cALCulateNode, "CGSM");
            // The CALCulate tree gets its own FLISt node, also with a maximum of 8. Asking for an
            // existing FLISt with a different maximum would throw in the private
            // FindOrCreateScpiNode.
            ScpiNode fLISTNode2 = FindOrCreateScpiNode(cGSMNode2, "FLISt", 8);
            ScpiNode pVTimeNode2 = ApplicationBase.FindOrCreateScpiNode(fLISTNode2, "PVTime");

            ScpiNode mASKNode = ApplicationBase.FindOrCreateScpiNode(pVTimeNode2, "MASK");
            // All PVTime mask leaves below share this suffix object, so each binds a per-frequency
            // entry of its PvT array.
            NumericSuffixDataElement numericSuffix5 = fLISTNode2.NumericSuffix;
            //CALC:CGSM:FLISt#:PVTime:MASK:STATe <bool> Freq#, PVT Mask State
            ScpiNode sTATeNode8 = CreateBoolArrayScpiNode("STATe", "PvT RegionStateArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:STATe", "Freq#, PVT Mask State");
            mASKNode.AddChild(sTATeNode8);

            // TIME, UPPer and LOWer are plain grouping nodes; only the leaves beneath them
            // register commands.
            ScpiNode tIMENode = ApplicationBase.FindOrCreateScpiNode(mASKNode, "TIME");
            
            //CALC:CGSM:FLISt#:PVTime:MASK:TIME:STARt <float> Freq#, PVT Mask Start Time
            ScpiNode Node = CreateTimeArrayScpiNode("STARt", "PvT StartTimeArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:TIME:STARt", "Freq#, PVT Mask Start Time");
            tIMENode.AddChild(Node);
            //CALC:CGSM:FLISt#:PVTime:MASK:TIME:STOP <float> Freq#, PVT Mask Stop Time
            ScpiNode Node9 = CreateTimeArrayScpiNode("STOP", "PvT StopTimeArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:TIME:STOP", "Freq#, PVT Mask Stop Time");
            tIMENode.AddChild(Node9);

            // Each mask side has a TEST fail-condition enum and STARt and STOP levels, each in
            // absolute and relative form.
            ScpiNode uPPerNode = ApplicationBase.FindOrCreateScpiNode(mASKNode, "UPPer");
            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:TEST <enum> Freq#, PVT Mask Upper Fail Mask
            ScpiNode gsmPvtFailConditionsNode1 = CreateAbsRelAndOrEnumArrayScpiNode("TEST", "PvT UpperFailConditionArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:TEST", "Freq#, PVT Mask Upper Fail Mask");
            uPPerNode.AddChild(gsmPvtFailConditionsNode1);

            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STARt:ABSolute <float> Freq#, PVT Mask Upper Abs Start
            ScpiNode sTARtNode5 = ApplicationBase.FindOrCreateScpiNode(uPPerNode, "STARt");
            ScpiNode aBSoluteNode8 = CreateAbsAmpArrayScpiNode("ABSolute", "PvT UpperAbsStartArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STARt:ABSolute", "Freq#, PVT Mask Upper Abs Start");
            sTARtNode5.AddChild(aBSoluteNode8);

            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:ABSolute <float> Freq#, PVT Mask Upper Abs Stop
            ScpiNode sTOPNode = ApplicationBase.FindOrCreateScpiNode(uPPerNode, "STOP");
            ScpiNode aBSoluteNode9 = CreateAbsAmpArrayScpiNode("ABSolute", "PvT UpperAbsStopArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:ABSolute", "Freq#, PVT Mask Upper Abs Stop");
            sTOPNode.AddChild(aBSoluteNode9);
            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:ABSolute:AUTO <bool> Freq#, PVT Mask Upper Stop Abs Auto
            ScpiNode aUTONode = CreateBoolArrayScpiNode("AUTO", "PvT UpperAbsStopAutoArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:ABSolute:AUTO", "Freq#, PVT Mask Upper Stop Abs Auto");
            // The AUTO node is attached under the ABSolute leaf, not under STOP, so the command
            // path becomes STOP:ABSolute:AUTO.
            aBSoluteNode9.AddChild(aUTONode);

            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STARt:RELative <float> Freq#, PVT Mask Upper Rel Start
            ScpiNode rELativeNode8 = CreateRelAmpArrayScpiNode("RELative", "PvT UpperRelStartArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STARt:RELative", "Freq#, PVT Mask Upper Rel Start");
            sTARtNode5.AddChild(rELativeNode8);
            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:RELative <float> Freq#, PVT Mask Upper Rel Stop
            ScpiNode rELativeNode9 = CreateRelAmpArrayScpiNode("RELative", "PvT UpperRelStopArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:RELative", "Freq#, PVT Mask Upper Rel Stop");
            sTOPNode.AddChild(rELativeNode9);
            //CALC:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:RELative:AUTO <bool> Freq#, PVT Mask Upper Stop Rel Auto
            ScpiNode aUTONode2 = CreateBoolArrayScpiNode("AUTO", "PvT UpperRelStopAutoArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:UPPer:STOP:RELative:AUTO", "Freq#, PVT Mask Upper Stop Rel Auto");
            // Likewise, attached under the RELative leaf, so the path becomes STOP:RELative:AUTO.
            rELativeNode9.AddChild(aUTONode2);

            // LOWer mirrors UPPer exactly, but binds the PvT Lower arrays.
            ScpiNode lOWerNode = ApplicationBase.FindOrCreateScpiNode(mASKNode, "LOWer");
            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:TEST <enum> Freq#, PVT Mask Lower Fail Mask
            ScpiNode gsmPvtFailConditionsNode2 = CreateAbsRelAndOrEnumArrayScpiNode("TEST", "PvT LowerFailConditionArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:TEST", "Freq#, PVT Mask Lower Fail Mask");
            lOWerNode.AddChild(gsmPvtFailConditionsNode2);

            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STARt:ABSolute <float> Freq#, PVT Mask Lower Abs Start
            ScpiNode sTARtNode6 = ApplicationBase.FindOrCreateScpiNode(lOWerNode, "STARt");
            ScpiNode aBSoluteNode10 = CreateAbsAmpArrayScpiNode("ABSolute", "PvT LowerAbsStartArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STARt:ABSolute", "Freq#, PVT Mask Lower Abs Start");
            sTARtNode6.AddChild(aBSoluteNode10);

            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:ABSolute <float> Freq#, PVT Mask Lower Abs Stop
            ScpiNode sTOPNode2 = ApplicationBase.FindOrCreateScpiNode(lOWerNode, "STOP");
            ScpiNode aBSoluteNode11 = CreateAbsAmpArrayScpiNode("ABSolute", "PvT LowerAbsStopArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:ABSolute", "Freq#, PVT Mask Lower Abs Stop");
            sTOPNode2.AddChild(aBSoluteNode11);
            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:ABSolute:AUTO <bool> Freq#, PVT Mask Lower Stop Abs Auto
            ScpiNode aUTONode3 = CreateBoolArrayScpiNode("AUTO", "PvT LowerAbsStopAutoArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:ABSolute:AUTO", "Freq#, PVT Mask Lower Stop Abs Auto");
            aBSoluteNode11.AddChild(aUTONode3);

            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STARt:RELative <float> Freq#, PVT Mask Lower Rel Start
            ScpiNode rELativeNode10 = CreateRelAmpArrayScpiNode("RELative", "PvT LowerRelStartArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STARt:RELative", "Freq#, PVT Mask Lower Rel Start");
            sTARtNode6.AddChild(rELativeNode10);
            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:RELative <float> Freq#, PVT Mask Lower Rel Stop
            ScpiNode rELativeNode11 = CreateRelAmpArrayScpiNode("RELative", "PvT LowerRelStopArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:RELative", "Freq#, PVT Mask Lower Rel Stop");
            sTOPNode2.AddChild(rELativeNode11);
            //CALC:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:RELative:AUTO <bool> Freq#, PVT Mask Lower Stop Rel Auto
            ScpiNode aUTONode4 = CreateBoolArrayScpiNode("AUTO", "PvT LowerRelStopAutoArray_", numericSuffix5, ":CALCulate:CGSM:FLISt#:PVTime:MASK:LOWer:STOP:RELative:AUTO", "Freq#, PVT Mask Lower Stop Rel Auto");
            // Each of the four stop levels (upper and lower, absolute and relative) has its own
            // AUTO node.
            rELativeNode11.AddChild(aUTONode4);
            #endregion
        }

        #region scpi FindOrCreateScpiNode functions

        /// <summary>
        /// Returns the existing child when there is one, or creates it. maxNumericSuffix of -1
        /// means no suffix, and an existing node whose suffix setting disagrees with the request
        /// makes it throw.
        /// </summary>
        private ScpiNode FindOrCreateScpiNode(ScpiNode parentScpiNode, string mnemonic, int maxNumericSuffix)
        {
            // The search key drops the optional-mnemonic brackets: "[:SENSe]" becomes "SENSe",
            // while "FLISt" is unchanged.
            ScpiNode node = parentScpiNode.FindChild(mnemonic.Replace("[:", string.Empty).Replace("[", string.Empty).Replace("]", string.Empty));
            if (node == null)
            {
                // A new node keeps the original mnemonic text, brackets included; only the lookup
                // uses the stripped form.
                node = parentScpiNode.AddChild(mnemonic);
                // The suffix is attached only on creation. Later calls for the same node can only
                // check it, never change it.
                if (maxNumericSuffix != -1)
                {
                    node.NumericSuffix = new NumericSuffixDataElement(maxNumericSuffix);
                }
            }
            else
            {
                // An existing node that has a suffix cannot be requested as one without a suffix.
                if ((maxNumericSuffix == -1) && (node.NumericSuffix != null))
                {
                    throw new ArgumentException("Inconsistant numeric suffix.");
                }

                // For example, FLISt first created with 8 and later requested with 8 returns the
                // same node, while a request with 4 throws.
                if ((maxNumericSuffix != -1) && (maxNumericSuffix != node.NumericSuffix.MaxValue))
                {
                    throw new ArgumentException("Inconsistant numeric suffix.");
                }
            }
            return node;
        }
        /// <summary>
        /// Builds a boolean list command without a numeric suffix. It wraps the named
        /// DataDictionary array in command and query delegates, registers the command with the UI
        /// manager, and returns the tree node.
        /// </summary>
        private ScpiNode CreateBoolArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            BooleanParameterArrayScpiDelegates scpiDel = new BooleanParameterArrayScpiDelegates(DataDictionary, nameString);

            // The query takes no arguments, and the default value is a one-element list holding
            // true.
            ListDataElement queryArg = new ListDataElement(new QueryParameterValue[0]);
            ListDataElement queryDefault = new ListDataElement(new bool[] { true });
            CommandUIAction cmdAction = new CommandUIAction(scpiDel.CommandDelegate, null, queryDefault);
            QueryUIAction queryAction = new QueryUIAction(scpiDel.QueryDelegate, queryDefault, queryArg);

            // UI proxy must be preserved in temporary object and passed to parameter creator
            IBooleanParameter fakeParam = new BooleanParameter();

            // Data 7.78+ changes the following code so the args are name, mnemonic, commandDelegate, queryDelegate, commandArgument, queryArgument, proxy, and uiProxy
            // The UI proxy has been added so that there is access to the IScpiParameter created in this call from your code.  Before 7.78, you could not access a parameter defined like
            // AddScpiNonDataObjectParameter with no access to a Proxy.
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, scpiDel.CommandDelegate, scpiDel.QueryDelegate, new object[] { new ListValue(new bool[] { true }) }, new object[] { new ListValue(new bool[] { true }) } , fakeParam, null);
            // The tree node built here uses the same actions and default that were set up above.
            return CreateBoolScpiNode(nodeName, cmdAction, queryAction, queryDefault);
        }
        /// <summary>
        /// Same as the overload above, but for commands under a suffixed node. The command and
        /// query actions carry the suffix, and one command per suffix value is registered with the
        /// manager.
        /// </summary>
        private ScpiNode CreateBoolArrayScpiNode(string nodeName,
            string nameString, NumericSuffixDataElement numericSuffix, string scpiMnemonic, string viewName)
        {
            // This delegate type takes the suffix into account, while the overload above uses the
            // plain array delegates.
            BooleanParameterArrayScpiDelegatesWithNumericSuffix scpiDel = new BooleanParameterArrayScpiDelegatesWithNumericSuffix(DataDictionary, nameString);

            ListDataElement queryArg = new ListDataElement(new QueryParameterValue[0]);
            ListDataElement queryDefault = new ListDataElement(new bool[] { true });
            CommandUIAction cmdAction = new CommandUIAction(scpiDel.CommandDelegate, null, numericSuffix, queryDefault);
            QueryUIAction queryAction = new QueryUIAction(scpiDel.QueryDelegate, queryDefault, numericSuffix, queryArg);

            // UI proxy must be preserved in temporary object and passed to parameter creator
            IBooleanParameter fakeParam = new BooleanParameter();
            // Both ends are inclusive, and "#" is replaced with the suffix. With i = 3,
            // ":CALCulate:CGSM:FLISt#:PVTime:MASK:STATe" becomes
            // ":CALCulate:CGSM:FLISt3:PVTime:MASK:STATe", and the view name becomes "Freq3, PVT
            // Mask State".
            for (int i = numericSuffix.MinValue; i <= numericSuffix.MaxValue; i++)
            {
                // The suffix value is passed as the first command and query argument, ahead of the
                // default one-element list.
                m_manager.AddNonDataObjectScpi(viewName.Replace("#", i.ToString()), scpiMnemonic.Replace("#", i.ToString()), scpiDel.CommandDelegate, scpiDel.QueryDelegate, new object[] { i, new ListValue(new bool[] { true }) }, new object[] { i, new ListValue(new bool[] { true }) }, fakeParam, null);
            }

            // One tree node is returned for all suffix values; the suffix in the incoming command
            // is handed to its actions.
            return CreateBoolScpiNode(nodeName, cmdAction, queryAction, queryDefault);
        }
        #endregion
        #endregion

	}
}
