/*
 * Builds the SCPI command and query nodes for the noise-figure start, stop, fixed, center and span
 * frequencies under SENSe:NFIGure:FREQuency. Generate gives each of the five leaves a
 * FrequencyDataElement with a default value and limits of ±3.25e11, wraps it in a numeric SCPI
 * parameter, and binds a getter delegate to the query and a setter delegate to the command. Each
 * getter and setter pair shares a lookup method that reads the Context enum on every call and
 * picks the LO, IF or RF parameter from the data dictionary, falling back to RF. All setters go
 * through SetValue, which refuses to write a disabled parameter.
 */
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Keysight.Ccl.Api;
using Keysight.Ccl.Api.UI;
using Keysight.Ccl.Api.UI.Scpi;
using Keysight.Ccl.Api.UI.UIAdapters;
using Keysight.SA.Data;

namespace BriroDor.Measurements.NoiseFigure
{
    /// <summary>
    /// Adds five frequency leaves to the shared SCPI tree; the values they read and write live in
    /// the data dictionary held by the base class as m_Data.
    /// </summary>
    public class FreqScpiGenerator : NoiseFigureScpiGeneratorBase
    {
        /// <summary>
        /// Holds the parameter, not a snapshot of its value, so each SCPI call sees the context as
        /// it is at that moment and the same node can target LO, IF or RF frequencies.
        /// </summary>
        private IEnumParameter m_FrequencyContext;
        /// <summary>
        /// Fetched once at construction and used only by SetValue to report writes to disabled
        /// parameters.
        /// </summary>
        private IMessageService m_MessageService;

        public FreqScpiGenerator(IDataDictionary dic)
            : base(dic)
        {
            m_FrequencyContext = dic.SafeGet<IEnumParameter>("Context");
            m_MessageService = InstrumentServiceProvider.GetService<IMessageService>();
        }

        public override void Generate(ScpiTree tree)
        {
            // These defaults are computed once, when the tree is generated, and baked into the
            // STOP, CENTer and SPAN data elements; STARt and FIXed use literal defaults instead.
            double sFreqDefVal = NoiseFigureFunctions.GetDefaultStopFreq(m_Data);
            double centerFreqDefVal = NoiseFigureFunctions.GetyDefaultCF(m_Data);
            double spanDefVal = NoiseFigureFunctions.GetDefaultSpan(m_Data);

            // Reuses an existing FREQuency node if one is present so that its other children are
            // kept, and creates it only when absent; the SENSe and NFIGure nodes themselves must
            // already exist.
            var freqNode = tree.FindNode("SENSe").FindChild("NFIGure").FindChild("FREQuency") ?? tree.FindNode("SENSe").FindChild("NFIGure").AddChild("FREQuency");

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:STARt <freq>|MINimum|MAXimum
             *  Sets the start frequency in which the NF Meas is performed.
             *  Also note this is a CommandUIAction, not a CommandActNum.
             *************************************************************/
            FrequencyDataElement freqDatum = new FrequencyDataElement(10000000, AccuracyFactory.Complex(11), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            ScpiNumericParameter param = new ScpiNumericParameter(freqDatum);
            // Only the STARt parameter has DefaultEnabled set; the later blocks create fresh
            // parameters without it.
            param.DefaultEnabled = true;
            // The same freqDatum instance is shared by the parameter, the query action and the
            // command action. The getter goes in the query's second slot and the setter in the
            // command's first slot.
            QueryUIAction qAction = new QueryUIAction(null, new GetFreqDelegate(this.GetStartFreq), freqDatum);
            CommandUIAction cAction = new CommandUIAction(new SetFreqDelegate(this.SetStartFreq), null, freqDatum);
            ScpiQuery qtmp = new ScpiQuery(null, qAction, param);
            ScpiCommand ctmp = new ScpiCommand(new ScpiParameter[] { param }, cAction);
            // ScpiNode takes the command before the query, so this one node answers both "STARt
            // <freq>" and "STARt?".
            freqNode.AddChild(new ScpiNode("STARt", ctmp, qtmp));            //start (query/command)

            /*************************************************************
            *  :[SENSe]:NFIGure:FREQuency:STOP <freq>|MINimum|MAXimum
            *  Sets the stop frequency in which the NF Meas is performed.
            *  Also note this is a CommandUIAction, not a CommandActNum.
            *************************************************************/
            freqDatum = new FrequencyDataElement(sFreqDefVal, AccuracyFactory.Complex(11), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            // Each block assigns new objects to the reused locals. Nodes that were already added
            // keep their own datum, parameter and actions.
            param = new ScpiNumericParameter(freqDatum);
            qAction = new QueryUIAction(null, new GetFreqDelegate(this.GetStopFreq), freqDatum);
            cAction = new CommandUIAction(new SetFreqDelegate(this.SetStopFreq), null, freqDatum);
            qtmp = new ScpiQuery(null, qAction, param);
            ctmp = new ScpiCommand(new ScpiParameter[] { param }, cAction);
            freqNode.AddChild(new ScpiNode("STOP", ctmp, qtmp));            //stop (query/command)

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:FIXed <freq>|MINimum|MAXimum
             *  Sets the fixed frequency that NF will use when the Fixed Pt
             *  is selected.
             *  :[SENSe]:NFIG:FREQ:FIXed?
             *  :[SENSe]:NFIG:FREQ:FIXed <freq>|MINimum|MAXimum
             *  Also note this is a CommandUIAction, not a CommandActNum.
            *************************************************************/
            freqDatum = new FrequencyDataElement(1505000000, AccuracyFactory.Complex(11), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            param = new ScpiNumericParameter(freqDatum);
            // Method-group delegates without "this." bind to the same instance methods as in the
            // other blocks.
            qAction = new QueryUIAction(null, new GetFreqDelegate(GetFixedFreq), freqDatum);
            cAction = new CommandUIAction(new SetFreqDelegate(SetFixedFreq), null, freqDatum);
            qtmp = new ScpiQuery(null, qAction, param);
            ctmp = new ScpiCommand(new ScpiParameter[] { param }, cAction);
            freqNode.AddChild(new ScpiNode("FIXed", ctmp, qtmp));

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:CENTer <freq>|MINimum|MAXimum
             *  Sets the center frequency in which the NF Meas is performed.
             *  :[SENSe]:NFIG:FREQ:CENTer?
             *  :[SENSe]:NFIG:FREQ:CENTer <freq>|MINimum|MAXimum
             *************************************************************/
            freqDatum = new FrequencyDataElement(centerFreqDefVal, AccuracyFactory.Complex(11), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            param = new ScpiNumericParameter(freqDatum);
            qAction = new QueryUIAction(null, new GetFreqDelegate(this.GetCenterFreq), freqDatum);
            cAction = new CommandUIAction(new SetFreqDelegate(this.SetCenterFreq), null, freqDatum);
            qtmp = new ScpiQuery(null, qAction, param);
            ctmp = new ScpiCommand(new ScpiParameter[] { param }, cAction);
            freqNode.AddChild(new ScpiNode("CENTer", ctmp, qtmp));            //CENTer (query/command)

            /*************************************************************
             *  :[SENSe]:NFIGure:FREQuency:SPAN <freq>|MINimum|MAXimum
             *  Sets the span frequency in which the NF Meas is performed.
             *  Also note this is a CommandUIAction, not a CommandActNum.
             *  :[SENSe]:NFIG:FREQ:SPAN?
             *  :[SENSe]:NFIG:FREQ:SPAN <freq>|MINimum|MAXimum
             *************************************************************/
            freqDatum = new FrequencyDataElement(spanDefVal, AccuracyFactory.Complex(11), false, (NumericConstraint)(-3.25e+11), (NumericConstraint)3.25e+11);
            param = new ScpiNumericParameter(freqDatum);
            qAction = new QueryUIAction(null, new GetFreqDelegate(this.GetSpanFreq), freqDatum);
            cAction = new CommandUIAction(new SetFreqDelegate(this.SetSpanFreq), null, freqDatum);
            qtmp = new ScpiQuery(null, qAction, param);
            ctmp = new ScpiCommand(new ScpiParameter[] { param }, cAction);
            freqNode.AddChild(new ScpiNode("SPAN", ctmp, qtmp));              //SPAN (query/command)
        }

        /// <summary>
        /// Common write path for all five setters. If the parameter is disabled, it posts a
        /// Settings_conflict error carrying the parameter's own disabled message and returns,
        /// leaving the value unchanged; otherwise it assigns the value directly.
        /// </summary>
        private void SetValue(double freq, IFrequencyParameter param)
        {
            if (param.Enabled == false)
            {
                m_MessageService.PostErrorMsg(ScpiStatusNumber.Settings_conflict, param.DisabledErrorMessage);
                return;
            }
            param.Value = freq;
        }

        /// <summary>
        /// Private signatures used only to wrap the getter and setter methods handed to the UI
        /// actions.
        /// </summary>
        private delegate double GetFreqDelegate();
        private delegate void SetFreqDelegate(double freq);

        /// <summary>
        /// Resolves the target on every call. For example, "SENS:NFIG:FREQ:STAR 1e9" sent while the
        /// context is LO writes 1e9 to LOFreqStart.
        /// </summary>
        private void SetStartFreq(double freq)
        {
            IFrequencyParameter startParam = GetStartFreqParameter();
            SetValue(freq, startParam);
        }

        /// <summary>
        /// Returns the value of whichever start parameter the current context selects, so the query
        /// answers for LO, IF or RF to match the command.
        /// </summary>
        private double GetStartFreq()
        {
            IFrequencyParameter startParam = GetStartFreqParameter();
            return startParam.Value;
        }
        private IFrequencyParameter GetStartFreqParameter()
        {
            // The enum parameter's value is cast to FrequencyContext. The default branch covers RF
            // and any value other than LO or IF.
            FrequencyContext freqContext = (FrequencyContext)m_FrequencyContext.Value;
            IFrequencyParameter startParam;
            switch (freqContext)
            {
                case FrequencyContext.LO:
                    startParam = m_Data.SafeGet<IFrequencyParameter>("LOFreqStart");
                    break;
                case FrequencyContext.IF:
                    startParam = m_Data.SafeGet<IFrequencyParameter>("IFFreqStart");
                    break;
                default:
                    startParam = m_Data.SafeGet<IFrequencyParameter>("RFFreqStart");
                    break;
            }
            return startParam;
        }

        /// <summary>
        /// Same context-driven routing as the start setter, aimed at the stop parameters.
        /// </summary>
        private void SetStopFreq(double freq)
        {
            IFrequencyParameter stopParam = GetStopFreqParameter();
            SetValue(freq, stopParam);
        }

        private double GetStopFreq()
        {
            IFrequencyParameter stopParam = GetStopFreqParameter();
            return stopParam.Value;
        }
        /// <summary>
        /// Follows the same LO, IF, RF fallback pattern as the start lookup, using the
        /// Stop-suffixed dictionary keys.
        /// </summary>
        private IFrequencyParameter GetStopFreqParameter()
        {
            FrequencyContext freqContext = (FrequencyContext)m_FrequencyContext.Value;
            IFrequencyParameter stopParam;
            switch (freqContext)
            {
                case FrequencyContext.LO:
                    stopParam = m_Data.SafeGet<IFrequencyParameter>("LOFreqStop");
                    break;
                case FrequencyContext.IF:
                    stopParam = m_Data.SafeGet<IFrequencyParameter>("IFFreqStop");
                    break;
                default:
                    stopParam = m_Data.SafeGet<IFrequencyParameter>("RFFreqStop");
                    break;
            }
            return stopParam;
        }

        /// <summary>
        /// Writes go through the same enable check; the parameter comes from the fixed-frequency
        /// lookup below.
        /// </summary>
        private void SetFixedFreq(double freq)
        {
            IFrequencyParameter fixedFreq = GetFixedFreqParameter();
            SetValue(freq, fixedFreq);
        }

        private double GetFixedFreq()
        {
            IFrequencyParameter fixedFreq = GetFixedFreqParameter();
            return fixedFreq.Value;
        }

        /// <summary>
        /// Unlike the other lookups, LO and IF are not looked up by a literal key here but resolved
        /// by NoiseFigureFunctions helpers from m_Data, while RF uses the RFFixedFreq key.
        /// </summary>
        private IFrequencyParameter GetFixedFreqParameter()
        {
            FrequencyContext freqContext = (FrequencyContext)m_FrequencyContext.Value;
            IFrequencyParameter fixedFreq;
            switch (freqContext)
            {
                case FrequencyContext.LO:
                    fixedFreq = NoiseFigureFunctions.GetCurrentLOFixedFreq(m_Data);
                    break;
                case FrequencyContext.IF:
                    fixedFreq = NoiseFigureFunctions.GetCurrentIFFixedFreq(m_Data);
                    break;
                default:
                    fixedFreq = m_Data.SafeGet<IFrequencyParameter>("RFFixedFreq");
                    break;
            }
            return fixedFreq;
        }

        /// <summary>
        /// Span setter; e.g. with the context set to IF, "SENS:NFIG:FREQ:SPAN 2e6" writes 2e6 to
        /// the parameter named by NameStrings.IFSpan.
        /// </summary>
        private void SetSpanFreq(double freq)
        {
            IFrequencyParameter spanParam = GetSpanParameter();
            SetValue(freq, spanParam);
        }

        private double GetSpanFreq()
        {
            IFrequencyParameter spanParam = GetSpanParameter();
            return spanParam.Value;
        }

        /// <summary>
        /// Keys come from NameStrings constants instead of string literals, but the LO, IF and
        /// RF-fallback selection is the same as in the other lookups.
        /// </summary>
        private IFrequencyParameter GetSpanParameter()
        {
            FrequencyContext freqContext = (FrequencyContext)m_FrequencyContext.Value;
            IFrequencyParameter gSpanParam;
            switch (freqContext)
            {
                case FrequencyContext.LO:
                    gSpanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.LOSpan);
                    break;
                case FrequencyContext.IF:
                    gSpanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.IFSpan);
                    break;
                default:
                    gSpanParam = m_Data.SafeGet<IFrequencyParameter>(NameStrings.RFSpan);
                    break;
            }
            return gSpanParam;
        }

        /// <summary>
        /// Center setter; it writes only the selected center parameter.
        /// </summary>
        private void SetCenterFreq(double freq)
        {
            IFrequencyParameter cfParam = GetCenterFreqParameter();
            SetValue(freq, cfParam);
        }

        private double GetCenterFreq()
        {
            IFrequencyParameter cfParam = GetCenterFreqParameter();
            return cfParam.Value;
        }

        /// <summary>
        /// Uses the same context switch with LOCenterFreq, IFCenterFreq and the RFCenterFreq
        /// fallback.
        /// </summary>
        private IFrequencyParameter GetCenterFreqParameter()
        {
            FrequencyContext freqContext = (FrequencyContext)m_FrequencyContext.Value;
            IFrequencyParameter cfParam;
            switch (freqContext)
            {
                case FrequencyContext.LO:
                    cfParam = m_Data.SafeGet<IFrequencyParameter>("LOCenterFreq");
                    break;
                case FrequencyContext.IF:
                    cfParam = m_Data.SafeGet<IFrequencyParameter>("IFCenterFreq");
                    break;
                default:
                    cfParam = m_Data.SafeGet<IFrequencyParameter>("RFCenterFreq");
                    break;
            }
            return cfParam;
        }
    }
}
