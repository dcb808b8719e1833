using BriroDor.Vsa;
using BriroDor.InstInterfaces;
using BriroDor.Vsa.Measurement;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using BriroDor.Dsp;
using BriroDor.PlatformDatabase;

namespace BriroDor.Measurements.SpectralFlatness
{
    /// <summary>
    /// Adjust the parameter named "Sub Carrier Count".  The value of it will be
    /// changed with same object data of WlanModeSetup.
    /// </summary>
    internal class SubCarrierCountDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Both the chosen standard and the detected OFDM standard are superiors, since the count
        /// depends on both.
        /// </summary>
        static private System.Type[] m_superiors = new System.Type[] 
                                                        { 
                                                            typeof(WlanModeSetupRadioStdDepInfo),
                                                            typeof(OFDMStdOutDepInfo)
                                                        };

        public SubCarrierCountDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>(NameStrings.SubCarrierCount), data, m_superiors)
        {
            m_RadioStd = data.SafeGet<IEnumParameter>("WLANRadioStd");
            m_OFDMStdOut = data.SafeGet<IIntParameter>(NameStrings.OFDMStdOut);
            m_SubCarrierCount = data.SafeGet<IIntParameter>(NameStrings.SubCarrierCount);
        }

        public override void FirstChange()
        {
            base.FirstChange();
        }


        public override void Adjust()
        {
            int numSubcarriers;

            // The 20 MHz legacy OFDM standards and the 11p 10 and 5 MHz ones all use 53.
            if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ofdm_11A || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ofdm_11G || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.P_10M || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.P_5M)
            {
                numSubcarriers = 53;  //standard is 53
            }

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.N_11N || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.N_11N_2 || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ac20M)
            {
                numSubcarriers = 57;  //standard is 53 (OFDM) 57 (HT)
                // An OFDM standard out of 0 drops 11n to the legacy 53-tone count.
                if ((int)(m_OFDMStdOut.Value) == 0)
                    numSubcarriers = 53;
            }

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.N_11N40M || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.N_11N40M_2 || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ac40M || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Af_6M || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Af_7M || (WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Af_8M)   //40 MHz tone plan
            {numSubcarriers = 117;}
            
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ac80M) //80 MHz
            {numSubcarriers = 245;}

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ac160M)  //160 MHz
            {numSubcarriers = 501;}

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Dsss_Ofdm_1M) //Dsss Ofdm 1MHz
            {numSubcarriers = 27;}

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Dsss_Ofdm_2M)     //Dsss Ofdm 2MHz
            {
                // The OFDM standard out codes 14, 16, 17, 19, 20, 22 and 23 select the alternate
                // counts; every other code takes the default for that bandwidth.
                if ((int)m_OFDMStdOut.Value == 14)
                    numSubcarriers = 59;
                else
                    numSubcarriers = 57;      //standard is 57 (Dsss Ofdm)
            }
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Dsss_Ofdm_4M)     //Dsss Ofdm 4MHz
            {
                // OFDM Standard Out selection 16 uses a subcarrier count of 123.
                // OFDM Standard Out selection 17 uses a subcarrier count of 121.
                // All other OFDM Standard Outs use 117.
                if ((int)m_OFDMStdOut.Value == 16)
                {
                    numSubcarriers = 123;
                }
                else if ((int)m_OFDMStdOut.Value == 17)
                {
                    numSubcarriers = 121;
                }
                else
                {
                    numSubcarriers = 117;
                }
            }


            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Dsss_Ofdm_8M)    //Dsss Ofdm 8MHz
            {
                // OFDM Standard Out selection 19 uses a subcarrier count of 251.
                // OFDM Standard Out selection 20 uses a subcarrier count of 249.
                // All other OFDM Standard Outs use 245.
                if ((int)m_OFDMStdOut.Value == 19)
                {
                    numSubcarriers = 251;
                }
                else if ((int)m_OFDMStdOut.Value == 20)
                {
                    numSubcarriers = 249;
                }
                else
                {
                    numSubcarriers = 245;
                }
            }

            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Dsss_Ofdm_16M)   //Dsss Ofdm 16MHz
            {
                // OFDM Standard Out selection 22 uses a subcarrier count of 507.
                // OFDM Standard Out selection 23 uses a subcarrier count of 505.
                // All other OFDM Standard Outs use 501.
                if ((int)m_OFDMStdOut.Value == 22)
                {
                    numSubcarriers = 507;
                }
                else if ((int)m_OFDMStdOut.Value == 23)
                {
                    numSubcarriers = 505;
                }
                else
                {
                    numSubcarriers = 501;
                }
            }
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ax20M) //20 MHz
            { numSubcarriers = 245; }
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ax40M) //40 MHz
            { numSubcarriers = 489; }
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ax80M) //80 MHz
            { numSubcarriers = 1001; }
            else if ((WLANRadioStandard)(m_RadioStd.Value) == WLANRadioStandard.Ax80M_80M) //80+80 MHz
            { numSubcarriers = 2025;}
            else
            {
                // Any standard not listed, OFDMAuto included, falls back to 53, so
                // adding a standard needs a new branch here.
                numSubcarriers = 53;  //standard is 53
            }

            // XScaleDiv and XRefValue derive axis values from this count, so it must stay at least
            // 1 for a non-negative span.
            m_SubCarrierCount.Value = numSubcarriers;
        }

        private IEnumParameter m_RadioStd;
        private IIntParameter m_OFDMStdOut;
        private IIntParameter m_SubCarrierCount;
    }
}
