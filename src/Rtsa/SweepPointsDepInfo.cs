/*
 * Reacts to changes in span, FFT width, RBW or a preset by recomputing FFT width and chunk count
 * through FftWidthDepInfo's shared method with its own swept-density setup, then refreshing the
 * actual acquisition time from physics.
 */
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System.Collections;
using BriroDor.Application;

namespace BriroDor.Measurements.Rtsa
{
    public class SweepPointsDepInfo : DataObjDepInfo
    {
        private static string[] s_sups = new string[] { typeof(SpanDepInfo).Name
														   , typeof(FftWidthDepInfo).Name
														   , typeof(RbwEnumDepInfo).Name
														   , typeof(PresetEventDepInfo).Name };

        private RtsaSweptDensitySetup m_sweptDensitySetup;

        public SweepPointsDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("Sweep Points"), s_sups)
        {
            _data = dict;
            var pdb = dict.SafeGet<Hashtable>("PlatformDatabase");
            m_sweptDensitySetup = new RtsaSweptDensitySetup(pdb);
        }

        public override void Adjust()
        {
            // Adjust skips base.Adjust and runs only these two steps, with the FFT width
            // recomputed before the acquisition time is read.
            FftWidthDepInfo.RecalcFftWidth(_data, m_sweptDensitySetup);
            RtsaCommon.GetActualAcqTimeFromPhysics(_data);
        }
    }
}
