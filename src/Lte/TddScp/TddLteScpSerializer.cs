/*
 * Reads LTE TDD setup files (.scp), which are XML, and copies their carrier settings into
 * measurement parameters. Deserialize checks the application name, picks a repository class, a
 * model kind (0 basic, 1 advanced, 2 PRACH) and a version from the radio format, deserializes the
 * repository text embedded in the carrier node, and derives link type, centre frequency and
 * amplitude. lteADeserialize makes the same choice for two aggregation formats, reading from a
 * document it is given. RecallData takes a returned repository with its kind and version and
 * writes it into an IDataDictionary, reading the link type already set there. The static
 * _maxNumAllocations caps every list these recalls fill.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using BriroDor.InstInterfaces;
using BriroDor.Measurements.Lte.TddScp.LteaBasic;
using BriroDor.Measurements.Lte.TddScp.LteaTddPrach;
using BriroDor.Measurements.Lte.TddScp.LteTdd2Basic;
using BriroDor.Measurements.Lte.TddScp.LteTdd2Prach;
using BriroDor.Measurements.Lte.TddScp.LteTdd3Advanced;
using BriroDor.Measurements.Lte.TddScp.LteTdd3Basic;
using BriroDor.Measurements.Lte.TddScp.LteTdd3Prach;
using BriroDor.Measurements.Lte.TddScp.LteTddAdvanced;
using BriroDor.Measurements.Lte.TddScp.LteTddBasic;
using BriroDor.Measurements.Lte.TddScp.LteTddPrach;
using BriroDor.Serialize;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte.TddScp
{
    /// <summary>
    /// Extension methods that turn the single hopping setting of an advanced uplink's UL-SCH into
    /// the two flags the measurement keeps; at most one of them is true, and both are false when
    /// hopping is off.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// True only when the UL-SCH hopping is group hopping; it feeds the auto-detect group
        /// hopping flag of user 1.
        /// </summary>
        public static bool GetGroupHopping(this IAdvancedUplinkParam model)
        {
            return model.UlSchInternal.Hopping == HoppingType.GroupHopping;
        }

        /// <summary>
        /// True only when the UL-SCH hopping is sequence hopping, so group and sequence hopping are
        /// never both set from one model.
        /// </summary>
        public static bool GetSequenceHopping(this IAdvancedUplinkParam model)
        {
            return model.UlSchInternal.Hopping == HoppingType.SequenceHopping;
        }
    }

    public abstract partial class TddLteScpSerializerBase : DataSerializerBase
    {
        /// <summary>
        /// Upper bound on the entries written into one list: downlink allocations per user, PUSCH
        /// slots per user and PUCCH entries. It is static, so every serializer shares it; the
        /// recall loops compare their running index with it before each write, so no list gets more
        /// than 250 entries from these methods.
        /// </summary>
        private static int _maxNumAllocations = 250;

        /// <summary>
        /// Sets the base-class file settings: no prefix, a dialog filter and the extension "scp",
        /// and marks the format as importable.
        /// </summary>
        public TddLteScpSerializerBase()
        {
            _filePrefix = string.Empty;
            _fileNameFilter = "Signal Studio Setup Files (*.scp)|*.scp";
            _fileExtension = "scp";
            _importable = true;
        }

        /// <summary>
        /// Loads a setup file and returns its repository as an object, to be passed back to
        /// RecallData with the modelType and version reported here. modelType is 0 basic, 1
        /// advanced or 2 PRACH; version is 1, 2 or 3; linkType is 0 downlink, 1 uplink or 2 both. A
        /// missing file raises FileNotFoundException before any parsing; every later failure leaves
        /// as an InstrumentException.
        /// </summary>
        public static object Deserialize(string path, out int modelType, out int version, out int linkType,
            out double centerFreq, out double amplitude)
        {
            // This check sits before the try block, so its exception is not turned into an
            // InstrumentException by the handlers below.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            IModel repo;
            // Only the basic formats set extra types; for the others this stays null and the
            // serializer is built without it.
            Type[] extraTypes = null;
            var xmlDocument = new XmlDocument();
            // With no resolver, loading does not fetch external resources such as a DTD or
            // entities that the file refers to.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(path);

                // The root element must be Application; when it is absent the node is null, the
                // next line throws NullReferenceException, and the general handler reports
                // InvalidFormat.
                var applicationNode = xmlDocument.SelectSingleNode("/Application");
                // The file is accepted when its Name attribute contains either of the two
                // application names; any other name is reported as InvalidFormat, which the first
                // handler passes on unchanged.
                if (!applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE TDD")
                    && !applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains(
                        "Signal Studio for LTE-LTE-Advanced TDD"))
                {
                    throw new InstrumentException(ScpiStatusNumber.InvalidFormat); // Wrong file type
                }

                // SelectSingleNode returns the first match, so only the first carrier of a file
                // with several carriers is read.
                var carrierNode = applicationNode.SelectSingleNode(
                    "Framework/CurrentComponent/ToolkitComponent/McRepository/Carriers/CarrierParam");

                Type repoType = null;
                // The indexer gives the first child element named RadioFormat, or null, in which
                // case reading its text throws and the format error is reported.
                var ssRadioFormat = carrierNode["RadioFormat"];
                // The radio format picks the repository class and both out values. The TDD, TDD2
                // and TDD3 prefixes give versions 1, 2 and 3, and the suffix gives the model kind;
                // for example "LTE_TDD2_Prach" gives modelType 2 and version 2, and
                // "LTE_TDD3_Basic" gives modelType 0 and version 3.
                switch (ssRadioFormat.InnerText)
                {
                    case "LTE_TDD_Basic":
                        repoType = typeof(LteTddBasic.LteTddBasicRepository);
                        modelType = 0;
                        version = 1;
                        // These channel classes are passed to XmlSerializer as extra types, so
                        // elements of these classes inside the serialized basic repository can be
                        // deserialized.
                        extraTypes = new Type[]
                        {
                            typeof(LteTddBasic.PhyChParam), typeof(LteTddBasic.DlPhyChParam), typeof(LteTddBasic.UlPhyChParam)
                        };
                        break;

                    case "LTE_TDD2_Basic":
                        repoType = typeof(LteTdd2Basic.LteTddBasicRepository);
                        modelType = 0;
                        version = 2;
                        extraTypes = new Type[]
                        {
                            typeof(LteTdd2Basic.PhyChParam), typeof(LteTdd2Basic.DlPhyChParam), typeof(LteTdd2Basic.UlPhyChParam)
                        };
                        break;

                    case "LTE_TDD3_Basic":
                        repoType = typeof(LteTdd3Basic.LteTddBasicRepository);
                        modelType = 0;
                        version = 3;
                        extraTypes = new Type[]
                        {
                            typeof(LteTdd3Basic.PhyChParam), typeof(LteTdd3Basic.DlPhyChParam), typeof(LteTdd3Basic.UlPhyChParam)
                        };
                        break;

                    // Advanced and PRACH formats need no extra types and are read with the
                    // one-argument serializer below.
                    case "LTE_TDD_Advanced":
                        repoType = typeof(LteTddAdvanced.LteTddAdvancedRepository);
                        modelType = 1;
                        version = 1;
                        break;

                    case "LTE_TDD2_Advanced":
                        repoType = typeof(LteTdd2Advanced.LteTddAdvancedRepository);
                        modelType = 1;
                        version = 2;
                        break;

                    case "LTE_TDD3_Advanced":
                        repoType = typeof(LteTdd3Advanced.LteTddAdvancedRepository);
                        modelType = 1;
                        version = 3;
                        break;

                    case "LTE_TDD_Prach":
                        repoType = typeof(LteTddPrach.LteTddPrachRepository);
                        modelType = 2;
                        version = 1;
                        break;

                    case "LTE_TDD2_Prach":
                        repoType = typeof(LteTdd2Prach.LteTddPrachRepository);
                        modelType = 2;
                        version = 2;
                        break;

                    case "LTE_TDD3_Prach":
                        repoType = typeof(LteTdd3Prach.LteTddPrachRepository);
                        modelType = 2;
                        version = 3;
                        break;

                    // An unknown radio format is reported as InvalidVersion rather than
                    // InvalidFormat; the first handler keeps that status.
                    default:
                        throw new InstrumentException(ScpiStatusNumber.InvalidVersion);
                }

                // The inner text of SerializedRepository is itself an XML document (InnerText
                // unescapes it), read through a StringReader by a serializer for the chosen class.
                // If the result does not implement IModel the cast throws InvalidCastException,
                // which becomes InvalidFormat.
                var xmlNode = carrierNode["SerializedRepository"];
                using (var textReader = new StringReader(xmlNode.InnerText))
                {
                    // Only the basic kind passes the extra channel types; otherwise both branches
                    // deserialize the same way.
                    if (modelType == 0)
                    {
                        var xmlSerializer = new XmlSerializer(repoType, extraTypes);
                        repo = (IModel) xmlSerializer.Deserialize(textReader);
                    }
                    else
                    {
                        var xmlSerializer = new XmlSerializer(repoType);
                        repo = (IModel) xmlSerializer.Deserialize(textReader);
                    }
                }

                // The downlink model stays null for PRACH, which has only an uplink; this null
                // selects the second branch of the link type choice below.
                ILinkParam dlModel = null;
                ILinkParam ulModel = null;
                switch (modelType)
                {
                    case 0:
                        dlModel = ((IBasicModel) repo).DownlinkDbInternal;
                        ulModel = ((IBasicModel) repo).UplinkDbInternal;
                        break;

                    // The version 1 advanced repository is read through its concrete class and its
                    // DownlinkDb and UplinkDb properties, while versions 2 and 3 go through
                    // IAdvancedModel.
                    case 1:
                        if (version == 1)
                        {
                            dlModel = ((LteTddAdvanced.LteTddAdvancedRepository) repo).DownlinkDb;
                            ulModel = ((LteTddAdvanced.LteTddAdvancedRepository) repo).UplinkDb;
                        }
                        else
                        {
                            dlModel = ((IAdvancedModel) repo).DownlinkDbInternal;
                            ulModel = ((IAdvancedModel) repo).UplinkDbInternal;
                        }

                        break;

                    case 2:
                        // Only the uplink side exists for PRACH.
                        ulModel = ((IPrachModel) repo).UplinkDbInternal;
                        break;
                }

                // With a downlink model, both enabled gives 2, downlink only gives 0, and anything
                // else gives 1, including both disabled. Without a downlink model, an enabled
                // uplink gives 1 and a disabled one 0. For example, a basic file with downlink on
                // and uplink off gives linkType 0.
                if (dlModel != null)
                {
                    if (dlModel.State && ulModel.State)
                    {
                        linkType = 2;
                    }
                    else if (dlModel.State)
                    {
                        linkType = 0;
                    }
                    else
                    {
                        linkType = 1;
                    }
                }
                else if (ulModel.State)
                {
                    linkType = 1;
                }
                else
                {
                    linkType = 0;
                }

                // The generator model node sits at a different path for each application name;
                // GetSGModelNode picks it by the same name test used above.
                var sgModel = GetSGModelNode(applicationNode);
                // Example: a generator frequency of 2.6e9 and a FreqOffset of 1000 give a centre
                // frequency of 2600001000. Parsing uses the invariant culture.
                centerFreq = double.Parse(sgModel["EsgFrequency"].InnerText, CultureInfo.InvariantCulture) + (double) repo.FreqOffset;
                // The amplitude adds the repository power and 10 to the generator amplitude; for
                // example an EsgAmplitude of -20 and a Power of -5 give -15. The decimal power is
                // converted to double before the addition.
                amplitude = double.Parse(sgModel["EsgAmplitude"].InnerText, CultureInfo.InvariantCulture) + (double) repo.Power + 10;
            }
            catch (InstrumentException) // throw instrument exception although this is not an instrument
            {
                // Rethrowing keeps the status chosen above: InvalidFormat for a wrong application
                // or InvalidVersion for an unknown radio format.
                throw;
            }
            catch (Exception) // throw instrument exception although this is not an instrument
            {
                // Every other failure, such as an absent node, an XML or serializer error, a
                // failed cast or an unparsable number, is reported as InvalidFormat.
                throw new InstrumentException(ScpiStatusNumber.InvalidFormat);
            }

            // The out values are only set for the caller when this return is reached; on any
            // exception none of them is usable.
            return repo;
        }

        /// <summary>
        /// Returns the generator model node for either application name, or null when the name
        /// matches neither. The first name is tested first, so a name containing both strings takes
        /// the first path.
        /// </summary>
        public static XmlNode GetSGModelNode(XmlNode applicationNode)
        {
            XmlNode sgModel = null;
            if (applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE TDD"))
            {
                sgModel = applicationNode.SelectSingleNode(
                    "Framework/CurrentComponent/ToolkitComponent/McRepository/SigGen/SgModel");
            }
            else if (applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains(
                "Signal Studio for LTE-LTE-Advanced TDD"))
            {
                sgModel =
                    applicationNode.SelectSingleNode(
                        "Framework/CurrentComponent/ToolkitComponent/McRepository/SigGen/ArrayOfSgModel/SgModel");
            }

            return sgModel;
        }

        /// <summary>
        /// Deserializes an aggregation carrier whose repository XML is the given document itself,
        /// with the radio format chosen by the caller rather than read from a file. It reports only
        /// modelType and version; no link type, frequency or amplitude is derived here.
        /// </summary>
        public static object lteADeserialize(XmlDocument carrier, string ssRadioFormat, out int modelType,
            out int version)
        {
            IModel repo;
            Type[] extraTypes = null;
            Type repoType = null;

            try
            {
                // "LTEATddBasic_Aggregation" gives the LteaBasic repository with version 4, and
                // "LTEA_TDD_Basic_CA" the third basic repository with version 3; both are basic
                // models, so modelType is 0.
                switch (ssRadioFormat)
                {
                    case "LTEATddBasic_Aggregation":
                        repoType = typeof(LteaBasic.LteTddBasicRepository);
                        modelType = 0;
                        version = 4;
                        extraTypes = new Type[]
                        {
                            typeof(LteaBasic.PhyChParam), typeof(LteaBasic.DlPhyChParam),
                            typeof(LteaBasic.UlPhyChParam)
                        };
                        break;

                    case "LTEA_TDD_Basic_CA":
                        repoType = typeof(LteTdd3Basic.LteTddBasicRepository);
                        modelType = 0;
                        version = 3;
                        extraTypes = new Type[]
                        {
                            typeof(LteTdd3Basic.PhyChParam), typeof(LteTdd3Basic.DlPhyChParam),
                            typeof(LteTdd3Basic.UlPhyChParam)
                        };
                        break;

                    default:
                        // Any other format is reported as InvalidVersion and passed on unchanged
                        // by the first handler.
                        throw new InstrumentException(ScpiStatusNumber.InvalidVersion);
                }

                // InnerXml of the document is its whole markup, which the serializer reads as the
                // repository.
                using (var textReader = new StringReader(carrier.InnerXml))
                {
                    if (modelType == 0)
                    {
                        var xmlSerializer = new XmlSerializer(repoType, extraTypes);
                        repo = (IModel) xmlSerializer.Deserialize(textReader);
                    }
                    else
                    {
                        var xmlSerializer = new XmlSerializer(repoType);
                        repo = (IModel) xmlSerializer.Deserialize(textReader);
                    }
                }
            }
            catch (InstrumentException) // throw instrument exception although this is not an instrument
            {
                throw;
            }
            catch (Exception) // throw instrument exception although this is not an instrument
            {
                throw new InstrumentException(ScpiStatusNumber.InvalidFormat);
            }

            return repo;
        }

        /// <summary>
        /// Writes a repository returned by Deserialize or lteADeserialize into the measurement
        /// dictionary. model and version must be the values reported with that repository; a
        /// mismatched class fails its cast with InvalidCastException, and a model other than 0, 1
        /// or 2 writes nothing.
        /// </summary>
        public static void RecallData(IDataDictionary data, object repository, int model, int version)
        {
            if (repository == null)
            {
                throw new ArgumentNullException();
            }

            switch (model)
            {
                case 0: // Basic
                    // Version 3 and version 4 basic repositories also get the CSI-RS settings.
                    if (version == 3 || version == 4)
                    {
                        // Versions 3 and 4 come from the third basic format and from the two
                        // aggregation formats.
                        RecallLteABasicParameters(data, (IBasicModel) repository);
                    }
                    else
                    {
                        RecallBasicParameters(data, (IBasicModel) repository);
                    }

                    break;

                // Version 1 uses the overload for the concrete version 1 class; versions 2 and 3
                // use the interface overload.
                case 1: // Advanced
                    if (version == 1)
                    {
                        RecallAdvancedParameters(data, (LteTddAdvanced.LteTddAdvancedRepository) repository);
                    }
                    else
                    {
                        RecallAdvancedParameters(data, (IAdvancedModel) repository);
                    }

                    break;

                case 2: // Prach
                    RecallPrachParameters(data, (IPrachModel) repository);
                    break;
            }
        }

        /// <summary>
        /// Runs the ordinary basic recall first, then adds the CSI-RS settings for a downlink
        /// measurement.
        /// </summary>
        private static void RecallLteABasicParameters(IDataDictionary data, IBasicModel repository)
        {
            RecallBasicParameters(data, repository);

            // Only a repository of the LteaBasic class gets the CSI-RS settings; for any other
            // class the cast gives null and the method ends after the basic recall.
            LteaBasic.LteTddBasicRepository r3 = repository as LteaBasic.LteTddBasicRepository;
            // The link type is read from the same parameter IsDownlink reads, so an uplink
            // measurement gets no CSI-RS values.
            var linkType = (LteLinkType) data.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            if ((linkType == LteLinkType.Downlink) && (r3 != null) && (r3.DownlinkDb != null))
            {
                var downlink = r3.DownlinkDb;
                // State, power, port count and the two configuration indices are copied by direct
                // casts, so each model enum value is taken as the measurement value unchanged.
                data.SafeGet<IBooleanParameter>("DemodLTECSIRSActive").Value = downlink.CSIRSState;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTECsiRscaleFactor").Value = (double) downlink.CSIRSPower;
                (data.SafeGet<IEnumParameter>("DemodLTECSIRSNumPorts")).Value = (LteCsiRsAntennaPortNumber)downlink.NumOfCSIRSAntennaPort;
                data.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroConfigIndex").Value =
                    (int)downlink.CSIRSConfiguration;
                data.SafeGet<IIntParameter>("DemodLTECSIRSNonZeroSubframeConfigIndex").Value =
                    (int)downlink.CSIRSSubframeConfiguration;

            }
        }

        /// <summary>
        /// Copies a basic repository: the carrier settings, then the downlink or the uplink
        /// settings, as the measurement's link type selects. The caller sets the link type before
        /// each recall.
        /// </summary>
        private static void RecallBasicParameters(IDataDictionary data, IBasicModel repository)
        {
            // The frame settings apply to either direction and are written first.
            RecallFrameParameters(data, repository.TransBW, repository.CyclicPrefix,
                repository.UplinkDownlinkConfiguration, repository.SpecialSubframeConfiguration);
            // The cell ID is shared by the downlink and uplink paths; GetCellId gives its formula.
            int cellId = GetCellId(repository.CellIdGroup, repository.CellIdSector);

            // Only one direction is written per call; the settings of the other direction keep
            // their current values.
            if (IsDownlink(data))
            {
                RecallBasicDownlinkParameters(data, repository, cellId);
            }
            else
            {
                RecallBasicUplinkParameters(data, repository.UplinkDbInternal, cellId);
            }
        }

        /// <summary>
        /// Copies an advanced repository of version 2 or later. Its channels carry no RB
        /// allocation lists, so both directions are analysed with RB auto detection.
        /// </summary>
        private static void RecallAdvancedParameters(IDataDictionary data, IAdvancedModel repository)
        {
            // Same frame and cell ID setup as the basic recall, read through the advanced
            // interface.
            RecallFrameParameters(data, repository.TransBW, repository.CyclicPrefix,
                repository.UplinkDownlinkConfiguration, repository.SpecialSubframeConfiguration);
            int cellId = GetCellId(repository.CellIdGroup, repository.CellIdSector);

            if (IsDownlink(data))
            {
                RecallAdvancedDownlinkParameters(data, repository.DownlinkDbInternal, cellId);
            }
            else
            {
                RecallAdvancedUplinkParameters(data, repository.UplinkDbInternal, cellId);
            }
        }

        /// <summary>
        /// Copies a version 1 advanced repository. Its downlink is read through the same
        /// interface as the later versions; its uplink has only the concrete type, and the PUSCH
        /// and PUCCH settings come from the first enabled transmission of each channel.
        /// </summary>
        private static void RecallAdvancedParameters(IDataDictionary data, LteTddAdvanced.LteTddAdvancedRepository repository)
        {
            // The version 1 class exposes the same frame fields directly.
            RecallFrameParameters(data, repository.TransBW, repository.CyclicPrefix,
                repository.UplinkDownlinkConfiguration, repository.SpecialSubframeConfiguration);
            int cellId = GetCellId(repository.CellIdGroup, repository.CellIdSector);

            if (IsDownlink(data))
            {
                RecallAdvancedDownlinkParameters(data, repository.DownlinkDb, cellId);
                // The downlink is complete here; the rest of the method handles only the uplink.
                return;
            }

            LteTddAdvanced.UplinkParam uplink = repository.UplinkDb;
            data.SafeGet<IBooleanParameter>("DemodLTEPuschDftSwap").Value = uplink.PuschDFTswap;
            // Automatic RB detection is turned on, so only the auto-detect settings of user 1 are
            // written below.
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;

            // FirstOrDefault skips null and disabled transmissions and gives null when none is
            // enabled, which later turns the channel off.
            LteTddAdvanced.Ch_PUSCH pusch = null;
            if (uplink.UlSch != null && uplink.UlSch.TxParam != null)
            {
                pusch = uplink.UlSch.TxParam.FirstOrDefault(tx => tx != null && tx.State);
            }
            // The PUCCH transmission is picked the same way, independently of the PUSCH one.
            LteTddAdvanced.Ch_PUCCH_Tx pucch = null;
            if (uplink.Pucch != null && uplink.Pucch.TxParam != null)
            {
                pucch = uplink.Pucch.TxParam.FirstOrDefault(tx => tx != null && tx.State);
            }

            // The cell ID is written even when both channels end up inactive.
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_CellID").Value = cellId;
            // Group and sequence hopping are set for the cell, so the first enabled PUSCH or
            // PUCCH transmission gives them.
            HoppingType hopping = (pusch != null) ? pusch.Hopping : (pucch != null) ? pucch.Hopping : HoppingType.Off;
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_GroupHop").Value = hopping == HoppingType.GroupHopping;
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SeqHop").Value = hopping == HoppingType.SequenceHopping;

            // PUSCH is active only when the UL-SCH exists and is on and one of its transmissions
            // is enabled. The boost and RNTI come from the UL-SCH, the DMRS power and numbers from
            // that first transmission, and the frequency hopping values from the uplink itself.
            if (uplink.UlSch != null && uplink.UlSch.State && pusch != null)
            {
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_RNTI").Value = uplink.UlSch.RNTI;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PuschAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_Boost").Value = (double)uplink.UlSch.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsPower").Value = (double)pusch.DmrsPower;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_UseChParams").Value = true;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS1").Value = pusch.DmrsN1;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_Delta_ss").Value = pusch.DmrsDeltaSs;
                data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopping").Value = GetPuschFreqHopping(uplink.PuschHoppingMode, uplink.PuschHoppingType);
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset").Value = uplink.PuschHoppingOffset;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb").Value = uplink.PuschHoppingSubbands;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = false;
            }

            // PUCCH follows the same rule: the channel must exist, be on and have an enabled
            // transmission. The boost comes from the channel, the other values from the
            // transmission.
            if (uplink.Pucch != null && uplink.Pucch.State && pucch != null)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PucchAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_Boost").Value = (double)uplink.Pucch.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_DmrsPower").Value = (double)pucch.DmrsPower;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams").Value = true;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_RB2").Value = pucch.N_RB;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_CS1").Value = pucch.N_CS;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N2").Value = pucch.N2;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_Delta_shift").Value = pucch.DeltaShift;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = false;
            }

            // The SRS fields of the version 1 uplink are passed one by one to the shared
            // auto-detect SRS recall.
            RecallAutoSrsParameters(data, uplink.SRState, uplink.SRPower, uplink.SRnSRS, uplink.SRBandwidth,
                uplink.SRBandwidthConfiguration, uplink.SRHoppingBandwidth, uplink.SRSubframeConfiguration,
                uplink.SROffset, uplink.SRConfigurationIndex, uplink.SRnRRC, uplink.SRMaxUpPts, uplink.SRNumOfPrach4);
        }

        /// <summary>
        /// Copies a PRACH repository. Each enabled preamble entry becomes one uplink user with
        /// only its PRACH active, up to 50 users. With the preamble auto calculation on, the
        /// configuration index of the link applies to every entry.
        /// </summary>
        private static void RecallPrachParameters(IDataDictionary data, IPrachModel repository)
        {
            // PRACH sets only the bandwidth and the uplink-downlink configuration; the cyclic
            // prefix and special subframe settings keep their values.
            RecallCarrierParameters(data, repository.TransBW, repository.UplinkDownlinkConfiguration);

            IPrachUplinkParam uplink = repository.UplinkDbInternal;
            List<IPrachPara> prachList = new List<IPrachPara>();
            // Enabled entries are kept in array order, so the first enabled entry becomes user 1,
            // the second user 2, and so on, whatever their positions in the array.
            foreach (IPrachPara prach in uplink.PrachInternal)
            {
                if (prach.State)
                {
                    prachList.Add(prach);
                }
            }
            // With no enabled entry only the carrier settings change; the RB detection flag and
            // the user count keep their previous values.
            if (prachList.Count == 0)
            {
                return;
            }

            // Users are given explicitly, so automatic RB detection is turned off before the count
            // is set.
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = false;
            data.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value = prachList.Count;

            // Each array is fetched once by its uplink user key; element usrIdx holds the setting
            // of user usrIdx + 1.
            IBooleanParameterArray activeArray = (IBooleanParameterArray)GetUplinkUserParameterArray(data, "_PRACH_Active");
            IParameterArray includeArray = GetUplinkUserParameterArray(data, "_PRACH_Include");
            IIntParameterArray firstRbArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_FirstRB");
            IIntParameterArray configIdxArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_ConfigIdx");
            IIntParameterArray rootSeqIdxArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_RootSeqIdx");
            IParameterArray csSetArray = GetUplinkUserParameterArray(data, "_PRACH_CSSet");
            IIntParameterArray csConfigArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_CSConfig");
            IIntParameterArray preambleIdArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_PreambleID");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetUplinkUserParameterArray(data, "_PRACH_Boost");
            IIntParameterArray syncResourceArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_PRACH_SyncResource");

            // At most 50 users are written; enabled entries after the fiftieth are not copied.
            for (int usrIdx = 0; usrIdx < prachList.Count && usrIdx < 50; usrIdx++)
            {
                IPrachPara prach = prachList[usrIdx];
                activeArray[usrIdx].Value = true;
                includeArray[usrIdx].Value = LteInclude.Include;
                // The entry's frequency offset is written as the first RB of the PRACH.
                firstRbArray[usrIdx].Value = prach.FrequencyOffset;
                // For example, with auto calculation on, a link index of 5 and an entry index of
                // 12, the user gets 5; with it off the user gets 12.
                configIdxArray[usrIdx].Value = uplink.PrachPreambleAutoCalc ? uplink.PrachConfigurationIndex : prach.ConfigIndex;
                rootSeqIdxArray[usrIdx].Value = prach.LogicRootSeq;
                // CyclicShiftSet starts at 0, one below LtePrachCyclicShiftSet.
                csSetArray[usrIdx].Value = (LtePrachCyclicShiftSet)((int)prach.CyclicShiftSet + 1);
                // NcsConfig is written as the cyclic shift configuration, PreambleIndex as the
                // preamble ID and ResourceIndex as the sync resource.
                csConfigArray[usrIdx].Value = prach.NcsConfig;
                preambleIdArray[usrIdx].Value = prach.PreambleIndex;
                boostArray[usrIdx].Value = (double)prach.Power;
                syncResourceArray[usrIdx].Value = prach.ResourceIndex;
            }
        }

        /// <summary>
        /// Fills in the basic downlink with automatic RB detection off. Each enabled DL-SCH whose
        /// power is above -900 becomes one user, up to 50 users, and each RB range of its PDSCH
        /// groups becomes one allocation in the slot and frame of its group, up to 250 entries.
        /// </summary>
        private static void RecallBasicDownlinkParameters(IDataDictionary data, IBasicModel repository, int cellId)
        {
            IBasicDownlinkParam downlink = repository.DownlinkDbInternal;
            // The basic downlink is analysed with MIMO decoding off.
            data.SafeGet<IEnumParameter>("DemodLTEMIMODecoding").Value = LteMimoDecoding.Off;

            // Cell ID, antenna, sync signal and reference power settings, shared with the advanced
            // path, are written first.
            RecallDownlinkCommonParameters(data, downlink, cellId);

            // GetPhyChannel returns only an enabled channel, so each of these is null when the
            // channel is absent or off. PHICH and PDCCH must also be downlink physical channels,
            // or the as-cast gives null.
            IPhyChParam pcfich = GetPhyChannel(repository, "PCFICH");
            IDownlinkPhyChParam phich = GetPhyChannel(repository, "PHICH") as IDownlinkPhyChParam;
            IPhyChParam pbch = GetPhyChannel(repository, "PBCH");
            IDownlinkPhyChParam pdcch = GetPhyChannel(repository, "PDCCH") as IDownlinkPhyChParam;

            // A control channel that is missing or off gets a scale factor of 0.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value = (pcfich == null) ? 0.0 : (double)pcfich.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value = (pdcch == null) ? 0.0 : (double)pdcch.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value = (pbch == null) ? 0.0 : (double)pbch.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value = (phich == null) ? 0.0 : (double)phich.Power;

            // The PHICH and PDCCH allocation settings are written only when those channels were
            // found; otherwise the previous values stay.
            if (phich != null)
            {
                RecallPhichParameters(data, phich.PhichAllocation, phich.PhichDuration, phich.PhichMiDefinition);
            }
            if (pdcch != null)
            {
                RecallPdcchAllocations(data, pdcch.PdcchAllocation);
            }

            // Users are given explicitly below, so RB auto detection and per-antenna EPRE are
            // turned off.
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = false;
            data.SafeGet<IBooleanParameter>("DemodLTEUsePerAntennaEPRE").Value = false;

            // Only enabled entries named exactly "DL-SCH" with power above -900 become users, in
            // array order.
            var dlSchList = new List<ITrChParam>();
            foreach (ITrChParam trCh in downlink.TrChInternal)
            {
                if (trCh.State && trCh.Name == "DL-SCH" && trCh.Power > -900)
                {
                    dlSchList.Add(trCh);
                }
            }

            // The count is the number of qualifying DL-SCH entries; the loop below fills at most
            // 50 of them.
            data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = dlSchList.Count;

            // User-level arrays hold one value per user; each "Cpl" array tells whether all
            // allocations of that user share the value.
            IParameterArray precodingArray = GetDownlinkUserParameterArray(data, "_Precoding");
            IParameterArray modTypeArray = GetDownlinkUserParameterArray(data, "_ModType");
            IBooleanParameterArray modTypeCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_ModTypeCpl");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetDownlinkUserParameterArray(data, "_Boost");
            IBooleanParameterArray boostCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_BoostCpl");
            IParameterArray frameIndexArray = GetDownlinkUserParameterArray(data, "_FrameIndex");
            IBooleanParameterArray frameIndexCplArray = (IBooleanParameterArray)GetDownlinkUserParameterArray(data, "_FrameIndexCpl");
            IParameterArray includeArray = GetDownlinkUserParameterArray(data, "_Include");
            IIntParameterArray userCount = (IIntParameterArray)GetDownlinkUserParameterArray(data, "_Count");

            // Each list array holds one list per user, with one element per allocation.
            IListParameterArray rbStartArray = GetAllocListParameter(data, "_RbStart");
            IListParameterArray rbEndArray = GetAllocListParameter(data, "_RbEnd");
            IListParameterArray slotStartArray = GetAllocListParameter(data, "_SlotStart");
            IListParameterArray slotEndArray = GetAllocListParameter(data, "_SlotEnd");
            IListParameterArray modTypeListArray = GetAllocListParameter(data, "_ModType");
            IListParameterArray boostListArray = GetAllocListParameter(data, "_Boost");
            IListParameterArray frameIndexListArray = GetAllocListParameter(data, "_FrameIndex");

            for (int usrIdx = 0; usrIdx < dlSchList.Count && usrIdx < 50; usrIdx++)
            {
                // Each user's lists start from the default list values; entries past the last
                // allocation keep those defaults when the lists are written back.
                int[] rbStartValue = (int[])rbStartArray[usrIdx].DefaultValue.ToArray();
                int[] rbEndValue = (int[])rbEndArray[usrIdx].DefaultValue.ToArray();
                int[] slotStartValue = (int[])slotStartArray[usrIdx].DefaultValue.ToArray();
                int[] slotEndValue = (int[])slotEndArray[usrIdx].DefaultValue.ToArray();
                Array modTypeValue = (Array)modTypeListArray[usrIdx].DefaultValue.ToArray();
                double[] boostValue = (double[])boostListArray[usrIdx].DefaultValue.ToArray();
                Array frameIndexValue = (Array)frameIndexListArray[usrIdx].DefaultValue.ToArray();

                // allocIndex counts allocations across all PDSCH channels of this user, so it
                // indexes all seven lists together.
                int allocIndex = 0;
                // PhyChannels lists 1-based channel numbers; for example "1,3-4" gives channels 1,
                // 3 and 4, which index DownlinkPhyChInternal at 0, 2 and 3.
                foreach (int channelNumber in GetNumberList(dlSchList[usrIdx].PhyChannels))
                {
                    IPhyChParam phyCh = downlink.DownlinkPhyChInternal[channelNumber - 1];
                    // Only enabled PDSCH channels give allocations; other channels in the list are
                    // skipped.
                    if (!phyCh.State || phyCh.Name != "PDSCH")
                    {
                        continue;
                    }
                    // RbGroups is parsed the same way, and its 1-based numbers index the RB group
                    // table.
                    foreach (int rbGroupNumber in GetNumberList(phyCh.RbGroups))
                    {
                        IRbParam rb = downlink.RbgsInternal[rbGroupNumber - 1];
                        // A slot number that is not an integer throws FormatException, which is
                        // not caught here and leaves RecallData.
                        int slot = int.Parse(rb.RbSlotNumber);
                        // A frame that is not 0 or 1 leaves the allocation in frame 0.
                        int frame;
                        if (!int.TryParse(rb.RbFrame, out frame) || !Enum.IsDefined(typeof(LteFrameIndexNum), frame))
                        {
                            frame = 0;
                        }
                        // Each comma-separated range of the RB group becomes one allocation. For
                        // example "4,5" is merged to "4-5" and gives one allocation from RB 4 to
                        // 5, while "4,6" gives two, RB 4 to 4 and RB 6 to 6.
                        foreach (string rbRange in MergeNumbers(rb.RbGroup).Split(','))
                        {
                            // break ends only the range loop; the outer loops keep going, but
                            // every later range loop breaks at once, so no allocation past the
                            // 250th is written.
                            if (allocIndex >= _maxNumAllocations)
                            {
                                break;
                            }
                            int rbStart = 0, rbEnd = 0;
                            ExtractRBStartAndRBEnd(rbRange, ref rbStart, ref rbEnd);
                            rbStartValue[allocIndex] = rbStart;
                            rbEndValue[allocIndex] = rbEnd;
                            slotStartValue[allocIndex] = slot;
                            slotEndValue[allocIndex] = slot;
                            // The mod type and frame lists hold enum elements, so the integer is
                            // converted to the element type before it is stored.
                            AssignIntToEnumArray(modTypeValue, allocIndex, GetModType(rb.Modulation));
                            boostValue[allocIndex] = (double)phyCh.Power;
                            AssignIntToEnumArray(frameIndexValue, allocIndex, frame);
                            allocIndex++;
                        }
                    }
                }

                // Precoding is set for every user in the loop, even one that ends with no
                // allocations.
                precodingArray[usrIdx].Value = LteUserPrecodingType.TxDiversity;
                // A user with no allocations keeps its lists, include flag and allocation count as
                // they were.
                if (allocIndex == 0)
                {
                    continue;
                }

                // The first allocation gives the user-level values; each "Cpl" flag is cleared
                // when a later allocation differs from it.
                int modType = (int)modTypeValue.GetValue(0);
                double boost = boostValue[0];
                int frameIndex = (int)frameIndexValue.GetValue(0);
                modTypeArray[usrIdx].Value = modType;
                modTypeCplArray[usrIdx].Value = true;
                boostArray[usrIdx].Value = boost;
                boostCplArray[usrIdx].Value = true;
                frameIndexArray[usrIdx].Value = (LteFrameIndexNum)frameIndex;
                frameIndexCplArray[usrIdx].Value = true;
                includeArray[usrIdx].Value = LteInclude.Include;
                // The allocation count tells the measurement how many list entries are in use.
                userCount[usrIdx].Value = allocIndex;
                // For example, boosts of 0, 0 and -3 leave the user boost at 0 and clear its
                // BoostCpl flag.
                for (int i = 1; i < allocIndex; i++)
                {
                    if ((int)modTypeValue.GetValue(i) != modType)
                    {
                        modTypeCplArray[usrIdx].Value = false;
                    }
                    if (boostValue[i] != boost)
                    {
                        boostCplArray[usrIdx].Value = false;
                    }
                    if ((int)frameIndexValue.GetValue(i) != frameIndex)
                    {
                        frameIndexCplArray[usrIdx].Value = false;
                    }
                }

                // The full arrays are written back, default entries past the count included.
                rbStartArray[usrIdx].Value = new ListValue(rbStartValue);
                rbEndArray[usrIdx].Value = new ListValue(rbEndValue);
                slotStartArray[usrIdx].Value = new ListValue(slotStartValue);
                slotEndArray[usrIdx].Value = new ListValue(slotEndValue);
                modTypeListArray[usrIdx].Value = new ListValue(modTypeValue);
                boostListArray[usrIdx].Value = new ListValue(boostValue);
                frameIndexListArray[usrIdx].Value = new ListValue(frameIndexValue);
            }
        }

        /// <summary>
        /// Fills in the basic uplink with automatic RB detection off. Each enabled UL-SCH becomes
        /// a user with its PUSCH allocations, one per slot, up to 50 users and 250 slots; the
        /// first user also gets every active PUSCH channel, the PUCCH and the SRS. When there is
        /// no UL-SCH but a PUSCH, PUCCH or SRS is active, one user is made for them.
        /// </summary>
        private static void RecallBasicUplinkParameters(IDataDictionary data, IBasicUplinkParam uplink, int cellId)
        {
            // The DFT swap flag applies to all uplink users.
            data.SafeGet<IBooleanParameter>("DemodLTEPuschDftSwap").Value = uplink.PuschDFTswap;
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = false;

            // Enabled UL-SCH entries become users in array order.
            var ulSchList = new List<ITrChParam>();
            foreach (ITrChParam trCh in uplink.TrChInternal)
            {
                if (trCh.State && trCh.Name == "UL-SCH")
                {
                    ulSchList.Add(trCh);
                }
            }

            var activePuschIndex = new List<int>();
            IUplinkPhyChParam firstPusch = null;
            IUplinkPhyChParam firstPucch = null;
            // Enabled PUSCH and PUCCH channels not mapped to a higher layer are collected; PUSCH
            // numbers are stored 1-based, like the numbers in PhyChannels.
            for (int ch = 0; ch < uplink.UplinkPhyChInternal.Length; ch++)
            {
                IUplinkPhyChParam phyCh = uplink.UplinkPhyChInternal[ch] as IUplinkPhyChParam;
                if (phyCh == null || !phyCh.State || phyCh.MapToHigherLayer)
                {
                    continue;
                }
                if (phyCh.Name == "PUSCH")
                {
                    activePuschIndex.Add(ch + 1);
                    firstPusch = firstPusch ?? phyCh;
                }
                else if (phyCh.Name == "PUCCH")
                {
                    firstPucch = firstPucch ?? phyCh;
                }
            }

            // With at least one UL-SCH, the user count is the UL-SCH count.
            int userNumber = ulSchList.Count;
            // Example: no UL-SCH and only a PUCCH active gives one user with no entry in
            // ulSchList, so the PUSCH recall writes nothing; with a PUSCH active, the null entry
            // lets the PUSCH recall run for user 1.
            if (userNumber == 0)
            {
                if (activePuschIndex.Count == 0 && firstPucch == null && !uplink.SRState)
                {
                    return;
                }
                userNumber = 1;
                if (activePuschIndex.Count > 0)
                {
                    // The null entry stands for a user with no UL-SCH, given the active PUSCH
                    // channels below.
                    ulSchList.Add(null);
                }
            }

            // The count is written before the per-user values, which fill the same user indices.
            data.SafeGet<IIntParameter>("DemodLTE_UL_Count").Value = userNumber;

            // Group and sequence hopping are set for the cell, so the first active PUSCH or PUCCH
            // gives them to every user.
            IUplinkPhyChParam hoppingSource = firstPusch ?? firstPucch;
            HoppingType hopping = (hoppingSource == null) ? HoppingType.Off : hoppingSource.Hopping;
            IIntParameterArray cellIdArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_CellID");
            IIntParameterArray rntiArray = (IIntParameterArray)GetUplinkUserParameterArray(data, "_RNTI");
            IBooleanParameterArray groupHopArray = (IBooleanParameterArray)GetUplinkUserParameterArray(data, "_GroupHop");
            IBooleanParameterArray seqHopArray = (IBooleanParameterArray)GetUplinkUserParameterArray(data, "_SeqHop");
            // Every user gets the cell ID and the same hopping flags; the RNTI is written only for
            // users backed by a UL-SCH entry.
            for (int usrIdx = 0; usrIdx < userNumber && usrIdx < 50; usrIdx++)
            {
                cellIdArray[usrIdx].Value = cellId;
                if (usrIdx < ulSchList.Count && ulSchList[usrIdx] != null)
                {
                    rntiArray[usrIdx].Value = ulSchList[usrIdx].RNTI;
                }
                groupHopArray[usrIdx].Value = hopping == HoppingType.GroupHopping;
                seqHopArray[usrIdx].Value = hopping == HoppingType.SequenceHopping;
            }

            // The PUSCH recall fills the users in the same order as ulSchList, so its user indices
            // match those above.
            RecallBasicPuschParameters(data, uplink, ulSchList, activePuschIndex);

            // PUCCH is set only for the first user; the PUCCH flags of other users keep their
            // values.
            IBooleanParameterArray pucchActiveArray = (IBooleanParameterArray)GetPucchUserParameterArray(data, "_Active");
            if (firstPucch != null)
            {
                pucchActiveArray[0].Value = true;
                RecallBasicPucchParameters(data, uplink, firstPucch);
            }
            else
            {
                pucchActiveArray[0].Value = false;
            }

            // SRS, too, is set only for the first user.
            IBooleanParameterArray srsActiveArray = (IBooleanParameterArray)GetSrsUserParameterArray(data, "_Active");
            if (uplink.SRState)
            {
                srsActiveArray[0].Value = true;
                // The remaining SRS settings are written through the first element of each array,
                // cast to its concrete parameter type.
                GetSrsUserParameterArray(data, "_Include")[0].Value = LteInclude.Include;
                ((IBooleanParameter)GetSrsUserParameterArray(data, "_AutoSync")[0]).Value = true;
                ((IIntParameter)GetSrsUserParameterArray(data, "_CyclicShift")[0]).Value = uplink.SRnSRS;
                ((IIntParameter)GetSrsUserParameterArray(data, "_BW")[0]).Value = uplink.SRBandwidth;
                ((IIntParameter)GetSrsUserParameterArray(data, "_HoppingBW")[0]).Value = uplink.SRHoppingBandwidth;
                ((IIntParameter)GetSrsUserParameterArray(data, "_SubframeConfig")[0]).Value = uplink.SRSubframeConfiguration;
                ((IDoubleParameter)GetSrsUserParameterArray(data, "_Boost")[0]).Value = (double)uplink.SRPower;
                ((IIntParameter)GetSrsUserParameterArray(data, "_BWConfig")[0]).Value = uplink.SRBandwidthConfiguration;
                ((IIntParameter)GetSrsUserParameterArray(data, "_SubcarOffset")[0]).Value = uplink.SROffset;
                ((IIntParameter)GetSrsUserParameterArray(data, "_ConfigIdx")[0]).Value = uplink.SRConfigurationIndex;
                ((IIntParameter)GetSrsUserParameterArray(data, "_FreqDomainPos")[0]).Value = uplink.SRnRRC;
                ((IBooleanParameter)GetSrsUserParameterArray(data, "_MaxUpPTS")[0]).Value = uplink.SRMaxUpPts;
                // The two counts are those of the special subframes 1 and 6.
                if (uplink.SRNumOfPrach4 != null && uplink.SRNumOfPrach4.Length >= 2)
                {
                    ((IIntParameter)GetSrsUserParameterArray(data, "_NraS1")[0]).Value = uplink.SRNumOfPrach4[0];
                    ((IIntParameter)GetSrsUserParameterArray(data, "_NraS6")[0]).Value = uplink.SRNumOfPrach4[1];
                }
            }
            else
            {
                // With SRS off, only the active flag changes.
                srsActiveArray[0].Value = false;
            }
        }

        /// <summary>
        /// One PUSCH slot entry is kept per slot number, with the RB range of the first range of
        /// its group. The DMRS group, sequence and cyclic shift are left to the channel parameters
        /// (nDMRS and delta_ss), which the model gives.
        /// </summary>
        private static void RecallBasicPuschParameters(IDataDictionary data, IBasicUplinkParam uplink, List<ITrChParam> ulSchList, List<int> activePuschIndex)
        {
            // The include arrays are plain uplink user arrays; the other arrays take the PUSCH key
            // prefix.
            IParameterArray incPuschArray = GetUplinkUserParameterArray(data, "_PUSCH_Include");
            IParameterArray incDmrsArray = GetUplinkUserParameterArray(data, "_PUSCH_IncludeDmrs");
            IBooleanParameterArray activeArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_Active");
            IBooleanParameterArray autoSyncArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_AutoSync");
            IBooleanParameterArray useChParamsArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_UseChParams");
            IIntParameterArray nDmrs1Array = (IIntParameterArray)GetPuschUserParameterArray(data, "_nDMRS1");
            IIntParameterArray nDmrs2Array = (IIntParameterArray)GetPuschUserParameterArray(data, "_nDMRS2");
            IIntParameterArray deltaSSArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_Delta_ss");
            IParameterArray freqHopArray = GetPuschUserParameterArray(data, "_FreqHopping");
            IIntParameterArray rbStartArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_RbStart");
            IBooleanParameterArray rbStartCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_RbStartCpl");
            IIntParameterArray rbEndArray = (IIntParameterArray)GetPuschUserParameterArray(data, "_RbEnd");
            IBooleanParameterArray rbEndCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_RbEndCpl");
            IParameterArray modTypeArray = GetPuschUserParameterArray(data, "_ModType");
            IBooleanParameterArray modTypeCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_ModTypeCpl");
            IRelativeAmplitudeParameterArray boostArray = (IRelativeAmplitudeParameterArray)GetPuschUserParameterArray(data, "_Boost");
            IBooleanParameterArray boostCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_BoostCpl");
            IRelativeAmplitudeParameterArray dmrsPowerArray = (IRelativeAmplitudeParameterArray)GetPuschUserParameterArray(data, "_DmrsPower");
            IBooleanParameterArray dmrsPowerCplArray = (IBooleanParameterArray)GetPuschUserParameterArray(data, "_DmrsPowerCpl");
            IIntParameterArray userCount = (IIntParameterArray)GetPuschUserParameterArray(data, "_Count");

            IListParameterArray rbStartList = GetPuschSlotListParameter(data, "_RbStart");
            IListParameterArray rbEndList = GetPuschSlotListParameter(data, "_RbEnd");
            IListParameterArray slotStartList = GetPuschSlotListParameter(data, "_SlotStart");
            IListParameterArray modTypeList = GetPuschSlotListParameter(data, "_ModType");
            IListParameterArray boostList = GetPuschSlotListParameter(data, "_Boost");
            IListParameterArray dmrsPowerList = GetPuschSlotListParameter(data, "_DmrsPower");

            // One pass per entry of ulSchList, capped at 50; a null entry stands for the user made
            // when no UL-SCH exists.
            for (int usrIdx = 0; usrIdx < ulSchList.Count && usrIdx < 50; usrIdx++)
            {
                // A null entry has no channel list, so its list starts empty.
                List<int> channelNumberList = (ulSchList[usrIdx] == null) ? new List<int>() : GetNumberList(ulSchList[usrIdx].PhyChannels);
                // The first user also gets every active PUSCH channel. A channel already in its
                // UL-SCH list is then visited twice, but its slots are already taken, so no entry
                // is written twice.
                if (usrIdx == 0)
                {
                    channelNumberList.AddRange(activePuschIndex);
                }

                // These lists start from their default values, as in the downlink recall.
                int[] rbStartValue = (int[])rbStartList[usrIdx].DefaultValue.ToArray();
                int[] rbEndValue = (int[])rbEndList[usrIdx].DefaultValue.ToArray();
                int[] slotStartValue = (int[])slotStartList[usrIdx].DefaultValue.ToArray();
                Array modTypeValue = (Array)modTypeList[usrIdx].DefaultValue.ToArray();
                double[] boostValue = (double[])boostList[usrIdx].DefaultValue.ToArray();
                double[] dmrsPowerValue = (double[])dmrsPowerList[usrIdx].DefaultValue.ToArray();
                var slotNumberList = new List<int>();
                // The first enabled PUSCH of this user supplies the DMRS channel parameters.
                IUplinkPhyChParam userPusch = null;

                foreach (int channelNumber in channelNumberList)
                {
                    // Channel numbers are 1-based; a channel that is not an uplink channel gives
                    // null from the as-cast and is skipped.
                    IUplinkPhyChParam phyCh = uplink.UplinkPhyChInternal[channelNumber - 1] as IUplinkPhyChParam;
                    if (phyCh == null || !phyCh.State || phyCh.Name != "PUSCH")
                    {
                        continue;
                    }
                    userPusch = userPusch ?? phyCh;
                    foreach (int rbGroupNumber in GetNumberList(phyCh.RbGroups))
                    {
                        IRbParam rb = uplink.RbgsInternal[rbGroupNumber - 1];
                        int slot = int.Parse(rb.RbSlotNumber);
                        // i is the number of distinct slots so far, which is also the next free
                        // list entry.
                        int i = slotNumberList.Count;
                        // Example: groups in slots 2, 2 and 4 give two entries, slot 2 from the
                        // first group and slot 4; the second slot-2 group is dropped even if its
                        // RBs differ. Groups beyond 250 slots are skipped.
                        if (i >= _maxNumAllocations || slotNumberList.Contains(slot))
                        {
                            continue;
                        }
                        slotNumberList.Add(slot);
                        int rbStart = 0, rbEnd = 0;
                        // Only the first range counts: "1-3,7" gives RB 1 to 3, and "5,6" is first
                        // merged to "5-6".
                        ExtractRBStartAndRBEnd(MergeNumbers(rb.RbGroup).Split(',')[0], ref rbStart, ref rbEnd);
                        rbStartValue[i] = rbStart;
                        rbEndValue[i] = rbEnd;
                        slotStartValue[i] = slot;
                        AssignIntToEnumArray(modTypeValue, i, GetModType(rb.Modulation));
                        boostValue[i] = (double)phyCh.Power;
                        dmrsPowerValue[i] = (double)phyCh.DmrsPower;
                    }
                }

                // Active, auto sync and channel-parameter use are set for every user in the loop,
                // even one that ends with no slots.
                activeArray[usrIdx].Value = true;
                autoSyncArray[usrIdx].Value = true;
                useChParamsArray[usrIdx].Value = true;
                // The basic model has no PUSCH frequency hopping.
                freqHopArray[usrIdx].Value = LtePUSCHFreqHopping.PUSCHFreqHoppingOff;
                // The DMRS numbers are written only when the user has an enabled PUSCH; otherwise
                // they keep their values.
                if (userPusch != null)
                {
                    nDmrs1Array[usrIdx].Value = userPusch.DmrsN1forPusch;
                    nDmrs2Array[usrIdx].Value = userPusch.DmrsN2forPusch;
                    deltaSSArray[usrIdx].Value = userPusch.DmrsDeltaSsForPusch;
                }

                // The slot count is written even when it is zero.
                int count = slotNumberList.Count;
                userCount[usrIdx].Value = count;
                if (count == 0)
                {
                    continue;
                }

                // Only the first user is included for PUSCH and DMRS, as in the FDD recall.
                LteInclude includeFlag = (usrIdx == 0) ? LteInclude.Include : LteInclude.Exclude;
                incPuschArray[usrIdx].Value = includeFlag;
                incDmrsArray[usrIdx].Value = includeFlag;
                // User-level values come from the first slot; each Cpl flag is true only if all
                // used entries equal it. Take(count) keeps default entries out of the test; for
                // example RB starts 0, 0 and 10 give RbStart 0 and RbStartCpl false.
                rbStartArray[usrIdx].Value = rbStartValue[0];
                rbStartCplArray[usrIdx].Value = rbStartValue.Take(count).All(v => v == rbStartValue[0]);
                rbEndArray[usrIdx].Value = rbEndValue[0];
                rbEndCplArray[usrIdx].Value = rbEndValue.Take(count).All(v => v == rbEndValue[0]);
                modTypeArray[usrIdx].Value = (int)modTypeValue.GetValue(0);
                modTypeCplArray[usrIdx].Value = modTypeValue.Cast<object>().Take(count).All(v => (int)v == (int)modTypeValue.GetValue(0));
                boostArray[usrIdx].Value = boostValue[0];
                boostCplArray[usrIdx].Value = boostValue.Take(count).All(v => v == boostValue[0]);
                dmrsPowerArray[usrIdx].Value = dmrsPowerValue[0];
                dmrsPowerCplArray[usrIdx].Value = dmrsPowerValue.Take(count).All(v => v == dmrsPowerValue[0]);

                // The lists are written back in full.
                rbStartList[usrIdx].Value = new ListValue(rbStartValue);
                rbEndList[usrIdx].Value = new ListValue(rbEndValue);
                slotStartList[usrIdx].Value = new ListValue(slotStartValue);
                modTypeList[usrIdx].Value = new ListValue(modTypeValue);
                boostList[usrIdx].Value = new ListValue(boostValue);
                dmrsPowerList[usrIdx].Value = new ListValue(dmrsPowerValue);
            }
        }

        /// <summary>
        /// Fills in the PUCCH of the first user: the channel parameters of the first active
        /// PUCCH, then one slot entry per RB group entry of every active PUCCH, up to 250. The
        /// cyclic shift, orthogonal sequence and DMRS group are left to the channel parameters.
        /// </summary>
        private static void RecallBasicPucchParameters(IDataDictionary data, IBasicUplinkParam uplink, IUplinkPhyChParam firstPucch)
        {
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_AutoSync")[0]).Value = true;
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_UseChParams")[0]).Value = true;
            ((IIntParameter)GetPucchUserParameterArray(data, "_N_RB2")[0]).Value = firstPucch.PucchN_RB;
            ((IIntParameter)GetPucchUserParameterArray(data, "_N_CS1")[0]).Value = firstPucch.PucchN_CS;
            ((IIntParameter)GetPucchUserParameterArray(data, "_N1")[0]).Value = firstPucch.N1forPucch;
            ((IIntParameter)GetPucchUserParameterArray(data, "_N2")[0]).Value = firstPucch.N2forPucch;
            ((IIntParameter)GetPucchUserParameterArray(data, "_Delta_shift")[0]).Value = firstPucch.DeltaShiftForPucch;

            // This is the first user's format parameter; its current value decides which enum is
            // used when it is written below.
            IParameter pucchFmtValue = GetPucchUserParameterArray(data, "_PucchFormat")[0];
            // The kind of the existing format value tells which format enum the parameter uses.
            bool isModeA = !(pucchFmtValue.Value is LteFormatType);
            // Slot lists of the first user only.
            IListParameter rbStartList = GetPucchSlotListParameter(data, "_RbStart")[0];
            IListParameter slotStartList = GetPucchSlotListParameter(data, "_SlotStart")[0];
            IListParameter formatList = GetPucchSlotListParameter(data, "_PucchFormat")[0];
            IListParameter boostList = GetPucchSlotListParameter(data, "_Boost")[0];
            IListParameter dmrsPowerList = GetPucchSlotListParameter(data, "_DmrsPower")[0];

            // These start from the default values; unused entries keep them.
            int[] rbStartValues = (int[])rbStartList.DefaultValue.ToArray();
            int[] slotStartValues = (int[])slotStartList.DefaultValue.ToArray();
            Array formatValues = (Array)formatList.DefaultValue.ToArray();
            double[] boostValues = (double[])boostList.DefaultValue.ToArray();
            double[] dmrsPowerValues = (double[])dmrsPowerList.DefaultValue.ToArray();

            // count runs over every range of every RB group of every active PUCCH not mapped to a
            // higher layer, in channel order.
            int count = 0;
            foreach (IPhyChParam ch in uplink.UplinkPhyChInternal)
            {
                IUplinkPhyChParam phyCh = ch as IUplinkPhyChParam;
                if (phyCh == null || !phyCh.State || phyCh.MapToHigherLayer || phyCh.Name != "PUCCH")
                {
                    continue;
                }
                foreach (int rbGroupNumber in GetNumberList(phyCh.RbGroups))
                {
                    IRbParam rb = uplink.RbgsInternal[rbGroupNumber - 1];
                    // A non-integer slot throws FormatException out of RecallData.
                    int slot = int.Parse(rb.RbSlotNumber);
                    foreach (string rbRange in MergeNumbers(rb.RbGroup).Split(','))
                    {
                        // As in the downlink recall, break leaves only the range loop, and every
                        // later range loop breaks at once.
                        if (count >= _maxNumAllocations)
                        {
                            break;
                        }
                        int rbStart = 0, rbEnd = 0;
                        // Only the start RB of each range is kept; the PUCCH lists have no end RB.
                        ExtractRBStartAndRBEnd(rbRange, ref rbStart, ref rbEnd);
                        rbStartValues[count] = rbStart;
                        slotStartValues[count] = slot;
                        // PucchFormat has the order of the measurement's format types, one below.
                        AssignIntToEnumArray(formatValues, count, (int)phyCh.Format + 1);
                        boostValues[count] = (double)phyCh.Power;
                        dmrsPowerValues[count] = (double)phyCh.DmrsPower;
                        count++;
                    }
                }
            }

            ((IIntParameter)GetPucchUserParameterArray(data, "_Count")[0]).Value = count;
            // With no entries, the include flags and user-level values keep their previous values.
            if (count == 0)
            {
                return;
            }

            // Both PUCCH and its DMRS are included for the first user.
            GetUplinkUserParameterArray(data, "_PUCCH_Include")[0].Value = LteInclude.Include;
            GetUplinkUserParameterArray(data, "_PUCCH_IncludeDmrs")[0].Value = LteInclude.Include;
            // Example: a Format value of 0 is stored as 1, and that 1 is converted to whichever
            // format enum was detected from the parameter's value.
            int format = (int)formatValues.GetValue(0);
            pucchFmtValue.Value = isModeA ? (object)(LteAFormatType)format : (LteFormatType)format;
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_PucchFormatCpl")[0]).Value = formatValues.Cast<object>().Take(count).All(v => (int)v == format);
            ((IRelativeAmplitudeParameter)GetPucchUserParameterArray(data, "_Boost")[0]).Value = boostValues[0];
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_BoostCpl")[0]).Value = boostValues.Take(count).All(v => v == boostValues[0]);
            ((IRelativeAmplitudeParameter)GetPucchUserParameterArray(data, "_DmrsPower")[0]).Value = dmrsPowerValues[0];
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_DmrsPowerCpl")[0]).Value = dmrsPowerValues.Take(count).All(v => v == dmrsPowerValues[0]);
            ((IIntParameter)GetPucchUserParameterArray(data, "_RbStart")[0]).Value = rbStartValues[0];
            ((IBooleanParameter)GetPucchUserParameterArray(data, "_RbStartCpl")[0]).Value = rbStartValues.Take(count).All(v => v == rbStartValues[0]);

            // The lists are written back in full.
            rbStartList.Value = new ListValue(rbStartValues);
            slotStartList.Value = new ListValue(slotStartValues);
            formatList.Value = new ListValue(formatValues);
            boostList.Value = new ListValue(boostValues);
            dmrsPowerList.Value = new ListValue(dmrsPowerValues);
        }

        /// <summary>
        /// Fills in the advanced downlink. Its DL-SCH entries carry only a state and a power, so
        /// the users are found by power-based RB auto detection.
        /// </summary>
        private static void RecallAdvancedDownlinkParameters(IDataDictionary data, IAdvancedDownlinkParam downlink, int cellId)
        {
            // Shared downlink settings come first, as in the basic path.
            RecallDownlinkCommonParameters(data, downlink, cellId);

            // The control channel powers come straight from the CFI, DCI, BCH and HI entries;
            // unlike the basic path, there is no zero for an absent channel.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPCFICHScaleFactor").Value = (double)downlink.CfiInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPDCCHScaleFactor").Value = (double)downlink.DciInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPBCHScaleFactor").Value = (double)downlink.BchInternal.Power;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPHICHScaleFactor").Value = (double)downlink.HiInternal.Power;

            // The HI entry gives the PHICH settings and the DCI entry the PDCCH allocations.
            RecallPhichParameters(data, downlink.HiInternal.PhichAllocation, downlink.HiInternal.PhichDuration, downlink.HiInternal.PhichMiDefinition);
            RecallPdcchAllocations(data, downlink.DciInternal.PdcchAllocation);

            // No manual users are defined; power-based detection finds them instead.
            data.SafeGet<IIntParameter>("DemodLTE_DL_Count").Value = 0;
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;
            data.SafeGet<IEnumParameter>("DemodLTERbAutoDetectMode").Value = LteDLAutoDetectMode.PowerBased;
        }

        /// <summary>
        /// The advanced uplink always uses RB auto detection, so only the auto-detect parameters
        /// of user 1 are set. The PUSCH and PUCCH DMRS power is set to the channel power.
        /// </summary>
        private static void RecallAdvancedUplinkParameters(IDataDictionary data, IAdvancedUplinkParam uplink, int cellId)
        {
            // The same DFT swap flag as the basic uplink.
            data.SafeGet<IBooleanParameter>("DemodLTEPuschDftSwap").Value = uplink.PuschDFTswap;
            data.SafeGet<IBooleanParameter>("DemodLTERbAutoDetectEnabled").Value = true;

            IULSchParam ulSch = uplink.UlSchInternal;
            IPucchParam pucch = uplink.PucchInternal;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_CellID").Value = cellId;
            // RNTI, cell ID and hopping flags are written whether or not PUSCH is on.
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_RNTI").Value = ulSch.RNTI;
            // Hopping comes from the UL-SCH through the extension methods, whereas the version 1
            // recall takes it from the first enabled transmission.
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_GroupHop").Value = uplink.GetGroupHopping();
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SeqHop").Value = uplink.GetSequenceHopping();

            // With UL-SCH off, only its active flag changes.
            if (ulSch.State)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PuschAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_Boost").Value = (double)ulSch.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUSCH_DmrsPower").Value = (double)ulSch.Power;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_UseChParams").Value = true;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_nDMRS1").Value = ulSch.DmrsN1;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_Delta_ss").Value = ulSch.DmrsDeltaSs;
                // Hopping mode and type are combined by GetPuschFreqHopping.
                data.SafeGet<IEnumParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopping").Value = GetPuschFreqHopping(ulSch.PuschHoppingMode, ulSch.PuschHoppingType);
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopOffset").Value = ulSch.PuschHoppingOffset;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUSCH_FreqHopNsb").Value = ulSch.PuschHoppingSubbands;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUSCH_Active").Value = false;
            }

            // With PUCCH off, only its active flag changes.
            if (pucch.State)
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = true;
                data.SafeGet<IEnumParameter>("PucchAutoInclude").Value = LteInclude.Include;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_Boost").Value = (double)pucch.Power;
                data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_PUCCH_DmrsPower").Value = (double)pucch.Power;
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_UseChParams").Value = true;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_RB2").Value = pucch.N_RB;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N_CS1").Value = pucch.N_CS;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_N2").Value = pucch.N2;
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_PUCCH_Delta_shift").Value = pucch.DeltaShift;
            }
            else
            {
                data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_PUCCH_Active").Value = false;
            }

            RecallAutoSrsParameters(data, uplink.SRState, uplink.SRPower, uplink.SRnSRS, uplink.SRBandwidth,
                uplink.SRBandwidthConfiguration, uplink.SRHoppingBandwidth, uplink.SRSubframeConfiguration,
                uplink.SROffset, uplink.SRConfigurationIndex, uplink.SRnRRC, uplink.SRMaxUpPts, uplink.SRNumOfPrach4);
        }

        /// <summary>
        /// The auto-detect SRS settings of user 1. When SRS is off, only its active flag is
        /// cleared. The two PRACH counts are those of the special subframes 1 and 6.
        /// </summary>
        private static void RecallAutoSrsParameters(IDataDictionary data, bool state, decimal power, int nSrs, int bandwidth,
            int bandwidthConfig, int hoppingBandwidth, int subframeConfig, int offset, int configIndex, int nRrc,
            bool maxUpPts, int[] numOfPrach4)
        {
            // The active flag is always written, so a model with SRS off turns off an SRS that was
            // active before.
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_Active").Value = state;
            if (!state)
            {
                return;
            }
            // SRS is included, then each value is copied as given.
            data.SafeGet<IEnumParameter>("SrsAutoInclude").Value = LteInclude.Include;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTE_Auto_UL_U1_SRS_Boost").Value = (double)power;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_CyclicShift").Value = nSrs;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BW").Value = bandwidth;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_BWConfig").Value = bandwidthConfig;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_HoppingBW").Value = hoppingBandwidth;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubframeConfig").Value = subframeConfig;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_SubcarOffset").Value = offset;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_ConfigIdx").Value = configIndex;
            data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_FreqDomainPos").Value = nRrc;
            data.SafeGet<IBooleanParameter>("DemodLTE_Auto_UL_U1_SRS_MaxUpPTS").Value = maxUpPts;
            // The NraS values are written only when at least two counts exist; otherwise they keep
            // their values.
            if (numOfPrach4 != null && numOfPrach4.Length >= 2)
            {
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_NraS1").Value = numOfPrach4[0];
                data.SafeGet<IIntParameter>("DemodLTE_Auto_UL_U1_SRS_NraS6").Value = numOfPrach4[1];
            }
        }

        /// <summary>
        /// The downlink settings that every downlink link holds: the cell ID (as a manual cell
        /// ID), the C-RS ports, the sync signal port, the PDSCH power ratio and the P-SS, S-SS
        /// and RS power boosts. A model value with no matching measurement value leaves that
        /// setting as it was.
        /// </summary>
        private static void RecallDownlinkCommonParameters(IDataDictionary data, IDownlinkParam downlink, int cellId)
        {
            // Local cell ID mode is turned off and manual mode chosen, and the same ID goes to
            // both cell ID parameters.
            data.SafeGet<IBooleanParameter>("CellIdModeLocal").Value = false;
            data.SafeGet<IEnumParameter>("DemodLTECellIdMode").Value = LteCellIdMode.Man;
            data.SafeGet<IIntParameter>("ManualCellId").Value = cellId;
            data.SafeGet<IIntParameter>("DemodLTECellId").Value = cellId;

            // NumberOfAntenna and LteNumTxAntenna share the values 1, 2 and 3 for 1, 2 and 4
            // ports; AntennaNumber and LteAntennaPort share 1 to 4 for ports 0 to 3.
            if (Enum.IsDefined(typeof(LteNumTxAntenna), (int)downlink.NumOfAntenna))
            {
                // A value outside the measurement's enum leaves the transmit antenna count as it
                // was.
                data.SafeGet<IEnumParameter>("DemodLTENumTxAntenna").Value = (LteNumTxAntenna)downlink.NumOfAntenna;
            }
            // Only a defined port turns off automatic antenna selection and sets the port;
            // otherwise both keep their values.
            if (Enum.IsDefined(typeof(LteAntennaPort), (int)downlink.Antenna))
            {
                data.SafeGet<IBooleanParameter>("LTEAntennaAutoLocal").Value = false;
                data.SafeGet<IEnumParameter>("DemodLTEAntennaPort").Value = (LteAntennaPort)downlink.Antenna;
            }
            // SSTransmitAntennaPort starts at 0, one below LteSyncSigAntennaPort.
            data.SafeGet<IEnumParameter>("DemodLTESyncSigAntennaPort").Value = (LteSyncSigAntennaPort)((int)downlink.SSTransAntennaPort + 1);
            // The PDSCH ratio is cast directly, so model value n becomes measurement value n.
            data.SafeGet<IEnumParameter>("DemodLTEPDSCHCellSpecificRatio").Value = (LtePdschCellSpecificRatio)downlink.CellSpecificRatio;

            // The P-SS, S-SS and RS powers are copied as scale factors.
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEPSCHScaleFactor").Value = (double)downlink.PschPower;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTESSCHScaleFactor").Value = (double)downlink.SschPower;
            data.SafeGet<IRelativeAmplitudeParameter>("DemodLTEDLRSScaleFactor").Value = (double)downlink.RefSigPower;
        }

        /// <summary>
        /// PhichAllocation and PhichDuration start at 0, one below the measurement's values, whose
        /// 0 is auto detect. OneBitOnTDD is the standard's TDD Mi rule; Reserved is not used and
        /// leaves the Mi definition as it was.
        /// </summary>
        private static void RecallPhichParameters(IDataDictionary data, PhichAllocation allocation, PhichDuration duration, PhichMiDefinition miDefinition)
        {
            // For example, a model allocation of 0 is written as 1 and a model duration of 1 as 2.
            data.SafeGet<IEnumParameter>("DemodLTEPhichAlloc").Value = (LtePhichAlloc)((int)allocation + 1);
            data.SafeGet<IEnumParameter>("DemodLTEPhichDurationMode").Value = (LtePhichDuration)((int)duration + 1);
            // Any other Mi definition leaves the parameter as it was.
            if (miDefinition == PhichMiDefinition.OneBitOnTDD)
            {
                data.SafeGet<IEnumParameter>("DemodLTEPhichMiDefinition").Value = LtePhichMiDef.Standard;
            }
        }

        /// <summary>
        /// The ten per-subframe PDCCH allocations are set explicitly, so auto detection is turned
        /// off. The constant flag is only cleared here, when the ten values differ.
        /// </summary>
        private static void RecallPdcchAllocations(IDataDictionary data, int[] pdcchAllocation)
        {
            data.SafeGet<IBooleanParameter>("DemodLTEPDCCHAllocAutoDetect").Value = false;
            // One integer parameter per subframe of the frame.
            IIntParameterArray detectedPdcchAllocations = data.SafeGet<IIntParameterArray>("DemodLTEPDCCHAllocV");
            // The model array must hold at least ten values; a shorter one throws
            // IndexOutOfRangeException.
            for (int i = 0; i < 10; i++)
            {
                detectedPdcchAllocations[i].Value = pdcchAllocation[i];
                // Example: 2, 2, 3 and then 2 for the rest clears the flag; ten equal values leave
                // it as it was.
                if (pdcchAllocation[i] != pdcchAllocation[0])
                {
                    data.SafeGet<IBooleanParameter>("DemodLTEPdcchAllocConst").Value = false;
                }
            }
        }

        /// <summary>
        /// The carrier settings with the cyclic prefix and the special subframe configuration.
        /// The cyclic prefix values (2 normal, 3 extended) are those of LteCpLengthMode.
        /// </summary>
        private static void RecallFrameParameters(IDataDictionary data, TransmissionBandwidth transBW, CyclicPrefix cyclicPrefix,
            int uplinkDownlinkConfiguration, int specialSubframeConfiguration)
        {
            // Bandwidth and uplink-downlink configuration are shared with the PRACH recall.
            RecallCarrierParameters(data, transBW, uplinkDownlinkConfiguration);
            data.SafeGet<IEnumParameter>("DemodLTECpLengthMode").Value = (LteCpLengthMode)cyclicPrefix;
            // The special subframe configuration is cast directly to the DwPTS/GP/UpPTS length
            // setting, so configuration n becomes value n.
            data.SafeGet<IEnumParameter>("DemodLTEDwGPUpLengthConfig").Value = (LteDwGPUpConfigType)specialSubframeConfiguration;
        }

        /// <summary>
        /// The bandwidth is converted through its integer value as in the FDD recall; a dictionary
        /// without the bandwidth parameter keeps its own.
        /// </summary>
        private static void RecallCarrierParameters(IDataDictionary data, TransmissionBandwidth transBW, int uplinkDownlinkConfiguration)
        {
            // SafeGetIfExists tolerates a dictionary without the bandwidth parameter; the other
            // parameters here are read with SafeGet.
            IEnumParameter bwParameter = data.SafeGetIfExists<IEnumParameter>("DemodLTEBW");
            LteBWType bw;
            // The bandwidth is parsed from its number; Enum.TryParse accepts any integer string,
            // so a value of 3 gives the LteBWType with value 3 whether or not a member has it.
            if (bwParameter != null && Enum.TryParse<LteBWType>(((int)transBW).ToString(), out bw))
            {
                bwParameter.Value = bw;
            }
            // Cast directly, so configuration n is written as value n.
            data.SafeGet<IEnumParameter>("DemodLTEUlDlAllocation").Value = (LteUlDlAllocationType)uplinkDownlinkConfiguration;
        }

        /// <summary>
        /// True only for the Downlink link type; every other link type takes the uplink path in the
        /// recalls.
        /// </summary>
        private static bool IsDownlink(IDataDictionary data)
        {
            return (LteLinkType)data.SafeGet<IEnumParameter>("DemodLTELinkType").Value == LteLinkType.Downlink;
        }

        /// <summary>
        /// The physical cell ID is three times the cell ID group plus the sector.
        /// </summary>
        private static int GetCellId(int cellIdGroup, CellIdSector cellIdSector)
        {
            // For example, group 10 and sector value 2 give 3 × 10 + 2 = 32.
            return 3 * cellIdGroup + (int)cellIdSector;
        }

        /// <summary>
        /// QPSK gives 1, QAM16 2 and QAM64 3, the values of LteModFmt; any other value counts as
        /// QPSK.
        /// </summary>
        private static int GetModType(ModulationType modulation)
        {
            switch (modulation)
            {
                case ModulationType.QAM16:
                    return 2;
                case ModulationType.QAM64:
                    return 3;
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Maps the hopping mode and type as the FDD recall does; a type other than the three
        /// type 1 patterns gives the type 2 pattern of the mode.
        /// </summary>
        private static LtePUSCHFreqHopping GetPuschFreqHopping(FrequencyHoppingMode mode, FrequencyHoppingType type)
        {
            // Off gives no hopping whatever the type.
            if (mode == FrequencyHoppingMode.Off)
            {
                return LtePUSCHFreqHopping.PUSCHFreqHoppingOff;
            }
            // Any mode other than Off and IntraAndInterSubframe gives the inter-subframe patterns.
            // Example: IntraAndInterSubframe with Type1_1_2 gives
            // PUSCHFreqHoppingOffType1IntraInterSF10.
            bool intraInter = (mode == FrequencyHoppingMode.IntraAndInterSubframe);
            switch (type)
            {
                case FrequencyHoppingType.Type1_1_4:
                    return intraInter ? LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF00 : LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF00;
                case FrequencyHoppingType.Type1_Minus_1_4:
                    return intraInter ? LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF01 : LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF01;
                case FrequencyHoppingType.Type1_1_2:
                    return intraInter ? LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1IntraInterSF10 : LtePUSCHFreqHopping.PUSCHFreqHoppingOffType1InterSF10;
                default:
                    return intraInter ? LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2IntraInterSF : LtePUSCHFreqHopping.PUSCHFreqHoppingOffType2InterSF;
            }
        }

        /// <summary>
        /// Returns the first enabled downlink physical channel whose name matches exactly; a
        /// disabled channel of that name is skipped, and null means none is enabled.
        /// </summary>
        private static IPhyChParam GetPhyChannel(IBasicModel repository, string name)
        {
            foreach (IPhyChParam phyChannel in repository.DownlinkDbInternal.DownlinkPhyChInternal)
            {
                if (phyChannel.State && phyChannel.Name == name)
                {
                    return phyChannel;
                }
            }

            return null;
        }

        /// <summary>
        /// Expands a list such as "1,3-5" into 1, 3, 4 and 5, keeping order and duplicates. A range
        /// whose first number is larger, like "5-3", adds nothing; only the first two parts of
        /// "3-5-7" are used; an empty or non-numeric part throws FormatException.
        /// </summary>
        private static List<int> GetNumberList(string scpFormat)
        {
            var numberList = new List<int>();
            var commaSeparatedStrings = scpFormat.Split(',');
            foreach (string commaSeparatedString in commaSeparatedStrings)
            {
                var dashSeparatedNumbers = commaSeparatedString.Split('-');
                if (dashSeparatedNumbers.Length > 1)
                {
                    int num1 = int.Parse(dashSeparatedNumbers[0]);
                    int num2 = int.Parse(dashSeparatedNumbers[1]);
                    for (int number = num1; number <= num2; number++)
                    {
                        numberList.Add(number);
                    }
                }
                else
                {
                    numberList.Add(int.Parse(commaSeparatedString));
                }
            }

            return numberList;
        }

        /// <summary>
        /// Turns exactly two adjacent numbers into a range: "4,5" gives "4-5". Any other text, such
        /// as "4,6", "4,5,6" or "2-3,4", comes back unchanged.
        /// </summary>
        private static string MergeNumbers(string commaSepartedNumbers)
        {
            var listOfNumbers = commaSepartedNumbers.Split(',');
            if ((listOfNumbers.Length == 2) && (!commaSepartedNumbers.Contains('-')))
            {
                int num1 = int.Parse(listOfNumbers[0]);
                int num2 = int.Parse(listOfNumbers[1]);
                if (num2 == num1 + 1) // two numbers are adjacent
                {
                    return listOfNumbers[0] + "-" + listOfNumbers[1];
                }
            }

            return commaSepartedNumbers;
        }

        /// <summary>
        /// "4-7" gives start 4 and end 7; a single number "9" gives 9 and 9. A text with more
        /// dashes uses its first two parts.
        /// </summary>
        private static void ExtractRBStartAndRBEnd(string scpFormat, ref int start, ref int end)
        {
            string[] dashSeparatedNumbers = scpFormat.Split('-');
            if (dashSeparatedNumbers.Length > 1)
            {
                start = int.Parse(dashSeparatedNumbers[0]);
                end = int.Parse(dashSeparatedNumbers[1]);
            }
            else
            {
                start = int.Parse(dashSeparatedNumbers[0]);
                end = start;
            }
        }

        /// <summary>
        /// Downlink user arrays; the full key is built by NameStringLte.GetArrayKey with the
        /// downlink flag set.
        /// </summary>
        private static IParameterArray GetDownlinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, true);
        }

        /// <summary>
        /// Uplink user arrays; the PUSCH, PUCCH and SRS helpers below add their prefix and come
        /// through here too.
        /// </summary>
        private static IParameterArray GetUplinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, false);
        }

        /// <summary>
        /// Prefixes "_PUSCH", so "_Active" becomes "_PUSCH_Active" before the uplink key is built.
        /// </summary>
        private static IParameterArray GetPuschUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_PUSCH" + key, false);
        }

        /// <summary>
        /// Prefixes "_PUCCH" in the same way.
        /// </summary>
        private static IParameterArray GetPucchUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_PUCCH" + key, false);
        }

        /// <summary>
        /// Prefixes "_SRS" in the same way.
        /// </summary>
        private static IParameterArray GetSrsUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, "_SRS" + key, false);
        }

        /// <summary>
        /// SafeGet looks up the built key in the dictionary.
        /// </summary>
        private static IParameterArray GetUserParameterArray(IDataDictionary data, string key,
            bool isDownlink)
        {
            return data.SafeGet<IParameterArray>(NameStringLte.GetArrayKey(key, isDownlink));
        }

        /// <summary>
        /// Per-user allocation lists of the downlink, keyed through GetAllocListArrayKey.
        /// </summary>
        private static IListParameterArray GetAllocListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey(key));
        }

        /// <summary>
        /// Per-user slot lists of PUSCH, keyed through GetSlotListArrayKey with the PUSCH prefix.
        /// </summary>
        private static IListParameterArray GetPuschSlotListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUSCH" + key));
        }

        /// <summary>
        /// Per-user slot lists of PUCCH, keyed the same way with the PUCCH prefix.
        /// </summary>
        private static IListParameterArray GetPucchSlotListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUCCH" + key));
        }

        /// <summary>
        /// Gets the message service from the instrument service provider for derived serializers.
        /// </summary>
        protected static IMessageService GetMessageService()
        {
            return InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Converts value to the array's element type with Enum.ToObject and stores it at index.
        /// Any integer is accepted, defined or not; an array whose elements are not an enum makes
        /// Enum.ToObject throw ArgumentException.
        /// </summary>
        private static void AssignIntToEnumArray(Array array, int index, int value)
        {
            Type elementType = array.GetType().GetElementType();
            var result = Enum.ToObject(elementType, value);
            array.SetValue(result, index);
        }
    }
}
