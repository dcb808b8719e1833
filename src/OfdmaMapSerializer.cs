/*
 * Imports OFDMA map files in either of two formats, chosen by file extension. CheckFileExtension
 * matches the path against the "omf" and "scp" entries and stores the match in _fileExtension.
 * DoImport later reads that field to pick the format serializer. Both serializers write into the
 * same data dictionary, which a verification utility then checks as a whole. Export always reports
 * failure without writing a file. The constants class supplies the default folder, the name
 * prefixes and regex patterns for frames, zones and bursts, and the per-level name strings.
 */
using System.Collections.Generic;
using BriroDor.Serialize;
using BriroDor.Utils;
using BriroDor.InstInterfaces;
namespace BriroDor.Measurements
{
    public class OfdmaMapSerializerConstants
    {
        public const string DefaultFilePath = @"WIMAXOFDMA";

        // For concat group

        public const string Underscore = "_";

        public const string MapHeader = "DemodOfdmaMap";

        public const string FramePrefix = "F";
        /// <summary>
        /// Matches "F" followed by one or more digits, such as "F0" or "F12"; the zone and burst
        /// patterns below follow the same form with "Z" and "B".
        /// </summary>
        public const string FramePrefixRegex = "F[0-9]+";


        public const string DLPrefix = "DL";

        public const string ULPrefix = "UL";

        public const string ZonePrefix = "Z";
        public const string ZonePrefixRegex = "Z[0-9]+";

        public const string BurstPrefix = "B";
        public const string BurstPrefixRegex = "B[0-9]+";

        /// <summary>
        /// OMF File Format Related Name Strings
        /// </summary>
        public class NameStringsMapOmf
        {
            public const string Count = "Count";
            public const string Name = "Name";
            public const string AutoDetect = "AutoDetect";
            public const string RefreshMap = "RefreshMap";
        }

        /// <summary>
        /// Name-string classes are grouped by map level. The DL and UL zone and burst variants
        /// derive from the shared zone and burst classes, so a derived class name also reaches the
        /// inherited constants, e.g. NameStringsDLZoneOmf.Count.
        /// </summary>
        public class NameStringsFrameOmf
        {
            public const string Count = "Count";
        }

        public class NameStringsZoneOmf
        {
            public const string Active = "Active";
            public const string AmcType = "AmcType";
            public const string Count = "Count";
            public const string IDCell = "IDCell";
            public const string Len = "Len";
            public const string Locked = "Locked";
            public const string Name = "Name";
            public const string UseAllSC = "UseAllSC";
            public const string WrapType = "WrapType";
            public const string ZoneType = "ZoneType";
            public const string SymOffset = "SymOffset";
        }
        public class NameStringsDLZoneOmf : NameStringsZoneOmf
        {
            public const string IDCellCouple = "IDCellCouple";
            public const string PrbsID = "PrbsID";
            public const string DedicPilots = "DedicPilots";
            public const string StcType = "StcType";
            public const string StcMatrix = "StcMatrix";
        }
        public class NameStringsULZoneOmf : NameStringsZoneOmf
        {
            public const string Gap = "Gap";
            public const string UseSubchRotate = "UseSubchRotate";      
        }
        
        public class NameStringsBurstOmf
        {
            public const string Active = "Active";
            public const string AllocType = "AllocType";
            public const string Boost = "Boost";
            public const string BurstType = "BurstType";
            public const string ColorIndex = "ColorIndex";
            public const string ModType = "ModType";
            public const string ModTypeWithRate = "ModTypeWithRate";
            public const string Name = "Name";
            public const string SubchannelInterval = "SubchannelInterval";
            public const string SubchannelOffset = "SubchannelOffset";
            public const string SymbolInterval = "SymbolInterval";
            public const string SymbolOffset = "SymbolOffset";
        }
        public class NameStringsULBurstOmf : NameStringsBurstOmf
        {
            public const string StcMode = "StcMode";
            public const string PilotPattern = "PilotPattern";
        }
    }

    /// <summary>
    /// serializes DSG OFDMA map parameters used in the creation of an OFDMA signal
    /// contains implementation for import of either driving file format
    /// - distibguish the format by file extension
    /// </summary>

    public class OfdmaMapSerializer : DataSerializerBase
    {
        private WiMaxOfdmaOmfSerializer m_OmfSerializer;
        private WiMaxOfdmaScpSerializer m_ScpSerializer;
        private IDataDictionary m_Data;
        /// <summary>
        /// The order here sets both the search order in CheckFileExtension and the listing order in
        /// GetValidFileExtensions, with ".omf" before ".scp".
        /// </summary>
        private string[] m_fileExtentionGroup = new string[] { @"omf", @"scp" };

        public OfdmaMapSerializer(IDataDictionary data)
        {
            m_OmfSerializer = new WiMaxOfdmaOmfSerializer(data);
            m_ScpSerializer = new WiMaxOfdmaScpSerializer(data);
            m_Data = data;

            _filePrefix = @"map";
            _fileNameFilter = @"Signal Studio Setup File (*.scp)|*.scp|OFDMA Map Files (*.omf)|*.omf";
            _initialDirectory = OfdmaMapSerializerConstants.DefaultFilePath;
            // "omf" is the starting value, so DoImport uses the OMF reader until
            // CheckFileExtension has recognised a different extension.
            _fileExtension = @"omf";
            _importable = true;
        }

        protected override bool DoExport(string path, int index)
        {
            // only omf can be exported, skip setting up and export for now
            return false;
        }

        /// <summary>
        /// Relies on CheckFileExtension having been run on the path first, since the branch below
        /// reads the extension it recorded rather than the path itself. If _fileExtension holds
        /// neither value, nothing is imported and false is returned.
        /// </summary>
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            bool isSuccessImport = false;

            if (_fileExtension == @"omf")
            {
                isSuccessImport = m_OmfSerializer.Import(path, index, warnings:null);
            }
            else if (_fileExtension == @"scp")
            {
                isSuccessImport = m_ScpSerializer.Import(path, index, warnings:null);
            }

            // for either file extension, double check the custom map consistancy

            if (isSuccessImport)
            {
                // Verification runs only after a successful read; because the left side is true
                // here, the result equals the verification outcome.
                isSuccessImport &= OfdmaMapSerializerUtility.VerifyCustomMapParameters(m_Data);
            }

            return isSuccessImport;
        }

        public override bool CheckFileExtension(string path)
        {
            bool isValid = false;

            // The comparison ignores case: "Map.OMF" gives ".omf", matches the first entry, and
            // sets _fileExtension to "omf". With no match, false is returned and _fileExtension
            // keeps its earlier value.
            foreach (string item in m_fileExtentionGroup)
            {
                string fileExtension = @"." + item.ToLower();

                if (System.IO.Path.GetExtension(path).ToLower() == fileExtension)
                {
                    isValid |= true;
                    _fileExtension = item;
                    break;
                }
            }

            return isValid;
        }

        protected override string GetValidFileExtensions(int index, bool isImport)
        {
            string extentionString = string.Empty;

            // For the two entries this builds ".omf, .scp": the first entry starts the string and
            // each later one is appended after ", ".
            foreach (string item in m_fileExtentionGroup)
            {
                if (extentionString.Length == 0)
                {
                    extentionString = @"." + item;
                }
                else
                {
                    extentionString += @", ." + item;
                }
            }

            return extentionString.ToLower();
        }
    }
}
