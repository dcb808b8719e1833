/*
 * Builds the setup parameters of the TxSpur measurement and binds them to SCPI command paths. The
 * constructor reads the license flag first, because both DefineDataObjects and
 * SetupMeasScpiCommands branch on it. It then creates every parameter with its key, default,
 * starting value and save/recall behaviour. Finally it registers the commands, once under the main
 * node and once more under the alias node if one is given. Some commands are registered only when
 * the hardware capability flags in IoUtils or the license allow them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Application;
using BriroDor.Types;

using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;

namespace BriroDor.Measurements.TxSpur
{
    /// <summary>
    /// Each field is set up once in DefineDataObjects and then shared by every SCPI binding, so a
    /// value set through one command path is seen by all the others.
    /// </summary>
    [DesignerCategory("")]
    public class ParamStateFactory : BriroDor.Application.StateFactoryBase
    {

        IEnumParameter m_averageType;
        IEnumParameter m_traceAvgType;
        IEnumParameter m_measType;

        IBooleanParameter m_ifGainAutoMan;
        IBooleanParameter m_ifGainState;

        IDoubleParameter m_limitValue;
        IEnumParameter m_limitValueType;

        IBooleanParameter m_internalPreamp;
        IEnumParameter m_internalPreampBand;

        /// <summary>
        /// The custom TX band selector and its two-element range; they are reachable by SCPI only
        /// when _licensedN9071ABFP is true.
        /// </summary>
        IEnumParameter m_txBandCustomize;
        IListParameter m_txBandCustomFreq;

        IFrequencyParameter m_span;
        /// <summary>
        /// Parallel four-slot lists in which slot i of each list describes the same region. For
        /// example, slot 2 defaults to 937e6 to 941.2e6, enabled, with RBW 30000, VBW 100000 and
        /// sweep time 0.01.
        /// </summary>
        IListParameter m_startFreqList;
        IListParameter m_stopFreqList;
        IListParameter m_regionStateList;
        IListParameter m_rbwList;
        IListParameter m_vbwList;
        IListParameter m_sweepTimeList;

        IBooleanParameter m_restartAutoScale;

        IBooleanParameter m_userDataFileSelect;
        IListParameter m_userDataFileList;

        /// <summary>
        /// Read once in the constructor; it chooses the default trace-average type and whether the
        /// TXBand commands get registered.
        /// </summary>
        private bool _licensedN9071ABFP;

        public ParamStateFactory(BriroDor.InstInterfaces.IDataDictionary data, string scpiName, string aliasNode = null)
            : base("ParamStateFactory")
        {
            // Must run before DefineDataObjects and SetupMeasScpiCommands, because both read this
            // flag; if it came later, both would see false.
            _licensedN9071ABFP
                = GsmCommonUtilities.IsLicensed(BriroDor.LogicalLicenseInterfaces.GSMType.GSM);

            DefineDataObjects(data);
            SetupScpiCommands();
            SetupMeasScpiCommands(scpiName);
            // A second pass binds the same parameter objects under the alias node, so both command
            // trees read and write one shared state.
            if (aliasNode != null)
            {
                SetupMeasScpiCommands(aliasNode);
            }
        }

        /// <summary>
        /// Creates every parameter and sets each Value equal to its DefaultValue, so a freshly
        /// built factory starts in its default state; the data argument is not read here.
        /// </summary>
        private void DefineDataObjects(BriroDor.InstInterfaces.IDataDictionary data)
        {

            m_averageType = new EnumParameter<AverageType>(true, null);
            m_averageType.Key = "SetupAverageType";
            m_averageType.DefaultValue = AverageType.MAXimum;
            m_averageType.Value = m_averageType.DefaultValue;
            m_averageType.SaveRecallType = SaveRecallType.InstrumentAndDataFile;

            // The default depends on the license: MAXHold when unlicensed and Auto when
            // _licensedN9071ABFP is true.
            var traceAvgTypeDefaultValue = TraceAvgType.MAXHold;
            if (_licensedN9071ABFP)
            {
                traceAvgTypeDefaultValue = TraceAvgType.Auto;
            }
            m_traceAvgType = new EnumParameter<TraceAvgType>(true, null);
            m_traceAvgType.Key = "SetupTraceAvgType";
            m_traceAvgType.DefaultValue = traceAvgTypeDefaultValue;
            m_traceAvgType.Value = m_traceAvgType.DefaultValue;
            m_traceAvgType.SaveRecallType = SaveRecallType.InstrumentAndDataFile;

            m_measType = new EnumParameter<MeasType>(true, null);
            m_measType.Key = "SetupMeasType";
            m_measType.DefaultValue = MeasType.FULL;
            m_measType.Value = m_measType.DefaultValue;
            m_measType.SaveRecallType = SaveRecallType.InstrumentAndDataFile;

            // IF gain starts in auto mode (true), with the manual gain state off (false).
            m_ifGainAutoMan = new BooleanParameter()
            {
                AllowReentrantCalls = false,
                CustomerVisible = true,
                DisabledErrorMessage = "",
                DisplayName = "",
                FormatProvider = null,
                FormattedValue = "Off",
                Key = "IFGainAuto",
                SaveRecallType = SaveRecallType.InstrumentAndDataFile,
                DefaultValue = true,
                Value = true,
                WrapAround = true
            };
            m_ifGainState = new BooleanParameter()
            {
                Key = "IFGain",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.InstrumentAndDataFile
            };

            // The limit defaults to -36.0, and its allowed range is -200.0 to 100.0.
            m_limitValue = new DoubleParameter()
            {
                FormatString = "{0:A4}",
                FormattedValue = "-36.00 ",
                Key = "SetupLimitValue",
                DefaultValue = -36.0,
                Value = -36.0,
                MaxValue = 100.0,
                MinValue = -200.0,
                SaveRecallType = SaveRecallType.InstrumentAndDataFile
            };
            m_limitValueType = new EnumParameter<LimitValueType>(true, null);
            m_limitValueType.Key = "SetupLimitValueType";
            m_limitValueType.DefaultValue = LimitValueType.ABSolute;
            m_limitValueType.Value = m_limitValueType.DefaultValue;
            m_limitValueType.SaveRecallType = SaveRecallType.InstrumentAndDataFile;

            // Span ranges from 100 to 100000000 and defaults to 1000000; it is saved through its
            // SCPI command, not with the instrument or data file.
            m_span = new FrequencyParameter()
            {
                Key = "Span",
                MaxValue = 100000000,
                MinValue = 100,
                DefaultValue = 1000000,
                Value = 1000000,
                SaveRecallType = SaveRecallType.ScpiCommand
            };
            // The region lists use SaveRecallType.None, so they take no part in save/recall and
            // return to these defaults only when a new factory is built.
            m_startFreqList = new ListParameter()
            {
                Key = "SetupSpurStartFreqList",
                ElementType = new DoubleParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new double[] { 0, 0, 937e6, 941.2e6 }),
                Value = new ListValue(new double[] { 0, 0, 937e6, 941.2e6 }),
                SaveRecallType = SaveRecallType.None
            };
            m_stopFreqList = new ListParameter()
            {
                Key = "SetupSpurStopFreqList",
                ElementType = new DoubleParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new double[] { 0, 0, 941.2e6, 960e6 }),
                Value = new ListValue(new double[] { 0, 0, 941.2e6, 960e6 }),
                SaveRecallType = SaveRecallType.None
            };
            // Only slots 2 and 3 start enabled, matching the two slots whose default start and
            // stop frequencies are not zero.
            m_regionStateList = new ListParameter()
            {
                Key = "SetupSpurRegionState",
                ElementType = new BooleanParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new bool[] { false, false, true, true }),
                Value = new ListValue(new bool[] { false, false, true, true }),
                SaveRecallType = SaveRecallType.None
            };
            m_rbwList = new ListParameter()
            {
                Key = "SetupSpurRbwList",
                ElementType = new DoubleParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new double[] { 100000, 30000, 30000, 100000}),
                Value = new ListValue(new double[] { 100000, 30000, 30000, 100000}),
                SaveRecallType = SaveRecallType.None
            };
            m_vbwList = new ListParameter()
            {
                Key = "SetupSpurVbwList",
                ElementType = new DoubleParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new double[] { 300000, 100000, 100000, 300000 }),
                Value = new ListValue(new double[] { 300000, 100000, 100000, 300000 }),
                SaveRecallType = SaveRecallType.None
            };
            m_sweepTimeList = new ListParameter()
            {
                Key = "SetupSpurSweepTimeList",
                ElementType = new DoubleParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new double[] { 0.01, 0.01, 0.01, 0.01 }),
                Value = new ListValue(new double[] { 0.01, 0.01, 0.01, 0.01 }),
                SaveRecallType = SaveRecallType.None
            };
            m_restartAutoScale = new BooleanParameter()
            {
                Key = "RestartAutoScale",
                DefaultValue = true,
                Value = true,
                SaveRecallType = SaveRecallType.None
            };
            // The disabled message is loaded from the common resources; this parameter and the
            // band below get SCPI commands only when IoUtils reports an internal preamp.
            m_internalPreamp = new BooleanParameter()
            {
                Key = "Internal Preamp",
                DisabledErrorMessage = ApplicationResourceHelper.GetMessage(BriroDor.Application.ResourceCatalog.files.Common.CommonResources.NoInternalPreamp),
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.InstrumentAndDataFile
            };
            m_internalPreampBand = new EnumParameter<PreampBand>(true, null);
            m_internalPreampBand.Key = "Internal Preamp Band";
            m_internalPreampBand.DefaultValue = PreampBand.Full;
            m_internalPreampBand.Value = m_internalPreampBand.DefaultValue;
            m_internalPreampBand.SaveRecallType = SaveRecallType.InstrumentAndDataFile;

            m_txBandCustomize = new EnumParameter<TxBandType>(true, null);
            m_txBandCustomize.Key = "SetupTxBandCustomize";
            m_txBandCustomize.DefaultValue = TxBandType.Default;
            m_txBandCustomize.Value = m_txBandCustomize.DefaultValue;
            m_txBandCustomize.SaveRecallType = SaveRecallType.InstrumentAndDataFile;
            // Two elements holding the default custom band, 935e6 to 960e6; unlike the region
            // lists, this one is saved with the instrument and data file.
            m_txBandCustomFreq = new ListParameter()
            {
                Key = "SetupTxBandCustomFreq",
                ElementType = new FrequencyParameter(),
                MaxLength = 2,
                DefaultValue = new ListValue(new double[] { 935e6, 960e6 }),
                Value = new ListValue(new double[] { 935e6, 960e6 }),
                SaveRecallType = SaveRecallType.InstrumentAndDataFile
            };

            // Selects the diagnostic user-data file list and holds up to four file names, each
            // empty by default; both are saved through their SCPI commands.
            m_userDataFileSelect = new BooleanParameter()
            {
                Key = "DiagSpurUserDataFileSelect",
                DefaultValue = false,
                Value = false,
                SaveRecallType = SaveRecallType.ScpiCommand
            };
            m_userDataFileList = new ListParameter()
            {
                Key = "DiagSpurUserDataFileList",
                ElementType = new StringParameter(),
                MaxLength = 4,
                DefaultValue = new ListValue(new string[] {"","","",""}),
                Value = new ListValue(new string[] {"","","",""}),
                SaveRecallType = SaveRecallType.ScpiCommand
            };
        }

        /// <summary>
        /// Binds commands whose paths do not depend on the measurement node, so it runs only once,
        /// even when an alias node is given.
        /// </summary>
        private void SetupScpiCommands()
        {
            if (BriroDor.Utils.IoUtils.InternalPreampAvailable)
            {
                SetScpiCommand(m_internalPreamp, ScpiStrings.SensPowRfGainStat);
                SetScpiCommand(m_internalPreampBand, ScpiStrings.SensPowRfGainBand);
            }
        }

        /// <summary>
        /// Builds three roots from node; for node "X", the average type becomes
        /// "[:SENSe]:X:AVERage:TYPE". Bracketed parts are optional keywords in SCPI syntax.
        /// </summary>
        private void SetupMeasScpiCommands(string node)
        {
            
            string measNode = "[:SENSe]:" + node;
            string calcNode = ":CALCulate:" + node;
            string diagNode = ":DIAGnostic:ACQ:" + node;

            SetScpiCommand(m_averageType, measNode + ":AVERage:TYPE", true, true);
            SetScpiCommand(m_traceAvgType, measNode + ":TRACe" , true, true);
            SetScpiCommand(m_measType, measNode + ":TYPE", true, true);

            // The IF gain commands exist only when IoUtils reports that IF gain is available;
            // otherwise these parameters have no SCPI path.
            if (BriroDor.Utils.IoUtils.IFGainIsAvailable)
            { 
                SetScpiCommand(m_ifGainAutoMan, measNode + ":IF:GAIN:AUTO[:STATe]");
                SetScpiCommand(m_ifGainState, measNode + ":IF:GAIN[:STATe]");
            }

            SetScpiCommand(m_limitValue, calcNode + ":LIMit[:UPPer][:DATA]", true, true);
            SetScpiCommand(m_limitValueType, calcNode + ":LIMit:TEST", true, true);

            // Without the license the TXBand commands are not registered, although the parameters
            // still exist with their defaults.
            if (_licensedN9071ABFP)
            {
                SetScpiCommand(m_txBandCustomize, measNode + ":TXBand", true, true);
                SetScpiCommand(m_txBandCustomFreq, measNode + ":TXBand:RANGe", true, true);
            }

            // The diagnostic file commands sit under ":DIAGnostic:ACQ:" plus the node, separate
            // from the sense and calculate roots.
            SetScpiCommand(m_userDataFileSelect, diagNode + ":FILE:LIST:STATe");
            SetScpiCommand(m_userDataFileList, diagNode + ":FILE:LIST");
        }
    }
}
