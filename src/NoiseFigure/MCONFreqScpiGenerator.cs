/*
 * Exposes the noise figure multi-stage converter frequencies as SCPI commands and queries under
 * SENSe:NFIGure:MODE:MCONverter. The constructor fetches nine frequency parameters from m_Data:
 * start, stop and fixed for each of RF, IF and LO. It also fetches the DUT selection. Generate
 * then wraps each frequency in a numeric SCPI parameter with a default and binds it to a getter
 * and a setter delegate, and it hangs each command and query pair on the tree. Writes pass through
 * one shared check and take effect only while the DUT selection is MCON, but reads return the
 * stored value in any DUT mode. The constructor must run before Generate, since every delegate
 * reads a field that the constructor fills.
 */
using System;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;
using BriroDor.Types;
using Keysight.SA.InstConfInterfaces;
using BriroDor.InstInterfaces;
using SA_Names = BriroDor.Names;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Builds the MCONverter branch of the SCPI tree and serves its reads and writes from
    /// parameters held in the data dictionary.
    /// </summary>
    public class MCONFreqScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        /// <summary>
        /// The nine frequency fields are the storage behind the SCPI nodes: setters write their
        /// Value and getters read it, so a SCPI write changes the same parameter the rest of the
        /// measurement sees.
        /// </summary>
        private IFrequencyParameter m_MCONRFStart = null;
        private IFrequencyParameter m_MCONRFStop = null;
        private IFrequencyParameter m_MCONRFFixed = null;
        private IFrequencyParameter m_MCONIFStart = null;
        private IFrequencyParameter m_MCONIFStop = null;
        private IFrequencyParameter m_MCONIFFixed = null;
        private IFrequencyParameter m_MCONLOStart = null;
        private IFrequencyParameter m_MCONLOStop = null;
        private IFrequencyParameter m_MCONLOFixed = null;
        /// <summary>
        /// The DUT selection, read on every write to decide whether the write is allowed.
        /// </summary>
        private IEnumParameter m_DUT = null;

        /// <summary>
        /// Used only to report a settings conflict when a write arrives while the DUT is not MCON.
        /// </summary>
        private IMessageService m_MessageService;

        /// <summary>
        /// Runs all lookups once at construction, so later delegate calls use these cached
        /// parameter references rather than searching the dictionary again.
        /// </summary>
        public MCONFreqScpiGenerator(IDataDictionary dic)
            : base(dic)
        {
            // Seven keys are string literals, while the IF fixed and LO fixed keys come from the
            // SA_Names constants; a changed key makes that SCPI node read and write a different
            // dictionary entry.
            m_MCONRFFixed = m_Data.SafeGet<IFrequencyParameter>("RFFixedFreq");
            m_MCONRFStart = m_Data.SafeGet<IFrequencyParameter>("RFFreqStart");
            m_MCONRFStop = m_Data.SafeGet<IFrequencyParameter>("RFFreqStop");
            m_MCONIFFixed = m_Data.SafeGet<IFrequencyParameter>(SA_Names.NoiseFigureIFFixedFreqMultiStage);
            m_MCONIFStart = m_Data.SafeGet<IFrequencyParameter>("IFFreqStart");
            m_MCONIFStop = m_Data.SafeGet<IFrequencyParameter>("IFFreqStop");
            m_MCONLOFixed = m_Data.SafeGet<IFrequencyParameter>(SA_Names.NoiseFigureLOFixedFreqMultiStage);
            m_MCONLOStart = m_Data.SafeGet<IFrequencyParameter>("LOFreqStart");
            m_MCONLOStop = m_Data.SafeGet<IFrequencyParameter>("LOFreqStop");
            m_DUT = m_Data.SafeGet<IEnumParameter>("DUT");

            // The message service is fetched from the instrument service provider here instead of
            // through the dictionary, and it is held for the whole life of the generator.
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        // SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:START
        // SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:STOP
        // SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:FIXed
        // SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:START
        // SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:STOP
        // SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:FIXed
        // SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:START
        // SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:STOP
        // SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:FIXed
        public override void Generate(ScpiTree tree)
        {
            //Default Values
            double defaultStop = NoiseFigureFunctions.GetDefaultStopFreq(m_Data);
            // Every default below is limited to plus or minus 3.25E11 Hz, which is
            // 325 GHz, and negative values inside that range are allowed.
            const double freqLimit = 3.25E11;
            // The RF fixed default of 15.05E8 is 1.505 GHz, which lies inside freqLimit like the
            // IF and LO fixed defaults.
            FrequencyDataElement theDefaultRFFixed = new FrequencyDataElement(15.05E8, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            // Each start default is 10E6 Hz, that is 10 MHz, and it is the same for RF, IF and LO.
            FrequencyDataElement theDefaultRFStart = new FrequencyDataElement(10E6, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            // The stop default comes from GetDefaultStopFreq at the moment Generate runs, and RF,
            // IF and LO stop all share that one value; a later change to what that function
            // returns does not reach an already built tree.
            FrequencyDataElement theDefaultRFStop = new FrequencyDataElement(defaultStop, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultIFFixed = new FrequencyDataElement(15.05E8, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultIFStart = new FrequencyDataElement(10E6, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultIFStop = new FrequencyDataElement(defaultStop, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultLOFixed = new FrequencyDataElement(15.05E8, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultLOStart = new FrequencyDataElement(10E6, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);
            FrequencyDataElement theDefaultLOStop = new FrequencyDataElement(defaultStop, AccuracyFactory.Fixed(12), false, -freqLimit, freqLimit);

            //Declaration of Parameters
            ScpiNumericParameter theMCONRFFixed = new ScpiNumericParameter(theDefaultRFFixed);
            // Only the RF fixed parameter sets DefaultEnabled; the other eight keep whatever
            // ScpiNumericParameter starts with.
            theMCONRFFixed.DefaultEnabled = true;
            ScpiNumericParameter theMCONRFStart = new ScpiNumericParameter(theDefaultRFStart);
            ScpiNumericParameter theMCONRFStop = new ScpiNumericParameter(theDefaultRFStop);
            ScpiNumericParameter theMCONIFFixed = new ScpiNumericParameter(theDefaultIFFixed);
            ScpiNumericParameter theMCONIFStart = new ScpiNumericParameter(theDefaultIFStart);
            ScpiNumericParameter theMCONIFStop = new ScpiNumericParameter(theDefaultIFStop);
            ScpiNumericParameter theMCONLOFixed = new ScpiNumericParameter(theDefaultLOFixed);
            ScpiNumericParameter theMCONLOStart = new ScpiNumericParameter(theDefaultLOStart);
            ScpiNumericParameter theMCONLOStop = new ScpiNumericParameter(theDefaultLOStop);

            // Declaration of UIAction
            QueryUIAction theMCONRFFixedGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONRFFixed), theDefaultRFFixed, null);
            // Each of the nine settings uses this same four step pattern: a query action reads
            // through a getter delegate, and a command action writes through a setter delegate,
            // with both actions given the same default element. The query and the command are then
            // bound to one shared numeric parameter, so they share the same default and the same
            // range.
            CommandUIAction theMCONRFFixedSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONRFFixed), null, theDefaultRFFixed);
            // The query is bound to the same numeric parameter as the command, so both sides of a
            // node format and limit values in the same way.
            ScpiQuery theMCONRFFixedQuery = new ScpiQuery(null, theMCONRFFixedGetter, theMCONRFFixed);
            ScpiCommand theMCONRFFixedCommand = new ScpiCommand(new[] { theMCONRFFixed }, theMCONRFFixedSetter);

            QueryUIAction theMCONRFStartGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONRFStart), theDefaultRFStart, null);
            CommandUIAction theMCONRFStartSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONRFStart), null, theDefaultRFStart);
            ScpiQuery theMCONRFStartQuery = new ScpiQuery(null, theMCONRFStartGetter, theMCONRFStart);
            ScpiCommand theMCONRFStartCommand = new ScpiCommand(new[] { theMCONRFStart }, theMCONRFStartSetter);

            QueryUIAction theMCONRFStopGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONRFStop), theDefaultRFStop, null);
            CommandUIAction theMCONRFStopSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONRFStop), null, theDefaultRFStop);
            ScpiQuery theMCONRFStopQuery = new ScpiQuery(null, theMCONRFStopGetter, theMCONRFStop);
            ScpiCommand theMCONRFStopCommand = new ScpiCommand(new[] { theMCONRFStop }, theMCONRFStopSetter);

            QueryUIAction theMCONIFFixedGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONIFFixed), theDefaultIFFixed, null);
            CommandUIAction theMCONIFFixedSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONIFFixed), null, theDefaultIFFixed);
            ScpiQuery theMCONIFFixedQuery = new ScpiQuery(null, theMCONIFFixedGetter, theMCONIFFixed);
            ScpiCommand theMCONIFFixedCommand = new ScpiCommand(new[] { theMCONIFFixed }, theMCONIFFixedSetter);

            QueryUIAction theMCONIFStartGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONIFStart), theDefaultIFStart, null);
            CommandUIAction theMCONIFStartSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONIFStart), null, theDefaultIFStart);
            ScpiQuery theMCONIFStartQuery = new ScpiQuery(null, theMCONIFStartGetter, theMCONIFStart);
            ScpiCommand theMCONIFStartCommand = new ScpiCommand(new[] { theMCONIFStart }, theMCONIFStartSetter);

            QueryUIAction theMCONIFStopGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONIFStop), theDefaultIFStop, null);
            CommandUIAction theMCONIFStopSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONIFStop), null, theDefaultIFStop);
            ScpiQuery theMCONIFStopQuery = new ScpiQuery(null, theMCONIFStopGetter, theMCONIFStop);
            ScpiCommand theMCONIFStopCommand = new ScpiCommand(new[] { theMCONIFStop }, theMCONIFStopSetter);

            QueryUIAction theMCONLOFixedGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONLOFixed), theDefaultLOFixed, null);
            CommandUIAction theMCONLOFixedSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONLOFixed), null, theDefaultLOFixed);
            ScpiQuery theMCONLOFixedQuery = new ScpiQuery(null, theMCONLOFixedGetter, theMCONLOFixed);
            ScpiCommand theMCONLOFixedCommand = new ScpiCommand(new[] { theMCONLOFixed }, theMCONLOFixedSetter);

            QueryUIAction theMCONLOStartGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONLOStart), theDefaultLOStart, null);
            CommandUIAction theMCONLOStartSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONLOStart), null, theDefaultLOStart);
            ScpiQuery theMCONLOStartQuery = new ScpiQuery(null, theMCONLOStartGetter, theMCONLOStart);
            ScpiCommand theMCONLOStartCommand = new ScpiCommand(new[] { theMCONLOStart }, theMCONLOStartSetter);

            QueryUIAction theMCONLOStopGetter = new QueryUIAction(null, new GetMCONFreqDelegate(GetMCONLOStop), theDefaultLOStop, null);
            CommandUIAction theMCONLOStopSetter = new CommandUIAction(new SetMCONFreqDelegate(SetMCONLOStop), null, theDefaultLOStop);
            ScpiQuery theMCONLOStopQuery = new ScpiQuery(null, theMCONLOStopGetter, theMCONLOStop);
            ScpiCommand theMCONLOStopCommand = new ScpiCommand(new[] { theMCONLOStop }, theMCONLOStopSetter);

            //Tree Addition
            //SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:START
            //SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:STOP
            //SENSe:NFIGure:MODE:MCONverter:RF:FREQuency:FIXed
            ScpiNode theMCNode = tree.FindNode("SENSe").FindChild("NFIGure").FindChild("MODE").AddChild("MCONverter");
            // MCONverter is added under an existing SENSe:NFIGure:MODE path, so those nodes must
            // already be in the tree before Generate runs. The fixed command and query sit on the
            // FREQuency node itself, so a bare RF:FREQuency sets or reads the fixed value. This
            // AddChild must come before the FindChild lookups that follow, because they expect RF
            // and FREQuency to exist already.
            theMCNode.AddChild("RF").AddChild(new ScpiNode("FREQuency", theMCONRFFixedCommand, theMCONRFFixedQuery));
            // STARt and STOP become children of the FREQuency node that the line above created, so
            // RF:FREQuency:STARt and RF:FREQuency:STOP sit below the fixed value node.
            theMCNode.FindChild("RF").FindChild("FREQuency").AddChild(new ScpiNode("STARt", theMCONRFStartCommand, theMCONRFStartQuery));
            theMCNode.FindChild("RF").FindChild("FREQuency").AddChild(new ScpiNode("STOP", theMCONRFStopCommand, theMCONRFStopQuery));
            //SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:START
            //SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:STOP
            //SENSe:NFIGure:MODE:MCONverter:IF:FREQuency:FIXed
            theMCNode.AddChild("IF").AddChild(new ScpiNode("FREQuency", theMCONIFFixedCommand, theMCONIFFixedQuery));
            // The IF branch repeats the RF layout: the fixed value sits on FREQuency, with STARt
            // and STOP beneath it, and it relies on the IF node added in the line above.
            theMCNode.FindChild("IF").FindChild("FREQuency").AddChild(new ScpiNode("STARt", theMCONIFStartCommand, theMCONIFStartQuery));
            theMCNode.FindChild("IF").FindChild("FREQuency").AddChild(new ScpiNode("STOP", theMCONIFStopCommand, theMCONIFStopQuery));
            //SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:START
            //SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:STOP
            //SENSe:NFIGure:MODE:MCONverter:LOScillator:FREQuency:FIXed
            theMCNode.AddChild("LOSCillator").AddChild(new ScpiNode("FREQuency", theMCONLOFixedCommand, theMCONLOFixedQuery));
            // The LO branch uses the node name LOSCillator, and its FREQuency lookups depend on
            // the AddChild in the line above, as the RF and IF branches do.
            theMCNode.FindChild("LOSCillator").FindChild("FREQuency").AddChild(new ScpiNode("STARt", theMCONLOStartCommand, theMCONLOStartQuery));
            theMCNode.FindChild("LOSCillator").FindChild("FREQuency").AddChild(new ScpiNode("STOP", theMCONLOStopCommand, theMCONLOStopQuery));
        }

        #region Delegate
        /// <summary>
        /// These two delegate types let the private getters and setters below be handed to
        /// QueryUIAction and CommandUIAction.
        /// </summary>
        private delegate double GetMCONFreqDelegate();
        private delegate void SetMCONFreqDelegate(double freq);
        #endregion

        /// <summary>
        /// Every setter goes through SetFreq with its own field, so the DUT check covers all nine
        /// commands in the same way.
        /// </summary>
        private void SetMCONRFStart(double freq) { SetFreq(freq, m_MCONRFStart); }
        private void SetMCONRFStop(double freq) { SetFreq(freq, m_MCONRFStop); }
        private void SetMCONRFFixed(double freq) { SetFreq(freq, m_MCONRFFixed); }
        private void SetMCONIFStart(double freq) { SetFreq(freq, m_MCONIFStart); }
        private void SetMCONIFStop(double freq) { SetFreq(freq, m_MCONIFStop); }
        private void SetMCONIFFixed(double freq) { SetFreq(freq, m_MCONIFFixed); }
        private void SetMCONLOStart(double freq) { SetFreq(freq, m_MCONLOStart); }
        private void SetMCONLOStop(double freq) { SetFreq(freq, m_MCONLOStop); }
        private void SetMCONLOFixed(double freq) { SetFreq(freq, m_MCONLOFixed); }

        /// <summary>
        /// Getters read Value with no DUT check, so a query returns the stored frequency even when
        /// a write to the same node would be rejected.
        /// </summary>
        private double GetMCONRFStart() { return m_MCONRFStart.Value; }
        private double GetMCONRFStop() { return m_MCONRFStop.Value; }
        private double GetMCONRFFixed() { return m_MCONRFFixed.Value; }
        private double GetMCONIFStart() { return m_MCONIFStart.Value; }
        private double GetMCONIFStop() { return m_MCONIFStop.Value; }
        private double GetMCONIFFixed() { return m_MCONIFFixed.Value; }
        private double GetMCONLOStart() { return m_MCONLOStart.Value; }
        private double GetMCONLOStop() { return m_MCONLOStop.Value; }
        private double GetMCONLOFixed() { return m_MCONLOFixed.Value; }

        /// <summary>
        /// Writes the value only while the DUT is MCON; otherwise the parameter keeps its old value
        /// and a SettingsConflict error is posted. For example, setting RF start to 2E9 while the
        /// DUT is not MCON leaves RF start unchanged and posts the message.
        /// </summary>
        private void SetFreq(double value, IFrequencyParameter parameter)
        {
            // The DUT is checked again on every call, so a change of DUT takes effect on the next
            // command without the tree being rebuilt.
            if (IsMConverter())
                parameter.Value = value;
            else
                m_MessageService.PostErrorMsg(ScpiStatusNumber.SettingsConflict, "This command is not available when DUT is not Converter.");
        }

        /// <summary>
        /// Tells SetFreq whether the current DUT selection allows frequency writes.
        /// </summary>
        private bool IsMConverter()
        {
            // Casts the enum parameter's current value to DUTTypes; only MCON returns true, and
            // every other DUT type makes SetFreq reject the write.
            var dutType = (DUTTypes)m_DUT.Value;
            return dutType == DUTTypes.MCON;
        }
    }
}
