using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Reflection;
using BriroDor.Measurements.VSA;
using BriroDor.Serialize;


namespace BriroDor.Measurements.DemodDig
{

 	///<summary>Serializer for state definition files.  Handles export and recall.
 	///</summary>
 	public class ConstStateDefSerializer : VsaSerializerBase
    {
        public const BriroDor.Serialize.DataContainerType MyDataContainerType = (BriroDor.Serialize.DataContainerType)(DataContainerType.Config);
        /// <summary>
        /// File name in AutoFileDirectory that holds the last recalled state def file.
        /// </summary>
        private const string CURRENT_NAME = "Current.csd";
        class StateDefType
        {
            public StateDefType(String prefix, int maxLines, bool isInHex)
            {
                // The name is the prefix plus the line count, for example "S_16QAM_" and 4 give
                // "S_16QAM_4". This name is the key passed to SetMarkItem.
                Name = prefix + maxLines.ToString();
                Prefix = prefix;
                PrefixLen = prefix.Length;
                IsInHex = isInHex;
                MaxLines = maxLines;
            }
            public String Name;
            public String Prefix;
            public int PrefixLen;
            public bool IsInHex;
            public List<Int16> Defs = new List<Int16>();
            public int MaxLines;
        };

    

        public ConstStateDefSerializer(VsaMeasurementBase meas) 
            : base(meas)
        {
            FileExtension = "csd";
            FileNameFilter = "89601 Constellation State Definition files (*.csd)|*.csd|All Files (*.*)|*.*";
            InitialDirectory = "VSA\\Data\\Constellation";
        }

        protected override string DefaultExtension
        {
            get
            {
                return "csd";
            }
        }



        //Don't allow the user to export state def files from the measurement.
        protected override bool DoExport(string path, int index)
        {
            // Returning false means state def files are never written from the measurement.
            return false;
        }

        //Recall the state definition file the user selects.
        protected override bool DoImport(string path, int index, List<IRecallWarning> warnings = null)
        {
            try
            {
                RecallStateDefFile(path);

                // Set Current.csd as that last set state def file used.

                string autoPath = Path.Combine(AutoFileDirectory, CURRENT_NAME);
                // Skips the copy when the user recalled Current.csd itself, because a file cannot
                // be copied onto itself.
                if (path != autoPath)
                {
                    // Overwrites the previous Current.csd, so the last recalled file becomes the
                    // startup default.
                    File.Copy(path, autoPath, true);

                    //Set the file as Read/Write and Modified:
                    FileInfo fileInfo = new FileInfo(autoPath);
                    // Replaces all attributes, which clears the ReadOnly flag that Import sets on
                    // a copied Default.csd.
                    fileInfo.Attributes = FileAttributes.Archive | FileAttributes.Normal;
                }
            }
            catch
            {
                return false;
            }
            return true;
        }

        //Recall the default state def file on power up.  If that does not exist,
        //use the distributed state defs in <install_dir>\<VsaRun>\VsaFiles\Default.csd.
        //If that does not exist, start the measurement with no state def file.
        public override bool Import(string path, int index, List<IRecallWarning> warnings = null)
        {
            try
            {
                // An empty path means a startup recall. The order is Current.csd, then Default.csd
                // in AutoFileDirectory, then the installed copy.
                if (path.Length == 0)
                {
                    path = Path.Combine(AutoFileDirectory, CURRENT_NAME);    //Try to recall Current.csd first.
                    if (!File.Exists(path))
                    {
                        path = Path.Combine(AutoFileDirectory, "Default.csd");  //Try to recall Default.csd instead
                        if (!File.Exists(path))
                        {
                            Assembly entryAssy = GetType().Assembly;
                            string binDir = Path.GetDirectoryName(entryAssy.Location);
                            // Resolved relative to this assembly's folder, one level up in
                            // VsaFiles.
                            string defPath = Path.Combine(binDir, Path.Combine("..\\VsaFiles", "Default.csd"));
                            // Copies without overwrite. A missing installed file throws, and
                            // Import returns false so the measurement starts without state defs.
                            File.Copy(defPath, path);
                            FileInfo fileInfo = new FileInfo(path);
                            // Marked read-only so the distributed defaults are not edited in
                            // place.
                            fileInfo.Attributes = FileAttributes.ReadOnly | FileAttributes.Archive;
                        }
                    }
                }
            }
            catch
            {
                //Do nothing.  Just start up VSA running the Digital Demodulation measuurement.
                //User can recall a state definition file by hand.
                return false;
            }
            return base.Import(path, index);
        }

        StateDefType[] FormatStateDefs
        {
            get
            {
                /*The array order is important to speed up decoding (do not change order!).
                 You need to update DemodMeas.cs which defines a MaxStateDefLines array accordingly.*/

                return new StateDefType[]{	new StateDefType("S_16QAM_",   4,  IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM16)),
                                            new StateDefType("S_32QAM_",	6,	IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM32)), 
				                            new StateDefType("S_64QAM_",	8,	IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM64)),
				                            new StateDefType("S_256QAM_",	16,	IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM256)),
				                            new StateDefType("S_QPSK_",	2,	IsStateDefHex(BriroDor.Measurements.VSA.Format.QPSK)),
				                            new StateDefType("S_DQPSK_",	2,	IsStateDefHex(BriroDor.Measurements.VSA.Format.DQPSK)), 
				                            null,	//Placeholder for deleted SD_PSK states csd type
				                            new StateDefType("S_OQPSK_", 2, IsStateDefHex(BriroDor.Measurements.VSA.Format.OffsetQPSK)),
				                            new StateDefType("S_BPSK_",	1,	IsStateDefHex(BriroDor.Measurements.VSA.Format.BPSK)),
                                            new StateDefType("S_8PSK_",	4,	IsStateDefHex(BriroDor.Measurements.VSA.Format.PSK8)),
				                            null,
				                            null,
				                            new StateDefType("S_2FSK_",	2,	IsStateDefHex(BriroDor.Measurements.VSA.Format.FSK2)),
				                            new StateDefType("S_4FSK_",	4,	IsStateDefHex(BriroDor.Measurements.VSA.Format.FSK4)),
				                            null,
				                            null,
				                            null,
				                            new StateDefType("S_8VSB_",	8,	IsStateDefHex(BriroDor.Measurements.VSA.Format.VSB8)),
				                            new StateDefType("S_16VSB_",	8,	IsStateDefHex(BriroDor.Measurements.VSA.Format.VSB16)), 
				                            new StateDefType("S_PSKEDGE_", 4, IsStateDefHex(BriroDor.Measurements.VSA.Format.PSKEDGE)),
                                            new StateDefType("S_8FSK_",	8,	IsStateDefHex(BriroDor.Measurements.VSA.Format.FSK8)),
                                            new StateDefType("S_16FSK_",16,	IsStateDefHex(BriroDor.Measurements.VSA.Format.FSK16)),
				                            new StateDefType("S_128QAM_",12,	IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM128)),
				                            new StateDefType("S_D8PSK_", 4, IsStateDefHex(BriroDor.Measurements.VSA.Format.D8PSK)), 
                                            new StateDefType("S_512QAM_", 24, IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM512)),
                                            new StateDefType("S_1024QAM_", 32, IsStateDefHex(BriroDor.Measurements.VSA.Format.QAM1024)),
				                            new StateDefType("S_APSK16_", 6,	IsStateDefHex(BriroDor.Measurements.VSA.Format.APSK16)),
				                            new StateDefType("S_APSK32_", 9,	IsStateDefHex(BriroDor.Measurements.VSA.Format.APSK32)),
				                            null,
				                            null,
				                            new StateDefType("S_P8D8PSK_",		4,	IsStateDefHex(BriroDor.Measurements.VSA.Format.Pi8D8PSK) )
                                        };
            }
        }

        private bool IsStateDefHex(BriroDor.Measurements.VSA.Format eFmt)
        {
            switch (eFmt)
            {
            case BriroDor.Measurements.VSA.Format.QAM32:
            case BriroDor.Measurements.VSA.Format.QAM64:
            case BriroDor.Measurements.VSA.Format.QAM128:
            case BriroDor.Measurements.VSA.Format.APSK16:
            case BriroDor.Measurements.VSA.Format.APSK32:
                return true;
            default:
                return false;
            }
        }

        private StateDefType FindStateDef(StateDefType[] defs, String key)
        {
            for (int i = 0; i < defs.Length; i++)
            {
                // The first prefix that matches the start of the key wins, and null slots are
                // skipped. For example, "S_16QAM_4" matches "S_16QAM_". A key shorter than every
                // prefix returns null and the line is ignored.
                if (defs[i] != null && defs[i].PrefixLen <= key.Length)
                {
                    if (defs[i].Prefix == key.Substring(0, defs[i].PrefixLen))
                    {
                        return defs[i];
                    }
                }
            }
            return null;
        }

        private void RecallStateDefFile(string path)
        {
            // Each read of FormatStateDefs builds new objects, so every recall starts with empty
            // Defs lists.
            StateDefType[] fmtDefs = FormatStateDefs;
            using (StreamReader sr = new StreamReader(path))
            {
                string line;

                //Handle legacy state defs we used to generate ourselves.
                while ((line = sr.ReadLine()) != null)
                {
                    if (line.Length > 1)
                    {
                        // The second character classifies the line. '#' lines are skipped, and
                        // only lines with a space there are parsed. Lines of length 0 or 1 never
                        // reach this point.
                        string platform = line.Substring(1, 1);
                        if (platform != "#")
                        {
                            if (platform == " ")
                            {
                                //ignore the frame and platform.  We don't need them
                                line = line.Substring(3);
                                // Quotes become spaces, and Trim later removes them, so quoted and
                                // unquoted values parse the same way.
                                line = line.Replace('"', ' ');
                                string[] entries = line.Split(',');
                                if (entries.Length > 0)
                                {
                                    //Find which state def this is for:
                                    string stateDefName = entries[0];
                                    StateDefType def = FindStateDef(fmtDefs, stateDefName);
                                    if (def != null)
                                    {
                                        // Walks backwards and stops before index 0, which holds
                                        // the state def name. Defs therefore holds the values in
                                        // reverse file order. For example, "S_QPSK_2, 00, 01" in
                                        // binary adds 1, then 0.
                                        for (int i = entries.Length - 1; i > 0; i--)
                                        {
                                            // Values are read as hex for the formats IsStateDefHex
                                            // lists and as binary for all others. Int16.Parse
                                            // throws on bad text or values outside the Int16
                                            // range. The exception reaches the catch in DoImport,
                                            // which returns false before anything is applied.
                                            Int16 value = Int16.Parse(BaseConverter.Convert(def.IsInHex ? 16 : 2, 10, entries[i].Trim()));
                                            // Lines with the same prefix add to the same list, so
                                            // one format can be spread over several lines of the
                                            // file.
                                            def.Defs.Add(value);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            //Check for Detector Ambiguity errors:
            //Due to limitations in the FW, symbol values cannot be repeated within 
            //a state def or it will cause detector ambiguity errors.  So check each state def here.
            foreach (var def in fmtDefs)
            {
                // Formats the file did not mention have no symbols and are neither checked nor
                // applied.
                if (def != null && def.Defs.Count > 0)
                {
                    for (int j = 0; j < def.Defs.Count; j++)
                    {
                        Int32 symbol = def.Defs[j];
                        // Compares each symbol only with the earlier ones, so each pair is checked
                        // once.
                        for (int k = 0; k < j; k++)
                        {
                            if (def.Defs[k] == symbol)
                            {
                                // One repeated symbol in any format rejects the whole file:
                                // nothing is applied to the measurement. The exception reaches the
                                // catch in DoImport, which returns false without copying the file
                                // to Current.csd.
                                throw new FormatException("Repeated symbol value in state definition " + def.Name);
                            }
                        }
                    }
                }
            }

            // If Measurement is not a VsaMeasurementBase, the parsed maps are dropped without an
            // error.
            VsaMeasurementBase vsaMeas = Measurement as VsaMeasurementBase;
            if (vsaMeas != null)
            {
                // All SetMarkItem calls run inside one change group, which ends when the using
                // block is disposed.
                using (new VsaMeasurementBase.ChangeGroup(vsaMeas))
                {
                    foreach (var def in fmtDefs)
                    {
                        // Formats absent from the file are not sent, so their current mark items
                        // are left unchanged.
                        if (def != null && def.Defs.Count > 0)
                        {
                            short[] symbols = def.Defs.ToArray();
                            vsaMeas.Measurement.State.SetMarkItem(def.Name, true, symbols);
                        }
                    }   
                }
            }

            return;
        }

    }
}
