/*
 * Recomputes the start carrier range whenever FFT size, carrier mode, PLP count, PLP rotation or
 * transmission mode changes. Adjust derives a carrier count from the FFT size. Extended mode uses
 * fixed counts at 8K, 16K and 32K, and every other case uses integer scaling by 213/256 plus one.
 * Adjust then sets the maximum to the count minus one and resets the value to 0. The parameter
 * stays editable only for SISO with one PLP and rotation off.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class StartCarrDepInfo : DataObjDepInfo
    {

        private IEnumParameter m_FFTSize;
        private IEnumParameter m_carrMode;
        private IIntParameter m_PLPNum;
        private IBooleanParameter m_PLPRotation;
        private IEnumParameter m_T2TransMode;
        private IIntParameter m_startCarr;

        private static Type[] m_superiors = new Type[]
        {
            typeof(FFTSizeDepInfo),
            typeof(CarrierModeDepInfo),
            typeof(PLPNumDepInfo),
            typeof(PLPRotationDepInfo),
            typeof(T2TransModeDepInfo)
        };

        public StartCarrDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StartCarrNum"), data, m_superiors)
        {
            m_FFTSize = data.SafeGet<IEnumParameter>("FFTSize");
            m_carrMode = data.SafeGet<IEnumParameter>("Carrier Mode");
            m_PLPNum = data.SafeGet<IIntParameter>("PLP Num");
            m_PLPRotation = data.SafeGet<IBooleanParameter>("PLP Rotation");
            m_T2TransMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_startCarr = data.SafeGet<IIntParameter>("StartCarrNum");
        }

        public override void Adjust()
        {
            int newMaxFromFftSize;
            // Only extended carrier mode uses the fixed-count table.
            if (m_carrMode.Value.Equals(enumCarrierMode.Extended))
            {
                switch ((int)m_FFTSize.Value)
                {
                    case 8 * 1024:
                        {
                            newMaxFromFftSize = 6913;
                            break;
                        }
                    case 16 * 1024:
                        {
                            newMaxFromFftSize = 13921;
                            break;
                        }
                    case 32 * 1024:
                        {
                            newMaxFromFftSize = 27841;
                            break;
                        }
                    default:
                        {
                            // Extended FFT sizes outside the table fall back to the normal-mode
                            // formula.
                            newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
                            break;
                        }
                }
            }
            else
            {
                // Integer arithmetic: for 8192, 8192*213/256 = 6816, plus 1 gives 6817. The
                // extended 8K count of 6913 is therefore 96 carriers more.
                newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
            }

            m_startCarr.Enabled = true;
            // The maximum sits one below the count, so 0 through the maximum spans exactly that
            // many values.
            m_startCarr.MaxValue = (int)(newMaxFromFftSize - 1);
            // Every adjustment discards the earlier start carrier and goes back to 0.
            m_startCarr.Value = 0;
            // Any other transmission mode, more than one PLP, or rotation turned on disables the
            // start carrier.
            if(m_T2TransMode.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO) && m_PLPNum.Value == 1 && !m_PLPRotation.Value)
            {   
                    m_startCarr.Enabled = true;
            }
            else 
            {
                    m_startCarr.Enabled = false;
            }
        }
    }
}
