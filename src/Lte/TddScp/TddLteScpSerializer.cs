using System;
using System.Collections.Generic;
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
using Keysight.SA.Data;

namespace BriroDor.Measurements.Lte.TddScp
{
    /// <summary>
    /// Extension helpers that read the uplink shared-channel hopping mode as separate booleans.
    /// </summary>
    internal static class Extensions
    {
        /// <summary>
        /// True only when hopping is group hopping; sequence hopping or any other mode gives false.
        /// </summary>
        public static bool GetGroupHopping(this IAdvancedUplinkParam model)
        {
            return model.UlSchInternal.Hopping == HoppingType.GroupHopping;
        }

        /// <summary>
        /// True only when hopping is sequence hopping, so this and GetGroupHopping are never both
        /// true.
        /// </summary>
        public static bool GetSequenceHopping(this IAdvancedUplinkParam model)
        {
            return model.UlSchInternal.Hopping == HoppingType.SequenceHopping;
        }
    }

    public abstract partial class TddLteScpSerializerBase : DataSerializerBase
    {
        /// <summary>
        /// Upper bound on allocations for the stored setup; it is static and shared by every
        /// serializer instance.
        /// </summary>
        private static int _maxNumAllocations = 250;

        /// <summary>
        /// Sets up the file dialog filter and extension for setup files and marks the format as
        /// importable.
        /// </summary>
        public TddLteScpSerializerBase()
        {
            _filePrefix = string.Empty;
            _fileNameFilter = "Signal Studio Setup Files (*.scp)|*.scp";
            _fileExtension = "scp";
            _importable = true;
        }

        /// <summary>
        /// Restores the carrier repository from a setup file and reports model type (0 basic, 1
        /// advanced, 2 PRACH), version (1 to 3), link type (0 downlink, 1 uplink, 2 both), centre
        /// frequency and amplitude. Any failure other than a missing file comes out as an
        /// InstrumentException.
        /// </summary>
        public static object Deserialize(string path, out int modelType, out int version, out int linkType,
            out double centerFreq, out double amplitude)
        {
            // A missing file is reported before the try block, so it stays a FileNotFoundException
            // and is not turned into a format error.
            if (!File.Exists(path))
            {
                throw new FileNotFoundException();
            }

            IModel repo;
            Type[] extraTypes = null;
            var xmlDocument = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the file loads.
            xmlDocument.XmlResolver = null;
            try
            {
                xmlDocument.Load(path);

                var applicationNode = xmlDocument.SelectSingleNode("/Application");
                // Only the two listed application names are accepted. A missing Application node
                // or Name attribute throws a null reference here, which the general catch reports
                // as InvalidFormat.
                if (!applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains("Signal Studio for 3GPP LTE TDD")
                    && !applicationNode.Attributes.GetNamedItem("Name").InnerText.Contains(
                        "Signal Studio for LTE-LTE-Advanced TDD"))
                {
                    throw new InstrumentException(ScpiStatusNumber.InvalidFormat); // Wrong file type
                }

                // Only the first CarrierParam is read, so in a multi-carrier file the other
                // carriers are ignored.
                var carrierNode = applicationNode.SelectSingleNode(
                    "Framework/CurrentComponent/ToolkitComponent/McRepository/Carriers/CarrierParam");

                Type repoType = null;
                var ssRadioFormat = carrierNode["RadioFormat"];
                // The radio format string picks the repository class. Its generation number (TDD,
                // TDD2, TDD3) becomes the version, and its family becomes the model type.
                switch (ssRadioFormat.InnerText)
                {
                    case "LTE_TDD_Basic":
                        repoType = typeof(LteTddBasic.LteTddBasicRepository);
                        modelType = 0;
                        version = 1;
                        // Basic repositories hold channel arrays typed by the base class
                        // PhyChParam, so XmlSerializer must be told about the derived types or it
                        // cannot read them.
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
                    // InvalidFormat, and the first catch passes it on unchanged.
                    default:
                        throw new InstrumentException(ScpiStatusNumber.InvalidVersion);
                }

                // The repository is stored as escaped XML text inside this node, so its InnerText
                // is deserialized as a separate document.
                var xmlNode = carrierNode["SerializedRepository"];
                using (var textReader = new StringReader(xmlNode.InnerText))
                {
                    // Only basic models were given extra types, so the other models use the plain
                    // serializer.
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

                ILinkParam dlModel = null;
                ILinkParam ulModel = null;
                switch (modelType)
                {
                    case 0:
                        dlModel = ((IBasicModel) repo).DownlinkDbInternal;
                        ulModel = ((IBasicModel) repo).UplinkDbInternal;
                        break;

                    case 1:
                        // Version 1 advanced repositories expose DownlinkDb and UplinkDb directly,
                        // while later versions are read through the IAdvancedModel interface.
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
                        // PRACH models have no downlink, so dlModel stays null and only the uplink
                        // state decides the link type.
                        ulModel = ((IPrachModel) repo).UplinkDbInternal;
                        break;
                }

                // With a downlink model present the uplink model is read too, so a repository with
                // a downlink but no uplink would throw here.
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

                // The node path depends on which application wrote the file, so it is looked up by
                // the same name test as above.
                var sgModel = GetSGModelNode(applicationNode);
                // Example: a generator frequency of 2.6e9 and a FreqOffset of 1000 give a centre
                // frequency of 2600001000. Parsing uses the current culture.
                centerFreq = double.Parse(sgModel["EsgFrequency"].InnerText) + (double) repo.FreqOffset;
                // Example: a generator amplitude of -20 and a repository Power of 0 give -10,
                // because 10 dB is always added.
                amplitude = double.Parse(sgModel["EsgAmplitude"].InnerText) + (double) repo.Power + 10;
            }
            catch (InstrumentException) // throw instrument exception although this is not an instrument
            {
                // Instrument exceptions keep their own status number, so they are rethrown before
                // the general catch can replace it with InvalidFormat.
                throw;
            }
            catch (Exception) // throw instrument exception although this is not an instrument
            {
                throw new InstrumentException(ScpiStatusNumber.InvalidFormat);
            }

            return repo;
        }

        /// <summary>
        /// Returns the signal generator model node for either application name, or null when the
        /// name matches neither.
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
        /// Restores a carrier-aggregation basic repository from carrier XML that the caller has
        /// already extracted. "LTEA_TDD_Basic_CA" reuses the TDD3 classes and reports version 3,
        /// while "LTEATddBasic_Aggregation" reports version 4.
        /// </summary>
        public static object lteADeserialize(XmlDocument carrier, string ssRadioFormat, out int modelType,
            out int version)
        {
            IModel repo;
            Type[] extraTypes = null;
            Type repoType = null;

            try
            {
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
                        throw new InstrumentException(ScpiStatusNumber.InvalidVersion);
                }

                // The whole InnerXml of the carrier document is taken as the serialized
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
        /// Copies a restored repository into the analyzer parameters. The model and version values
        /// must be the ones Deserialize or lteADeserialize gave for this same repository, or the
        /// casts below fail.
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
                    // Version 3 basic repositories also get the CSI-RS settings. The version 4
                    // aggregation type takes the plain basic path here.
                    if (version == 3)
                    {
                        RecallLteABasicParameters(data, (IBasicModel) repository);
                    }
                    else
                    {
                        RecallBasicParameters(data, (IBasicModel) repository);
                    }

                    break;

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
        /// Copies the basic parameters first, then the downlink CSI-RS settings when the link type
        /// is downlink.
        /// </summary>
        private static void RecallLteABasicParameters(IDataDictionary data, IBasicModel repository)
        {
            RecallBasicParameters(data, repository);

            // The as-cast gives null for the TDD3 basic class, so in that case the CSI-RS block is
            // skipped.
            LteaBasic.LteTddBasicRepository r3 = repository as LteaBasic.LteTddBasicRepository;
            // The link type is read after RecallBasicParameters, so it reflects whatever that call
            // set.
            var linkType = (LteLinkType) data.SafeGet<IEnumParameter>("DemodLTELinkType").Value;
            if ((linkType == LteLinkType.Downlink) && (r3 != null) && (r3.DownlinkDb != null))
            {
                var downlink = r3.DownlinkDb;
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
        /// Returns the first active downlink channel with the given name, or null when no active
        /// channel has that name.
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
        /// Expands a list such as "1,3-5" into 1, 3, 4, 5. A reversed range adds nothing, and text
        /// that is not a number throws FormatException.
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
        /// Turns two adjacent numbers into a range, so "4,5" becomes "4-5". Any other input comes
        /// back unchanged.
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
        /// Reads "3-7" as start 3 and end 7, and a single "3" as start and end both 3.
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

        private static IParameterArray GetDownlinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, true);
        }

        private static IParameterArray GetUplinkUserParameterArray(IDataDictionary data, string key)
        {
            return GetUserParameterArray(data, key, false);
        }

        /// <summary>
        /// The channel prefix is put in front of the key before the array key is built.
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

        private static IParameterArray GetUserParameterArray(IDataDictionary data, string key,
            bool isDownlink)
        {
            return data.SafeGet<IParameterArray>(NameStringLte.GetArrayKey(key, isDownlink));
        }

        private static IListParameterArray GetAllocListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetAllocListArrayKey(key));
        }

        private static IListParameterArray GetPuschSlotListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUSCH" + key));
        }

        private static IListParameterArray GetPucchSlotListParameter(IDataDictionary data, string key)
        {
            return data.SafeGet<IListParameterArray>(NameStringLte.GetSlotListArrayKey("_PUCCH" + key));
        }

        protected static IMessageService GetMessageService()
        {
            return InstrumentServiceProvider.GetService<IMessageService>();
        }

        /// <summary>
        /// Stores an integer in an array of any enum type by converting it to that element type.
        /// The value does not have to be a defined member of the enum.
        /// </summary>
        private static void AssignIntToEnumArray(Array array, int index, int value)
        {
            Type elementType = array.GetType().GetElementType();
            var result = Enum.ToObject(elementType, value);
            array.SetValue(result, index);
        }
    }
}
