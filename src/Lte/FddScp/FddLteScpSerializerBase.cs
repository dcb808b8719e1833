/*
 * Reads a signal-generator setup file and loads its settings into a measurement's parameter
 * dictionary. Deserialize loads the XML and picks a repository type from the carrier's radio
 * format. It then rebuilds the model from the XML text embedded in the file and returns it, along
 * with direction, basic/advanced and version flags and the derived center frequency and amplitude.
 * A caller passes the model and those flags to RecallData, which routes to one recall method per
 * link direction and model family. Those methods write cell settings, channel powers and per-user
 * allocation lists, using the Helper region to expand range strings and build dictionary keys.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

using BriroDor.Serialize;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.Lte.FddScp
{
    public abstract partial class FddLteScpSerializerBase : DataSerializerBase
    {
        /// <summary>
        /// Sets the base class's file settings: an empty prefix, a file dialog filter of the form
        /// "description|pattern" matching *.scp, the extension without its dot, and the flag that
        /// marks the format as importable.
        /// </summary>
        public FddLteScpSerializerBase()
        {
            _filePrefix = string.Empty;
            _fileNameFilter = "Signal Studio Setup Files (*.scp)|*.scp";
            _fileExtension = "scp";
            _importable = true;
        }

        #region Deserialization
        /// <summary>
        /// Returns the deserialized model and reports its kind through the out flags. The flags
        /// must be passed unchanged to RecallData, which casts the model according to them.
        /// Failures inside the try come out as InstrumentException. An unknown radio format gives
        /// InvalidVersion. Any other error, such as a missing node, a null attribute, a number that
        /// will not parse or a failed cast, is turned into ParseError_ExecutionCannotAccess.
        /// </summary>
        public static object Deserialize(string path, out bool isDownlink, out bool isBasic, out int version, out double centerFreq, out double amplitude)
        {
            IModel model;

            // This check sits outside the try, so a missing file reaches the caller as
            // FileNotFoundException rather than being turned into the generic parse error.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the loader does not fetch external resources such as DTDs or
                // entities that the file refers to. Only the file's own content is read.
                document.XmlResolver = null;
                document.Load(path);

                // If the root is not an Application element, this returns null and the next line
                // throws a NullReferenceException. The general catch below turns that into the
                // parse error.
                XmlNode app = document.SelectSingleNode("/Application");
                // Only two application names are accepted. GetSGModelNode checks the same two
                // names to choose where the signal generator node lives, so a name added here also
                // needs a branch there. Otherwise that method returns null and the frequency read
                // fails.
                if (app.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE FDD") == false &&
                    app.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for LTE-LTE-Advanced FDD") == false)
                {
                    throw new InstrumentException(ScpiStatusNumber.ParseError_ExecutionCannotAccess);
                }

                // SelectSingleNode returns the first match, so only the first CarrierParam element
                // is read. The indexer below likewise takes the first child element with the given
                // name.
                XmlNode carrierParam = app.SelectSingleNode("Framework/CurrentComponent/ToolkitComponent/McRepository/Carriers/CarrierParam");
                Type repType = null;
                
                XmlNode ModelNameNode = carrierParam["RadioFormat"];

                // Each recognised format sets all three out flags together with the repository
                // type. For example, "LTE6Basic_UL" gives the version 6 basic uplink repository
                // with isDownlink false, isBasic true and version 6. There are eleven cases, and
                // there is no version 5 advanced uplink case. Any other text, including that one,
                // reaches the default branch and throws.
                switch (ModelNameNode.InnerText)
                {
                    case "LTE5Basic_DL":
                        repType = typeof(BasicDL5.ELte5BasicDLRepository);
                        isDownlink = true;
                        isBasic = true;
                        version = 5;
                        break;

                    case "LTE6Basic_DL":
                        repType = typeof(BasicDL6.ELte6BasicDLRepository);
                        isDownlink = true;
                        isBasic = true;
                        version = 6;
                        break;

                    case "LTE7Basic_DL":
                        repType = typeof(BasicDL7.ELte7BasicDLRepository);
                        isDownlink = true;
                        isBasic = true;
                        version = 7;
                        break;

                    case "LTE5Basic_UL":
                        repType = typeof(BasicUL5.ELte5BasicULRepository);
                        isDownlink = false;
                        isBasic = true;
                        version = 5;
                        break;

                    case "LTE6Basic_UL":
                        repType = typeof(BasicUL6.ELte6BasicULRepository);
                        isDownlink = false;
                        isBasic = true;
                        version = 6;
                        break;

                    case "LTE7Basic_UL":
                        repType = typeof(BasicUL7.ELte7BasicULRepository);
                        isDownlink = false;
                        isBasic =  true;
                        version = 7;
                        break;

                    case "LTE5Advanced_DL":
                        repType = typeof(AdvancedDL5.ELte5AdvancedDLRepository);
                        isDownlink = true;
                        isBasic = false;
                        version = 5;
                        break;

                    case "LTE6Advanced_DL":
                        repType = typeof(AdvancedDL6.ELte6AdvancedDLRepository);
                        isDownlink = true;
                        isBasic = false;
                        version = 6;
                        break;

                    case "LTE7Advanced_DL":
                        repType = typeof(AdvancedDL7.ELte7AdvancedDLRepository);
                        isDownlink = true;
                        isBasic = false;
                        version = 7;
                        break;

                    case "LTE6Advanced_UL":
                        repType = typeof(AdvancedUL6.ELte6AdvancedULRepository);
                        isDownlink = false;
                        isBasic = false;
                        version = 6;
                        break;

                    case "LTE7Advanced_UL":
                        repType = typeof(AdvancedUL7.ELte7AdvancedULRepository);
                        isDownlink = false;
                        isBasic = false;
                        version = 7;
                        break;

                    default:
                        // This InstrumentException is rethrown as is by the first catch, so the
                        // caller sees InvalidVersion rather than the parse error.
                        throw new InstrumentException(ScpiStatusNumber.ExecutionError_InvalidVersion);
                }

                // The SerializedRepository element holds a whole XML document as text. It is
                // deserialized with an XmlSerializer built for the type chosen above. If the
                // result does not implement IModel, the cast throws and the error becomes the
                // parse error.
                XmlNode serializedNode = carrierParam["SerializedRepository"];
                using (StringReader textReader = new StringReader(serializedNode.InnerText))
                {
                    XmlSerializer serializer = new XmlSerializer(repType);
                    model = (IModel)serializer.Deserialize(textReader);
                }

                // Read center frequency and amplitude
                XmlNode sgNode = GetSGModelNode(app);
                // Invariant culture makes a value such as "2.14E9" parse the same under any system
                // locale. The model's frequency offset is added to the generator frequency. For
                // example, 2.14E9 plus an offset of 1E6 gives 2.141E9.
                centerFreq = double.Parse(sgNode["EsgFrequency"].InnerText, System.Globalization.CultureInfo.InvariantCulture) + model.FreqOffset;
                // The amplitude is the generator amplitude plus the model power plus a fixed 10.0.
                // For example, -10 from the file and -3 from the model give -10 + (-3) + 10 = -3.
                amplitude = double.Parse(sgNode["EsgAmplitude"].InnerText, System.Globalization.CultureInfo.InvariantCulture) + model.Power + 10.0;
            }
            catch (InstrumentException)
            {
                // This rethrow keeps the specific status number, such as InvalidVersion, from
                // being replaced by the catch-all below.
                throw;
            }
            catch (Exception)
            {
                throw new InstrumentException(ScpiStatusNumber.ParseError_ExecutionCannotAccess);
            }

            // On this path every out parameter has been assigned, either by a switch case or by
            // the two reads above.
            return model;
        }

        /// <summary>
        /// Picks the node path that matches the application name. The first name keeps a single
        /// SgModel under SigGen, while the second wraps it in ArrayOfSgModel; SelectSingleNode
        /// takes the first of these. If the name matches neither, or the path is absent, the result
        /// is null.
        /// </summary>
        public static XmlNode GetSGModelNode(XmlNode applicationNode)
        {
            XmlNode sgModelNode = null;

            if (applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE FDD"))
            {
                sgModelNode = applicationNode.SelectSingleNode("Framework/CurrentComponent/ToolkitComponent/McRepository/SigGen/SgModel");
            }
            else if (applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for LTE-LTE-Advanced FDD"))
            {
                sgModelNode = applicationNode.SelectSingleNode("Framework/CurrentComponent/ToolkitComponent/McRepository/SigGen/ArrayOfSgModel/SgModel");
            }

            return sgModelNode;
        }

        /// <summary>
        /// Routes the model to one recall method chosen by the flags from Deserialize. The model is
        /// cast to the interface or class that the chosen branch expects, so a mismatched flag and
        /// model throws InvalidCastException. When isLteAdvanced is set, only basic models are
        /// written; with isBasic clear, nothing is written. componentCarrierIndex is only passed on
        /// in the LTE-Advanced branches.
        /// </summary>
        public static void RecallData(
                    IDataDictionary data,
                    object repository,
                    bool isDownlink,
                    bool isBasic,
                    int version,
                    bool isLteAdvanced = false,
                    int componentCarrierIndex = 0)
        {
            if (repository == null)
            {
                // A null model stops the call before any parameter is touched, so the dictionary
                // is left unchanged.
                throw new ArgumentNullException();
            }

            if (isDownlink)
            {
                if (isLteAdvanced)
                {
                    if (isBasic)
                    {
                        RecallLteAdvancedBasicDownlinkParameters(data, (ILteAdvancedBasicDownlinkModel)repository, componentCarrierIndex);
                    }
                }
                else
                {
                    if (isBasic)
                    {
                        RecallBasicDownlinkParameters(data, (IBasicDownlinkModel)repository);
                    }
                    else
                    {
                        // The version 5 advanced downlink goes to an overload taking the concrete
                        // repository, which builds user lists from its DL-SCH and PDSCH data.
                        // Versions 6 and 7 go to the interface overload, which turns on RB auto
                        // detection instead.
                        if (version == 5)
                        {
                            RecallAdvancedDownlinkParameters(data, (AdvancedDL5.ELte5AdvancedDLRepository)repository);
                        }
                        else
                        {
                            RecallAdvancedDownlinkParameters(data, (IAdvancedDownlinkModel)repository);
                        }
                    }
                }
            }
            else
            {
                if (isLteAdvanced)
                {
                    if (isBasic)
                    {
                        RecallLteAdvancedBasicUplinkParameters(data, (ILteAdvancedBasicUplinkModel)repository, componentCarrierIndex);
                    }
                }
                else
                {
                    if (isBasic)
                    {
                        RecallBasicUplinkParameters(data, (IBasicUplinkModel)repository);
                    }
                    else
                    {
                        RecallAdvancedUplinkParameters(data, (IAdvancedUplinkModel)repository);
                    }
                }
            }
        }

        /// <summary>
        /// Writes the whole basic downlink set first, then adds the CSI-RS settings and the
        /// per-carrier values. The frequency offset and bandwidth go to the array element at
        /// componentCarrierIndex, so each component carrier is recalled into its own slot of those
        /// arrays.
        /// </summary>
        private static void RecallLteAdvancedBasicDownlinkParameters(
                    IDataDictionary data,
                    ILteAdvancedBasicDownlinkModel model,
                    int componentCarrierIndex)
        {
            RecallBasicDownlinkParameters(data, model);

            // Recall param by model
            data.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Value = model.CSIRSState;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTECsiRscaleFactor").Value = model.CSIRSPower;
            data.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts").Value = (LteCsiRsAntennaPortNumber)model.NumOfCSIRSAntennaPort;
            data.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").Value = (int)model.CSIRSConfiguration;
            data.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").Value = (int)model.CSIRSSubframeConfiguration;

            data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[componentCarrierIndex].Value = model.FreqOffset;

            BriroDor.Types.LteBWType bw;
            // The bandwidth passes between the two enums through its integer text. The enum value
            // written therefore has the same number as the model's TransBW, as in
            // RecallCyclicPrefixAndBandwidth.
            if (Enum.TryParse<BriroDor.Types.LteBWType>(((int)model.TransBW).ToString(), out bw))
            {
                data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW")[componentCarrierIndex].Value = bw;
            }
        }

        /// <summary>
        /// Recalls a basic downlink model. It writes the common cell settings and the control
        /// channel powers and PHICH/PDCCH settings, then builds one user for each enabled DL-SCH
        /// transport channel. Each user's allocation list has one entry per RB range. Each entry
        /// holds an RB start and end, a slot start and end, a modulation type and a boost, all
        /// taken from the PDSCH channels and RB group entries that the transport channel points to.
        /// </summary>
        private static void RecallBasicDownlinkParameters(IDataDictionary data, IBasicDownlinkModel model)
        {
            // Recall param by model
            data.SafeGet<IEnumParameter>("DemodLTEMIMODecoding").Value = LteMimoDecoding.Off;

            RecallDownlinkCommonParameters(data, model);

            IDownlinkPhyChParam pcfich = model.GetPcfich();
            IDownlinkPhyChParam phich = model.GetPhich();
            IDownlinkPhyChParam pbch = model.GetPbch();
            IDownlinkPhyChParam pdcch = model.GetPdcch();

            // A channel the model does not have is written as a 0.0 scale factor rather than being
            // left at its previous value.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value = (pcfich == null) ? 0.0 : pcfich.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value = (pdcch == null) ? 0.0 : pdcch.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value = (pbch == null) ? 0.0 : pbch.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value = (phich == null) ? 0.0 : phich.Power;

            // PHICH allocation and duration are cast straight from the model's numbers to the
            // measurement enums. When there is no PHICH, both settings keep their previous values.
            if (phich != null)
            {
                data.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value = (LtePhichAlloc)phich.PhichAllocation;
                data.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value = (LtePhichDuration)phich.PhichDuration;
            }

            // With a PDCCH present, auto detection of the allocation is turned off and ten
            // allocation entries are copied, so PdcchAllocation needs at least ten elements. The
            // constant flag is only ever cleared here, never set. For example, [2,2,3,2,…] clears
            // it, while ten equal values leave it as it was.
            if (pdcch != null)
            {
                data.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value = false;
                IIntParameterArray detectedPdcchAllocations = data.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
                int firstAlloc = pdcch.PdcchAllocation[0];
                for (int i = 0; i < 10; i++)
                {
                    int currVal = pdcch.PdcchAllocation[i];
                    detectedPdcchAllocations[i].Value = currVal;
                    if (firstAlloc != currVal)
                    {
                        data.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value = false;
                    }
                }
            }

            // Both are turned off because the user allocation lists built below are written
            // explicitly rather than detected.
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = false;
            data.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;
            // Search DL-SCH list and keep enabled channels to the list
            List<ITrChParam> enabledDlSchList = new List<ITrChParam>();
            // A DL-SCH counts as a user only if it is on, has that exact name and has a power
            // above -900. A channel at -900 or lower is skipped even when its state is on.
            foreach (ITrChParam ch in model.TrChInternal)
            {
                if (ch.State && ch.Name == "DL-SCH" && ch.Power > -900.0)
                {
                    enabledDlSchList.Add(ch);
                }
            }

            // The count written is the full number of enabled channels, while the loop below fills
            // settings for at most the first 50.
            data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = enabledDlSchList.Count;

            // These per-user arrays and per-user list arrays are fetched once and then indexed by
            // user number in the loop. The casts require the dictionary to hold the matching array
            // types under the keys that NameStringLte builds.
            IParameterArray precodingArray = GetDownlinkUserParameterArray(data, "_Precoding");
            IParameterArray modTypeArray = GetDownlinkUserParameterArray(data, "_ModType");
            IBooleanParameterArray modTypeCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_ModTypeCpl");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetDownlinkUserParameterArray(data, "_Boost");
            IBooleanParameterArray boostCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_BoostCpl");
            IParameterArray includeArray = GetDownlinkUserParameterArray(data, "_Include");
            IIntParameterArray userCount = (IIntParameterArray)GetDownlinkUserParameterArray(data, "_Count");

            IListParameterArray rbStartArray = GetAllocListParameter(data, "_RbStart");
            IListParameterArray rbEndArray = GetAllocListParameter(data, "_RbEnd");
            IListParameterArray slotStartArray = GetAllocListParameter(data, "_SlotStart");
            IListParameterArray slotEndArray = GetAllocListParameter(data, "_SlotEnd");
            IListParameterArray modTypeListArray = GetAllocListParameter(data, "_ModType");
            IListParameterArray boostListArray = GetAllocListParameter(data, "_Boost");

            for (int usrIdx = 0; usrIdx < enabledDlSchList.Count; usrIdx++)
            {
                // The loop stops at 50 users, so channels beyond the fiftieth get no settings.
                if (usrIdx >= 50)
                {
                    break;
                }

                // The channel string uses the file's range format and is expanded by
                // GetNumberList. For example, "1-3,5" gives [1,2,3,5]. The numbers are 1-based,
                // which is why the lookup below subtracts one.
                List<int> channelNumberList = GetNumberList(enabledDlSchList[usrIdx].PhyChannels);

                // Each list starts from the parameter's default value, so only the first slotIndex
                // entries are overwritten. Entries after them keep their defaults. A mismatched
                // element type throws InvalidCastException.
                int[] rbStartValue = (int[])rbStartArray[usrIdx].DefaultValue.ToArray();
                int[] rbEndValue = (int[])rbEndArray[usrIdx].DefaultValue.ToArray();
                int[] slotStartValue = (int[])slotStartArray[usrIdx].DefaultValue.ToArray();
                int[] slotEndValue = (int[])slotEndArray[usrIdx].DefaultValue.ToArray();
                Array modTypeValue = (Array)modTypeListArray[usrIdx].DefaultValue.ToArray();
                double[] boostValue = (double[])boostListArray[usrIdx].DefaultValue.ToArray();

                // This is the index of a slot, not RbGroup!
                int slotIndex = 0;
                foreach (int channelNumber in channelNumberList)
                {
                    IPhyChParam ch = model.PhyChInternal[channelNumber - 1];
                    // Only enabled physical channels named "PDSCH" add entries. Other channels
                    // listed by the transport channel are passed over.
                    if (ch.State && ch.Name == "PDSCH")
                    {
                        List<int> rbGroupList = GetNumberList(ch.RbGroups);
                        List<IRbParam> rbList = new List<IRbParam>(2);

                        // This pass checks whether all RB group entries of the PDSCH sit in
                        // consecutive slot numbers. It remembers the first slot number and the
                        // last RB entry of the run. Once a gap is found, later entries are still
                        // added to rbList but no longer extend the run.
                        int singeRbNumberOfAllSlots = -1;
                        double boost = ch.Power;
                        int lastRbSlotNumber = -1;
                        IRbParam lastRb = null;
                        bool needUseMergedRb = true;
                        foreach (int rbGroup in rbGroupList)
                        {
                            IRbParam rb = model.RbgsInternal[rbGroup - 1];
                            rbList.Add(rb);
                            int rbGroupOffset = int.Parse(rb.RbSlotNumber);
                            if (lastRbSlotNumber == -1)
                            {
                                singeRbNumberOfAllSlots = rbGroupOffset;
                            }
                            else
                            {
                                if (rbGroupOffset != lastRbSlotNumber + 1)
                                {
                                    needUseMergedRb = false;
                                    continue;
                                }
                            }
                            lastRbSlotNumber = rbGroupOffset;
                            lastRb = rb;
                        }

                        // For consecutive slots the RB entries collapse into one: the last entry,
                        // with its slot start set to the first slot. For example, entries in slots
                        // 4, 5 and 6 give a single span with slot start 4 and slot end 6. Slots 4
                        // and 7 keep both entries, each starting and ending in its own slot.
                        if (needUseMergedRb && lastRb != null)
                        {
                            rbList.Clear();
                            rbList.Add(lastRb);
                        }
                        else
                        {
                            // Clear single rb number value
                            singeRbNumberOfAllSlots = -1;
                        }
                        foreach (IRbParam rb in rbList)
                        {
                            // MergeNumbers turns two consecutive numbers such as "3,4" into "3-4",
                            // which the split then leaves as one range, RB 3 to 4. "3,5" stays as
                            // two single RB entries, 3 to 3 and 5 to 5.
                            string[] rbGroups = MergeNumbers(rb.RbGroup).Split(new char[] { ',' });
                            int slotNumber = int.Parse(rb.RbSlotNumber);
                            foreach (string rbGroup in rbGroups)
                            {
                                int i = slotIndex;
                                // A user's lists hold at most 250 entries. This break only leaves
                                // the innermost loop, but slotIndex no longer grows, so every
                                // later RB group breaks at once as well.
                                if (i >= 250)
                                {
                                    break;
                                }

                                int rbStart, rbEnd;

                                string[] splitStr = rbGroup.Split(new char[] { '-' });

                                if (splitStr.Length == 2)
                                {
                                    rbStart = int.Parse(splitStr[0]);
                                    rbEnd = int.Parse(splitStr[1]);
                                }
                                else
                                {
                                    rbStart = int.Parse(rbGroup);
                                    rbEnd = rbStart;
                                }

                                rbStartValue[i] = rbStart;
                                rbEndValue[i] = rbEnd;
                                if (singeRbNumberOfAllSlots >= 0)
                                {
                                    slotStartValue[i] = singeRbNumberOfAllSlots;
                                }
                                else
                                {
                                    slotStartValue[i] = slotNumber;
                                }
                                slotEndValue[i] = slotNumber;
                                // The list's element type depends on the dictionary, so the
                                // modulation number is converted to that enum type by reflection
                                // in SetEnumValueToArray.
                                SetEnumValueToArray(modTypeValue, Extensions.GetModType(rb), i);
                                boostValue[i] = boost;
                                slotIndex++;
                            }
                        }
                    }
                }

                // Every basic downlink user gets transmit diversity precoding, even one that ends
                // up with no allocation entries.
                precodingArray[usrIdx].Value = LteUserPrecodingType.TxDiversity;
                // A user with no PDSCH entries keeps its previous include state, count and lists.
                // Otherwise the first entry's modulation and boost become the user's single
                // values, and the Cpl flags start true. The loop below clears a flag when any
                // later entry differs. For example, modulations [QPSK, QPSK, 16QAM] clear the
                // modulation flag.
                if (slotIndex > 0)
                {
                    int modType = (int)modTypeValue.GetValue(0);
                    double boost = boostValue[0];

                    modTypeArray[usrIdx].Value = modType;
                    modTypeCplArray[usrIdx].Value = true;
                    boostArray[usrIdx].Value = boost;
                    boostCplArray[usrIdx].Value = true;
                    includeArray[usrIdx].Value = LteInclude.Include;
                    userCount[usrIdx].Value = slotIndex;

                    rbStartArray[usrIdx].Value = new ListValue(rbStartValue);
                    rbEndArray[usrIdx].Value = new ListValue(rbEndValue);
                    slotStartArray[usrIdx].Value = new ListValue(slotStartValue);
                    slotEndArray[usrIdx].Value = new ListValue(slotEndValue);
                    modTypeListArray[usrIdx].Value = new ListValue(modTypeValue);
                    boostListArray[usrIdx].Value = new ListValue(boostValue);

                    for (int slotUseIdx = 1; slotUseIdx < slotIndex; slotUseIdx++)
                    {
                        if ((int)modTypeValue.GetValue(slotUseIdx) != modType)
                        {
                            modTypeCplArray[usrIdx].Value = false;
                        }
                        if (boostValue[slotUseIdx] != boost)
                        {
                            boostCplArray[usrIdx].Value = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Recalls a version 5 advanced downlink model. The control channels are fixed members of
        /// the repository and have no null handling. Users come from enabled DL-SCH entries, and
        /// each entry's HARQ schedule is expanded into PDSCH transmissions, one allocation entry
        /// per subframe.
        /// </summary>
        private static void RecallAdvancedDownlinkParameters(IDataDictionary data, AdvancedDL5.ELte5AdvancedDLRepository model)
        {
            // Recall param by model
            RecallDownlinkCommonParameters(data, model);

            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value = model.Cfi.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value = model.Dci.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value = model.Bch.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value = model.Hi.Power;

            // Same PDCCH handling as in the basic downlink: ten entries copied, and the constant
            // flag only ever cleared.
            data.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value = false;
            IIntParameterArray detectedPdcchAllocations = data.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            int firstAlloc = model.Dci.PdcchAllocation[0];
            for (int i = 0; i < 10; i++)
            {
                int currVal = model.Dci.PdcchAllocation[i];
                detectedPdcchAllocations[i].Value = currVal;
                if (firstAlloc != currVal)
                {
                    data.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value = false;
                }
            }

            AdvancedDL5.Ch_HI phich = model.Hi;
            data.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value = (LtePhichAlloc)phich.PhichAllocation;
            data.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value = (LtePhichDuration)phich.PhichDuration;

            // Search DL-SCH list and keep enabled channels to the list
            List<AdvancedDL5.Ch_DLSCH> enabledDlSchList = new List<AdvancedDL5.Ch_DLSCH>();
            foreach (var ch in model.DlSch)
            {
                if (ch.State)
                {
                    // If any enabled DL-SCH needs more than ten transmissions (HARQ processes
                    // times retransmissions plus one), no users are listed. Power-based auto
                    // detection is used instead, and the method returns before the EPRE and
                    // auto-detect-off settings below. For example, 8 processes with 1
                    // retransmission need 16 and switch to auto detect, while 4 with 1 need 8 and
                    // are listed.
                    if (ch.NumberOfHarqProcess * (ch.NumberOfRetransmission + 1) > 10)
                    {
                        data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = 0;
                        data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;
                        data.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value = LteDLAutoDetectMode.PowerBased;
                        return;
                    }
                    enabledDlSchList.Add(ch);
                }
            }

            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = false;
            data.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;

            data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = enabledDlSchList.Count;
            // The loop bound is read back from the parameter rather than taken from the list, and
            // the loop indexes enabledDlSchList with it. This relies on the parameter holding
            // exactly the count just written.
            int userNumber = data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value;

            IParameterArray includeArray = GetDownlinkUserParameterArray(data, "_Include");
            IParameterArray precodingArray = GetDownlinkUserParameterArray(data, "_Precoding");
            IParameterArray modTypeArray = GetDownlinkUserParameterArray(data, "_ModType");
            IBooleanParameterArray modTypeCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_ModTypeCpl");
            IParameterArray cw1ModTypeArray = GetDownlinkUserParameterArray(data, "_CW1_ModType");
            IBooleanParameterArray cw1ModTypeCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_CW1_ModTypeCpl");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetDownlinkUserParameterArray(data, "_Boost");
            IBooleanParameterArray boostCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_BoostCpl");
            IRelativeAmplitudeParameterArray cw1BoostArray = (IRelativeAmplitudeParameterArray)GetDownlinkUserParameterArray(data, "_CW1_Boost");
            IBooleanParameterArray cw1BoostCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_CW1_BoostCpl");
            IBooleanParameterArray cw0EnabledArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_CW0_Enabled");
            IBooleanParameterArray cw1EnabledArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_CW1_Enabled");
            IIntParameterArray numLayersArray = (IIntParameterArray)GetDownlinkUserParameterArray(data, "_NumLayers");
            IParameterArray numCodewordsArray = GetDownlinkUserParameterArray(data, "_NumCodewords");
            IParameterArray cddArray = GetDownlinkUserParameterArray(data, "_CDD");
            IIntParameterArray codebookIdxArray = (IIntParameterArray)GetDownlinkUserParameterArray(data, "_CodebookIdx");
            IIntParameterArray userCount = (IIntParameterArray)GetDownlinkUserParameterArray(data, "_Count");

            IListParameterArray rbStartArray = GetAllocListParameter(data, "_RbStart");
            IListParameterArray rbEndArray = GetAllocListParameter(data, "_RbEnd");
            IListParameterArray slotStartArray = GetAllocListParameter(data, "_SlotStart");
            IListParameterArray slotEndArray = GetAllocListParameter(data, "_SlotEnd");
            IListParameterArray modTypeListArray = GetAllocListParameter(data, "_ModType");
            IListParameterArray cw1ModTypeListArray = GetAllocListParameter(data, "_CW1_ModType");
            IListParameterArray boostListArray = GetAllocListParameter(data, "_Boost");

            for (int usrIdx = 0; usrIdx < userNumber; usrIdx++)
            {
                AdvancedDL5.Ch_DLSCH ch = enabledDlSchList[usrIdx];

                // The DL-SCH power becomes the boost of both codewords, read back for codeword 1
                // from the value just written. Both boost Cpl flags are set true, since every
                // entry shares that power.
                boostCplArray[usrIdx].Value = true;
                boostArray[usrIdx].Value = ch.Power;
                cw1BoostCplArray[usrIdx].Value = true;
                cw1BoostArray[usrIdx].Value = boostArray[usrIdx].Value;

                // The modulation Cpl flags are set false and no per-user modulation value is
                // written, so the per-entry lists below carry the modulation.
                modTypeCplArray[usrIdx].Value = false;
                cw1ModTypeCplArray[usrIdx].Value = false;

                // The PDSCH indices are listed round by round: startOffset + process + round ×
                // NumberOfHarqProcess, for rounds 0 up to the retransmission count. For example,
                // startOffset 2, 4 processes, 1 retransmission and assigned processes "1,3" give
                // [3,5] in round 0 and [7,9] in round 1.
                int startOffset = ch.StartOffset;
                var harqProcessIndices = GetNumberList(ch.AssignedHarqProcess);
                int retransmissions = ch.NumberOfRetransmission;
                int harqProcessNum = ch.NumberOfHarqProcess;

                List<int> targetPdschIndice = new List<int>();
                for (int i = 0; i <= retransmissions; i++)
                {
                    foreach (int num in harqProcessIndices)
                    {
                        targetPdschIndice.Add(startOffset + num + i * harqProcessNum);
                    }
                }

                int[] rbStartVal = (int[])rbStartArray[usrIdx].DefaultValue.ToArray();
                int[] rbEndVal = (int[])rbEndArray[usrIdx].DefaultValue.ToArray();
                int[] slotStartVal = (int[])slotStartArray[usrIdx].DefaultValue.ToArray();
                int[] slotEndVal = (int[])slotEndArray[usrIdx].DefaultValue.ToArray();
                Array modTypeVal = (Array)modTypeListArray[usrIdx].DefaultValue.ToArray();
                Array cw1ModTypeVal = (Array)cw1ModTypeListArray[usrIdx].DefaultValue.ToArray();


                for (int i = 0; i < targetPdschIndice.Count; i++)
                {
                    int index = i;
                    if (index >= 250)
                    {
                        break;
                    }

                    int tindex = targetPdschIndice[i];
                    // Each index picks a transmission from TxParam. It also sets the slots: index
                    // 3 covers slots 6 to 7. The RB end is inclusive, so an offset of 10 with a
                    // size of 5 gives RBs 10 to 14.
                    AdvancedDL5.Ch_PDSCH pdsch = ch.TxParam[tindex];
                    rbStartVal[index] = pdsch.RbOffset;
                    rbEndVal[index] = pdsch.RbOffset + pdsch.RbSize - 1;
                    slotStartVal[index] = tindex * 2;
                    slotEndVal[index] = tindex * 2 + 1;


                    // Both codewords get the same modulation in each entry.
                    SetEnumValueToArray(modTypeVal, (int)pdsch.ModType, index);
                    SetEnumValueToArray(cw1ModTypeVal, (int)pdsch.ModType, index);
                }

                includeArray[usrIdx].Value = LteInclude.Include;
                cw0EnabledArray[usrIdx].Value = true;
                cw1EnabledArray[usrIdx].Value = true;
                // Layers, codewords, CDD, codebook and precoding come from model-wide settings, so
                // every user gets the same values.
                numLayersArray[usrIdx].Value = (int)model.NumberOfLayers;
                numCodewordsArray[usrIdx].Value = model.NumOfCodeWords;
                cddArray[usrIdx].Value = (LteCyclicDelayDiversity)model.PrecodingMethod;
                codebookIdxArray[usrIdx].Value = model.CodebookIndex;
                if (model.DiversityMethod == AdvancedDL5.DiversityMethod.SpatialMultiplexing)
                {
                    precodingArray[usrIdx].Value = LteUserPrecodingType.SpatialMultiplexing;
                }
                else
                {
                    precodingArray[usrIdx].Value = LteUserPrecodingType.TxDiversity;
                }
                // The count is the full length of the index list, while at most 250 entries were
                // filled above.
                userCount[usrIdx].Value = targetPdschIndice.Count;
                rbStartArray[usrIdx].Value = new ListValue(rbStartVal);
                rbEndArray[usrIdx].Value = new ListValue(rbEndVal);
                slotStartArray[usrIdx].Value = new ListValue(slotStartVal);
                slotEndArray[usrIdx].Value = new ListValue(slotEndVal);
                modTypeListArray[usrIdx].Value = new ListValue(modTypeVal);
                cw1ModTypeListArray[usrIdx].Value = new ListValue(cw1ModTypeVal);
                ((ISetting)boostListArray[usrIdx]).Preset();
            }
        }

        /// <summary>
        /// The overload for the advanced downlink of versions 6 and 7. Their DL-SCH entries carry
        /// only a state and a power, with no RB allocation, so the users are found by RB auto
        /// detection, as the version 5 overload does when it cannot list the allocations.
        /// </summary>
        private static void RecallAdvancedDownlinkParameters(IDataDictionary data, IAdvancedDownlinkModel model)
        {
            // Recall param by model
            RecallDownlinkCommonParameters(data, model);

            // The v6/v7 interfaces expose the control channels through the Internal properties.
            // They are read without null checks, unlike the basic downlink getters.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value = model.CfiInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value = model.DciInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value = model.BchInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value = model.HiInternal.Power;

            // Same ten-entry PDCCH copy as the other downlink recalls, which is why
            // DciInternal.PdcchAllocation needs at least ten elements.
            data.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value = false;
            IIntParameterArray detectedPdcchAllocations = data.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            int firstAlloc = model.DciInternal.PdcchAllocation[0];
            for (int i = 0; i < 10; i++)
            {
                int currVal = model.DciInternal.PdcchAllocation[i];
                detectedPdcchAllocations[i].Value = currVal;
                if (firstAlloc != currVal)
                {
                    data.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value = false;
                }
            }

            data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = 0;
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;
            data.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value = LteDLAutoDetectMode.PowerBased;
        }

        /// <summary>
        /// Fills in the downlink settings that every downlink model holds: the cell ID (as a
        /// manual cell ID), the C-RS ports, the sync signal port, the PDSCH power ratio, the
        /// cyclic prefix, the bandwidth and the P-SS, S-SS and RS power boosts. A model value with
        /// no matching measurement value (8 antennas, antenna 5 to 8) leaves that setting as it
        /// was.
        /// </summary>
        private static void RecallDownlinkCommonParameters(IDataDictionary data, IDownlinkModel model)
        {
            // Local cell ID mode is turned off and manual mode chosen, so the model's cell ID is
            // used rather than one detected from the signal. It is written to both the manual and
            // the demod cell ID.
            data.SafeGet<IBooleanParameter>("CellIdModeLocal").Value = false;
            data.SafeGet<IEnumParameter>("DemodLTECellIdMode").Value = LteCellIdMode.Man;
            data.SafeGet<IIntParameter>("ManualCellId").Value = model.CellID;
            data.SafeGet<IIntParameter>("DemodLTECellId").Value = model.CellID;

            // NumberOfAntenna and LteNumTxAntenna share the values 1, 2 and 3 for 1, 2 and 4
            // ports; AntennaNumber and LteAntennaPort share 1 to 4 for ports 0 to 3.
            if (Enum.IsDefined(typeof(LteNumTxAntenna), (int)model.NumOfAntenna))
            {
                data.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value = (LteNumTxAntenna)model.NumOfAntenna;
            }
            // The antenna port is written only for model values that have a matching enum member,
            // and only then is automatic port selection turned off. Otherwise both settings stay
            // as they were.
            if (Enum.IsDefined(typeof(LteAntennaPort), (int)model.Antenna))
            {
                data.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal").Value = false;
                data.SafeGet<IEnumParameter>("DemodLTEAntennaPort").Value = (LteAntennaPort)model.Antenna;
            }
            // Unlike the antenna values above, these two are cast straight from the model's
            // numbers with no definedness check.
            data.SafeGet<IEnumParameter>("DemodLTESyncSigAntennaPort").Value = (LteSyncSigAntennaPort)model.SSTransAntennaPort;
            data.SafeGet<IEnumParameter>("DemodLTEPDSCHCellSpecificRatio").Value = (LtePdschCellSpecificRatio)model.CellSpecificRatio;

            // Downlink and uplink share this helper, which keeps their cyclic prefix and bandwidth
            // handling the same.
            RecallCyclicPrefixAndBandwidth(data, (int)model.CyclicPrefix, (int)model.TransBW);

            // The power boosts are written as doubles into relative amplitude parameters with no
            // scaling.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPSCHScaleFactor").Value = (double)model.PschPower;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTESSCHScaleFactor").Value = (double)model.SschPower;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEDLRSScaleFactor").Value = (double)model.RefSigPower;
        }

        /// <summary>
        /// The cyclic prefix values (2 normal, 3 extended) are those of LteCpLengthMode. The
        /// bandwidth is converted through its integer value as in the carrier recalls above; a
        /// dictionary without the bandwidth parameter keeps its own.
        /// </summary>
        private static void RecallCyclicPrefixAndBandwidth(IDataDictionary data, int cyclicPrefix, int transBW)
        {
            // The cyclic prefix number is cast directly. Its mapping is given in the method
            // summary.
            data.SafeGet<IEnumParameter>("DemodLTECpLengthMode").Value = (LteCpLengthMode)cyclicPrefix;

            IEnumParameter bwParameter = data.SafeGetIfExists<IEnumParameter>("DemodLTEBW");
            BriroDor.Types.LteBWType bw;
            // Same integer-text conversion as in the LTE-Advanced carrier recalls, so the written
            // enum has the same number as transBW.
            if (bwParameter != null && Enum.TryParse<BriroDor.Types.LteBWType>(transBW.ToString(), out bw))
            {
                bwParameter.Value = bw;
            }
        }

        /// <summary>
        /// Recalls an LTE-Advanced basic uplink carrier. The basic uplink recall runs first, so the
        /// auto detect state it sets from WaveGenLength decides whether the PUCCH N3 list is filled
        /// here. The frequency offset and bandwidth then go to the element at
        /// componentCarrierIndex, as in the downlink counterpart.
        /// </summary>
        private static void RecallLteAdvancedBasicUplinkParameters(
                    IDataDictionary data,
                    ILteAdvancedBasicUplinkModel model,
                    int componentCarrierIndex)
        {
            RecallBasicUplinkParameters(data, model);

            IBooleanParameter rbAutoDetectEnabled = data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
            bool isAnyPucchChActive = false;
            // A PUCCH counts as active when it is on and not mapped to a higher layer. These are
            // the same tests the basic uplink uses to decide havePucch.
            for (int ch = 0; ch < model.PhyChInternal.Length; ch++)
            {
                IUplinkPhyChParam phyCh = model.PhyChInternal[ch];
                if (phyCh.State && !phyCh.MapToHigherLayer && phyCh.IsPucch())
                {
                    isAnyPucchChActive = true;
                }
            }
            // RB Auto Detect needs 40 bit for fingerprint(Cell id, AntennaCfg, AntennaIndex, framesStart),
            // but there is no more space for this.
            // Ignore n3, n3MergeMode, pucchN3Cpl if RbAutoDetect is On.
            if (isAnyPucchChActive && rbAutoDetectEnabled.Value == false)
            {
                // N3 is written for the first PUCCH user only. That is the only user the basic
                // uplink recall configures for PUCCH.
                IIntParameter pucchN3 = (IIntParameter)(GetPucchUserParameterArray(data, "_N3"))[0];
                IBooleanParameter pucchN3Cpl = (IBooleanParameter)GetPucchUserParameterArray(data, "_N3Cpl")[0];

                IListParameter pucchN3List = GetPucchSlotListParameter(data, "_N3")[0];
                // The list starts from its default and is overwritten entry by entry, matching the
                // entry order of the PUCCH lists the basic uplink recall builds.
                int[] pucchN3Value = (int[])pucchN3List.DefaultValue.ToArray();
                int count = 0;

                foreach (IUplinkPhyChParam phyCh in model.PhyChInternal)
                {
                    if (phyCh.State && phyCh.IsPucch() && !phyCh.MapToHigherLayer)
                    {
                        List<int> channelNumberList = GetNumberList(phyCh.RbGroups);
                        foreach (int channelNumber in channelNumberList)
                        {
                            IRbParam rb = model.RbgsInternal[channelNumber - 1];
                            string[] rbGroups = MergeNumbers(rb.RbGroup).Split(new char[] { ',' });
                            int rbGroupOffset = int.Parse(rb.RbSlotNumber);
                            // 0:slot 0, 1:slot 1
                            bool isSlot0 = (rbGroupOffset % 2 == 0);
                            foreach (string rbGroup in rbGroups)
                            {
                                int i = count;
                                if (i >= 250)
                                {
                                    break;
                                }
                                // The N3 index comes from the running entry count, halved. In an
                                // even slot, count 2 gives index 1; in an odd slot, count 3 gives
                                // (3 - 1) / 2 = 1. Counts 0 and 1 share index 0 in the same way,
                                // so PucchN3 needs at least half as many elements as there are
                                // entries.
                                int vrb = isSlot0 ? i / 2 : (i - 1) / 2;
                                pucchN3Value[i] = model.PucchN3[vrb];
                                count++;
                            }
                        }
                    }
                }

                // The list is written only when at least one entry was filled. The Cpl flag is
                // then cleared without comparing the entries, so the measurement uses the
                // per-entry N3 values.
                if (count > 0)
                {
                    pucchN3List.Value = new ListValue(pucchN3Value);
                    pucchN3Cpl.Value = false;
                }
            }

            // Same per-carrier handling as the downlink: this carrier's slot in the offset and
            // bandwidth arrays.
            data.SafeGet<IFrequencyParameterArray>("ComponentCarrierFreqOffsetArray")[componentCarrierIndex].Value = model.FreqOffset;

            BriroDor.Types.LteBWType bw;
            if (Enum.TryParse<BriroDor.Types.LteBWType>(((int)model.TransBW).ToString(), out bw))
            {
                data.SafeGet<IEnumParameterArray>("ModeDemodLTEBW")[componentCarrierIndex].Value = bw;
            }
        }

        /// <summary>
        /// Recalls a basic uplink model. It first decides RB auto detection from WaveGenLength and
        /// writes the common settings, then derives the user count from the enabled UL-SCH
        /// channels. Next it fills per-user PUSCH settings and slot lists, then PUCCH settings for
        /// user 0, then SRS settings for user 0. The auto-detect value set at the start is read
        /// again in each later section.
        /// </summary>
        private static void RecallBasicUplinkParameters(IDataDictionary data, IBasicUplinkModel model)
        {
            // Recall param by model

	        IBooleanParameter rbAutoDetectEnabled = data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled");
	        // A zero generation length turns auto detection off, and the slot lists below are
	        // written. Any other length turns it on, and the PUSCH and PUCCH sections then write
	        // only their scalar settings.
	        if ((int)model.WaveGenLength == 0)
	        {
			    rbAutoDetectEnabled.Value = false;
	        }
	        else
	        {
			    rbAutoDetectEnabled.Value = true;
	        }

            RecallUplinkCommonParameters(data, model);

            // Search UL-SCH list and keep enabled channels to the list
            List<ITrChParam> ulSchList = new List<ITrChParam>();
            // Unlike the downlink, no power threshold applies: every enabled channel named
            // "UL-SCH" is a user.
            foreach (var ch in model.TrChInternal)
            {
                if (ch.State && ch.Name == "UL-SCH")
                {
                    ulSchList.Add(ch);
                }
            }

            int puschSubblockNumber = 0;
            bool havePucch = false;
            List<int> activePuschIndex = new List<int>();
            // This pass counts PUSCH subblocks and finds PUCCH. Each RB entry of an active PUSCH
            // adds the number of its comma groups after merging. For example, "2,3" merges to
            // "2-3" and counts 1, while "2,5" counts 2. The 1-based numbers of active PUSCH
            // channels are saved for user 0.
            for (int ch = 0; ch < model.PhyChInternal.Length; ch++)
            {
                IUplinkPhyChParam phyCh = model.PhyChInternal[ch];
                if (phyCh.State && !phyCh.MapToHigherLayer)
                {
                    if (phyCh.IsPusch())
                    {
                        List<int> channelNumberList = GetNumberList(phyCh.RbGroups);
                        foreach (int channelNumber in channelNumberList)
                        {
                            IRbParam rb = model.RbgsInternal[channelNumber - 1];
                            string[] rbGroups = MergeNumbers(rb.RbGroup).Split(new char[] { ',' });
                            puschSubblockNumber += rbGroups.Length;
                        }
                        activePuschIndex.Add(ch + 1);
                    }
                    else if (phyCh.IsPucch())
                    {
                        havePucch = true;
                    }
                }
            }

            int userNumber = ulSchList.Count;
            // With no UL-SCH channel, a single user is created if there is any PUSCH subblock, any
            // PUCCH or SRS turned on. Otherwise the method returns before writing the user count,
            // PUCCH or SRS settings, so those keep their previous values.
            if (userNumber == 0)
            {
                //Find PUSCH channels with resource blocks
                if (puschSubblockNumber > 0 ||
                    havePucch ||
                    model.SRState == true)
                {
                    // if should configure test signal create user with empty state
                    userNumber = 1;
                }
                else
                {
                    return;
                }

                if (puschSubblockNumber > 0)
                {
                    // The null placeholder gives the PUSCH loop one pass, in which user 0 gets an
                    // empty channel list plus the saved active PUSCH channels. If only PUCCH or
                    // SRS is present, no placeholder is added and the PUSCH loop does not run.
                    ulSchList.Add(null); // dummy
                }
            }

            data.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value = userNumber;

            IIntParameterArray cellIdArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_CellID");
            IIntParameterArray rntiArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_RNTI");
            IBooleanParameterArray groupHopArray = (IBooleanParameterArray)GetUplinkUserParameterArray(data, "_GroupHop");
            IBooleanParameterArray seqHopArray = (IBooleanParameterArray)GetUplinkUserParameterArray(data, "_SeqHop");

            // Every user gets the same cell ID, RNTI and hopping flags, since the model holds them
            // once.
            for (int usrIdx = 0; usrIdx < userNumber; usrIdx++)
            {
                cellIdArray[usrIdx].Value = model.CellID;
                rntiArray[usrIdx].Value = (int)model.RNTI;
                groupHopArray[usrIdx].Value = model.GetGroupHopping();
                seqHopArray[usrIdx].Value = model.GetSequenceHopping();
            }

            ////////////////////////////////////////////////////////////////////////////////
            // PUSCH pararameters
            ////////////////////////////////////////////////////////////////////////////////

            IParameterArray incPuschArray = GetUplinkUserParameterArray(data, "_PUSCH_Include");
            IParameterArray incDmrsArray = GetUplinkUserParameterArray(data, "_PUSCH_IncludeDmrs");

            IBooleanParameterArray PuschIncActArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_Active");
            IBooleanParameterArray autoSyncArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_AutoSync");
            IBooleanParameterArray useChParamsArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_UseChParams");
            IIntParameterArray nDmrs1Array = (IIntParameterArray)GetPuschUserParameterArray(data, "_nDMRS1");
            IIntParameterArray nDmrs2Array = (IIntParameterArray)GetPuschUserParameterArray(data, "_nDMRS2");
            IIntParameterArray deltaSSArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_Delta_ss");

            IIntParameterArray rbStartArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_RbStart");
            IBooleanParameterArray rbStartCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_RbStartCpl");
            IIntParameterArray rbEndArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_RbEnd");
            IBooleanParameterArray rbEndCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_RbEndCpl");

            IParameterArray modTypeArray = GetPuschUserParameterArray(data, "_ModType");
            IBooleanParameterArray modTypeCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_ModTypeCpl");
            IIntParameterArray dmrsAlphaArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_DmrsAlpha");
            IBooleanParameterArray dmrsAlphaCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_DmrsAlphaCpl");
            IIntParameterArray dmrsGroupArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_DmrsGroup");
            IBooleanParameterArray dmrsGroupCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_DmrsGroupCpl");
            IRelativeAmplitudeParameterArray dmrsPowerArray = (IRelativeAmplitudeParameterArray)GetPuschUserParameterArray(data, "_DmrsPower");
            IBooleanParameterArray dmrsPowerCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_DmrsPowerCpl");
            IIntParameterArray dmrsSeqArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_DmrsSeq");
            IBooleanParameterArray dmrsSeqCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_DmrsSeqCpl");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetPuschUserParameterArray(data, "_Boost");
            IBooleanParameterArray boostCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_BoostCpl");
            IParameterArray mirroringArray = GetPuschUserParameterArray(data, "_Mirroring");
            IBooleanParameterArray mirroringCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_MirroringCpl");
            IParameterArray condFreqHopArray = GetPuschUserParameterArray(data, "_FreqHopping");
            IIntParameterArray freqHopOffArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_FreqHopOffset");
            IIntParameterArray freqHopNsbArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_FreqHopNsb");
            IIntParameterArray userCount = (IIntParameterArray)GetPuschUserParameterArray(data, "_Count");

            IListParameterArray rbStartList = GetPuschSlotListParameter(data, "_RbStart");
            IListParameterArray rbEndList = GetPuschSlotListParameter(data, "_RbEnd");
            IListParameterArray slotStartList = GetPuschSlotListParameter(data, "_SlotStart");
            IListParameterArray modTypeList = GetPuschSlotListParameter(data, "_ModType");
            IListParameterArray boostList = GetPuschSlotListParameter(data, "_Boost");
            IListParameterArray dmrsGroupList = GetPuschSlotListParameter(data, "_DmrsGroup");
            IListParameterArray dmrsSeqList = GetPuschSlotListParameter(data, "_DmrsSeq");
            IListParameterArray dmrsAlphaList = GetPuschSlotListParameter(data, "_DmrsAlpha");
            IListParameterArray dmrsPowerList = GetPuschSlotListParameter(data, "_DmrsPower");
            IListParameterArray mirroringList = GetPuschSlotListParameter(data, "_Mirroring");

            // PUSCH users follow the UL-SCH list, capped at 50 entries.
            for (int usrIdx = 0; usrIdx < ulSchList.Count; usrIdx++)
            {
                int index = usrIdx;
                if (index >= 50)
                {
                    break;
                }

                PuschIncActArray[index].Value = true;
                autoSyncArray[index].Value = true;
                useChParamsArray[index].Value = model.PuschAutoCalc;
                nDmrs1Array[index].Value = (int)model.PuschDMRS1;
                deltaSSArray[index].Value = (int)model.PuschDeltaSS;
                // The DMRS and delta-ss values are model-wide, so every user gets the same ones.
                nDmrs2Array[index].Value = model.PuschDMRS2Internal;

                // With hopping off in the model, only the hopping mode is written. The offset and
                // subband count keep their previous values.
                if (model.PuschFreqHopping)
                {
                    condFreqHopArray[index].Value = model.GetPuschFreqHopping();
                    freqHopOffArray[index].Value = (int)model.PuschHoppingOffset;
                    freqHopNsbArray[index].Value = (int)model.PuschNumOfSubBands;
                }
                else
                {
                    condFreqHopArray[index].Value = LtePUSCHFreqHopping.PUSCHFreqHoppingOff;
                }

				// no need to recall slot-time list when there is RB Auto Detect enabled
				if (rbAutoDetectEnabled.Value == true)
				{
					// This break leaves the whole user loop, not just this user. With auto
					// detection on, only user 0 gets the scalar settings above.
					break;
				}

                List<int> channelNumberList;
                if (ulSchList[index] == null)
                {
                    channelNumberList = new List<int>();
                }
                else
                {
                    channelNumberList = GetNumberList(ulSchList[index].PhyChannels);
                }

                // User 0 also gets every active PUSCH channel found earlier. Its own channels may
                // appear twice, but the slot check below keeps one entry per slot.
                if (usrIdx == 0 && puschSubblockNumber > 0)
                {
                    channelNumberList.AddRange(activePuschIndex);
                }

                // Slot numbers already filled are skipped. All comma groups and repeated channels
                // in a slot give the same VRB-based values, so each slot produces a single entry.
                List<int> slotNumberList = new List<int>();
                int[] rbStartValue = (int[])rbStartList[index].DefaultValue.ToArray();
                int[] rbEndValue = (int[])rbEndList[index].DefaultValue.ToArray();
                int[] slotStartValue = (int[])slotStartList[index].DefaultValue.ToArray();
                Array modTypeValue = (Array)modTypeList[index].DefaultValue.ToArray();
                double[] boostValue = (double[])boostList[index].DefaultValue.ToArray();
                int[] dmrsGroupValue = (int[])dmrsGroupList[index].DefaultValue.ToArray();
                int[] dmrsSeqValue = (int[])dmrsSeqList[index].DefaultValue.ToArray();
                int[] dmrsAlphaValue = (int[])dmrsAlphaList[index].DefaultValue.ToArray();
                double[] dmrsPowerValue = (double[])dmrsPowerList[index].DefaultValue.ToArray();
                LteCurrentTxNbType[] mirroringValue = (LteCurrentTxNbType[])mirroringList[index].DefaultValue.ToArray();

                int slotIndex = 0;
                foreach (int channelNumber in channelNumberList)
                {
                    IUplinkPhyChParam phyCh = model.PhyChInternal[channelNumber - 1];
                    if (phyCh.State && phyCh.IsPusch())
                    {
                        double boost = phyCh.Power;
                        double dmrsBoost = phyCh.DmrsPower;

                        int dmrsGroupSlot0Index = (int)phyCh.DmrsGroupIndexForSlot0;
                        int dmrsGroupSlot1Index = (int)phyCh.DmrsGroupIndexForSlot1;
                        int dmrsSeqSlot0Index = (int)phyCh.DmrsSeqIndexForSlot0;
                        int dmrsSeqSlot1Index = (int)phyCh.DmrsSeqIndexForSlot1;
                        int dmrsCyclicShiftSlot0Index = (int)phyCh.DmrsCyclicShiftFor1stSlot;
                        int dmrsCyclicShiftSlot1Index = (int)phyCh.DmrsCyclicShiftFor2ndSlot;

                        List<int> rbGroupList = GetNumberList(phyCh.RbGroups);
                        foreach (int rbGroup in rbGroupList)
                        {
                            IRbParam rb = model.RbgsInternal[rbGroup - 1];
                            string[] actualRbGroups = MergeNumbers(rb.RbGroup).Split(new char[] { ',' });
                            foreach (string actualRbGroup in actualRbGroups)
                            {
                                int i = slotIndex;
                                if (i >= 250)
                                {
                                    break;
                                }

                                // An even slot number is the first slot of its subframe and an odd
                                // one the second. That choice selects which of the per-slot DMRS
                                // and VRB values are used.
                                int rbGroupOffset = int.Parse(rb.RbSlotNumber);
                                // 0:slot 0, 1:slot 1
                                bool isSlot0 = (rbGroupOffset % 2 == 0);

                                if (!slotNumberList.Contains(rbGroupOffset))
                                {
                                    slotNumberList.Add(rbGroupOffset);
                                    int rbgOffset;
                                    if (rbGroupOffset % 2 == 0)
                                    {
                                        rbgOffset = (int)phyCh.VRBOffsetFor1stSlot;
                                    }
                                    else
                                    {
                                        rbgOffset = (int)phyCh.VRBOffsetFor2ndSlot;
                                    }
                                    // The RB range comes from the channel's VRB offset and size,
                                    // not from the RB group text. Offset 5 with size 10 gives RBs
                                    // 5 to 14.
                                    int actualRbGroupEnd = rbgOffset + (int)phyCh.VRBSize - 1;
                                    LteCurrentTxNbType currTxNb = LteCurrentTxNbType.Even;

                                    // Mirroring is read from the model only when hopping is on,
                                    // using the mode written above for this user. The subframe
                                    // index is slot / 2: slots 6 and 7 both read element 3.
                                    // Otherwise, or when the array is null, Even is used.
                                    if ((LtePUSCHFreqHopping)(condFreqHopArray[index].Value) != LtePUSCHFreqHopping.PUSCHFreqHoppingOff)
                                    {
                                        var currTxNbArray = model.PuschCurrentTxNb;
                                        if (currTxNbArray != null)
                                        {
                                            int slotNumId;
                                            if (isSlot0)
                                            {
                                                slotNumId = rbGroupOffset / 2;
                                            }
                                            else
                                            {
                                                slotNumId = (rbGroupOffset - 1) / 2;
                                            }
                                            currTxNb = (LteCurrentTxNbType)currTxNbArray[slotNumId];
                                        }
                                    }

                                    rbStartValue[i] = rbgOffset;
                                    rbEndValue[i] = actualRbGroupEnd;
                                    slotStartValue[i] = rbGroupOffset;
                                    SetEnumValueToArray(modTypeValue, rb.GetModType(), i);

                                    boostValue[i] = boost;
                                    dmrsGroupValue[i] = isSlot0 ? dmrsGroupSlot0Index : dmrsGroupSlot1Index;
                                    dmrsSeqValue[i] = isSlot0 ? dmrsSeqSlot0Index : dmrsSeqSlot1Index;
                                    dmrsAlphaValue[i] = isSlot0 ? dmrsCyclicShiftSlot0Index : dmrsCyclicShiftSlot1Index;
                                    dmrsPowerValue[i] = dmrsBoost;
                                    mirroringValue[i] = currTxNb;

                                    slotIndex++;
                                }
                            }
                        }
                    }
                }

                // The count is written even when it is zero. In that case the include state,
                // scalar values and lists below keep their previous values.
                userCount[index].Value = slotIndex;
                if (slotIndex > 0)
                {
                    int rbStart = rbStartValue[0];
                    int rbEnd = rbEndValue[0];
                    int modType = (int)modTypeValue.GetValue(0);
                    double boost = boostValue[0];
                    int dmrsGroup = dmrsGroupValue[0];
                    int dmrsSeq = dmrsSeqValue[0];
                    int dmrsAlpha = dmrsAlphaValue[0];
                    double dmrsPower = dmrsPowerValue[0];
                    LteCurrentTxNbType mirroring = mirroringValue[0];
                    // Only user 0 is included in PUSCH and DMRS, while later users are set to
                    // Exclude. The first entry's values become each user's scalars, and the loop
                    // below clears any Cpl flag whose value changes between entries.
                    LteInclude includeFlag = (index == 0) ? LteInclude.Include : LteInclude.Exclude;
                    incPuschArray[index].Value = includeFlag;
                    incDmrsArray[index].Value = includeFlag;

                    rbStartArray[index].Value = rbStart;
                    rbStartCplArray[index].Value = true;
                    rbEndArray[index].Value = rbEnd;
                    rbEndCplArray[index].Value = true;

                    modTypeArray[index].Value = modType;
                    modTypeCplArray[index].Value = true;

                    dmrsAlphaArray[index].Value = dmrsAlpha;
                    dmrsAlphaCplArray[index].Value = true;

                    dmrsGroupArray[index].Value = dmrsGroup;
                    dmrsGroupCplArray[index].Value = true;

                    dmrsPowerArray[index].Value = dmrsPower;
                    dmrsPowerCplArray[index].Value = true;

                    dmrsSeqArray[index].Value = dmrsSeq;
                    dmrsSeqCplArray[index].Value = true;

                    boostArray[index].Value = boost;
                    boostCplArray[index].Value = true;

                    mirroringArray[index].Value = mirroring;
                    mirroringCplArray[index].Value = true;

                    rbStartList[index].Value = new ListValue(rbStartValue);
                    rbEndList[index].Value = new ListValue(rbEndValue);
                    slotStartList[index].Value = new ListValue(slotStartValue);
                    modTypeList[index].Value = new ListValue(modTypeValue);
                    boostList[index].Value = new ListValue(boostValue);
                    dmrsGroupList[index].Value = new ListValue(dmrsGroupValue);
                    dmrsSeqList[index].Value = new ListValue(dmrsSeqValue);
                    dmrsAlphaList[index].Value = new ListValue(dmrsAlphaValue);
                    dmrsPowerList[index].Value = new ListValue(dmrsPowerValue);
                    mirroringList[index].Value = new ListValue(mirroringValue);

                    for (int slotUseIdx = 1; slotUseIdx < slotIndex; slotUseIdx++)
                    {
                        if (rbStartValue[slotUseIdx] != rbStart)
                        {
                            rbStartCplArray[index].Value = false;
                        }
                        if (rbEndValue[slotUseIdx] != rbEnd)
                        {
                            rbEndCplArray[index].Value = false;
                        }
                        if ((int)modTypeValue.GetValue(slotUseIdx) != modType)
                        {
                            modTypeCplArray[index].Value = false;
                        }
                        if (boostValue[slotUseIdx] != boost)
                        {
                            boostCplArray[index].Value = false;
                        }
                        if (dmrsGroupValue[slotUseIdx] != dmrsGroup)
                        {
                            dmrsGroupCplArray[index].Value = false;
                        }
                        if (dmrsSeqValue[slotUseIdx] != dmrsSeq)
                        {
                            dmrsSeqCplArray[index].Value = false;
                        }
                        if (dmrsAlphaValue[slotUseIdx] != dmrsAlpha)
                        {
                            dmrsAlphaCplArray[index].Value = false;
                        }
                        if (dmrsPowerValue[slotUseIdx] != dmrsPower)
                        {
                            dmrsPowerCplArray[index].Value = false;
                        }
                        if (mirroringValue[slotUseIdx] != mirroring)
                        {
                            mirroringCplArray[index].Value = false;
                        }
                    }
                }
            }

            ////////////////////////////////////////////////////////////////////////////////
            // PUCCH pararameters
            ////////////////////////////////////////////////////////////////////////////////

            IBooleanParameterArray PucchIncActArray = (IBooleanParameterArray)GetPucchUserParameterArray(data, "_Active");

            if (havePucch)
            {
                // PUCCH is configured for user 0 only. These scalar settings are written whether
                // or not auto detection is on.
                PucchIncActArray[0].Value = true;
                ((IBooleanParameter)GetPucchUserParameterArray(data, "_AutoSync")[0]).Value = true;
                ((IBooleanParameter)GetPucchUserParameterArray(data, "_UseChParams")[0]).Value = model.PucchAutoCalc;
                ((IIntParameter)GetPucchUserParameterArray(data, "_N_RB2")[0]).Value = (int)model.PucchN_RB;
                ((IIntParameter)GetPucchUserParameterArray(data, "_N_CS1")[0]).Value = (int)model.PucchN_CS;
                ((IIntParameter)GetPucchUserParameterArray(data, "_N1")[0]).Value = (int)model.PucchN1;
                ((IIntParameter)GetPucchUserParameterArray(data, "_N2")[0]).Value = (int)model.PucchN2;
                ((IIntParameter)GetPucchUserParameterArray(data, "_Delta_shift")[0]).Value = (int)model.PucchDeltaShift;

                // RB Auto Detect needs 40 bit for fingerprint(Cell id, AntennaCfg, AntennaIndex, framesStart),
                // but there is no more space for this.
                // Ignore n3, alpha, dmrsGroup, dmrsSeq, dmrsPower, pucchFmt, os, boost, rbStart, slotStart if RbAutoDetect is On.
                if (rbAutoDetectEnabled.Value == false)
                {
                    IParameter pucchIncludeValue = GetUplinkUserParameterArray(data, "_PUCCH_Include")[0];
                    IParameter pucchIncludeDmrsValue = GetUplinkUserParameterArray(data, "_PUCCH_IncludeDmrs")[0];
                    IIntParameter alphaValue = (IIntParameter)GetPucchUserParameterArray(data, "_Alpha")[0];
                    IBooleanParameter alphaCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_AlphaCpl")[0];
                    IIntParameter dmrsGroupValue = (IIntParameter)GetPucchUserParameterArray(data, "_DmrsGroup")[0];
                    IBooleanParameter dmrsGroupCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_DmrsGroupCpl")[0];
                    IRelativeAmplitudeParameter dmrsPowerValue = (IRelativeAmplitudeParameter)GetPucchUserParameterArray(data, "_DmrsPower")[0];
                    IBooleanParameter dmrsPowerCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_DmrsPowerCpl")[0];
                    IParameter pucchFmtValue = GetPucchUserParameterArray(data, "_PucchFormat")[0];
                    // The current value type of the format parameter decides which format enum the
                    // list uses. A value of LteFormatType selects that type, and anything else
                    // selects LteAFormatType.
                    bool isModeA = true;
                    if (pucchFmtValue.Value is LteFormatType)
                    {
                        isModeA = false;
                    }
                    IBooleanParameter pucchFmtCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_PucchFormatCpl")[0];
                    IParameter osValue = GetPucchUserParameterArray(data, "_Os")[0];
                    IBooleanParameter osCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_OsCpl")[0];
                    IRelativeAmplitudeParameter boostValue = (IRelativeAmplitudeParameter)GetPucchUserParameterArray(data, "_Boost")[0];
                    IBooleanParameter boostCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_BoostCpl")[0];
                    IIntParameter rbStartValue = (IIntParameter)GetPucchUserParameterArray(data, "_RbStart")[0];
                    IBooleanParameter rbStartCplValue = (IBooleanParameter)GetPucchUserParameterArray(data, "_RbStartCpl")[0];
                    IIntParameter userCountValue = (IIntParameter)GetPucchUserParameterArray(data, "_Count")[0];

                    IListParameter pucchRbStartList = GetPucchSlotListParameter(data, "_RbStart")[0];
                    IListParameter pucchSlotStartList = GetPucchSlotListParameter(data, "_SlotStart")[0];
                    IListParameter formatList = GetPucchSlotListParameter(data, "_PucchFormat")[0];
                    IListParameter alphaList = GetPucchSlotListParameter(data, "_Alpha")[0];
                    IListParameter osList = GetPucchSlotListParameter(data, "_Os")[0];
                    IListParameter pucchBoostList = GetPucchSlotListParameter(data, "_Boost")[0];
                    IListParameter pucchDmrsGroupList = GetPucchSlotListParameter(data, "_DmrsGroup")[0];
                    IListParameter pucchDmrsPowerList = GetPucchSlotListParameter(data, "_DmrsPower")[0];

                    int[] rbStartValues = (int[])pucchRbStartList.DefaultValue.ToArray();
                    int[] slotStartValues = (int[])pucchSlotStartList.DefaultValue.ToArray();
                    LteAFormatType[] formatAValues = null;
                    LteFormatType[] formatValues = null;
                    if (isModeA)
                    {
                        formatAValues = (LteAFormatType[])formatList.DefaultValue.ToArray();
                    }
                    else
                    {
                        formatValues = (LteFormatType[])formatList.DefaultValue.ToArray();
                    }
                    int[] alphaValues = (int[])alphaList.DefaultValue.ToArray();
                    LteOsIndexType[] osValues = (LteOsIndexType[])osList.DefaultValue.ToArray();
                    double[] boostValues = (double[])pucchBoostList.DefaultValue.ToArray();
                    int[] dmrsGroupValues = (int[])pucchDmrsGroupList.DefaultValue.ToArray();
                    double[] dmrsPowerValues = (double[])pucchDmrsPowerList.DefaultValue.ToArray();

                    int count = 0;
                    foreach (IUplinkPhyChParam phyCh in model.PhyChInternal)
                    {
                        if (phyCh.State && phyCh.IsPucch() && !phyCh.MapToHigherLayer)
                        {
                            double boost = phyCh.Power;
                            double dmrsBoost = phyCh.DmrsPower;

                            // The channel's format number is cast to LteFormatType and, in mode A,
                            // on to LteAFormatType. The numeric value carries over between the
                            // two.
                            LteFormatType formatType = (LteFormatType)phyCh.Format;
                            int dmrsGroup0Index = (int)phyCh.GroupIndexFor1stSlot;
                            int dmrsGroup1Index = (int)phyCh.GroupIndexFor2ndSlot;
                            int otho0Index = (int)phyCh.OthogonalIndexFor1stSlot;
                            int otho1Index = (int)phyCh.OthogonalIndexFor2ndSlot;
                            int dmrs0CS = (int)phyCh.CyclicShiftFor1stSlot;
                            int dmrs1CS = (int)phyCh.CyclicShiftFor2ndSlot;

                            List<int> channelNumberList = GetNumberList(phyCh.RbGroups);
                            foreach (int channelNumber in channelNumberList)
                            {
                                IRbParam rb = model.RbgsInternal[channelNumber - 1];
                                string[] rbGroups = MergeNumbers(rb.RbGroup).Split(new char[] { ',' });
                                int rbGroupOffset = int.Parse(rb.RbSlotNumber);
                                // 0:slot 0, 1:slot 1
                                bool isSlot0 = (rbGroupOffset % 2 == 0);
                                foreach (string rbGroup in rbGroups)
                                {
                                    int i = count;
                                    if (i >= 250)
                                    {
                                        break;
                                    }

                                    // The RB start is parsed from the comma group itself, and the
                                    // slot start is the RB entry's slot number.
                                    rbStartValues[i] = int.Parse(rbGroup);
                                    slotStartValues[i] = rbGroupOffset;

                                    if (isModeA)
                                    {
                                        formatAValues[i] = (LteAFormatType)formatType;
                                    }
                                    else
                                    {
                                        formatValues[i] = formatType;
                                    }
                                    alphaValues[i] = isSlot0 ? dmrs0CS : dmrs1CS;
                                    // The model's orthogonal index is shifted by one for the enum,
                                    // so index 0 is stored as enum value 1.
                                    osValues[i] = (LteOsIndexType)((isSlot0 ? otho0Index : otho1Index) + 1);
                                    boostValues[i] = boost;
                                    dmrsGroupValues[i] = isSlot0 ? dmrsGroup0Index : dmrsGroup1Index;
                                    dmrsPowerValues[i] = dmrsBoost;

                                    count++;
                                }
                            }
                        }
                    }

                    // The count is always written. The include states, scalars and lists are
                    // written only when there is at least one entry, and the first entry seeds
                    // each Cpl comparison as in the PUSCH section.
                    userCountValue.Value = count;
                    if (count > 0)
                    {
                        int alphaUpper = alphaValues[0];
                        int dmrsGroupUpper = dmrsGroupValues[0];
                        double dmrsPowerUpper = dmrsPowerValues[0];
                        LteFormatType formatTypeUpper = LteFormatType.Type1;
                        LteAFormatType formatATypeUpper = LteAFormatType.Type1;
                        if (isModeA)
                        {
                            formatATypeUpper = formatAValues[0];
                        }
                        else
                        {
                            formatTypeUpper = formatValues[0];
                        }
                        LteOsIndexType osUpper = osValues[0];
                        double boostUpper = boostValues[0];
                        int rbStartUpper = rbStartValues[0];

                        pucchIncludeValue.Value = LteInclude.Include;
                        pucchIncludeDmrsValue.Value = LteInclude.Include;
                        alphaValue.Value = alphaUpper;
                        alphaCplValue.Value = true;
                        dmrsGroupValue.Value = dmrsGroupUpper;
                        dmrsGroupCplValue.Value = true;
                        dmrsPowerValue.Value = dmrsPowerUpper;
                        dmrsPowerCplValue.Value = true;
                        if (isModeA)
                        {
                            pucchFmtValue.Value = formatATypeUpper;
                        }
                        else
                        {
                            pucchFmtValue.Value = formatTypeUpper;
                        }
                        pucchFmtCplValue.Value = true;
                        osValue.Value = osUpper;
                        osCplValue.Value = true;
                        boostValue.Value = boostUpper;
                        boostCplValue.Value = true;
                        rbStartValue.Value = rbStartUpper;
                        rbStartCplValue.Value = true;

                        pucchRbStartList.Value = new ListValue(rbStartValues);
                        pucchSlotStartList.Value = new ListValue(slotStartValues);
                        if (isModeA)
                        {
                            formatList.Value = new ListValue(formatAValues);
                        }
                        else
                        {
                            formatList.Value = new ListValue(formatValues);
                        }
                        alphaList.Value = new ListValue(alphaValues);
                        osList.Value = new ListValue(osValues);
                        pucchBoostList.Value = new ListValue(boostValues);
                        pucchDmrsGroupList.Value = new ListValue(dmrsGroupValues);
                        pucchDmrsPowerList.Value = new ListValue(dmrsPowerValues);

                        for (int phIdx = 1; phIdx < count; phIdx++)
                        {
                            if (alphaValues[phIdx] != alphaUpper)
                            {
                                alphaCplValue.Value = false;
                            }
                            if (dmrsGroupValues[phIdx] != dmrsGroupUpper)
                            {
                                dmrsGroupCplValue.Value = false;
                            }
                            if (dmrsPowerValues[phIdx] != dmrsPowerUpper)
                            {
                                dmrsPowerCplValue.Value = false;
                            }
                            if (isModeA)
                            {
                                if (formatAValues[phIdx] != formatATypeUpper)
                                {
                                    pucchFmtCplValue.Value = false;
                                }
                            }
                            else
                            {
                                if (formatValues[phIdx] != formatTypeUpper)
                                {
                                    pucchFmtCplValue.Value = false;
                                }
                            }

                            if (osValues[phIdx] != osUpper)
                            {
                                osCplValue.Value = false;
                            }
                            if (boostValues[phIdx] != boostUpper)
                            {
                                boostCplValue.Value = false;
                            }
                            if (rbStartValues[phIdx] != rbStartUpper)
                            {
                                rbStartCplValue.Value = false;
                            }
                        }
                    }
                }
            }
            else
            {
                // Without an active PUCCH, only the active flag is cleared. The other PUCCH
                // settings keep their previous values.
                PucchIncActArray[0].Value = false;
            }

            ////////////////////////////////////////////////////////////////////////////////
            // SRS pararameters
            ////////////////////////////////////////////////////////////////////////////////

            IBooleanParameterArray SrsIncActArray = (IBooleanParameterArray)GetSrsUserParameterArray(data, "_Active");
            // SRS is configured for user 0 only, and all settings come straight from the model's
            // SR values. With SRS off, only the active flag is cleared.
            if (model.SRState)
            {
                SrsIncActArray[0].Value = true;
                GetSrsUserParameterArray(data, "_Include")[0].Value = LteInclude.Include;
                ((IBooleanParameter)GetSrsUserParameterArray(data, "_AutoSync")[0]).Value = true;
                ((IIntParameter)GetSrsUserParameterArray(data, "_CyclicShift")[0]).Value = (int)model.SRCyclicShift;
                ((IIntParameter)GetSrsUserParameterArray(data, "_BW")[0]).Value = (int)model.SRBandwidth;
                ((IIntParameter)GetSrsUserParameterArray(data, "_HoppingBW")[0]).Value = (int)model.SRHoppingBW;
                ((IIntParameter)GetSrsUserParameterArray(data, "_SubframeConfig")[0]).Value = (int)model.SRSubframeConfiguration;
                ((IDoubleParameter)GetSrsUserParameterArray(data, "_Boost")[0]).Value = model.SRPower;
                ((IIntParameter)GetSrsUserParameterArray(data, "_BWConfig")[0]).Value = (int)model.SRBWConfiguration;
                ((IIntParameter)GetSrsUserParameterArray(data, "_SubcarOffset")[0]).Value = (int)model.SRTransmissionComb;
                ((IIntParameter)GetSrsUserParameterArray(data, "_ConfigIdx")[0]).Value = (int)model.SRConfigurationIndex;
                ((IIntParameter)GetSrsUserParameterArray(data, "_FreqDomainPos")[0]).Value = (int)model.SRFreqDomainPos;
            }
            else
            {
                SrsIncActArray[0].Value = false;
            }
        }

        /// <summary>
        /// Recalls an advanced uplink model through the single auto-detect user, with RB auto
        /// detection always turned on. PUSCH, PUCCH and SRS are each written only when turned on in
        /// the model. The PUSCH and PUCCH channel power is used as both the channel boost and the
        /// DMRS power.
        /// </summary>
        private static void RecallAdvancedUplinkParameters(IDataDictionary data, IAdvancedUplinkModel model)
        {
            // Recall param by model
            RecallUplinkCommonParameters(data, model);

            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;

            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_CellID").Value = model.CellID;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_RNTI").Value = (int)model.RNTI;
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_GroupHop").Value = model.GetGroupHopping();
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SeqHop").Value = model.GetSequenceHopping();

            if (model.UlSchInternal.State)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PuschAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_Boost").Value = model.UlSchInternal.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsPower").Value = model.UlSchInternal.Power;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_UseChParams").Value = model.PuschAutoCalc;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS1").Value = (int)model.PuschDMRS1;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_Delta_ss").Value = (int)model.PuschDeltaSS;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = false;
            }

            if (model.PucchInternal.State)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PucchAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_Boost").Value = model.PucchInternal.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_DmrsPower").Value = model.PucchInternal.Power;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams").Value = model.PucchAutoCalc;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_RB2").Value = (int)model.PucchN_RB;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_CS1").Value = (int)model.PucchN_CS;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N2").Value = (int)model.PucchN2;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_Delta_shift").Value = (int)model.PucchDeltaShift;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = false;
            }

            if (model.SRState)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active").Value = true;
                data.SafeGet<IEnumParameter>("SrsAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_SRS_Boost").Value = model.SRPower;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_CyclicShift").Value = (int)model.SRCyclicShift;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BW").Value = (int)model.SRBandwidth;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BWConfig").Value = (int)model.SRBWConfiguration;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_HoppingBW").Value = (int)model.SRHoppingBW;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubframeConfig").Value = (int)model.SRSubframeConfiguration;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubcarOffset").Value = (int)model.SRTransmissionComb;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_ConfigIdx").Value = (int)model.SRConfigurationIndex;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_FreqDomainPos").Value = (int)model.SRFreqDomainPos;
            }
        }

        /// <summary>
        /// Fills in the uplink settings that every uplink model holds: the half subcarrier shift,
        /// the PUSCH DFT swap, the cyclic prefix and the bandwidth. The cell ID, RNTI and hopping
        /// go with each user and are written by the callers.
        /// </summary>
        private static void RecallUplinkCommonParameters(IDataDictionary data, IUplinkModel model)
        {
            // The half subcarrier shift and DFT swap are copied as flags, before the shared cyclic
            // prefix and bandwidth helper runs.
            data.SafeGet<IBooleanParameter>("DemodLTEULHalfSubcarShift").Value = model.HalfSubcarrierShiftState;
            data.SafeGet<IBooleanParameter>("DemodLTEPuschDftSwap").Value = model.PuschDFTswap;

            RecallCyclicPrefixAndBandwidth(data, (int)model.CyclicPrefix, (int)model.TransBW);
        }
        #endregion

        #region Helper
        /// <summary>
        /// Expands the file's range text into a list of numbers. For example, "1-3,5" gives
        /// [1,2,3,5], and "5-3" adds nothing because the range runs backwards. A group with more
        /// than one dash uses its first two parts. Empty or non-numeric text makes int.Parse throw
        /// FormatException.
        /// </summary>
        private static List<int> GetNumberList(string scpFormat)
        {
            List<int> numbers = new List<int>();
            string[] numberGroups = scpFormat.Split(new char[] { ',' });
            foreach (string numberGroup in numberGroups)
            {
                string[] splitedNumbers = numberGroup.Split(new char[] { '-' });
                if (splitedNumbers.Length > 1)
                {
                    int min = int.Parse(splitedNumbers[0]);
                    int max = int.Parse(splitedNumbers[1]);
                    for (int i = min; i <= max; i++)
                    {
                        numbers.Add(i);
                    }
                }
                else
                {
                    numbers.Add(int.Parse(numberGroup));
                }
            }
            return numbers;
        }

        /// <summary>
        /// Rewrites exactly two consecutive numbers as a range: "3,4" becomes "3-4". Anything else
        /// is returned unchanged, such as "4,3", "3,5", "3,4,5" or text that already has a dash.
        /// Callers split the result on commas to get RB ranges.
        /// </summary>
        private static string MergeNumbers(string commaSepartedNumbers)
        {
            string[] numbers = commaSepartedNumbers.Split(new char[] { ',' });
            if (numbers.Length == 2 && !commaSepartedNumbers.Contains('-'))
            {
                int first = int.Parse(numbers[0]);
                int second = int.Parse(numbers[1]);
                if (second == first + 1)
                {
                    return numbers[0] + '-' + numbers[1];
                }
            }
            return commaSepartedNumbers;
        }

        protected static IMessageService GetMessageService()
        {
            // Resolves IMessageService from InstrumentServiceProvider.
            return InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Converts an integer to the array's element enum type with Enum.ToObject before storing
        /// it. This lets the same code fill lists whose enum type differs by dictionary. A value
        /// with no named member is still stored.
        /// </summary>
        private static void SetEnumValueToArray(Array array, int value, int index)
        {
            Type et = array.GetType().GetElementType();
            array.SetValue(Enum.ToObject(et, value), index);
        }

        /// <summary>
        /// The direction flag passed on to NameStringLte.GetArrayKey is what separates downlink
        /// user keys from uplink ones.
        /// </summary>
        private static IParameterArray GetDownlinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, true);
        }

        private static IParameterArray GetUplinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, false);
        }

        /// <summary>
        /// The channel wrappers prefix the key, so "_RbStart" becomes "_PUSCH_RbStart",
        /// "_PUCCH_RbStart" or "_SRS_RbStart" before the uplink key is built.
        /// </summary>
        private static IParameterArray GetPuschUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_PUSCH" + key, false);
        }

        private static IParameterArray GetPucchUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_PUCCH" + key, false);
        }

        private static IParameterArray GetSrsUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_SRS" + key, false);
        }

        private static IParameterArray GetUserParameterArray(IDataDictionary data, string key, bool isDownlink)
        {
            // All per-user arrays are fetched through NameStringLte.GetArrayKey, and callers cast
            // the result to the concrete array type they expect.
            return data.SafeGet<IParameterArray>(NameStringLte.GetArrayKey(key, isDownlink));
        }

        private static IListParameterArray GetAllocListParameter(IDataDictionary data, string key)
        {
            // Used for the downlink allocation lists. The uplink slot lists below go through
            // GetSlotListArrayKey with a channel prefix instead.
            return data.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey(key));
        }

        private static IListParameterArray GetPuschSlotListParameter(IDataDictionary data, string key)
        {
            // The PUSCH and PUCCH slot lists share GetSlotListArrayKey and differ only in the
            // prefix added to the key.
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUSCH" + key));
        }

        private static IListParameterArray GetPucchSlotListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUCCH" + key));
        }
        #endregion
    }
}
