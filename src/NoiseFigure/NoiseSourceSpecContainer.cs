/*
 * Holds one spec object per non-Manual noise source type, all built by the factory at
 * construction, and answers ENR uncertainty and match queries from whichever spec is current. The
 * current spec is switched when the noise source type parameter or the SNS Attached parameter
 * changes. Manual, and Auto while no smart noise source is both connected and preferred, leave the
 * previous choice in place. When the SNS becomes attached, the Auto spec first reloads its tables
 * from the instrument.
 */
using System;
using System.Collections.Generic;
using Keysight.SA.Data;
using BriroDor.InstInterfaces;

namespace BriroDor.Measurements.NoiseFigure
{
    public class NoiseSourceSpecContainer : INoiseSourceSpecContainer
    {
        private IDataDictionary m_Data;
        private Dictionary<NoiseFigureEnums.UncertaintyCalcNoiseSource, INoiseSourceSpec> m_SpecDictionary;
        private INoiseSourceSpecFactory m_NSSpecFactory;
        private INoiseSourceSpec m_CurrentSpec;
        private IEnumParameter m_NoiseSource;
        private IBooleanParameter m_SnsAttached;
        
        public NoiseSourceSpecContainer(IDataDictionary dic, INoiseSourceSpecFactory nsSpecFactory)
        {
            m_Data = dic;
            m_NSSpecFactory = nsSpecFactory;
            m_NoiseSource = dic.SafeGet<IEnumParameter>(NameStrings.UncertaintyCalcNoiseSource);
            m_SnsAttached = dic.SafeGet<IBooleanParameter>("SNS Attached");

            m_SpecDictionary = new Dictionary<NoiseFigureEnums.UncertaintyCalcNoiseSource, INoiseSourceSpec>();
            CreateSpecs();
            m_NoiseSource.ValueChanged += new EventHandler(NoiseSourceOnValueChanged);
            m_SnsAttached.ValueChanged += new EventHandler(SnsAttachedOnValueChanged);
            
        }

        /// <summary>
        /// Tables are reloaded only when the Auto entry implements ISmartNoiseSourceData and SNS
        /// Attached is now true. The current-spec selection is re-run either way, because attaching
        /// or detaching changes what IsSnsConnectedAndInUse reports for Auto.
        /// </summary>
        private void SnsAttachedOnValueChanged(object sender, EventArgs eventArgs)
        {
            ISmartNoiseSourceData snsSpec = m_SpecDictionary[NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto] as ISmartNoiseSourceData;
            if(snsSpec != null && m_SnsAttached.Value)
            {
                snsSpec.UpdateTables();
            }
            NoiseSourceOnValueChanged(sender, eventArgs);
        }

        private void NoiseSourceOnValueChanged(object sender, EventArgs eventArgs)
        {
            NoiseFigureEnums.UncertaintyCalcNoiseSource noiseSource = (NoiseFigureEnums.UncertaintyCalcNoiseSource)m_NoiseSource.Value;
            if (noiseSource == NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual || noiseSource == NoiseFigureEnums.UncertaintyCalcNoiseSource.Auto && !UncertCalcUtils.IsSnsConnectedAndInUse(m_Data))
            {
                return;
            }
            m_CurrentSpec = m_SpecDictionary[noiseSource];
        }

        private void CreateSpecs()
        {
            foreach (var noiseSource in Enum.GetValues(typeof(NoiseFigureEnums.UncertaintyCalcNoiseSource)))
            {
                if ((NoiseFigureEnums.UncertaintyCalcNoiseSource)noiseSource == NoiseFigureEnums.UncertaintyCalcNoiseSource.Manual)
                {
                    continue;
                }

                var index = (NoiseFigureEnums.UncertaintyCalcNoiseSource)noiseSource;
                m_SpecDictionary.Add(index, m_NSSpecFactory.Create(index));
            }
        }

        /// <summary>
        /// m_CurrentSpec is assigned only in NoiseSourceOnValueChanged, so these calls depend on a
        /// qualifying selection change having happened after construction.
        /// </summary>
        public double GetEnrUncertainty(double freq)
        {
            return m_CurrentSpec.GetEnrUncertainty(freq);
        }

        public double GetMatch(double freq)
        {
            return m_CurrentSpec.GetMatch(freq);
        }
    }
}
