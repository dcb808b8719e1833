/*
 * Keeps the FftWidth and FftPerSpan parameters in step with center frequency, span, microwave path
 * control and the RTSA view type. FirstChange and Adjust both call the shared static
 * RecalcFftWidth, which reads the current settings from the data dictionary, passes them to an
 * RtsaSweptDensitySetup built from the platform database, and writes back its chunk spacing and
 * chunk count. SweepPointsDepInfo calls the same static method with its own setup object.
 */
using Keysight.SA.Data;
using BriroDor.GPSA;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using Common.DR;
using System;
using System.Collections;
using BriroDor.Application;

namespace BriroDor.Measurements.Rtsa
{
    public class FftWidthDepInfo : DataObjDepInfo
    {
        private static string[] s_superiors = new string[] 
        { 
            typeof(CenterFreqDepInfo).Name
            , typeof(SpanDepInfo).Name
            , typeof(MicrowavePathControlDepInfo).Name
            , typeof(RtsaViewTypeDepInfo).Name
        };

        private RtsaSweptDensitySetup m_sweptDensitySetup;

        public FftWidthDepInfo(IDataDictionary info)
            : base(info.SafeGet<IFrequencyParameter>("FftWidth"), s_superiors)
        {
			// RecalcFftWidth reads every setting through _data, so it must be set before
			// FirstChange or Adjust runs.
			_data = info;
            var pdb = info.SafeGet<Hashtable>("PlatformDatabase");
            m_sweptDensitySetup = new RtsaSweptDensitySetup(pdb);
        }

        public override void FirstChange()
        {
            base.FirstChange();
            RecalcFftWidth(_data, m_sweptDensitySetup);
        }

        public override void Adjust()
        {
            base.Adjust();
            RecalcFftWidth(_data, m_sweptDensitySetup);
        }

        public static void RecalcFftWidth(IDataDictionary data, RtsaSweptDensitySetup setup)
        {
            bool usePreselector;
            IEnumParameter viewMode = data.SafeGet<IEnumParameter>("ViewType");

            // The preselector counts only in the Spectrum Table view, and then only when path
            // setup asks for it and Microwave Path Control is enabled; every other view passes
            // false.
            if ((GpsaViewType)viewMode.Value == GpsaViewType.SpectrumTable)
                usePreselector = MicrowavePathStateUtility.SetupUsePreselector(data) && (data.SafeGet<IEnumParameter>("Microwave Path Control")).Enabled;
            else
                usePreselector = false;

            setup.Setup(data.SafeGetValue<double>("Span")
                       , data.SafeGetValue<double>("Center Frequency")
                       , usePreselector // determines if IF prefilter is enabled, for protected IFP calc
                       , data.SafeGetValue<bool>("Digital Bus Wideband"));
            // FftWidth and FftPerSpan both come from the one Setup call above, so they always
            // describe the same chunk layout.
            data.SafeGet<IFrequencyParameter>("FftWidth").Value = setup.ChunkSpacing;
            data.SafeGet<IIntParameter>("FftPerSpan").Value = setup.NumChunks;
        }
    }
}
