/*
 * Keeps "FFT Size" and "Mode" paired one to one, with ModeDepInfo as the only superior.
 * FirstChange sets the mode from a newly entered FFT size, and Adjust sets the FFT size back from
 * the mode.
 */
using System;

using BriroDor.InstInterfaces;
using Keysight.Ccl.Api.UI;
using Keysight.SA.Data;
using BriroDor.Graph;
using BriroDor.Application;
using BriroDor.Types;
using BriroDor.Dsp;
using BriroDor.BackusDsp;
using BriroDor.Application.ResourceCatalog;
using BriroDor.MacUtilities;
using BriroDor.GpsaTypes;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InternalSource;
using Keysight.Dca.Hooks;
using Common.DR;
using Keysight.SAPhysics.Interfaces30;

namespace BriroDor.Measurements
{
    public class FFTSizeDepInfo : DataObjDepInfo
    {
        private static Type[] m_superiors = new Type[] { typeof(ModeDepInfo) };
        private IEnumParameter m_mode;
        private IEnumParameter m_FFTSize;

        public FFTSizeDepInfo(IDataDictionary data) : base(data.SafeGet<IEnumParameter>("FFT Size"), data, m_superiors) 
        {
            m_mode = data.SafeGet<IEnumParameter>("Mode");
            m_FFTSize = data.SafeGet<IEnumParameter>("FFT Size");
        }

        /// <summary>
        /// Casts the enum value to int: 2048, 4096 and 8192 map to Mode1, Mode2 and Mode3, and any
        /// other size leaves the mode alone.
        /// </summary>
        public override void FirstChange()
        {
            switch ((int)m_FFTSize.Value)
            {
                case 2048:
                    m_mode.Value = ISDBTModeParamStateFactory.enumMode.Mode1;
                    break;
                case 4096:
                    m_mode.Value = ISDBTModeParamStateFactory.enumMode.Mode2;
                    break;
                case 8192:
                    m_mode.Value = ISDBTModeParamStateFactory.enumMode.Mode3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Compares the mode's integer value with 1, 2 and 3, giving 2048, 4096 and 8192; any other
        /// value leaves the FFT size unchanged.
        /// </summary>
        public override void Adjust()
        {
            switch ((int)m_mode.Value)
            {
                case 1:
                    m_FFTSize.Value = 2048;
                    break;
                case 2:
                    m_FFTSize.Value = 4096;
                    break;
                case 3:
                    m_FFTSize.Value = 8192;
                    break;
                default:
                    break;
            }
        }
    }
}
