/*
 * Registers four file-related SCPI commands (trace store, trace load, VSA state load and recording
 * load) and carries out each one against whichever measurement is current when the command
 * arrives. AddScpi stores the parent application and, only when disk access is licensed, adds
 * nodes whose ScpiCommand objects are built by the Create methods. Each Create method gives the
 * same data elements to both the SCPI parameters and a CommandUIAction, so parsed argument values
 * reach the matching private handler as delegate arguments in the same order. Handlers look up the
 * current measurement through the stored application, do the file work, and turn any exception
 * into a posted mass storage error instead of letting it escape. AddScpi must therefore run before
 * any command is executed.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;                               // for Marshal...
using Keysight.Ccl.Api;                                             // for IScpiMessageHandler,...
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

using BriroDor.InstInterfaces;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.MAC;
using EnumParameter = Keysight.Ccl.Api.UI.Scpi.EnumParameter;
using PhysicsEnums = BriroDor.MAC.PhysicsEnums;
using StringParameter = Keysight.Ccl.Api.UI.Scpi.StringParameter;

namespace BriroDor.Measurements.VSA
{
    /// <summary>
    /// Holds no per-command state beyond the application reference; every handler rereads the
    /// current measurement, so the commands follow measurement switches.
    /// </summary>
    public class MassMemory
    {
        /// <summary>
        /// SCPI status number -250, posted together with the exception text whenever a handler
        /// catches a failure.
        /// </summary>
        private const ScpiStatusNumber MassStorageError = (ScpiStatusNumber)(-250);

        /// <summary>
        /// Set by AddScpi from the measurement's parent application. It stays null if that parent
        /// is not an ApplicationBase or if AddScpi was never called, and every handler dereferences
        /// it.
        /// </summary>
        BriroDor.Application.ApplicationBase _app = null;
        //--------------------------------------------------------------------
        public MassMemory()
        {
        }

        //-----------------------------------------------------------------------
        //  ADD SCPI
        //-----------------------------------------------------------------------
        public void AddScpi(Keysight.Ccl.Api.UI.Scpi.ScpiTree theTree, MeasurementBase meas)
        {
            // Only the application is kept, not meas itself, so the handlers act on the
            // application's current measurement at call time rather than on the measurement that
            // registered them.
            _app = meas.ParentApplication as ApplicationBase;
            
            // Without disk access none of the four nodes is added to the tree at all.
            if (LicenseUtil.IsDiskAccessAllowed)
            {
                // The query slot is null, so each of these nodes accepts only the command form.
                MeasUtil.AddScpiNode(theTree.Root, "MMEMory:STORe:TRACe:DATA", CreateMmemStoreTraceCommand(), null);
                MeasUtil.AddScpiNode(theTree.Root, "MMEMory:LOAD:TRACe:DATA", CreateMmemLoadTraceCommand(), null);
                MeasUtil.AddScpiNode(theTree.Root, "MMEMory:LOAD:STATe:VSA", CreateMmemLoadStateVsaCommand(), null); 
                // The recording loader sits under the DIAGnostic subtree but is gated by the same
                // license check.
                MeasUtil.AddScpiNode(theTree.Root, "DIAGnostic:LOAD:REC", CreateMmemLoadRecCommand(), null); 
            }
        }

        //////////////////////////////////////////////////////////////////////////////////////
        //
        //  THIS BLOCK IS SPECIFIC TO SCPI CREATION
        //  THIS BLOCK IS COMPOSED OF THE FOLLOWING METHODS
        //  - CreateMmemStoreTraceCommand
        //  - CreateMmemLoadTraceCommand
        //  - CreateMmemLoadStateVsaCommand
        //  - CreateMmemLoadRecCommand
        //  - StoreDataTraceCommand
        //  - LoadDataTraceCommand
        //  - LoadStateVsaCommand
        //  - LoadRecCommand
        //  - VoidTrcStringEnumBoolDelegate
        //  - VoidRegStringStringDelegate
        //  - VoidStringDelegate
        //
        //////////////////////////////////////////////////////////////////////////////////////
        #region CREATION METHODS

        private ScpiCommand CreateMmemStoreTraceCommand()
        {
            // The first argument's enum type depends on the presentation layer. This choice must
            // agree with the delegate chosen below, because the action passes this element's value
            // to a delegate typed on either MMemTraceWpf or MMemTrace.
            EnumDataElement eEnumDataElement1 = null;
            
            if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
                eEnumDataElement1 = new EnumDataElement(MMemTraceWpf.Trace1);
            }
            else
            {
                eEnumDataElement1 = new EnumDataElement(MMemTrace.Trace1);
            }
            EnumParameter      oEnumParameter1      = new EnumParameter(eEnumDataElement1);
            //
            StringDataElement  eStringDataElement2  = new StringDataElement(String.Empty);
            // File name defaults to empty; the store handler combines it under the data\traces
            // directory.
            StringParameter    oStringParameter2    = new StringParameter(eStringDataElement2);
            //
            EnumDataElement    eEnumDataElement3    = new EnumDataElement(MMemFileType.FileTypeCsv);
            EnumParameter      oEnumParameter3      = new EnumParameter(eEnumDataElement3);
                               // Optional: when omitted, the format stays at the CSV default.
                               oEnumParameter3.IsOptional = true;
            //
            BooleanDataElement eBooleanDataElement4 = new BooleanDataElement(true);
            BoolParameter      oBoolParameter4      = new BoolParameter(eBooleanDataElement4);
                               // Optional: when omitted, the header flag stays true.
                               oBoolParameter4.IsOptional = true;
            //
            CommandUIAction    oCommandUIAction     = null;
            if (BriroDor.Application.MeasurementBase.IsWpfPresentation())
            {
                // Both delegates funnel into StoreDataTraceCommandCore by casting the trace enum
                // to int, so in either case the trace index used is the enum's integer value.
                oCommandUIAction = new CommandUIAction(new VoidTrcStringEnumBoolDelegateWpf(StoreDataTraceCommandWpf),
                                                                                        null, eEnumDataElement1,
                                                                                              eStringDataElement2,
                                                                                              eEnumDataElement3,
                                                                                              eBooleanDataElement4);
            }
            else
            {
                oCommandUIAction = new CommandUIAction(new VoidTrcStringEnumBoolDelegate(StoreDataTraceCommand), 
                                                                                        null, eEnumDataElement1,
                                                                                              eStringDataElement2,
                                                                                              eEnumDataElement3,
                                                                                              eBooleanDataElement4);
            }
            // Parameter order here must match the order of elements given to the action and the
            // delegate's argument list: trace, file name, format, header flag.
            ScpiCommand        scpiCommand         = new ScpiCommand( new ScpiParameter[] {oEnumParameter1, 
                                                                                           oStringParameter2,
                                                                                           oEnumParameter3,
                                                                                           oBoolParameter4},
                                                                                           oCommandUIAction);
            return scpiCommand;
        }

        ////////////////////////////////////////////////////////////////////////////////////
        private ScpiCommand CreateMmemLoadTraceCommand()
        {
            // Register defaults to DataRegister1; its integer value becomes the DataRegisters
            // index in LoadDataTraceCommand.
            EnumDataElement    eEnumDataElement1 = new EnumDataElement(MMemDataRegister.DataRegister1);
            EnumParameter      oEnumParameter1   = new EnumParameter(eEnumDataElement1);
            //
            StringDataElement  eStringDataElement2 = new StringDataElement(String.Empty);
            StringParameter    oStringParameter2   = new StringParameter(eStringDataElement2);
            //
            StringDataElement  eStringDataElement3 = new StringDataElement(string.Empty);
            StringParameter    oStringParameter3 = new StringParameter(eStringDataElement3);
                               // Optional format string; when omitted, an empty string is passed
                               // straight to RecallFile.
                               oStringParameter3.IsOptional = true;             
            //
            CommandUIAction    oCommandUIAction    = new CommandUIAction(new VoidRegStringStringDelegate(LoadDataTraceCommand),
                                                                                                       null, 
                                                                                                       eEnumDataElement1,
                                                                                                       eStringDataElement2,
                                                                                                       eStringDataElement3);
            ScpiCommand        scpiCommand         = new ScpiCommand( new ScpiParameter[] {oEnumParameter1, 
                                                                                           oStringParameter2,
                                                                                           oStringParameter3},
                                                                                           oCommandUIAction);
            return scpiCommand;

        }

        ////////////////////////////////////////////////////////////////////////////////////
        private ScpiCommand CreateMmemLoadStateVsaCommand()
        {
            // A single required file name, passed unchanged to LoadStateVsaCommand.
            StringDataElement  eStringDataElement   = new StringDataElement(String.Empty);
            StringParameter    oStringParameter     = new StringParameter(eStringDataElement);            
            //
            CommandUIAction    oCommandUIAction     = new CommandUIAction(new VoidStringDelegate(LoadStateVsaCommand),
                                                                                                null,
                                                                                                eStringDataElement);
            ScpiCommand        scpiCommand          = new ScpiCommand( new ScpiParameter[] {oStringParameter},
                                                                                                    oCommandUIAction);
            return scpiCommand;
        }

        ////////////////////////////////////////////////////////////////////////////////////
        private ScpiCommand CreateMmemLoadRecCommand()
        {
            // Same shape as the state loader, but routed to LoadRecCommand.
            StringDataElement  eStringDataElement   = new StringDataElement(String.Empty);
            StringParameter    oStringParameter     = new StringParameter(eStringDataElement);
            //
            CommandUIAction    oCommandUIAction      = new CommandUIAction(new VoidStringDelegate(LoadRecCommand),
                                                                                                null,
                                                                                                eStringDataElement);
            ScpiCommand        scpiCommand          = new ScpiCommand( new ScpiParameter[] {oStringParameter},
                                                                                                    oCommandUIAction);
            return scpiCommand;

        }

        //---------------------------------------------------------------------------------
         
 
        //***********************************************************************
        //  Delegate definition associated with command create methods.
        //  These delegates are sent through a CommandUIAction parameter and 
        //  should match their respective scpi command arguments.
        //***********************************************************************
        public delegate void VoidTrcStringEnumBoolDelegate(MMemTrace trc, string fileName, MMemFileType fileType, bool saveHdr);
        public delegate void VoidTrcStringEnumBoolDelegateWpf(MMemTraceWpf trc, string fileName, MMemFileType fileType, bool saveHdr);
        /// <summary>
        /// Argument order matches the register, file name and optional format parameters of
        /// MMEMory:LOAD:TRACe:DATA.
        /// </summary>
        public delegate void VoidRegStringStringDelegate(MMemDataRegister reg, string fileName, string fileType);
        /// <summary>
        /// Shared by the VSA state loader and the recording loader, which both take only a file
        /// name.
        /// </summary>
        public delegate void VoidStringDelegate(string fileName);

        //***********************************************************************
        //  Scpi Handler methods
        //***********************************************************************
        //----------------------------------------------------
        private void StoreDataTraceCommand(MMemTrace trc, string fileName, MMemFileType fileType,  bool saveHdr)
        {
            StoreDataTraceCommandCore((int) trc, fileName, fileType, saveHdr);
        }
        //----------------------------------------------------
        private void StoreDataTraceCommandWpf(MMemTraceWpf trc, string fileName, MMemFileType fileType,  bool saveHdr)
        {
            StoreDataTraceCommandCore((int) trc, fileName, fileType, saveHdr);
        }
        //----------------------------------------------------
        private void StoreDataTraceCommandCore(int trc, string fileName, MMemFileType fileType,  bool saveHdr)
        {
            // When the current measurement is not a VSA one, the command returns silently with no
            // error posted.
            IVsaMeasurementBase vsa = _app.CurrentMeasurement as IVsaMeasurementBase;
            if (vsa is null) 
                return;

            try
            {
                // With no traces the handler returns without saving and without posting an error.
                if (vsa.Traces == null) return;
                string type;

                // Maps the SCPI format enum to the format string SaveFile expects; any value other
                // than the three listed falls back to sdf.
                switch(fileType)
                {
                    case MMemFileType.FileTypeCsv:
                        type = "csv";
                        break;
                    case MMemFileType.FileTypeSdf:
                        type = "sdf";
                        break;
                    case MMemFileType.FileTypeTxt:
                        type = "text";
                        break;
                    default:
                        type = "sdf";
                        break;
                }

                // use the SaveRecallService default state directory and change dir to data\traces
                ISaveRecallService saveRecallServ = InstrumentServiceProvider.GetService<ISaveRecallService>();
                // Files land in a data\traces folder beside the default state directory. Because
                // Path.Combine returns the second path when that path is rooted, an absolute
                // fileName is used as given instead.
                string directory_path = Path.Combine(saveRecallServ.StateDefaultDirectory, @"..\data\traces");
                string complete_path = Path.Combine(directory_path, fileName);

                // Taken from the combined path so that subfolders in fileName are included. For
                // example, "run1\t1.csv" yields "...\data\traces\run1", which is created before
                // saving.
                string directory_name = System.IO.Path.GetDirectoryName(complete_path);

                // Create all directories and subdirectories. Make sure directory exists.
                System.IO.Directory.CreateDirectory(directory_name); 

                // The trace is picked by the integer value of the trace enum.
                vsa.Traces[trc].SaveFile(complete_path, type, saveHdr);
            }
            catch (Exception e)
            {                       
                // Any failure, including directory creation or a bad trace index, is reported as a
                // mass storage error with the exception message instead of propagating.
                vsa.MessageService.PostErrorMsg(MassStorageError, e.Message);                             
            }
        }
        
        //----------------------------------------------------
        private void LoadDataTraceCommand(MMemDataRegister reg, string fileName, string fileType)
        {
            // Same silent return as the store handler when the current measurement is not a VSA
            // one.
            IVsaMeasurementBase vsa = _app.CurrentMeasurement as IVsaMeasurementBase;
            if (vsa is null) 
                return;

            try
            {
                // No directory is prepended here, so fileName is used as given; an omitted format
                // arrives as an empty string.
                vsa.DataRegisters[(int) reg].RecallFile(fileName, fileType);

            }
            catch (Exception e)
            {
                vsa.MessageService.PostErrorMsg(MassStorageError, e.Message);
            }
        }

        //----------------------------------------------------
        private void LoadStateVsaCommand(string fileName)
        {
            // Tries VsaMeasurementBase first and falls back to VsaMeasurementBaseEx; each type
            // recalls state through its own API and posts errors through its own message service.
            VsaMeasurementBase vsa = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsa is null)
            {
                VsaMeasurementBaseEx vsaEx = _app.CurrentMeasurement as VsaMeasurementBaseEx;
                if (vsaEx is null)
                {
                    // If the measurement is neither type, nothing is loaded and no error is
                    // posted.
                    return;
                }
                try
                {
                    vsaEx.RecallVsaState(fileName);
                }
                catch (Exception e)
                {
                    vsaEx.MessageService.PostErrorMsg(MassStorageError, e.Message);
                }
            }
            else
            {
                try
                {
                    vsa.Measurement.LoadStateFromFile(fileName);
                }
                catch (Exception e)
                {
                    vsa.MessageService.PostErrorMsg(MassStorageError, e.Message);
                }
            }
        }

        //----------------------------------------------------
        private void LoadRecCommand(string fileName)
        {
            // A VsaMeasurementBase plays the file back directly. Any other VSA measurement takes
            // the branch below, which converts the file to a filtered text file that the
            // diagnostic acquisition then reads.
            VsaMeasurementBase vsa = _app.CurrentMeasurement as VsaMeasurementBase;
            if (vsa is null) 
            {
                IVsaMeasurementBase vsaEx = _app.CurrentMeasurement as IVsaMeasurementBase;
                // The conversion always writes these two fixed paths. The register's text export
                // goes to the temp file, and the filtered copy goes to the final file, whose name
                // and folder are handed to the data dictionary below.
                string non_file = @"C:\temp\recording.txt";
                string non_file_temp = @"C:\temp\recording-temp.txt";

                if (vsaEx is null) return;

                // Strips the leading dot from the extension, so "capture.sdf" gives "sdf", which
                // is passed as the recall format.
                string extension = Path.GetExtension(fileName).Remove(0,1);
                string target = "TXT";
                
                try
                {

                    // Register 0 is used as scratch space, so its previous contents are replaced
                    // by the recalled file.
                    vsaEx.DataRegisters[0].RecallFile(fileName, extension);

                    // Exports the register again as TXT with a header, so the copy loop below can
                    // work on plain lines.
                    vsaEx.DataRegisters[0].SaveFile(non_file_temp, target, true);

                    // Parameters.
                    int lineCount = 1;
                    // Only the first line is treated specially: its first seven characters are
                    // removed before it is written.
                    int gatherLine = 1;
                    string line = null;
                    // Copying stops once lineCount reaches this cap, so at most MaxLines - 1 lines
                    // are read.
                    int MaxLines = 0x00200000;

                    // Read the file.
                    using (StreamReader reader = new StreamReader(non_file_temp))
                    {
                        // Write the file.
                        using (StreamWriter writer = new StreamWriter(non_file))
                        {
                            // For each line:
                            while ((line = reader.ReadLine()) != null && lineCount < MaxLines)
                            {
                                // Write line.
                                if (lineCount == gatherLine) writer.WriteLine(line.Remove(0,7));
                                else if (!line.Contains("Y")) writer.WriteLine(line);
                                // After the first line, any line containing an uppercase Y is
                                // dropped. Every line read still advances lineCount, so the cap
                                // counts input lines, not written ones.
                                lineCount++;

                            }
                        }
                    }

                    // The cast runs inside the try, so a current measurement that is not an
                    // IDataContainer ends up as a posted error.
                    IDataDictionary DataDictionary = ((IDataContainer)_app.CurrentMeasurement).DataDictionary;

                    IEnumParameter eSource = DataDictionary.SafeGet<IEnumParameter>("DiagAcq_PhysicsSourceLocationType");
                    // Switches the acquisition source to a file location; the file name and folder
                    // are filled in next.
                    eSource.Value = PhysicsEnums.LocationType.FileLocation;

                    // Only the bare file name goes into the list; the folder is set separately
                    // through DiagAcq_BaseDirectory.
                    ListValue values = new ListValue(new String[] { Path.GetFileName(non_file) });    
      
                    IListParameter selectedFile = DataDictionary.SafeGet<IListParameter>("DiagAcq_FileSourceName");
                    
                    selectedFile.Value = values;
 
                    IStringParameter basedir = DataDictionary.SafeGet<IStringParameter>("DiagAcq_BaseDirectory");
                    basedir.Value = Path.GetDirectoryName(non_file);                   
                    IBooleanParameter simVsa = DataDictionary.SafeGet<IBooleanParameter>("IsSimulatingVsa");
                    simVsa.Value = true;

                }
                catch (Exception e)
                {
                    // A failure anywhere in the recall, export, copy or parameter updates is
                    // reported as a mass storage error; files already written are left in place.
                    vsaEx.MessageService.PostErrorMsg(MassStorageError, e.Message);
                }

            }
            else
            {
                try
                {
                    // Loads the playback file, then sets PlaybackOn only if it is currently off.
                    // RecordingSerializer.DoImport follows the same steps.
                    vsa.Measurement.Recording.LoadPlaybackFile(fileName);
                    IBooleanParameter param = vsa.DataDictionary[NameStringRecord.PlaybackOn] as IBooleanParameter;
                    if(!param.Value)
                        param.Value = true;
                }
                catch (Exception e)
                {
                    vsa.MessageService.PostErrorMsg(MassStorageError, e.Message);
                }

            }
        }

        #endregion CREATION METHODS
    }
}
