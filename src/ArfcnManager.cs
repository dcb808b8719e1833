/*
 * Converts between channel numbers and center frequencies for the band held in the RadioBand
 * parameter. It uses parameter objects looked up once from a data dictionary, plus a
 * GsmBandParamTable of per-band limits. Both directions share one linear model: frequency = uplink
 * reference + channel spacing × (channel − offset), plus TxRxSpacing when the device is Bts. For
 * EGSM, RGSM and ERGSM the offset is entry 0 or entry 1 of the ArfcnOffset array, picked by a
 * band-specific range test; any other band always uses entry 0. Parameter values are read on each
 * call, so results follow their current settings.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
namespace BriroDor.Measurements
{
    /// <summary>
    ///  Calculates frequency values from ARFCN data for EGSM,RGSM and ERGSM bands
    /// </summary>
    public class ArfcnManager 
    {
        IEnumParameter m_radioBand;
        IEnumParameter<RadioDevice> m_radioDevice;
        IDoubleParameter m_uplinkRefFrequency;
        /// <summary>
        /// Entries 0 and 2 bound the frequencies FrequencyToArfcn converts directly; entry 1 is not
        /// read here.
        /// </summary>
        IDoubleParameterArray m_bmtFrequencyArray;
        IDoubleParameter m_channelSpacing;
        IDoubleParameter m_txRxSpacing;
        /// <summary>
        /// Only entries 0 and 1 are read; the two GetArfcnOffset overloads choose between them.
        /// </summary>
        IIntParameterArray m_arfcnOffsetArray;
        GsmBandParamTable m_gsmBandParamTable;

        /// <summary>
        /// Creates ARFCN Manager object
        /// </summary>
        /// <param name="dict">data dictionary contains the ARFCN</param>
        public ArfcnManager(IDataDictionary dict)
        {
            // Keys must match the dictionary's names exactly, including the space in "Radio
            // Device"; the parameter object itself is stored and its Value is read at each
            // conversion.
            m_radioBand = dict.SafeGet<IEnumParameter>("RadioBand");
            m_radioDevice = dict.SafeGet<IEnumParameter<RadioDevice>>("Radio Device");
            m_uplinkRefFrequency = dict.SafeGet<IDoubleParameter>("UplinkReferenceFrequency");
            m_bmtFrequencyArray = dict.SafeGet<IDoubleParameterArray>("BmtFrequency"); 
            m_channelSpacing = dict.SafeGet<IDoubleParameter>("ChannelSpacing");
            m_txRxSpacing = dict.SafeGet<IDoubleParameter>("TxRxSpacing");
            m_arfcnOffsetArray = dict.SafeGet<IIntParameterArray>("ArfcnOffset");            
            m_gsmBandParamTable = new GsmBandParamTable();
        }

        /// <summary>
        /// Takes the same parameter objects directly instead of looking them up by key, and builds
        /// its own band table.
        /// </summary>
        internal ArfcnManager(IEnumParameter radioBand, IEnumParameter<RadioDevice> radioDevice, IDoubleParameter uplinkRefFrequency, IDoubleParameterArray bmtFrequencyArray, IDoubleParameter channelSpacing, IDoubleParameter txRxSpacing, IIntParameterArray arfcnOffsetArray)
        {
            m_radioBand = radioBand;
            m_radioDevice = radioDevice;
            m_uplinkRefFrequency = uplinkRefFrequency;
            m_bmtFrequencyArray = bmtFrequencyArray;
            m_channelSpacing = channelSpacing;
            m_txRxSpacing = txRxSpacing;
            m_arfcnOffsetArray = arfcnOffsetArray;
            m_gsmBandParamTable = new GsmBandParamTable();
        }
        /// <summary>
        /// Returns the frequency of specified Arfcn 
        /// Note : Rounding the calculated value is not required. Any roundoff is taken care by instrument core
        /// </summary>
        /// <param name="arfcn"></param>
        /// <returns>frequency</returns>
        public double ArfcnToFrequency(int arfcn)
        {
            double frequencyComponent = 0;            
            double channelSpacingComponent = 0;
            double uplinkRef = 0;
            int arfcnOffsetByDefault = 0;
            // 1 for Bts and 0 otherwise, used as a multiplier so TxRxSpacing is added only for
            // Bts.
            int isBts = ((m_radioDevice.Value == RadioDevice.Bts) ? 1 : 0);

            switch ((GsmRadioBand)m_radioBand.Value)
            {
                case GsmRadioBand.EGSM:
                        GsmBandParamTable.BandParams egsmBand = m_gsmBandParamTable.EGSM;
                        // The offset starts at 0 and stays 0 if the channel falls in neither of
                        // the band's ranges.
                        arfcnOffsetByDefault = GetArfcnOffset(arfcn, egsmBand, arfcnOffsetByDefault);
                        break;
                case GsmRadioBand.RGSM:
                        GsmBandParamTable.BandParams rgsmBand = m_gsmBandParamTable.RGSM;
                        arfcnOffsetByDefault = GetArfcnOffset(arfcn, rgsmBand, arfcnOffsetByDefault);
                        break;
                case GsmRadioBand.ERGSM:
                        GsmBandParamTable.BandParams ergsmBand = m_gsmBandParamTable.ERGSM;
                        arfcnOffsetByDefault = GetArfcnOffset(arfcn, ergsmBand, arfcnOffsetByDefault);
                        break;
                default:
                        arfcnOffsetByDefault = m_arfcnOffsetArray[0].Value;
                        break;
            }
            // Example with assumed values: reference 890 MHz, spacing 200 kHz, offset 0, channel
            // 10 and a non-Bts device give 890 MHz + 2 MHz = 892 MHz; for Bts, TxRxSpacing is
            // added on top.
            channelSpacingComponent = m_channelSpacing.Value * (arfcn - arfcnOffsetByDefault);
            frequencyComponent = isBts * m_txRxSpacing.Value;
            uplinkRef = m_uplinkRefFrequency.Value + channelSpacingComponent + frequencyComponent;
            return uplinkRef;
        }

        /// <summary>
        /// Gets the  ARFCN Offset for the corresponding GSM Band
        /// </summary>
        /// <param name="arfcn"></param>
        /// <param name="bandParams"></param>
        /// <param name="arfcnOffsetByDefault"></param>
        /// <returns>ARFCN Offset</returns>
        private int GetArfcnOffset(int arfcn, GsmBandParamTable.BandParams bandParams, int arfcnOffsetByDefault)
        {            
            int arfcnOffset = arfcnOffsetByDefault;

            if (arfcn > bandParams.BmtArfcnArray[2] && arfcn < bandParams.BmtArfcnArray[0])
            {
                if (arfcn <= bandParams.BmtArfcnArray[2])
                {
                    arfcn = bandParams.BmtArfcnArray[2];
                }
                else if (arfcn >= bandParams.BmtArfcnArray[0])
                {
                    arfcn = bandParams.BmtArfcnArray[0];
                }
            }
            // Channels from 0 up to BmtArfcnArray[2] use offset entry 0. Channels from
            // BmtArfcnArray[0] up to one below the band table's ArfcnOffsetArray[1] use entry 1.
            // Anything else, including negative channels, returns the default passed in.
            if ((arfcn >= 0) && (arfcn <= bandParams.BmtArfcnArray[2]))
            {
                arfcnOffset = m_arfcnOffsetArray[0].Value;
            }
            else if ((arfcn >= bandParams.BmtArfcnArray[0]) && (arfcn <= bandParams.ArfcnOffsetArray[1] - 1))
            {
                arfcnOffset = m_arfcnOffsetArray[1].Value;
            }
            return arfcnOffset;
        }

        /// <summary>
        /// Gets the  ARFCN Offset for the corresponding GSM Band , frequency
        /// </summary>
        /// <param name="centerFreq"></param>
        /// <param name="isBts"></param>
        /// <param name="bandParams"></param>
        /// <returns>ARFCN Offset</returns>
        private int GetArfcnOffset(double centerFreq, int isBts, GsmBandParamTable.BandParams bandParams)
        {
            int arfcnOffset = 0;

            // Removes TxRxSpacing for Bts, then compares with the band table's uplink reference
            // rather than the UplinkReferenceFrequency parameter; frequencies strictly below it
            // take offset entry 1, all others entry 0.
            if((centerFreq - (isBts*m_txRxSpacing.Value)) < bandParams.UplinkRefFrequency)
            {
                arfcnOffset = m_arfcnOffsetArray[1].Value;
            }
            else 
            {
                arfcnOffset = m_arfcnOffsetArray[0].Value;
            }
            return arfcnOffset;
        }
      
        /// <summary>
        /// Returns the ARFCN corresponding to the specified center frequency
        /// Note : Rounding the calculated value is not required. Any roundoff is taken care by instrument core
        /// </summary>
        /// <param name="centerFreq"></param>
        /// <returns>arfcn</returns>
		public int FrequencyToArfcn(double centerFreq)
        {
            int arfcn = 0;
            int arfcnOffset = 0;            
            double offsetFromRefFreq = 0;
            int isBts = ((m_radioDevice.Value == RadioDevice.Bts) ? 1 : 0);
            
            switch ((GsmRadioBand)m_radioBand.Value)
            {
                case GsmRadioBand.EGSM:
                    GsmBandParamTable.BandParams egsmBand = m_gsmBandParamTable.EGSM;
                    arfcnOffset = GetArfcnOffset(centerFreq, isBts, egsmBand);
                    break;
                case GsmRadioBand.RGSM:
                    GsmBandParamTable.BandParams rgsmBand = m_gsmBandParamTable.RGSM;
                    arfcnOffset = GetArfcnOffset(centerFreq, isBts, rgsmBand);
                    break;
                case GsmRadioBand.ERGSM:
                    GsmBandParamTable.BandParams ergsmBand = m_gsmBandParamTable.ERGSM;
                    arfcnOffset = GetArfcnOffset(centerFreq, isBts, ergsmBand);
                    break;
                default:
                    arfcnOffset = m_arfcnOffsetArray[0].Value;
                    break;
            }

            // A frequency outside the BmtFrequency bounds is replaced by the nearer bound and
            // converted again. The recursive call ends in the else branch as long as entry 0 is
            // not above entry 2.
            if (centerFreq < m_bmtFrequencyArray[0].Value)
            {
                arfcn = FrequencyToArfcn(m_bmtFrequencyArray[0].Value);
            }
            else if (centerFreq > m_bmtFrequencyArray[2].Value)
            {
                arfcn = FrequencyToArfcn(m_bmtFrequencyArray[2].Value);                
            }
            else
            {
                offsetFromRefFreq = (centerFreq - (isBts * m_txRxSpacing.Value) - m_uplinkRefFrequency.Value);
                // Rounds half up for non-negative offsets: 500 kHz with 200 kHz spacing gives 2.5,
                // fraction 0.5, so the channel is 2 + 1 + offset. For negative offsets the C#
                // remainder is negative and the cast truncates toward zero, so −1.5 becomes −1.
                if (((offsetFromRefFreq / (m_channelSpacing.Value)) % 1) < 0.5)
                {
                    arfcn = (int)(offsetFromRefFreq / (m_channelSpacing.Value)) + arfcnOffset;
                }
                else
                {
                    arfcn = ((int)(offsetFromRefFreq / (m_channelSpacing.Value))) + arfcnOffset + 1;
                }              
            }
            return arfcn;     
        }
    }   
}
