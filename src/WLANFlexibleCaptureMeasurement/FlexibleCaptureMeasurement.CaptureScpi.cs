/*
 * Registers the SCPI commands for per-burst capture settings of a list sequence measurement, and
 * handles the per-acquisition fetch and setup calls. AddCaptureScpi finds or creates the node path
 * under [:SENSe]:WLSequence:CAPTure:BURSt and under SERVice, then hangs array-valued leaves on it.
 * Each leaf is built by a typed helper that looks up a named parameter array in DataDictionary.
 * The helper registers that array with m_manager and returns a tree node whose delegates read and
 * write the same array. Acquisition and burst numbers arrive 1-based and are turned into 0-based
 * indexes only after they are checked against m_NumberOfAcq or m_NumberOfBursts.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using BriroDor.Application;
using BriroDor.InstInterfaces;
using BriroDor.MAC.Sequencer;
using Agilent.TMFramework.DataAnalysis;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using ListParameter = Keysight.Ccl.Api.UI.Scpi.ListParameter;

namespace BriroDor.Measurements.WLANFlexibleCaptureMeasurement
{
    public partial class FlexibleCaptureMeasurement : MeasurementBase
    {
        /// <summary>
        /// Every helper called here reads element 0 of its named array, or fetches the array, from
        /// DataDictionary, so all of these arrays must already be stored before this runs. Each
        /// scpiMnemonic string repeats the path built by the nodes, because the helper registers it
        /// separately with m_manager; if a node name here changes, that string has to change with
        /// it.
        /// </summary>
        void AddCaptureScpi(ScpiTree theTree)
        {
            //[:SENSe]:WLSequence:CAPTure:BURSt
            ScpiNode senseNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "[:SENSe]");

            // FindOrCreateScpiNode reuses a node that is already there, so WLSequence and CAPTure
            // can be shared with other commands in the same tree without being duplicated.
            ScpiNode sequenceNode = ApplicationBase.FindOrCreateScpiNode(senseNode, "WLSequence");
            ScpiNode captureNode = ApplicationBase.FindOrCreateScpiNode(sequenceNode, "CAPTure");
            ScpiNode burstNode = ApplicationBase.FindOrCreateScpiNode(captureNode, "BURSt");

            // The frequency, radio standard and length lists hang directly under BURSt, while the
            // other leaves sit under the TIME, POWer and TRIGger grouping nodes.
            ScpiNode freqArrayNode = CreateFreqArrayScpiNode("FREQuency", "List Seq Acq Frequency Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:FREQuency", "Burst Frequency"
                );
            burstNode.AddChild(freqArrayNode);

            ScpiNode radioStandardArrayNode = CreateRadioStandardScpiNode("RADio", "List Seq Acq Radio Standard Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:RADio", "Burst Radio Standard");
            burstNode.AddChild(radioStandardArrayNode);

            ScpiNode lengthArrayNode = CreateTimeArrayScpiNode("LENGth", "List Seq Acq Duration Shadow",
                 "[:SENSe]:WLSequence:CAPTure:BURSt:LENGth", "Burst Length");
            burstNode.AddChild(lengthArrayNode);

            // TIME, POWer and TRIGger are created with no command of their own; they only give the
            // path for the array leaves added to them.
            ScpiNode timeNode = ApplicationBase.FindOrCreateScpiNode(burstNode, "TIME");
            ScpiNode prefixArrayNode = CreateTimeArrayScpiNode("PREFix", "List Seq Acq Prefix Time Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:TIME:PREFix", "Burst Prefix Length");
            timeNode.AddChild(prefixArrayNode);
            ScpiNode transitionArrayNode = CreateTimeArrayScpiNode("TRANsition", "List Seq Acq Transition Time Shadow",
                 "[:SENSe]:WLSequence:CAPTure:BURSt:TIME:TRANsition", "Transition Length");
            timeNode.AddChild(transitionArrayNode);

            // Both power lists use the absolute amplitude helper, which fixes the internal unit of
            // the registered template to dB.
            ScpiNode powerNode = ApplicationBase.FindOrCreateScpiNode(burstNode, "POWer");
            ScpiNode peakPowerArrayNode = CreateAbsAmpArrayScpiNode("PEAK", "List Seq Peak Power Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:POWer:PEAK", "Burst Peak Power");
            powerNode.AddChild(peakPowerArrayNode);
            ScpiNode expPordPowerArrayNode = CreateAbsAmpArrayScpiNode("EXPected", "List Seq Expected Power Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:POWer:EXPected", "Burst Expected Power");
            powerNode.AddChild(expPordPowerArrayNode);

            // The trigger branch mixes types: delay is a time list, level is an amplitude list,
            // and type is an enum list built through CreateScpiNode.
            ScpiNode triggerNode = ApplicationBase.FindOrCreateScpiNode(burstNode, "TRIGger");
            ScpiNode triggerDelayArrayNode = CreateTimeArrayScpiNode("DELay", "List Seq Acq Trigger Delay Shadow",
                 "[:SENSe]:WLSequence:CAPTure:BURSt:TRIGger:DELay", "Burst Trigger Delay");
            triggerNode.AddChild(triggerDelayArrayNode);
            ScpiNode triggerLeveleArrayNode = CreateAbsAmpArrayScpiNode("LEVel", "List Seq Acq Trigger Level Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:TRIGger:LEVel", "Burst Trigger Level");
            triggerNode.AddChild(triggerLeveleArrayNode);
            ScpiNode triggerTypeArrayNode = CreateTriggerTypeScpiNode("TYPE", "List Seq Acq Input Trigger Shadow",
                "[:SENSe]:WLSequence:CAPTure:BURSt:TRIGger:TYPE", "Burst Trigger Type");
            triggerNode.AddChild(triggerTypeArrayNode);

            //:SERVice[:PRODuction]:WLSequence:POWer[:RF]:GAIN:ACTual?
            //:SERVice[:PRODuction]:WLSequence:POWer[:RF]:EATTenuation:ACTual?
            ScpiNode serviceNode = ApplicationBase.FindOrCreateScpiNode(theTree.Root, "SERVice");
            ScpiNode prodNode = ApplicationBase.FindOrCreateScpiNode(serviceNode, "[:PRODuction]");
            ScpiNode seqNode = ApplicationBase.FindOrCreateScpiNode(prodNode, "WLSequence");
            // powerNode is reused for the SERVice branch. The SENSe POWer node it held before is
            // already in the tree with its two children, so nothing is lost by reassigning it.
            powerNode = ApplicationBase.FindOrCreateScpiNode(seqNode, "POWer");
            ScpiNode rfNode = ApplicationBase.FindOrCreateScpiNode(powerNode, "[:RF]");
            ScpiNode gainNode = ApplicationBase.FindOrCreateScpiNode(rfNode, "GAIN");
            ScpiNode actualPremampModeArrayNode = CreatePreampModeScpiNode("ACTual", "List Seq Actual Acq Preamp Mode",
                ":SERVice[:PRODuction]:WLSequence:POWer[:RF]:GAIN:ACTual", "Actual Preamp Mode");
            gainNode.AddChild(actualPremampModeArrayNode);

            ScpiNode eAttenNode = ApplicationBase.FindOrCreateScpiNode(rfNode, "EATTenuation");
            // The tree node built here gets a null command delegate, so in the tree this
            // e-attenuation list only answers the query form.
            ScpiNode actualElectAttenArrayNode = CreateRelAmpArrayScpiNode("ACTual", "List Seq Actual Acq Elec Atten",
                ":SERVice[:PRODuction]:WLSequence:POWer[:RF]:EATTenuation:ACTual", "Actual E-Attenuation");
            eAttenNode.AddChild(actualElectAttenArrayNode);
        }

        /// <summary>
        /// Wraps one element parameter in a list parameter that accepts ASCII comma-separated
        /// input, rejects block input, and answers in CSV. The same element type is used for both
        /// input and output. dummyDataElement supplies the list's starting data, and the single
        /// listParameter instance is shared by the command and the query.
        /// </summary>
        private ScpiNode CreateScpiNode(string nodeName, ScpiParameter scpiParameter
                                        , CommandUIAction commandUIAction
                                        , QueryUIAction queryUIAction
                                        , ListDataElement dummyDataElement)
        {
            var listParameter = new ListParameter(dummyDataElement)
            {
                EnableAsciiListInput = true,
                EnableBlockInput = false,
                InputParameter = scpiParameter,
                OutputFormat = ListResponseFormat.Csv,
                OutputParameter = scpiParameter,
            };

            // Because the command and the query are built on the same list parameter, the node
            // takes the set form and the "?" form with identical list formatting.
            var scpiCmd = new ScpiCommand(new[] { listParameter }, commandUIAction);
            var scpiQuery = new ScpiQuery(outputData: new[] { listParameter }, uiAction: queryUIAction);

            return new ScpiNode(nodeName, scpiCmd, scpiQuery);
        }

        /// <summary>
        /// Builds a template FrequencyParameter by copying max, min, accuracy, format, step and RPG
        /// providers from element 0 of the named array, so every list entry is treated as having
        /// element 0's limits. The array must hold at least one element, or the indexing fails.
        /// </summary>
        private ScpiNode CreateFreqArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            var workingDataObjectScpiDelegateHelper = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            Hashtable platformDatabase = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");

            IFrequencyParameter parameter = new FrequencyParameter();
            IFrequencyParameterArray array = DataDictionary.SafeGet<IFrequencyParameterArray>(nameString);
            parameter.MaxValue = array[0].MaxValue;
            parameter.MinValue = array[0].MinValue;
            parameter.Accuracy = array[0].Accuracy;
            parameter.FormatString = array[0].FormatString;
            parameter.StepProvider = array[0].StepProvider;
            parameter.RpgProvider = array[0].RpgProvider;
            // The two object arrays give the command and query defaults for the registration: each
            // is one ListValue wrapping a single-element double array, which holds 0.0.
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, workingDataObjectScpiDelegateHelper.CommandDelegate,
                workingDataObjectScpiDelegateHelper.QueryDelegate,
                 new Object[] { (new ListValue(new double[1]) as object) },
                 new Object[] { (new ListValue(new double[1]) as object) },
                parameter, array);

            // A flex-length node accepts lists of any length. Its default, minimum and maximum
            // come from element 0 of the array, and stepProvider is null here even though the
            // registered template keeps element 0's step provider.
            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.FrequencyParameter,
                (array[0] as IParameter<double>).DefaultValue,
                                    array[0].MinValue, array[0].MaxValue,
                                    stepProvider: null,
                                    commandDelegate: workingDataObjectScpiDelegateHelper.CommandDelegate,
                                    queryDelegate: workingDataObjectScpiDelegateHelper.QueryDelegate);
        }

        /// <summary>
        /// Works the same way as the frequency helper, but for amplitude arrays. The only added
        /// step is fixing the template's internal unit to dB.
        /// </summary>
        private ScpiNode CreateAbsAmpArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            var workingDataObjectScpiDelegateHelper = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            IAmplitudeParameter parameter = new AmplitudeParameter();
            IAmplitudeParameterArray array = DataDictionary.SafeGet<IAmplitudeParameterArray>(nameString);
            parameter.MaxValue = array[0].MaxValue;
            parameter.MinValue = array[0].MinValue;
            parameter.Accuracy = array[0].Accuracy;
            parameter.FormatString = array[0].FormatString;
            parameter.InternalUnit = AntennaAmplitudeUnit.dB;
            parameter.StepProvider = array[0].StepProvider;
            parameter.RpgProvider = array[0].RpgProvider;
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, workingDataObjectScpiDelegateHelper.CommandDelegate,
                workingDataObjectScpiDelegateHelper.QueryDelegate,
                 new Object[] { (new ListValue(new double[1]) as object) },
                 new Object[] { (new ListValue(new double[1]) as object) },
                parameter, array);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.AmplitudeParameter,
                (array[0] as IParameter<double>).DefaultValue,
                                    array[0].MinValue, array[0].MaxValue,
                                    stepProvider: null,
                                    commandDelegate: workingDataObjectScpiDelegateHelper.CommandDelegate,
                                    queryDelegate: workingDataObjectScpiDelegateHelper.QueryDelegate);
        }

        /// <summary>
        /// Enum lists cannot use the flex-length numeric builder, so this goes through the generic
        /// ParameterArrayScpiDelegate and builds its own list node with CreateScpiNode.
        /// </summary>
        private ScpiNode CreateRadioStandardScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
        {
            var paramHelper
                = new ParameterArrayScpiDelegate<IEnumParameterArray>(DataDictionary, nameString);

            // An empty parameter list means the query form takes no arguments.
            var queryValue = new ListDataElement(new QueryParameterValue[0]);
            // This one-entry list, seeded with Ieee802_11ag, is used in three places: as the
            // command's input element, as the query's output element, and as the starting data of
            // the list node.
            var dataElement = new ListDataElement(new[] { WlanListSequencerRadioStandard.Ieee802_11ag } );

            var cmdUIAction = new CommandUIAction(paramHelper.CommandDelegate, null, dataElement);
            var queryUIAction = new QueryUIAction(paramHelper.QueryDelegate, dataElement, queryValue);

            var enumDataElement = new EnumDataElement(WlanListSequencerRadioStandard.Ieee802_11ag);
            var scpiPara = new EnumParameter(enumDataElement);

            // The untyped EnumParameter<WlanListSequencerRadioStandard>(false) is passed to
            // m_manager as the element template for the registration. The scpiPara built above is
            // the one used by the tree node.
            var enumParameter = new EnumParameter<WlanListSequencerRadioStandard>(false);
            m_manager.AddNonDataObjectScpi(titleStr, scpiStr, paramHelper.CommandDelegate, paramHelper.QueryDelegate,
                new Object[] { (new ListValue(new WlanListSequencerRadioStandard[] { WlanListSequencerRadioStandard.Ieee802_11ag }) as object) },
                new Object[] { (new ListValue(new WlanListSequencerRadioStandard[] { WlanListSequencerRadioStandard.Ieee802_11ag }) as object) },
                (enumParameter as IEnumParameter),
                DataDictionary.SafeGet<IEnumParameterArray>(nameString)
                );

            return CreateScpiNode(nodeName, scpiPara, cmdUIAction, queryUIAction, dataElement);
        }

        /// <summary>
        /// Copies limits from element 0 in the same way as the frequency helper. Unlike that
        /// helper, the tree node gets only the query delegate, while m_manager is still given both
        /// delegates.
        /// </summary>
        private ScpiNode CreateRelAmpArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            var workingDataObjectScpiDelegateHelper = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            IRelativeAmplitudeParameter parameter = new RelativeAmplitudeParameter();
            IRelativeAmplitudeParameterArray array = DataDictionary.SafeGet<IRelativeAmplitudeParameterArray>(nameString);
            parameter.MaxValue = array[0].MaxValue;
            parameter.MinValue = array[0].MinValue;
            parameter.Accuracy = array[0].Accuracy;
            parameter.FormatString = array[0].FormatString;
            parameter.StepProvider = array[0].StepProvider;
            parameter.RpgProvider = array[0].RpgProvider;
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, workingDataObjectScpiDelegateHelper.CommandDelegate,
                workingDataObjectScpiDelegateHelper.QueryDelegate,
                 new Object[] { (new ListValue(new double[1]) as object) },
                 new Object[] { (new ListValue(new double[1]) as object) },
                parameter, array);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.RelativeAmplitudeParameter,
                (array[0] as IParameter<double>).DefaultValue,
                                    array[0].MinValue, array[0].MaxValue,
                                    stepProvider: null,
                                    commandDelegate: null,
                                    queryDelegate: workingDataObjectScpiDelegateHelper.QueryDelegate);
        }

        /// <summary>
        /// Same construction as the radio standard helper, with every seed set to PreAmpMode.None,
        /// except the registration defaults. Those use new PreAmpMode[1], whose single entry is the
        /// enum's default (zero) value.
        /// </summary>
        private ScpiNode CreatePreampModeScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
        {
            var paramHelper = new ParameterArrayScpiDelegate<IEnumParameterArray>(DataDictionary, nameString);

            var queryValue = new ListDataElement(new QueryParameterValue[0]);
            var dataElement = new ListDataElement(new[] { MAC.PhysicsEnums.PreAmpMode.None });

            var cmdUIAction = new CommandUIAction(paramHelper.CommandDelegate, null, dataElement);
            var queryUIAction = new QueryUIAction(paramHelper.QueryDelegate, dataElement, queryValue);

            var enumDataElement = new EnumDataElement(MAC.PhysicsEnums.PreAmpMode.None);
            var scpiPara = new EnumParameter(enumDataElement);

            var enumParameter = new EnumParameter<MAC.PhysicsEnums.PreAmpMode>(false);
            m_manager.AddNonDataObjectScpi(titleStr, scpiStr, paramHelper.CommandDelegate, paramHelper.QueryDelegate,
                new Object[] { (new ListValue(new MAC.PhysicsEnums.PreAmpMode[1]) as object) },
                new Object[] { (new ListValue(new MAC.PhysicsEnums.PreAmpMode[1]) as object) },
                (enumParameter as IEnumParameter),
                DataDictionary.SafeGet<IEnumParameterArray>(nameString)
                );

            return CreateScpiNode(nodeName, scpiPara, cmdUIAction, queryUIAction, dataElement);
        }

        /// <summary>
        /// Same construction as the other enum helpers. The list data element here starts from
        /// External1, while the element parameter and both registration defaults start from
        /// IFPower.
        /// </summary>
        private ScpiNode CreateTriggerTypeScpiNode(string nodeName, string nameString, string scpiStr, string titleStr)
        {
            var paramHelper
                = new ParameterArrayScpiDelegate<IEnumParameterArray>(DataDictionary, nameString);

            var queryValue = new ListDataElement(new QueryParameterValue[0]);
            var dataElement = new ListDataElement(new[] { BriroDor.Types.ListSequencerTriggerInput.External1 } );

            var cmdUIAction = new CommandUIAction(paramHelper.CommandDelegate, null, dataElement);
            var queryUIAction = new QueryUIAction(paramHelper.QueryDelegate, dataElement, queryValue);

            var enumDataElement = new EnumDataElement(BriroDor.Types.ListSequencerTriggerInput.IFPower);
            var scpiPara = new EnumParameter(enumDataElement);

            var enumParameter = new EnumParameter<BriroDor.Types.ListSequencerTriggerInput>(false);
            m_manager.AddNonDataObjectScpi(titleStr, scpiStr, paramHelper.CommandDelegate, paramHelper.QueryDelegate,
                new Object[] { (new ListValue(new BriroDor.Types.ListSequencerTriggerInput[] { BriroDor.Types.ListSequencerTriggerInput.IFPower }) as object) },
                new Object[] { (new ListValue(new BriroDor.Types.ListSequencerTriggerInput[] { BriroDor.Types.ListSequencerTriggerInput.IFPower }) as object) },
                (enumParameter as IEnumParameter),
                DataDictionary.SafeGet<IEnumParameterArray>(nameString)
                );

            return CreateScpiNode(nodeName, scpiPara, cmdUIAction, queryUIAction, dataElement);
        }

        /// <summary>
        /// Serves four lists: burst length, prefix time, transition time and trigger delay. Limits
        /// are copied from element 0 exactly as the frequency helper does.
        /// </summary>
        private ScpiNode CreateTimeArrayScpiNode(string nodeName, string nameString, string scpiMnemonic, string viewName)
        {
            var workingDataObjectScpiDelegateHelper = new ParameterArrayScpiDelegates(this.DataDictionary, nameString);

            ITimeParameter parameter = new TimeParameter();
            ITimeParameterArray array = DataDictionary.SafeGet<ITimeParameterArray>(nameString);
            parameter.MaxValue = array[0].MaxValue;
            parameter.MinValue = array[0].MinValue;
            parameter.Accuracy = array[0].Accuracy;
            parameter.FormatString = array[0].FormatString;
            parameter.StepProvider = array[0].StepProvider;
            parameter.RpgProvider = array[0].RpgProvider;
            m_manager.AddNonDataObjectScpi(viewName, scpiMnemonic, workingDataObjectScpiDelegateHelper.CommandDelegate,
                workingDataObjectScpiDelegateHelper.QueryDelegate,
                 new Object[] { (new ListValue(new double[1]) as object) },
                 new Object[] { (new ListValue(new double[1]) as object) },
                parameter, array);

            return ScpiNodeUtility.CreateFlexLengthArrayScpiNode(nodeName, ScpiNodeUtility.DataElementType.TimeParameter,
                (array[0] as IParameter<double>).DefaultValue,
                                    array[0].MinValue, array[0].MaxValue,
                                    stepProvider: null,
                                    commandDelegate: workingDataObjectScpiDelegateHelper.CommandDelegate,
                                    queryDelegate: workingDataObjectScpiDelegateHelper.QueryDelegate);
        }

        // FETCh:WLSequence:ACQuisition[n]?
        ListValue AsynchFetchAcquisitionResultsQuery(int acqNumber, int measBitmap)
        {
            //let's make sure the acquisition exists
            if (acqNumber > (m_NumberOfAcq as IParameter<int>).Value)
            {
                // Only the upper bound is checked here. For example, with m_NumberOfAcq at 4,
                // acqNumber 5 posts a SettingsConflict error and returns an empty list rather than
                // throwing.
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    "Acquisition " + acqNumber + " not exist");
                return new SAListValue<double>(new double[0]);
            }
            // The SCPI suffix is 1-based and the sequence is 0-based, so acqNumber 1 reads
            // acquisition slot 0.
            AcquisitionDescriptor acq = m_Sequence.Acquisition(acqNumber - 1);
            //If no acquisition then return an empty result
            if (acq == null)
            {
                // An acquisition that is in range but not present gives an empty double list and
                // no error.
                return new SAListValue<double>(new double[0]);
            }

            // WaitForResults is called on the acquisition before the bitmap is stored and the
            // results are read, so the read comes after it returns.
            m_Sequence.Acquisition(acqNumber - 1).WaitForResults();

            (m_MeasReadFetchMeasBitmap as IParameter<int>).Value = measBitmap;

            // The bitmap set just above is stored in a shared parameter that
            // MeasReadFetchAcqResults works from, so it has to be written before this call.
            // acqNumber is passed on still 1-based.
            return this.MeasReadFetchAcqResults(acqNumber);
        }

        // FETCh:WLSequence:ACQuisition[n]:STATe?
        void AsynchFetchAcquisitionResultsStateQuery(int acqNumber, ref bool resultState)
        {
            // The result is set to false first, so the out-of-range path and the
            // missing-acquisition path both report false.
            resultState = false;

            //let's make sure the acquisition exists
            if (acqNumber > (m_NumberOfAcq as IParameter<int>).Value)
            {
                m_messageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict,
                    "Acquisition " + acqNumber + " not exist");
                return;
            }

            AcquisitionDescriptor acq = m_Sequence.Acquisition(acqNumber - 1);
            //If no acquisition then value is false
            if (acq != null)
            {
                // The state comes from ResultAvailable and does not wait, unlike the fetch query,
                // which calls WaitForResults.
                resultState = acq.ResultAvailable;
            }
        }

        /// <summary>
        /// SCPI entry point. It calls the public overload with throwException false, so a bad index
        /// posts an error instead of throwing, and then copies the written slot into the shadow
        /// arrays. For example, with index 3 and 3 bursts, slot 2 is written and then synced.
        /// </summary>
        private void AcquisitionSetupCmd(int index, BriroDor.Types.ListSequencerRadioStandard radioStandard, double frequency
            , double peakPower, double expectedPower, double prefixTime, double transitionTime, double duration
            , BriroDor.Types.ListSequencerTriggerInput inputTrigger, double inputTriggerLevel, double inputTriggerDelay)
        {
            AcquisitionSetupCmd(index, radioStandard, frequency
            , peakPower, expectedPower, prefixTime, transitionTime, duration
            , inputTrigger, inputTriggerLevel, inputTriggerDelay, false);

            // The range test is repeated because the public overload returns quietly after posting
            // its error; without this check, SyncAcqSetupToShadow would be called for a slot that
            // was never written.
            if (index <= (m_NumberOfBursts as IParameter<int>).Value)
                this.SyncAcqSetupToShadow(index - 1);
        }

        //Wrote a new acquisitionSetup command that will allow a generic control like Jumpstart to set
        //the values.
        public void AcquisitionSetupCmd(int acqIndex, BriroDor.Types.ListSequencerRadioStandard radioStandard, double frequency
            , double peakPower, double expectedPower, double prefixTime, double transitionTime, double duration
            , BriroDor.Types.ListSequencerTriggerInput inputTrigger, double inputTriggerLevel, double inputTriggerDelay
            , bool throwException)
        {
            //Check against Number of bursts.
            //If not in range throw an exception or post an error
            if (acqIndex > (m_NumberOfBursts as IParameter<int>).Value)
            {
                // The same message text is used for the exception and for the posted SCPI error.
                string errString = "Acquisition " + acqIndex + " not exist";
                // With throwException true, callers get an InvalidOperationException instead of a
                // posted SCPI error.
                if (throwException)
                {
                    throw new InvalidOperationException(errString);
                }
                else
                {
                    m_messageService.PostErrorMsg(
                        ScpiStatusNumber.SettingsConflict,
                        errString);
                }
                // Nothing is written when the index is above m_NumberOfBursts.
                return;
            }

            // Converts the 1-based acquisition index to the 0-based slot, so index 1 becomes slot
            // 0. The lines below write one entry in each per-acquisition array: the enum fields go
            // through IDataObject.Value and the numeric fields through IParameter<double>.Value.
            acqIndex--;

            (m_AcqRadioStandard[acqIndex] as IDataObject).Value = radioStandard;
            (m_AcqFrequency[acqIndex] as IParameter<double>).Value = frequency;
            (m_AcqPeakPower[acqIndex] as IParameter<double>).Value = peakPower;
            (m_AcqExpectedPower[acqIndex] as IParameter<double>).Value = expectedPower;
            (m_AcqPrefixTime[acqIndex] as IParameter<double>).Value = prefixTime;
            (m_AcqTransitionTime[acqIndex] as IParameter<double>).Value = transitionTime;
            (m_AcqDuration[acqIndex] as IParameter<double>).Value = duration;
            (m_AcqInputTrigger[acqIndex] as IDataObject).Value = inputTrigger;
            (m_AcqTriggerLevel[acqIndex] as IParameter<double>).Value = inputTriggerLevel;
            (m_AcqTriggerDelay[acqIndex] as IParameter<double>).Value = inputTriggerDelay;
        }
    }
}
