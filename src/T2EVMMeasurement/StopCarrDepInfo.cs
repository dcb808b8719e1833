/*
 * Maintains the stop carrier's range and value, choosing its action by which dependency instigated
 * the resolution. It has the same five superiors as the start carrier plus StartCarrDepInfo, so it
 * runs after the start carrier has been reset. When the start carrier instigated the change, the
 * minimum follows the start value. When FFT size or carrier mode instigated it, or there is no
 * instigator, the range is rebuilt from the FFT-derived count and the value moves to the maximum.
 * Any other instigator leaves range and value unchanged. Editing is finally allowed only for SISO
 * with one PLP and no rotation.
 */
using System;
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    public class StopCarrDepInfo : DataObjDepInfo
    {
        // Declarations
        private IEnumParameter m_FFTSize;
        private IEnumParameter m_carrMode;
        private IIntParameter m_PLPNum;
        private IBooleanParameter m_PLPRotation;
        private IEnumParameter m_T2TransMode;
        private IIntParameter m_stopCarr;
        /// <summary>
        /// The start carrier, read here as the lower bound for the stop carrier.
        /// </summary>
        private IIntParameter m_startCurrent;

        private static Type[] m_superiors = new Type[]
        {
            typeof(FFTSizeDepInfo),
            typeof(CarrierModeDepInfo),
            typeof(PLPNumDepInfo),
            typeof(PLPRotationDepInfo),
            typeof(T2TransModeDepInfo),
            typeof(StartCarrDepInfo)
        };

        public StopCarrDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("StopCarrNum"), data, m_superiors)
        {
            m_FFTSize = data.SafeGet<IEnumParameter>("FFTSize");
            m_carrMode = data.SafeGet<IEnumParameter>("Carrier Mode");
            m_PLPNum = data.SafeGet<IIntParameter>("PLP Num");
            m_PLPRotation = data.SafeGet<IBooleanParameter>("PLP Rotation");
            m_T2TransMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_stopCarr = data.SafeGet<IIntParameter>("StopCarrNum");
            m_startCurrent = data.SafeGet<IIntParameter>("StartCarrNum");
        }

        public override void Adjust()
        {
            // Enabled is turned on first, and the mode check at the end decides its lasting state.
            // Instigators are matched by comparing type names as strings.
            m_stopCarr.Enabled = true;

            //Check the instigator,if it is StartCarrDepInfo, 
            //next time FFTSizeDepInfo or CarrierModeDepInfo gets instigated 
            //the min  will be 0.
            if (_dependencyResolver.Instigator != null &&
                _dependencyResolver.Instigator.Name == typeof(StartCarrDepInfo).Name)
            {
                // A stop value below the new start jumps to the top of the range instead of to the
                // start.
                if (m_stopCarr.Value < m_startCurrent.Value)
                {
                    m_stopCarr.Value = m_stopCarr.MaxValue;
                }
                // Example: if the start is set to 100 while the stop is 50, the stop becomes the
                // maximum and the minimum becomes 100.
                m_stopCarr.MinValue = m_startCurrent.Value;
            }
            else if(_dependencyResolver.Instigator != null && 
                   (_dependencyResolver.Instigator.Name == typeof(FFTSizeDepInfo).Name ||
                    _dependencyResolver.Instigator.Name == typeof(CarrierModeDepInfo).Name))
            {
                // This uses the same count table as StartCarrDepInfo. For 32K normal mode,
                // 32768*213/256 = 27264, plus 1 gives 27265, so the maximum becomes 27264.
                int newMaxFromFftSize;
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
                                newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
                                break;
                            }
                    }
                }
                else
                {
                    newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
                }
                // Resetting the minimum to 0 clears any lower bound left by an earlier
                // start-carrier change.
                m_stopCarr.MinValue = 0;
                m_stopCarr.MaxValue = (int)(newMaxFromFftSize - 1);
                // The stop moves to the last value, so together with the start reset to 0 the
                // whole range is selected.
                m_stopCarr.Value = m_stopCarr.MaxValue;
            }
            else if (_dependencyResolver.Instigator == null)
            {
                // With no instigator, the range is rebuilt exactly as for an FFT size or carrier
                // mode change.
                int newMaxFromFftSize;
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
                                newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
                                break;
                            }
                    }
                }
                else
                {
                    newMaxFromFftSize = (int)m_FFTSize.Value * 213 / 256 + 1;
                }

                m_stopCarr.MinValue = 0;
                m_stopCarr.MaxValue = (int)(newMaxFromFftSize - 1);
                m_stopCarr.Value = m_stopCarr.MaxValue;
            }


            // Any other transmission mode, more than one PLP, or rotation turned on locks the stop
            // carrier, matching the start carrier's rule.
            if (m_T2TransMode.Value.Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO) && m_PLPNum.Value == 1 && !m_PLPRotation.Value)
            {

                m_stopCarr.Enabled = true;
            }
            else
            {
                m_stopCarr.Enabled = false;
            }
        }
    }
}
