using System;
using System.Collections;
using System.Diagnostics;
using AgtVsaAssetsLib;
using Keysight.SA.Data;

/*
 * Local Variables:
 * mode: C#
 * c-indent-level: 4
 * c-basic-offset: 4
 * End:
 *
 * vim: ts=4 et tw=150 sw=4 cin
 */

namespace BriroDor.Measurements.VSA {

    /// <summary>
    ///  VSA File data manager
    /// </summary>
    public class FileData : VsaMeasInterfaceBase, IDisposable {
        public FileData(Application.MeasurementBase oMeas)
            : base(oMeas.ScpiName) {
            InstInterfaces.IDataDictionary oDataDictionary = oMeas.DataDictionary;
            IEnumParameter pLicenseLevel = oDataDictionary[NameStringApp.LicenseLevel] as IEnumParameter;

            // The licence level parameter must be present. If the lookup yields null, the cast to
            // IDataObject fails and construction throws.
            AppLicenseLevel eLicLevel = (AppLicenseLevel)((IDataObject)pLicenseLevel).Value;
            bool bLite = (eLicLevel == AppLicenseLevel.Lite);

            string[] fileRegList = {
                // name, <[prog-id[=extension[,extension[...]]]]
                "CSV (Comma delimited)", "AgtVsa.FileDataCsv=CSV",
                "E3238S Time Snapshot", "AgtVsa.FileDataE3238=CAP",
                "MAT-File", "AgtVsa.FileDataMat=MAT",
                "MAT-File (HDF5)=MAT7", "AgtVsa.FileDataHdf5=MAT,HDF,H5",
                "MAT-File (Version 4)", "AgtVsa.FileDataMat4=MAT",
                "N5110A Waveform", "AgtVsa.FileDataN5110A=BIN",
                // SDFX should precede SDF otherwise both map to SDF
                "SDF (Export)=SDFX", "AgtVsa.FileDataSdfExp=SDF,DAT",
                "SDF (Fast)", "AgtVsa.FileDataSdf=SDF,DAT",
                "Text (Tab delimited)", "AgtVsa.FileDataTxt=TXT",
            };

            // MAT-File (HDF5) does not work with LT
            string[] fileRegListLT = {
                "CSV (Comma delimited)", "AgtVsa.FileDataCsv=CSV",
                "SDF (Export)=SDFX", "AgtVsa.FileDataSdfExp=SDF,DAT",
                "SDF (Fast)", "AgtVsa.FileDataSdf=SDF,DAT",
                "Text (Tab delimited)", "AgtVsa.FileDataTxt=TXT",
            };

            string[] fileRegData = bLite ? fileRegListLT : fileRegList;

            // if no reg data quit
            if (fileRegData == null)
                return;

            // instantiate the file data access list
            for (int i = 0; i < fileRegData.Length; i += 2) {
                // The list holds name/value pairs, so its length must stay even or fileRegData[i +
                // 1] goes out of range.
                string sKey = fileRegData[i];
                string sVal = fileRegData[i + 1];
                // A pair with an empty value registers no format.
                if (sVal == null || sVal.Length == 0)
                    continue;
                try {
                    // The constructor throws when the name or progID is empty or when no driver
                    // can be created. Such a format is traced and left out, so a driver that is
                    // not registered just disappears from every list.
                    _fileAccessList.Add(new FileDataAccess(sKey, sVal));
                }
                catch (Exception e) {
                    TracePrint(TraceLevel.Error, "FileData: bad File List for {0}: err {1}\n", sKey, e.Message);
                }
            }
        }

        /// <summary>
        /// Return a string array of names which can be displayed in the file dialog lists
        /// </summary>
        /// <param name="canDo">Read/Write flag</param>
        /// <returns>String array of file format names</returns>
        public string[] DialogFormats(VsaFileCanDo canDo) {
            ArrayList oList = new ArrayList();
            foreach (FileDataAccess fa in _fileAccessList) {
                // Entries are de-duplicated by short name, which is why SDF (Export) carries the
                // explicit short name SDFX instead of sharing SDF with SDF (Fast).
                if ((fa.CanDo & canDo) != 0 && !oList.Contains(fa.ShortName)) {
                    oList.Add(fa.ShortName);
                }
            }
            // sorting may take an extra few milliseconds, but will result in a nicely ordered list
            oList.Sort();
            return oList.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Return the File dialog filter string for the Read or Write formats supported listed
        /// so the user may select them.
        /// </summary>
        /// <param name="canDo">Read/Write flag</param>
        /// <returns>Filter string</returns>
        public string DialogFilter(VsaFileCanDo canDo) {
            string[] sNames = DialogFormats(canDo);
            string sFilter = "";
            foreach (string sS in sNames) {
                // The short name from DialogFormats does not match any full name, so AccessFile
                // finds it in its short-name pass.
                FileDataAccess fa = AccessFile("", sS, canDo);
                if (fa != null) {
                    if (sFilter != "")
                        sFilter += "|";
                    // Example for a write filter: "CSV (Comma delimited) (*.csv)|*.csv;*.CSV". The
                    // upper-case pattern is added only for write and multi-channel write.
                    sFilter += fa.Name + " (" + fa.Filter + ")|" + fa.Filter;
                    if (canDo == VsaFileCanDo.VsaFileCanWrite || canDo == VsaFileCanDo.VsaFileCanWriteMultiChan)
                        sFilter += ";" + fa.Filter.ToUpper();
                }
            }
            return sFilter;
        }

        /// <summary>
        /// Return an appropriate file driver based on the supplied arguments.
        /// This only works for one unique supplied argument but we favour the format over the file name
        /// </summary>
        /// <param name="fileName">Name of the file including suffix</param>
        /// <param name="canDo">Read/Write flag</param>
        /// <returns>A compatible FDA</returns>
        public FileDataAccess AccessFile(string fileName, VsaFileCanDo canDo) {
            return AccessFile(fileName, "", canDo);
        }

        /// <summary>
        /// Return an appropriate file driver based on the supplied arguments.
        /// This only works for one unique supplied argument but we favour the format over the file name
        /// </summary>
        /// <param name="fileName">Name of the file including suffix; null can be used</param>
        /// <param name="format">Format of the file; null can used</param>
        /// <param name="canDo">Read/Write flag</param>
        /// <returns>A compatible FDA</returns>
        public FileDataAccess AccessFile(string fileName, string format, VsaFileCanDo canDo) {
            // Lookup order is exact full name, then short name, then a prefix of the full name.
            // The first hit in list order wins, so the order of the registration list decides
            // ties.
            format = (format ?? "").ToUpper().Trim();
            // This relies on the format telling us the same thing as the suffix
            // This allows multiple formats to have the same suffix
            // exact match works
            if (format != "") {
                foreach (FileDataAccess fa in _fileAccessList)
                    if ((fa.CanDo & canDo) != 0 && format == fa.Name.ToUpper())
                        return fa;
                // commonly used shortcut
                foreach (FileDataAccess fa in _fileAccessList)
                    if ((fa.CanDo & canDo) != 0 && format == fa.ShortName.ToUpper())
                        return fa;
                // partial match works
                int i = format.Length;
                // Prefix match example: "MAT" matches "MAT-File" before "MAT-File (HDF5)" only
                // because it comes first in the list.
                foreach (FileDataAccess fa in _fileAccessList)
                    if ((fa.CanDo & canDo) != 0 && fa.Name.Length >= i && format == fa.Name.ToUpper().Substring(0, i))
                        return fa;
            }

            // using the suffix only
            int fm = 0;				// Found count
            FileDataAccess fd = null;			// Info if only one found
            // Many formats share a suffix (MAT is used by three entries, SDF and DAT by two), so a
            // suffix only decides when exactly one driver matches. fm counts every matching
            // suffix, not every driver.
            string sSuffix = MeasUtil.FileSuffix(fileName).ToUpper().Trim();
            if (sSuffix != "") {
                foreach (FileDataAccess fa in _fileAccessList)
                    if ((fa.CanDo & canDo) != 0)
                        foreach (string s in fa.Suffixes) {
                            if (sSuffix == s.ToUpper()) {
                                fd = fa;
                                fm++;
                            }
                        }
            }
            if (fm == 1 && fd != null)
                return fd;

            // With a file to read, see if a file driver can read in it
            // This function should be inside the driver if possible
            if (canDo == VsaFileCanDo.VsaFileCanRead || canDo == VsaFileCanDo.VsaFileCanReadMultiChan) {
                foreach (FileDataAccess fa in _fileAccessList)
                    if ((fa.CanDo & canDo) != 0) {
                        // Probing a driver releases it straight afterwards. The Driver getter
                        // creates it again on the next use, so this probe leaves no COM objects
                        // held.
                        bool bIsMyFile = fa.Driver.IsMyFile(fileName);
                        fa.ReleaseDriver();
                        if (bIsMyFile)
                            return fa;
                    }
            }

            // Any match will do, except with a file name the .txt/.csv short suffices most probably work
            if (canDo == VsaFileCanDo.VsaFileCanWrite || canDo == VsaFileCanDo.VsaFileCanWriteMultiChan) {
                // For writing with no usable name or suffix, the first writable driver in list
                // order is returned.
                foreach (FileDataAccess fa in _fileAccessList) {
                    if ((fa.CanDo & canDo) != 0)
                        return fa;
                }
            }

            return null;
        }

        #region IDisposable Members
        /// <summary>
        /// Release all resources
        /// </summary>
        public void Dispose() {
            // Dispose/Release the import/exchange objects
            foreach (FileDataAccess fda in _fileAccessList)
                fda.Dispose();
            // Clearing the list after disposal means a later lookup finds no driver instead of a
            // released one.
            _fileAccessList.Clear();
        }
        #endregion

        private ArrayList _fileAccessList = new ArrayList();
        // Array of FileDataAccess
    }


    /// <summary>
    /// One set of registry data and the resulting driver,
    /// this class hides dealing with suffix and proginfo strings
    /// and obtaining the various info from the driver
    /// </summary>
    public class FileDataAccess : IDisposable {
        public FileDataAccess(string regKey, string regVal) {
            regKey = regKey.Trim();
            // After this call regKey holds the text after '=', which becomes an explicit short
            // name. For example, "MAT-File (HDF5)=MAT7" gives the short name "MAT7".
            _name = MeasUtil.NextFieldOf(ref regKey, '=');
            _shortName = regKey.Trim();
            if (_name == "")
                throw new ArgumentException("Registry name is empty", "regKey");
            // regVal is split the same way: the progID comes first, then a comma-separated suffix
            // list.
            _progID = MeasUtil.NextFieldOf(ref regVal, '=');
            if (_progID == "")
                throw new ArgumentException("Registry progID is empty", "regVal");
            _suffixes = regVal.Split(new char[] { ',' });
            /* Some drivers now have optional versions without function that should be registered
                * Therefore, not to find the progID does not indicate a program error
             */
            _isValidDriver = false;
            CreateDriver();
            AgtVsaAssetsLib.IFileData oFileDriver = Driver;
            if (oFileDriver == null)
                throw new ArgumentException("Cannot create driver", "regVal");

            _canDo = oFileDriver.CanDo;

            _canSelectHdr = false;
            try {
                // Toggle Header and restore its original value. A driver that throws here cannot
                // let the user choose a header, and CanSelectHdr stays false.
                bool hdr = oFileDriver.Header;
                oFileDriver.Header = true;
                oFileDriver.Header = false;
                oFileDriver.Header = hdr;
                _canSelectHdr = true;

            }
            catch {
                // ignore exception
            }

            // Derived short name examples: "CSV (Comma delimited)" gives "CSV", "E3238S Time
            // Snapshot" gives "E3238S", and "MAT-File (Version 4)" gives "MAT" followed by "4",
            // which is "MAT4". The bracket text is appended only when its last word parses as a
            // number.
            if (_shortName == "") {
                // We want a short name, and if there is a note at the end in brackets, use the text
                _shortName = _name.Trim();
                int i = _shortName.IndexOf(' ');
                if (i >= 0)
                    _shortName = _shortName.Substring(0, i);
                i = _shortName.IndexOf('-');
                if (i >= 0)
                    _shortName = _shortName.Substring(0, i);

                string sCopy = _name;
                i = sCopy.LastIndexOf(')');
                if (i >= 0) {
                    sCopy = sCopy.Substring(0, i);
                    i = sCopy.LastIndexOf('(');
                    if (i >= 0) {
                        sCopy = sCopy.Substring(i + 1);
                        i = sCopy.LastIndexOf(' ');
                        if (i >= 0)
                            sCopy = sCopy.Substring(i + 1);
                        if (MeasUtil.IsDouble(sCopy))
                            _shortName += sCopy;
                    }
                }
            }
            _shortName = _shortName.ToUpper().Trim();
            // Falling back to the full name guarantees that ShortName is never empty.
            if (_shortName == "")
                _shortName = _name;
        }

        public string Name { get { return _name; } }
        public string ShortName { get { return _shortName; } }
        public bool IsSdf { get { return _shortName.ToUpper() == "SDF"; } }
        public bool CanSelectHdr { get { return _canSelectHdr; } }

        public VsaFileCanDo CanDo { get { return _canDo; } }
        public string[] Suffixes { get { return _suffixes; } }

        public void ReleaseDriver() {
            if (_driver != null) {
                try {
                    if (_driver != null)
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(_driver);
                }
                catch {
                    // ignore exception
                }
                // Clearing the reference makes further releases and Dispose do nothing.
                _driver = null;
            }
        }

        public void ReleaseDriver(ref TallalorVsaAssetsLib.IFileData driver) {
            driver = null;
            ReleaseDriver();
        }

        private void CreateDriver() {
            _driver = null;
            using (new ComUtil.Context()) {
                // An unregistered progID leaves _isValidDriver false, so Driver returns null
                // instead of throwing.
                System.Type type = System.Type.GetTypeFromProgID(_progID);
                if (type == null)
                    return;

                try {
                    _driver = Activator.CreateInstance(type) as TallalorVsaAssetsLib.IFileData;
                }
                catch {
                }
                // A created object that does not implement IFileData also counts as no driver.
                _isValidDriver = (_driver != null);
            }
        }

        public TallalorVsaAssetsLib.IFileData Driver {
            get {
                if (!_isValidDriver)
                    return null;
                // Since the file driver is persistent (stays in memory) the connection might break
                // We test the driver for each BEGIN SERIES/READ SERIES
                // Here we use a trivial operation which would cause an exception otherwise
                try {
                    // Reading Header is only a liveness check. A broken COM connection throws
                    // here, and the driver is then recreated once.
                    bool t = _driver.Header;
                }
                catch {
                    ReleaseDriver();
                    CreateDriver();
                }
                return _driver;
            }
        }

        /// <summary>
        /// Driver independent way of converting the extensions into a single filter string
        /// </summary>
        public string Filter {
            get {
                string sS = "";
                // With no suffixes the filter is an empty string.
                for (int i = 0; _suffixes != null && i < _suffixes.Length; i++) {
                    if (sS != "")
                        sS += ";";
                    sS += "*." + _suffixes[i].ToLower();
                }
                return sS;
            }
        }

        #region IDisposable Members
        public void Dispose() {
            ReleaseDriver();
        }
        #endregion

        private string _name;
        private string _shortName;
        private string[] _suffixes;
        private string _progID;
        private bool _canSelectHdr;
        private VsaFileCanDo _canDo;
        TallalorVsaAssetsLib.IFileData _driver;
        private bool _isValidDriver;
    }
}
