/*
 * Keeps the RF, LO and IF frequency parameters of a single-stage noise figure setup consistent
 * with each other after a change. Resolve re-reads the current LO and IF fixed parameters. It then
 * resolves the frequency domain named by the Context parameter first and derives the other two
 * from it. Each Resolve* helper sets which parameters are editable and writes derived start, stop,
 * fixed, span and center values. Afterwards it adjusts the span and center dependency infos,
 * reorders start and stop after a context change, rebuilds the frequency lists and, with system
 * downconversion on, recomputes the measurement or LO list.
 */
#pragma warning disable 1591

namespace BriroDor.Measurements.NoiseFigure
{
    using System;
    using System.Diagnostics;

    using BriroDor.InstInterfaces;
    using static BriroDor.Names;
    using BriroDor.Physics;
    using BriroDor.Types;

    using Keysight.Ccl.Api.UI;
    using Keysight.SA.Data;

    using global::Common.DR;

    /// <summary>
    /// Resolver that runs in the order above whenever the dependency resolver reports a change; all
    /// state lives in the parameters fetched from the data dictionary, so one instance can be
    /// resolved repeatedly.
    /// </summary>
    public class SingleStageFreqResolver : IResolver
    {
        /// <summary>
        /// Source of every parameter below, and the dictionary passed to the shared helpers in
        /// FrequencyResolveUtil and NoiseFigureFunctions.
        /// </summary>
        private IDataDictionary m_Data;

        /// <summary>
        /// RF start, stop, fixed, center and span parameters; in RF context the user edits them and
        /// the other domains are derived from them.
        /// </summary>
        private IFrequencyParameter m_RFStartFrequency;
        private IFrequencyParameter m_RFStopFrequency;
        private IFrequencyParameter m_RFFixedFrequency;
        private IFrequencyParameter m_RFCenter;
        private IFrequencyParameter m_RFSpan;

        /// <summary>
        /// LO parameters; start and stop are editable only with an external LO in LO context. The
        /// fixed parameter comes from NoiseFigureFunctions rather than a named lookup.
        /// </summary>
        private IFrequencyParameter m_LOStartFrequency;
        private IFrequencyParameter m_LOStopFrequency;
        private IFrequencyParameter m_LOFixedFrequency;
        private IFrequencyParameter m_LOCenter;
        private IFrequencyParameter m_LOSpan;

        /// <summary>
        /// IF parameters; like the LO fixed parameter, the IF fixed parameter is obtained through
        /// NoiseFigureFunctions and re-fetched on every Resolve.
        /// </summary>
        private IFrequencyParameter m_IFStartFrequency;
        private IFrequencyParameter m_IFStopFrequency;
        private IFrequencyParameter m_IFFixedFrequency;
        private IFrequencyParameter m_IFCenter;
        private IFrequencyParameter m_IFSpan;

        /// <summary>
        /// DUT type chooses whether LO fixed is touched and which start/stop reordering applies;
        /// m_SideBand is filled in by ReverseAppropriateFrequencies, not by the constructor.
        /// </summary>
        private IEnumParameter m_DUT;
        private IBooleanParameter m_SysDownConv;
        private IEnumParameter m_SideBand;

        /// <summary>
        /// m_LOFrequencyMode and m_ExtLOFrequencyMode are looked up with the same name, so the
        /// methods that read one or the other see the same setting.
        /// </summary>
        private IEnumParameter m_FrequencyMode;
        private IEnumParameter m_LOFrequencyMode;
        private IEnumParameter m_SysLOFreqMode;
        private IEnumParameter m_FrequencyContext;
        private IEnumParameter m_ExtLOFrequencyMode;

        /// <summary>
        /// Lists rewritten by ReCalculateRFInputFreqList under system downconversion; m_IFFreqList
        /// is its input.
        /// </summary>
        private IListParameter m_MeasFreqList;
        private IListParameter m_IFFreqList;
        private IListParameter m_LOFreqList;

        /// <summary>
        /// System downconversion fixed frequencies, read only by ReCalculateRFInputFreqList.
        /// </summary>
        private IFrequencyParameter m_SysLOFixedFreq;
        private IFrequencyParameter m_SysIFFixedFreq;

        /// <summary>
        /// Supplies the Instigator that decides whether start/stop values are swapped or pushed
        /// apart, and the span/CF dependency infos adjusted after resolving.
        /// </summary>
        private DependencyResolver m_DepResolver = null;
        private FrequencyListsResolver m_FreqListsResolver;

        /// <summary>
        /// Caches every parameter once by name; the two resolvers are kept for use in Resolve.
        /// </summary>
        public SingleStageFreqResolver( IDataDictionary info, DependencyResolver depResolver, FrequencyListsResolver freqListsResolver )
        {
            this.m_Data = info;
            this.m_DepResolver = depResolver;

            m_RFStartFrequency = info.SafeGet<IFrequencyParameter>( "RFFreqStart" );
            m_RFStopFrequency = info.SafeGet<IFrequencyParameter>( "RFFreqStop" );
            m_RFFixedFrequency = info.SafeGet<IFrequencyParameter>( "RFFixedFreq" );
            m_RFSpan = info.SafeGet<IFrequencyParameter>( NameStrings.RFSpan ); 
            m_RFCenter = info.SafeGet<IFrequencyParameter>( "RFCenterFreq" ); 

            m_LOStartFrequency = info.SafeGet<IFrequencyParameter>( "LOFreqStart" );
            m_LOStopFrequency = info.SafeGet<IFrequencyParameter>( "LOFreqStop" );
            // The LO and IF fixed parameters are taken from helper functions that are given the
            // whole dictionary; Resolve calls them again before each pass.
            m_LOFixedFrequency = NoiseFigureFunctions.GetCurrentLOFixedFreq(this.m_Data);
            m_LOSpan = info.SafeGet<IFrequencyParameter>( NameStrings.LOSpan ); 
            m_LOCenter = info.SafeGet<IFrequencyParameter>( "LOCenterFreq" ); 

            m_IFStartFrequency = info.SafeGet<IFrequencyParameter>( "IFFreqStart" );
            m_IFStopFrequency = info.SafeGet<IFrequencyParameter>( "IFFreqStop" );
            m_IFFixedFrequency = NoiseFigureFunctions.GetCurrentIFFixedFreq(this.m_Data);
            m_IFSpan = info.SafeGet<IFrequencyParameter>( NameStrings.IFSpan ); 
            m_IFCenter = info.SafeGet<IFrequencyParameter>( "IFCenterFreq" ); 

            m_DUT = info.SafeGet<IEnumParameter>( "DUT" );
            m_SysDownConv = info.SafeGet<IBooleanParameter>( "SysDownConv" );
            m_FrequencyMode = info.SafeGet<IEnumParameter>( NameStrings.FrequencyMode ); 
            m_LOFrequencyMode = info.SafeGet<IEnumParameter>( "LOFreqMode" ); 
            m_FrequencyContext= info.SafeGet<IEnumParameter>( "Context" ); 
            m_ExtLOFrequencyMode = info.SafeGet<IEnumParameter>("LOFreqMode"); 

            m_MeasFreqList = info.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            m_IFFreqList = info.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            m_LOFreqList = info.SafeGet<IListParameter>(NameStrings.LOFrequencyList);

            m_SysLOFreqMode = info.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);
            m_SysLOFixedFreq = info.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");
            m_SysIFFixedFreq = info.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv");

            this.m_FreqListsResolver = freqListsResolver;
        }

        /// <summary>
        /// Runs one full resolution pass; the later steps read values written by the earlier ones,
        /// so the order of calls matters.
        /// </summary>
        public void Resolve() 
        {
            // Re-fetched so this pass uses whatever parameters the helpers return for the current
            // state rather than the ones captured at construction.
            m_LOFixedFrequency = NoiseFigureFunctions.GetCurrentLOFixedFreq(this.m_Data);
            m_IFFixedFrequency = NoiseFigureFunctions.GetCurrentIFFixedFreq(this.m_Data);
          
            // The domain named by Context is resolved first and stays as entered; the other two
            // are computed from it afterwards.
            switch ((FrequencyContext)m_FrequencyContext.Value)
            {
                // RF context, also used for any unlisted value. RF center and span are already set
                // inside ResolveRFStart and ResolveRFStop here, so only IF or LO center and span
                // are left to finish.
                case FrequencyContext.RF:
                default:
                    FrequencyResolveUtil.ResolveFrequencyLimits(m_Data);
                    ResolveRFFixed();
                    ResolveRFStart();
                    ResolveRFStop();
                    ResolveIFFixed();
                    ResolveIFStart();
                    ResolveIFStop();
                    ResolveLOFixed();
                    ResolveLOStart();
                    ResolveLOStop();
                    // With an internal LO the IF range follows RF, so its center and span are
                    // refreshed; with an external LO the LO range does instead.
                    if (ExtLOMode.Internal == (ExtLOMode)m_LOFrequencyMode.Value)
                    {
                        ResolveIFCfAndSpan();
                    }
                    else
                    {
                        ResolveLOCfAndSpan();
                    }
                    break;

                // LO context: LO first, then RF from LO and IF fixed, RF center/span, and IF last.
                // LO center and span are set within ResolveLOStart and ResolveLOStop.
                case FrequencyContext.LO:
                    FrequencyResolveUtil.ResolveFrequencyLimits(m_Data);
                    ResolveLOFixed();
                    ResolveLOStart();
                    ResolveLOStop();
                    ResolveRFFixed();
                    ResolveRFStart();
                    ResolveRFStop();
                    ResolveRFCfAndSpan();
                    ResolveIFFixed();
                    ResolveIFStart();
                    ResolveIFStop();
                    break;

                // IF context: IF first, then RF from IF and LO fixed, RF center/span, then LO.
                case FrequencyContext.IF:
                    FrequencyResolveUtil.ResolveFrequencyLimits(m_Data);
                    ResolveIFFixed();
                    ResolveIFStart();
                    ResolveIFStop();
                    ResolveRFFixed();
                    ResolveRFStart();
                    ResolveRFStop();
                    ResolveRFCfAndSpan();
                    ResolveLOFixed();
                    ResolveLOStart();
                    ResolveLOStop();
                    break;
            }

            // Spans are adjusted before centers, after all start/stop values of this pass have
            // been written.
            m_DepResolver.GetDependencyInfo( typeof( RFSpanDepInfo ) ).Adjust();
            m_DepResolver.GetDependencyInfo( typeof( IFSpanDepInfo ) ).Adjust();
            m_DepResolver.GetDependencyInfo( typeof( LOSpanDepInfo ) ).Adjust();
            m_DepResolver.GetDependencyInfo( typeof( RFCFDepInfo ) ).Adjust();
            m_DepResolver.GetDependencyInfo( typeof( IFCFDepInfo ) ).Adjust();
            m_DepResolver.GetDependencyInfo( typeof( LOCFDepInfo ) ).Adjust();

            //Swap RF and LO or RF and IF values with the correct selected sideband
            this.ReverseAppropriateFrequencies();

            // Frequency lists are rebuilt only after the start/stop reordering, so they see the
            // final limits.
            m_FreqListsResolver.Resolve();

            // The system downconversion recalculation runs only when the option is both on and
            // enabled; it overwrites the lists built just before.
            if (m_SysDownConv.Value == true && m_SysDownConv.Enabled == true)
            {
                bool licenseAvailable = m_Data.SafeGet<IBooleanParameter>(NameStrings.NF2FPLicense).Value;

                 ReCalculateRFInputFreqList();
            }
            // Error message display for the DUT setup runs last, against the fully resolved
            // dictionary.
            DUTSetupFrequencyErrorMessage.Display(m_Data);
        }

        /// <summary>
        /// Rebuilds the measurement list, and with an external system LO also the LO list, by
        /// applying SystemDownconvResolveRule to the IF fixed frequency or each IF list entry.
        /// Frequency modes other than Fixed, Swept and List leave both lists untouched.
        /// </summary>
        private void ReCalculateRFInputFreqList()
        {
            IFreqResolveRule rule = new SystemDownconvResolveRule();
            double[] tmpFrequencyArray;
            // Rule arguments: slot 0 is the LO mode, slot 1 stays null and slot 2 is the system
            // downconversion sideband value.
            object[] arguments = new object[3];
            arguments[1] = null;
            switch ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value)
            {
                
                // Fixed mode yields a one-element measurement list from the IF fixed frequency and
                // the system LO fixed frequency, with the LO mode given as internal whatever the
                // system LO mode is.
                case NoiseFigureEnums.FreqMode.Fixed:
                    tmpFrequencyArray = new double[1];
                    arguments[0] = ExtLOMode.Internal;
                    arguments[2] = NoiseFigureFunctions.GetSysDownconvSideband(this.m_Data).Value;
                    tmpFrequencyArray[0] = rule.Resolve(m_IFFixedFrequency.Value, m_SysLOFixedFreq.Value, arguments);
                    m_MeasFreqList.Value = new ListValue(tmpFrequencyArray);
                    break;


                // Swept and List share this path; both walk the IF list, so an empty IF list gives
                // empty output lists.
                case NoiseFigureEnums.FreqMode.Swept:
                case NoiseFigureEnums.FreqMode.List:
                    if ((ExtLOMode)m_SysLOFreqMode.Value == ExtLOMode.Internal)
                    {
                        arguments[0] = ExtLOMode.Internal;
                        arguments[2] = NoiseFigureFunctions.GetSysDownconvSideband(this.m_Data).Value;
                        // One output entry per IF list entry, each combined with the system LO
                        // fixed frequency.
                        tmpFrequencyArray = new double[m_IFFreqList.Value.Length];
                        for (int i = 0; i < m_IFFreqList.Value.Length; i++)
                        {
                            tmpFrequencyArray[i] = rule.Resolve((double)m_IFFreqList.Value[i], m_SysLOFixedFreq.Value, arguments);
                        }
                        m_MeasFreqList.Value = new ListValue(tmpFrequencyArray);
                    }
                    else
                    {
                        // External system LO: each IF entry is combined with the system IF fixed
                        // frequency. The results become the LO list, while the measurement list is
                        // filled with the system IF fixed value repeated.
                        arguments[0] = ExtLOMode.External;
                        arguments[2] = NoiseFigureFunctions.GetSysDownconvSideband(this.m_Data).Value;
                        tmpFrequencyArray = new double[m_IFFreqList.Value.Length];
                        double[] tmpFrequencyArray1 = new double[m_IFFreqList.Value.Length];
                        for (int i = 0; i < m_IFFreqList.Value.Length; i++)
                        {
                            tmpFrequencyArray[i] = rule.Resolve((double)m_IFFreqList.Value[i], m_SysIFFixedFreq.Value, arguments);
                            // With three IF entries, the measurement list becomes three copies of
                            // the system IF fixed frequency.
                            tmpFrequencyArray1[i] = m_SysIFFixedFreq.Value;
                        }
                        m_MeasFreqList.Value = new ListValue(tmpFrequencyArray1);
                        m_LOFreqList.Value = new ListValue(tmpFrequencyArray);
                    }
                    break;
            }
           
        }

        /// <summary>
        /// After a Context change, orders start and stop so that one domain runs ascending and its
        /// partner runs descending, depending on DUT type, LO mode and sideband. For example, IF
        /// start 100 and stop 200 in RF context become start 200 and stop 100.
        /// </summary>
        private void ReverseAppropriateFrequencies()
        {
            // The DUT sideband is fetched here on each call and kept in m_SideBand.
            m_SideBand = NoiseFigureFunctions.GetDUTSideband( this.m_Data );
            
            //Only attempt to reverse if we actually change the Freq Context
            if (m_DepResolver.Instigator is FrequencyContextDepInfo)
            {
                // Enabled flags are saved so all six start/stop parameters can be forced on for
                // the writes and then put back as they were.
                bool RFStart_Enabled = m_RFStartFrequency.Enabled,
                    RFStop_Enabled = m_RFStopFrequency.Enabled,
                    LOStart_Enabled = m_LOStartFrequency.Enabled,
                    LOStop_Enabled = m_LOStopFrequency.Enabled,
                    IFStart_Enabled = m_IFStartFrequency.Enabled,
                    IFStop_Enabled = m_IFStopFrequency.Enabled;

                // Every combination that the branches below do not list, including an amplifier
                // DUT and LO context with an internal LO, leaves the values as they are.
                m_RFStartFrequency.Enabled = true;
                m_RFStopFrequency.Enabled = true;
                m_LOStartFrequency.Enabled = true;
                m_LOStopFrequency.Enabled = true;
                m_IFStartFrequency.Enabled = true;
                m_IFStopFrequency.Enabled = true;

                // Upconverter with internal LO: only the low sideband reorders; with external LO
                // only the high sideband does.
                if ((DUTTypes)m_DUT.Value == DUTTypes.Upconverter)
                {
                    if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                    {
                        if ((SideBandTypes)m_SideBand.Value == SideBandTypes.Low)
                        {

                            // All four values are captured before any write, so the Min/Max pairs
                            // use the originals even after one of them is overwritten.
                            double tempIFStart = (double)m_IFStartFrequency.Value, tempIFStop = (double)m_IFStopFrequency.Value,
                                tempRFStart = (double)m_RFStartFrequency.Value, tempRFStop = (double)m_RFStopFrequency.Value;

                            // RF context puts RF in ascending order and IF in descending order; IF
                            // context does the reverse.
                            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                            {
                                m_IFStartFrequency.Value = Math.Max(tempIFStart, tempIFStop);
                                m_IFStopFrequency.Value = Math.Min(tempIFStart, tempIFStop);
                                m_RFStartFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Max(tempRFStart, tempRFStop);

                            }
                            else if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
                            {
                                m_RFStartFrequency.Value = Math.Max(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                                m_IFStartFrequency.Value = Math.Min(tempIFStart, tempIFStop);
                                m_IFStopFrequency.Value = Math.Max(tempIFStart, tempIFStop);
                            }
                        }
                    }
                    else
                    {
                        // External LO, high sideband: RF and LO are paired instead of RF and IF.
                        if ((SideBandTypes)m_SideBand.Value == SideBandTypes.High)
                        {
                            double tempRFStart = (double)m_RFStartFrequency.Value, tempRFStop = (double)m_RFStopFrequency.Value,
                              tempLOStart = (double)m_LOStartFrequency.Value, tempLOStop = (double)m_LOStopFrequency.Value;
                            // RF context makes RF ascending and LO descending; in any other
                            // context LO becomes ascending and RF descending.
                            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                            {
                                m_RFStartFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Max(tempRFStart, tempRFStop);
                                m_LOStartFrequency.Value = Math.Max(tempLOStart, tempLOStop);
                                m_LOStopFrequency.Value = Math.Min(tempLOStart, tempLOStop);
                            }
                            else
                            {
                                m_LOStartFrequency.Value = Math.Min(tempLOStart, tempLOStop);
                                m_LOStopFrequency.Value = Math.Max(tempLOStart, tempLOStop);
                                m_RFStartFrequency.Value = Math.Max(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                            }
                        }
                    }
                    //Reverse for Mixer Case
                }
                else if ((DUTTypes)m_DUT.Value == DUTTypes.Downconverter)
                {
                    // Downconverter with internal LO uses the same RF/IF ordering as the
                    // upconverter case, for low and double sideband.
                    if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                    {
                        if ((SideBandTypes)m_SideBand.Value == SideBandTypes.Low || (SideBandTypes)m_SideBand.Value == SideBandTypes.Double)
                        {
                            double tempRFStart = (double)m_RFStartFrequency.Value, tempRFStop = (double)m_RFStopFrequency.Value,
                              tempIFStart = (double)m_IFStartFrequency.Value, tempIFStop = (double)m_IFStopFrequency.Value;
                            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                            {
                                m_IFStartFrequency.Value = Math.Max(tempIFStart, tempIFStop);
                                m_IFStopFrequency.Value = Math.Min(tempIFStart, tempIFStop);
                                m_RFStartFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Max(tempRFStart, tempRFStop);
                            }
                            else if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
                            {
                                m_RFStartFrequency.Value = Math.Max(tempRFStart, tempRFStop);
                                m_RFStopFrequency.Value = Math.Min(tempRFStart, tempRFStop);
                                m_IFStartFrequency.Value = Math.Min(tempIFStart, tempIFStop);
                                m_IFStopFrequency.Value = Math.Max(tempIFStart, tempIFStop);
                            }
                        }
                    }
                }

                // Restores the enabled state saved at the start, whatever the branches wrote.
                m_RFStartFrequency.Enabled = RFStart_Enabled;
                m_RFStopFrequency.Enabled = RFStop_Enabled;
                m_LOStartFrequency.Enabled = LOStart_Enabled;
                m_LOStopFrequency.Enabled = LOStop_Enabled;
                m_IFStartFrequency.Enabled = IFStart_Enabled;
                m_IFStopFrequency.Enabled = IFStop_Enabled;
            }
        }


        /// <summary>
        /// Fixed mode only: in RF context the RF fixed value is editable; otherwise it is computed
        /// from IF fixed and LO fixed. In other modes it is disabled.
        /// </summary>
        private void ResolveRFFixed()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                {
                    m_RFFixedFrequency.Enabled = true;
                }
                else
                {
                    // The derived value is written with the parameter briefly enabled and then
                    // disabled again; every other derived write in this class follows the same
                    // pattern.
                    m_RFFixedFrequency.Enabled = true;
                    m_RFFixedFrequency.Value = FrequencyResolveUtil.Resolve(m_Data, m_IFFixedFrequency, m_LOFixedFrequency );
                    m_RFFixedFrequency.Enabled = false;
                }
            }
            else
            {
                m_RFFixedFrequency.Enabled = false;
            }
        }

        /// <summary>
        /// Sets whether RF start can be edited or computes it from IF start or LO start. In RF
        /// context it also keeps start below stop and refreshes RF span and center.
        /// </summary>
        private void ResolveRFStart()
        {
            // Fixed and List modes disable RF start, but the RF-context block further down still
            // runs in those modes.
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_RFStartFrequency.Enabled = false;
            }
            else
            {
                if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                {
                    m_RFStartFrequency.Enabled = true;
                }
                else if ((ExtLOMode)m_LOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    // Internal LO: RF start follows IF start with the LO fixed frequency.
                    m_RFStartFrequency.Enabled = true;
                    m_RFStartFrequency.Value = FrequencyResolveUtil.Resolve( m_Data, m_IFStartFrequency, m_LOFixedFrequency );
                    m_RFStartFrequency.Enabled = false;
                }
                else
                {
                    // External LO: RF start follows LO start with the IF fixed frequency.
                    m_RFStartFrequency.Enabled = true;
                    m_RFStartFrequency.Value = FrequencyResolveUtil.Resolve( m_Data, m_LOStartFrequency, m_IFFixedFrequency );
                    m_RFStartFrequency.Enabled = false;
                }
            }

            // RF context only: keeps the start/stop pair ordered and recomputes span and center
            // from it.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
            {
                double span;
                // The instigator tells a Context change apart from an ordinary edit of an RF
                // value.
                DependencyInfo info = m_DepResolver.Instigator;
                if (info is FrequencyContextDepInfo)
                {
                    // After a Context change, a reversed pair such as start 300, stop 200 is
                    // swapped to 200, 300, and the span is then 100.
                    if ((double)m_RFStartFrequency.Value > (double)m_RFStopFrequency.Value)
                    {
                        double start = (double)m_RFStartFrequency.Value;
                        double stop = (double)m_RFStopFrequency.Value;
                        m_RFStartFrequency.Value = stop;
                        m_RFStopFrequency.Enabled = true;
                        m_RFStopFrequency.Value = start;
                        m_RFStopFrequency.Enabled = false;

                        
                        if ((double)m_RFStopFrequency.Value <= (double)m_RFStartFrequency.Value)
                        {
                            span = (double)m_RFStartFrequency.Value - (double)m_RFStopFrequency.Value;
                        }
                        else
                        {
                            span = (double)m_RFStopFrequency.Value - (double)m_RFStartFrequency.Value;
                        }
                    }
                    else
                    {
                        span = (double)m_RFStopFrequency.Value - (double)m_RFStartFrequency.Value;
                    }
                }
                else
                {
                    // On an ordinary edit, start is pulled below stop: start 500 and stop 500
                    // become start 490, so the span is 10.
                    if ((double)m_RFStopFrequency.Value <= (double)m_RFStartFrequency.Value)
                    {
                        m_RFStartFrequency.Value = (double)m_RFStopFrequency.Value - 10;
                    }
                    span = (double)m_RFStopFrequency.Value - (double)m_RFStartFrequency.Value;
                }
                // A negative span is only traced; execution goes on and the negative span is still
                // written below.
                if (span < 0)
                {
                    Trace.WriteIf( true, "NoiseFigure : RFStartDepInfo : Span cannot be negative!" );
                }
                // Span is written only when it changes. A non-negative span under 10 is raised to
                // 10: start 100, stop 104 stores span 10 while start and stop stay 4 apart.
                if ((double)m_RFSpan.Value != span)
                {
                    if (span >= 0 && span < 10)
                    {
                        span = 10;
                    }
                    m_RFSpan.Value = span;
                }
                
                 // Center is the midpoint: start 1000 and stop 3000 give 2000.
                 m_RFCenter.Value = ((double)m_RFStartFrequency.Value+ (double)m_RFStopFrequency.Value)/2;
            }
        }

        /// <summary>
        /// Mirrors ResolveRFStart for the stop value. In RF context it keeps stop above start, but
        /// updates span and center only when the instigator is an RF start edit.
        /// </summary>
        private void ResolveRFStop()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_RFStopFrequency.Enabled = false;
            }
            else
            {
                if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
                {
                    m_RFStopFrequency.Enabled = true;
                }
                else if ((ExtLOMode)m_LOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    m_RFStopFrequency.Enabled = true;
                    m_RFStopFrequency.Value = FrequencyResolveUtil.Resolve( m_Data, m_IFStopFrequency, m_LOFixedFrequency );
                    m_RFStopFrequency.Enabled = false;
                }
                else
                {
                    m_RFStopFrequency.Enabled = true;
                    m_RFStopFrequency.Value = FrequencyResolveUtil.Resolve(m_Data, m_LOStopFrequency, m_IFFixedFrequency );
                    m_RFStopFrequency.Enabled = false;
                }
            }
            // The instigator is read once here and used both for the ordering check and for the
            // span update.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.RF)
            {
                DependencyInfo info = m_DepResolver.Instigator;
                if (info is FrequencyContextDepInfo)
                {
                    // After a Context change, a reversed pair is swapped; RF start is briefly
                    // enabled for that write.
                    if ((double)m_RFStartFrequency.Value > (double)m_RFStopFrequency.Value)
                    {
                        double temp;
                        double start = (double)m_RFStartFrequency.Value;
                        temp = (double)m_RFStopFrequency.Value;
                        m_RFStopFrequency.Value = start;
                        m_RFStartFrequency.Enabled = true;                        
                        m_RFStartFrequency.Value = temp;
                        m_RFStartFrequency.Enabled = false;
                    }
                }
                else if ((double)m_RFStartFrequency.Value >= (double)m_RFStopFrequency.Value)
                {
                    // On an ordinary edit, stop is pushed 10 above start: start 500 and stop 400
                    // become stop 510.
                    m_RFStopFrequency.Value = ((double)m_RFStartFrequency.Value + 10);
                }
                // Span and center are refreshed only when RF start triggered the change; other
                // instigators leave them to the dependency infos adjusted later in Resolve.
                if (info is RFStartDepInfo)
                {
                	double span = (double)m_RFStopFrequency.Value - (double)m_RFStartFrequency.Value;
                	if (span < 0)
                	{
                		Trace.WriteIf( true, "NoiseFigure : RFStopDepInfo : Span cannot be negative!" );
                	}
                
                	if ((double)m_RFSpan.Value != span)
                	{
                		if (span >= 0 && span < 10)
                		{
                            span = 10;
                		}
                	    
                		// If the span parameter does not keep the value written, start is moved to
                		// stop minus the stored span so the pair matches it.
                		m_RFSpan.Value = span;
                        if(span != (double)m_RFSpan.Value)
                        {
                            m_RFStartFrequency.Value = (double)this.m_RFStopFrequency.Value - (double)this.m_RFSpan.Value;
                        }
                	}
                    m_RFCenter.Value = ((double)m_RFStartFrequency.Value+ (double)m_RFStopFrequency.Value)/2;
                }
            }
        }

        /// <summary>
        /// Fixed mode: IF fixed is editable in IF context and computed from RF fixed and LO fixed
        /// in the others. In other modes it is editable only with an external LO.
        /// </summary>
        private void ResolveIFFixed()
        {
            
            // In Fixed mode this method can write a new IF fixed value, which ResolveRF* methods
            // called after it in LO and IF contexts then read.
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
                {
                    m_IFFixedFrequency.Enabled = true;
                    
                }
                else
                {
                    m_IFFixedFrequency.Enabled = true;
                    m_IFFixedFrequency.Value = FrequencyResolveUtil.Resolve( this.m_Data, this.m_RFFixedFrequency, this.m_LOFixedFrequency );
                    m_IFFixedFrequency.Enabled = false;
                    
                }
            }
            else
            {
                // Outside Fixed mode, the IF fixed value is editable only with an external LO;
                // with an internal LO it is left disabled.
                if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                {                    
                    m_IFFixedFrequency.Enabled = false;                  
                }
                else
                {
                    m_IFFixedFrequency.Enabled = true;
                }           
            }
            
        }

        /// <summary>
        /// Sets whether IF start can be edited or computes it from RF start and LO fixed. In IF
        /// context it also keeps the range ordered and refreshes IF span and center.
        /// </summary>
        private void ResolveIFStart()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_IFStartFrequency.Enabled = false;
            }
            else
            {
                // Only an internal LO lets IF start be edited or derived; with an external LO it
                // is always disabled.
                if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
                    {
                        m_IFStartFrequency.Enabled = true;
                       
                    }
                    else
                    {
                        m_IFStartFrequency.Enabled = true;
                        m_IFStartFrequency.Value = FrequencyResolveUtil.Resolve( this.m_Data, this.m_RFStartFrequency, this.m_LOFixedFrequency );
                        m_IFStartFrequency.Enabled = false;
                        
                    }
                }
                else
                {
                    // With an external LO, IF start is left disabled and its value is not
                    // recomputed.
                    m_IFStartFrequency.Enabled = false;
                    
                }
            }


            // IF context only. Unlike the RF version, a Context change here takes the absolute
            // span and does not swap the pair; the swap is left to ReverseAppropriateFrequencies.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
            {
                double span;
                DependencyInfo info = m_DepResolver.Instigator;
                // Start 300 and stop 200 give a span of 100 here while both values stay in place.
                if (info is FrequencyContextDepInfo)
                {
                    if ((double)m_IFStopFrequency.Value <= (double)m_IFStartFrequency.Value)
                    {
                        span = (double)m_IFStartFrequency.Value - (double)m_IFStopFrequency.Value;
                    }
                    else
                    {
                        span = (double)m_IFStopFrequency.Value - (double)m_IFStartFrequency.Value;
                    }
                }
                else
                {
                    // On an ordinary edit, start is pulled to 10 below stop whenever stop is not
                    // above it.
                    if ((double)m_IFStopFrequency.Value <= (double)m_IFStartFrequency.Value)
                    {
                        m_IFStartFrequency.Value = (double)m_IFStopFrequency.Value - 10;
                    }
                    span = (double)m_IFStopFrequency.Value - (double)m_IFStartFrequency.Value;
                }
                if (span < 0)
                {
                    Trace.WriteIf( true, "NoiseFigure : IFStartDepInfo : Span cannot be negative!" );
                }
                if ((double)m_IFSpan.Value != span)
                {
                    if (span >= 0 && span < 10)
                    {
                        span = 10;
                    }
                    m_IFSpan.Value = span;
                }
                m_IFCenter.Value = ((double)m_IFStartFrequency.Value+ (double)m_IFStopFrequency.Value)/2;
            }
        }

        private void ResolveIFStop()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_IFStopFrequency.Enabled = false;
            }
            else
            {

                if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    
                    if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
                    {
                        m_IFStopFrequency.Enabled = true;
                        
                    }
                    else
                    {
                        m_IFStopFrequency.Enabled = true;
                        m_IFStopFrequency.Value = FrequencyResolveUtil.Resolve( this.m_Data, this.m_RFStopFrequency, this.m_LOFixedFrequency );
                        m_IFStopFrequency.Enabled = false;
                        
                    }
                }
                else
                {
                    m_IFStopFrequency.Enabled = false;
                    
                }
            }

            // IF context only: pushes stop above start on an ordinary edit, refreshes span after
            // an IF start edit, and always recomputes the center.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.IF)
            {
                DependencyInfo info = m_DepResolver.Instigator;
                // A Context change leaves the pair untouched.
                if (info is FrequencyContextDepInfo)
                {
                    //Do nothing
                }
                else if ((double)m_IFStartFrequency.Value >= (double)m_IFStopFrequency.Value)
                {
                    m_IFStopFrequency.Value = (double)m_IFStartFrequency.Value + 10;
                }
                // Same span rule and read-back of the stored span as in ResolveRFStop.
                if (info is IFStartDepInfo)
                {
                	double span = (double)m_IFStopFrequency.Value - (double)m_IFStartFrequency.Value;
                	if (span < 0)
                	{
                		Trace.WriteIf( true, "NoiseFigure : IFStopDepInfo : Span cannot be negative!" );
                	}
                	if ((double)m_IFSpan.Value != span)
                	{
                		if (span >= 0 && span < 10)
                		{
                            span = 10;
                		}
                		m_IFSpan.Value = span;
                        if(span != (double)m_IFSpan.Value)
                        {
                            m_IFStartFrequency.Value = (double)m_IFStopFrequency.Value - (double)m_IFSpan.Value;
                        }
                	}
                }
                // Unlike ResolveRFStop, the IF center is updated after every instigator in IF
                // context.
                m_IFCenter.Value = ((double)m_IFStartFrequency.Value+ (double)m_IFStopFrequency.Value)/2;
            }
        }

        /// <summary>
        /// Sets only the editable state of the LO fixed parameter and never its value.
        /// </summary>
        private void ResolveLOFixed()
        {
            // An amplifier DUT leaves the LO fixed parameter as it is.
            if ((DUTTypes)m_DUT.Value == DUTTypes.Amplifier)
            {
                return;
            }
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed)
            {
                m_LOFixedFrequency.Enabled = true;
            }
            else
            {
                // In Swept and List modes LO fixed is editable only with an internal LO.
                m_LOFixedFrequency.Enabled = ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal);
            }
        }

        /// <summary>
        /// Sets whether LO start can be edited or computes it from RF start and IF fixed. In LO
        /// context it also keeps the range ordered and refreshes LO span and center.
        /// </summary>
        private void ResolveLOStart()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_LOStartFrequency.Enabled = false;
            }
            else
            {
                // An internal LO disables LO start in Swept mode; only an external LO makes it
                // editable or derived.
                if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    m_LOStartFrequency.Enabled = false;
                }
                else
                {
                    if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.LO)
                    {
                        m_LOStartFrequency.Enabled = true;
                    }
                    else
                    {
                        // Outside LO context, LO start follows RF start with the IF fixed
                        // frequency.
                        m_LOStartFrequency.Enabled = true;
                        m_LOStartFrequency.Value = FrequencyResolveUtil.Resolve( this.m_Data, this.m_RFStartFrequency, this.m_IFFixedFrequency );
                        m_LOStartFrequency.Enabled = false;
                        
                    }
                }
            }

            // LO context only; same span handling as the IF version: absolute span after a Context
            // change, start pulled 10 below stop otherwise.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.LO)
            {
                double span;
                DependencyInfo info = m_DepResolver.Instigator;
                if (info is FrequencyContextDepInfo)
                {
                    if ((double)m_LOStopFrequency.Value <= (double)m_LOStartFrequency.Value)
                    {
                        span = (double)m_LOStartFrequency.Value - (double)m_LOStopFrequency.Value;
                    }
                    else
                    {
                        span = (double)m_LOStopFrequency.Value - (double)m_LOStartFrequency.Value;
                    }
                }
                else 
                {
                    if ((double)m_LOStopFrequency.Value <= (double)m_LOStartFrequency.Value)
                    {
                        m_LOStartFrequency.Value = (double)m_LOStopFrequency.Value - 10;
                    }
                    span = (double)m_LOStopFrequency.Value - (double)m_LOStartFrequency.Value;
                }
                if (span < 0)
                {
                    Trace.WriteIf( true, "NoiseFigure : LOStartDepInfo : Span cannot be negative!" );
                }
                if ((double)m_LOSpan.Value != span)
                {
                    if (span >= 0 && span < 10)
                    {
                        span = 10;
                    }
                    m_LOSpan.Value = span;
                }
                m_LOCenter.Value = ((double)m_LOStartFrequency.Value+ (double)m_LOStopFrequency.Value)/2;
            }
        }

        /// <summary>
        /// Stop counterpart of ResolveLOStart, using RF stop with the IF fixed frequency outside LO
        /// context.
        /// </summary>
        private void ResolveLOStop()
        {
            if ((NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.Fixed || (NoiseFigureEnums.FreqMode)m_FrequencyMode.Value == NoiseFigureEnums.FreqMode.List)
            {
                m_LOStopFrequency.Enabled = false;
            }
            else
            {
                if ((ExtLOMode)m_ExtLOFrequencyMode.Value == ExtLOMode.Internal)
                {
                    m_LOStopFrequency.Enabled = false;
                }
                else
                {
                    if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.LO)
                    {
                        m_LOStopFrequency.Enabled = true;
                    }
                    else
                    {
                        m_LOStopFrequency.Enabled = true;
                        m_LOStopFrequency.Value = FrequencyResolveUtil.Resolve( this.m_Data, this.m_RFStopFrequency, this.m_IFFixedFrequency );
                        m_LOStopFrequency.Enabled = false;
                        
                    }
                }
            }

            // LO context only: stop is pushed 10 above start on an ordinary edit, and the center
            // is always recomputed.
            if ((FrequencyContext)m_FrequencyContext.Value == FrequencyContext.LO)
            {
                DependencyInfo info = m_DepResolver.Instigator;
                if (info is FrequencyContextDepInfo)
                {
                    //Do nothing
                }
                else if ((double)m_LOStartFrequency.Value >= (double)m_LOStopFrequency.Value)
                {
                    m_LOStopFrequency.Value = (double)m_LOStartFrequency.Value + 10;
                }
                // Span is refreshed only when LO start was the instigator.
                if (info is LOStartDepInfo)
                {
                	double span = (double)m_LOStopFrequency.Value - (double)m_LOStartFrequency.Value;
                    if ((double)m_LOSpan.Value != span)
                    {
                        if (span >= 0 && span < 10)
                        {
                            span = 10;
                        }
                        // The negative-span trace is inside the change check here, so it is
                        // written only when the stored span differs.
                        if (span < 0)
                	    {
                		    Trace.WriteIf( true, "NoiseFigure : LOStopDepInfo : Span cannot be negative!" );
                	    }

                        m_LOSpan.Value = span;

                        // If the stored span differs from the value written, start is moved to
                        // stop minus the stored span.
                        if (span != (double)m_LOSpan.Value)
                        {
                            m_LOStartFrequency.Value = (double)m_LOStopFrequency.Value - (double)m_LOSpan.Value;
                        }
                    }
                }
                m_LOCenter.Value = ((double)m_LOStartFrequency.Value+ (double)m_LOStopFrequency.Value)/2;
            }
        }

        /// <summary>
        /// Sets IF span to stop minus start, using the same minimum of 10 and write-only-on-change
        /// rule, and sets IF center to the midpoint. The center is always computed from start and
        /// stop, not from the clamped span.
        /// </summary>
        private void ResolveIFCfAndSpan()
        {
            double span = (double)m_IFStopFrequency.Value - (double)m_IFStartFrequency.Value;
            if (span < 0)
            {
                Trace.WriteIf( true, "NoiseFigure : IFStartDepInfo : Span cannot be negative!" );
            }
            if ((double)m_IFSpan.Value != span)
            {
                if (span >= 0 && span < 10)
                {
                    span = 10;
                }
                m_IFSpan.Value = span;
            }
            double center = ((double)m_IFStartFrequency.Value + (double)m_IFStopFrequency.Value) / 2;
            this.m_IFCenter.Value = center;
        }

        /// <summary>
        /// LO counterpart of ResolveIFCfAndSpan, used in RF context when the LO mode is not
        /// internal.
        /// </summary>
        private void ResolveLOCfAndSpan()
        {
            double span = (double)m_LOStopFrequency.Value - (double)m_LOStartFrequency.Value;
            if (span < 0)
            {
                Trace.WriteIf( true, "NoiseFigure : LOStartDepInfo : Span cannot be negative!" );
            }
            if ((double)m_LOSpan.Value != span)
            {
                if (span >= 0 && span < 10)
                {
                    span = 10;
                }
                m_LOSpan.Value = span;
            }
            double center = ((double)m_LOStartFrequency.Value + (double)m_LOStopFrequency.Value) / 2;
            this.m_LOCenter.Value = center;
        }

        /// <summary>
        /// RF counterpart used in LO and IF contexts after the RF start and stop values have been
        /// derived.
        /// </summary>
        private void ResolveRFCfAndSpan()
        {
            double span = (double)m_RFStopFrequency.Value - (double)m_RFStartFrequency.Value;
            if (span < 0)
            {
                Trace.WriteIf( true, "NoiseFigure : RFStartDepInfo : Span cannot be negative!" );
            }
            if ((double)m_RFSpan.Value != span)
            {
                if (span >= 0 && span < 10)
                {
                    span = 10;
                }
                m_RFSpan.Value = span;
            }
            double center = ((double)m_RFStartFrequency.Value + (double)m_RFStopFrequency.Value) / 2;
            this.m_RFCenter.Value = center;
        }
    }
}
