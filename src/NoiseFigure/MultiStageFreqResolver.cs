/*
 * Keeps the noise-figure RF, LO and IF frequency parameters consistent with the current frequency
 * mode, LO source and system downconversion setting. Every parameter is fetched once from the
 * shared data dictionary in the constructor, and later calls change only the parameters' Enabled
 * flags and Values. Resolve runs a fixed order of steps: it switches parameters on or off, swaps
 * start and stop values inverted by a context change, hands list building to the frequency lists
 * resolver, and rebuilds the downconverted lists when needed. Any DUT setup error message is shown
 * last.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using BriroDor.Types;
using Common.DR;
using Keysight.Ccl.Api.UI;

namespace BriroDor.Measurements.NoiseFigure
{
    public class MultiStageFreqResolver : IResolver
    {
        /// <summary>
        /// RF start, stop, fixed and center parameters; which of them are enabled depends only on
        /// the frequency mode.
        /// </summary>
        IFrequencyParameter m_RFStartFreq;
        IFrequencyParameter m_RFStopFreq;
        IFrequencyParameter m_RFFixedFreq;
        IFrequencyParameter m_RFCenterFreq;

        /// <summary>
        /// LO parameters for the DUT stage; which are enabled also depends on whether the DUT LO
        /// comes from the instrument or from the DUT.
        /// </summary>
        IFrequencyParameter m_LOStartFreq;
        IFrequencyParameter m_LOStopFreq;
        IFrequencyParameter m_LOFixedFreq;
        IFrequencyParameter m_LOCenterFreq;
        /// <summary>
        /// System downconverter LO and IF fixed frequencies and LO mode; only
        /// ReCalculateRFInputFreqList reads these.
        /// </summary>
        IFrequencyParameter m_SysLOFixedFreq;
        IFrequencyParameter m_SysIFFixedFreq;
        IEnumParameter m_SysLOFreqMode;

        IFrequencyParameter m_IFStartFreq;
        IFrequencyParameter m_IFStopFreq;
        IFrequencyParameter m_IFFixedFreq;
        IFrequencyParameter m_IFCenterFreq;
        IBooleanParameter m_SysDownConv;
        IEnumParameter m_DUTExtLOMode;

        IEnumParameter m_FreqMode;
        IEnumParameter m_FreqContext;

        /// <summary>
        /// Frequency lists shared with the lists resolver; the IF list is read here and the
        /// measurement and LO lists are overwritten when system downconversion applies.
        /// </summary>
        IListParameter m_IFFreqList;
        IListParameter m_MeasFreqList;
        IListParameter m_LOFreqList;

        IDataDictionary m_Data;
        FrequencyListsResolver m_FreqListsResolver;
        /// <summary>
        /// Only its Instigator is read, to tell whether a frequency context change started this
        /// resolve.
        /// </summary>
        DependencyResolver m_DepResolver;

        public MultiStageFreqResolver(IDataDictionary data, FrequencyListsResolver freqListsResolver, DependencyResolver depResolver)
        {
            m_Data = data;
            m_DepResolver = depResolver;

            m_FreqMode = data.SafeGet<IEnumParameter>(NameStrings.FrequencyMode);
            m_DUTExtLOMode = data.SafeGet<IEnumParameter>("LOFreqMode");

            m_RFStartFreq = data.SafeGet<IFrequencyParameter>("RFFreqStart");
            m_RFStopFreq = data.SafeGet<IFrequencyParameter>("RFFreqStop");
            m_RFFixedFreq = data.SafeGet<IFrequencyParameter>("RFFixedFreq");
            m_RFCenterFreq = data.SafeGet<IFrequencyParameter>("RFCenterFreq");
           
            m_LOStartFreq = data.SafeGet<IFrequencyParameter>("LOFreqStart");
            m_LOStopFreq = data.SafeGet<IFrequencyParameter>("LOFreqStop");
            m_LOFixedFreq = data.SafeGet<IFrequencyParameter>(BriroDor.Names.NoiseFigureLOFixedFreqMultiStage);
            m_LOCenterFreq = data.SafeGet<IFrequencyParameter>("LOCenterFreq");

            m_IFStartFreq = data.SafeGet<IFrequencyParameter>("IFFreqStart");
            m_IFStopFreq = data.SafeGet<IFrequencyParameter>("IFFreqStop");
            m_IFFixedFreq = data.SafeGet<IFrequencyParameter>(BriroDor.Names.NoiseFigureIFFixedFreqMultiStage);
            m_IFCenterFreq = data.SafeGet<IFrequencyParameter>("IFCenterFreq");
            m_SysIFFixedFreq = data.SafeGet<IFrequencyParameter>("IFFixedFreqSystDownConv");
            m_SysLOFixedFreq = data.SafeGet<IFrequencyParameter>("LOFixedFreqSystDownConv");
            m_SysLOFreqMode = data.SafeGet<IEnumParameter>(BriroDor.Names.NFSysLOFreqMode);

            m_IFFreqList = data.SafeGet<IListParameter>(NameStrings.IFFrequencyList);
            m_MeasFreqList = data.SafeGet<IListParameter>(NameStrings.MeasFreqList);
            m_LOFreqList = data.SafeGet<IListParameter>(NameStrings.LOFrequencyList);

            m_SysDownConv = data.SafeGet<IBooleanParameter>("SysDownConv");
            m_FreqContext = data.SafeGet<IEnumParameter>("Context");
            m_FreqListsResolver = freqListsResolver;

        }

        /// <summary>
        /// Step order matters. Enabling and swapping come first so the lists resolver sees
        /// corrected start and stop values. The downconversion recalculation reads m_IFFreqList as
        /// it stands after the lists resolver has run.
        /// </summary>
        public void Resolve()
        {
            this.EnableFreqParameters();
            this.ReverseAppropriateFrequencies();
            m_FreqListsResolver.Resolve();

            // Both checks are needed, so a downconversion flag that is set but disabled leaves the
            // lists from the lists resolver untouched.
            if (m_SysDownConv.Value && m_SysDownConv.Enabled)
            {
                this.ReCalculateRFInputFreqList();
            }

            // Runs on every resolve, whichever branches were taken above.
            DUTSetupFrequencyErrorMessage.Display(m_Data);
        }

        /// <summary>
        /// Only the Enabled flags change here; no frequency values are touched.
        /// </summary>
        void EnableFreqParameters()
        {
            switch ((NoiseFigureEnums.FreqMode)m_FreqMode.Value)
            {
                case NoiseFigureEnums.FreqMode.Swept:
                    m_RFStartFreq.Enabled = true;
                    m_RFStopFreq.Enabled = true;
                    m_RFCenterFreq.Enabled = true;
                    m_RFFixedFreq.Enabled = false;

                    // In swept mode an instrument-supplied LO is a single fixed value, so only LO
                    // fixed is editable; a DUT-supplied LO sweeps with start, stop and center
                    // instead.
                    if ((ExtLOMode)m_DUTExtLOMode.Value == ExtLOMode.FromInstrument)
                    {
                        m_LOStartFreq.Enabled = false;
                        m_LOStopFreq.Enabled = false;
                        m_LOCenterFreq.Enabled = false;
                        m_LOFixedFreq.Enabled = true;
                    }
                    else
                    {
                        m_LOStartFreq.Enabled = true;
                        m_LOStopFreq.Enabled = true;
                        m_LOCenterFreq.Enabled = true;
                        m_LOFixedFreq.Enabled = false;
                    }

                   
                    m_IFStartFreq.Enabled = true;
                    m_IFStopFreq.Enabled = true;
                    m_IFCenterFreq.Enabled = true;
                    m_IFFixedFreq.Enabled = false;
                    break;

                case NoiseFigureEnums.FreqMode.List:
                    m_RFStartFreq.Enabled = false;
                    m_RFStopFreq.Enabled = false;
                    m_RFFixedFreq.Enabled = false;
                    m_RFCenterFreq.Enabled = false;
                    m_LOStartFreq.Enabled = false;
                    m_LOStopFreq.Enabled = false;
                    // List mode disables every RF and IF parameter and all LO parameters except
                    // fixed, which stays editable only when the LO comes from the instrument.
                    m_LOFixedFreq.Enabled = ((ExtLOMode)m_DUTExtLOMode.Value) == ExtLOMode.FromInstrument;
                    m_LOCenterFreq.Enabled = false;

                    m_IFStartFreq.Enabled = false;
                    m_IFStopFreq.Enabled = false;
                    m_IFCenterFreq.Enabled = false;
                    m_IFFixedFreq.Enabled = false;
                    break;

                case NoiseFigureEnums.FreqMode.Fixed:
                    m_RFStartFreq.Enabled = false;
                    m_RFStopFreq.Enabled = false;
                    m_RFCenterFreq.Enabled = false;
                    m_RFFixedFreq.Enabled = true;

                    m_LOStartFreq.Enabled = false;
                    m_LOStopFreq.Enabled = false;
                    // Unlike swept and list modes, fixed mode enables LO fixed whatever the LO
                    // source is.
                    m_LOFixedFreq.Enabled = true;
                    m_LOCenterFreq.Enabled = false;

                    m_IFStartFreq.Enabled = false;
                    m_IFStopFreq.Enabled = false;
                    m_IFCenterFreq.Enabled = false;
                    m_IFFixedFreq.Enabled = true;
                    break;

                // Any other mode value leaves every Enabled flag as it was.
                default:
                    //not a way to get here
                    break;
            }
        }

        /// <summary>
        /// Acts only when a frequency context change started the resolve and the mode is swept.
        /// Only the start and stop pair of the active context is tested. If that pair is inverted,
        /// RF and IF start and stop are swapped together, and LO start and stop are swapped only
        /// for a DUT-supplied LO.
        /// </summary>
        private void ReverseAppropriateFrequencies()
        {
            if ((m_DepResolver.Instigator is FrequencyContextDepInfo)
                && ((NoiseFigureEnums.FreqMode)m_FreqMode.Value) == NoiseFigureEnums.FreqMode.Swept)
            {
                // Old values are captured before any write, so each swap uses the values from
                // before this call.
                double oldIfStart = m_IFStartFreq.Value;
                double oldIfStop = m_IFStopFreq.Value;
                double oldRfStart = m_RFStartFreq.Value;
                double oldRfStop = m_RFStopFreq.Value;

                bool isStartStopInvalid = false;
                // Example: context InputFrequency, RF start 2 GHz, stop 1 GHz. The flag is set, RF
                // becomes 1 to 2 GHz, and IF start and stop are exchanged as well, even if they
                // were in order.
                if ((FrequencyContext)m_FreqContext.Value == FrequencyContext.InputFrequency)
                {
                    if (m_RFStartFreq.Value > m_RFStopFreq.Value)
                    {
                        isStartStopInvalid = true;
                    }
                }

                else if ((FrequencyContext)m_FreqContext.Value == FrequencyContext.IFFrequency)
                {
                    if (m_IFStartFreq.Value > m_IFStopFreq.Value)
                    {
                        isStartStopInvalid = true;
                    }
                }

                else if ((FrequencyContext)m_FreqContext.Value == FrequencyContext.LOFrequency)
                {
                    if (m_LOStartFreq.Value > m_LOStopFreq.Value)
                    {
                        isStartStopInvalid = true;
                    }
                }

                //rf,lo and if parameters frequencies are inverted here
                if (isStartStopInvalid)
                {
                    // All parameters are swapped, not just those in the active context, so the RF,
                    // IF and LO ranges still match one another.
                    m_RFStartFreq.Value = oldRfStop;
                    m_RFStopFreq.Value = oldRfStart;
                    m_IFStartFreq.Value = oldIfStop;
                    m_IFStopFreq.Value = oldIfStart;

                    double oldLOStartFreq = m_LOStartFreq.Value;
                    double oldLOStopFreq = m_LOStopFreq.Value;
                    // A DUT-supplied LO sweeps, so its range follows the swap; an
                    // instrument-supplied LO keeps its values.
                    if ((ExtLOMode)m_DUTExtLOMode.Value == ExtLOMode.FromDUT)
                    {
                        m_LOStartFreq.Value = oldLOStopFreq;
                        m_LOStopFreq.Value = oldLOStartFreq;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the lists through SystemDownconvResolveRule. Its three extra arguments are LO
        /// mode, RF hint and sideband, in that order. In swept and list modes the RF hint is never
        /// set, so it stays null, the array default.
        /// </summary>
        private void ReCalculateRFInputFreqList()
        {
            IFreqResolveRule resolveRule = new SystemDownconvResolveRule();
            double[] rfInputList;
            object[] ruleParams = new object[3];

            switch ((NoiseFigureEnums.FreqMode)m_FreqMode.Value)
            {
                // Fixed mode yields a one-entry measurement list built from the DUT IF fixed
                // frequency and the system LO fixed frequency, always treating the LO as from the
                // instrument.
                case NoiseFigureEnums.FreqMode.Fixed:
                    rfInputList = new double[1];
                    ruleParams[0] = ExtLOMode.FromInstrument;
                    ruleParams[1] = null;   //RF Hint 
                    ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value;
                    rfInputList[0] = resolveRule.Resolve(m_IFFixedFreq.Value, m_SysLOFixedFreq.Value, ruleParams);
                    m_MeasFreqList.Value = new ListValue(rfInputList);
                    break;

                case NoiseFigureEnums.FreqMode.Swept:
                case NoiseFigureEnums.FreqMode.List:

                    // Swept and list modes share this path and branch on the system LO mode, not
                    // on the DUT LO mode.
                    if ((ExtLOMode)m_SysLOFreqMode.Value == ExtLOMode.FromInstrument)
                    {
                        ruleParams[0] = ExtLOMode.FromInstrument;
                        ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value;
                        // The output has one entry per IF list entry, so an empty IF list gives an
                        // empty measurement list.
                        rfInputList = new double[m_IFFreqList.Value.Length];

                        for (int index = 0; index < m_IFFreqList.Value.Length; index++)
                        {
                            // Each IF entry is resolved against the same system LO fixed
                            // frequency.
                            rfInputList[index] = resolveRule.Resolve((double)m_IFFreqList.Value[index], m_SysLOFixedFreq.Value, ruleParams);
                        }

                        m_MeasFreqList.Value = new ListValue(rfInputList);

                    }
                    else
                    {
                        ruleParams[0] = ExtLOMode.FromDUT;
                        ruleParams[2] = NoiseFigureFunctions.GetSysDownconvSideband(m_Data).Value;
                        rfInputList = new double[m_IFFreqList.Value.Length];
                        double[] lOFreqList = new double[m_IFFreqList.Value.Length];

                        for (int index = 0; index < m_IFFreqList.Value.Length; index++)
                        {
                            // Each IF entry is resolved against the system IF fixed frequency. A
                            // second array holds that same fixed value once per entry.
                            rfInputList[index] = resolveRule.Resolve((double)m_IFFreqList.Value[index], m_SysIFFixedFreq.Value, ruleParams);
                            lOFreqList[index] = m_SysIFFixedFreq.Value;
                        }

                        m_MeasFreqList.Value = new ListValue(lOFreqList);
                        m_LOFreqList.Value = new ListValue(rfInputList);
                    }
                    break;

                default:
                    //not a way to get here
                    break;
            }
        }
    }
}
