/*
 * Ties the phase noise optimization setting to LO dither and to its Auto flag. When dither is on
 * and enabled, the option is moved to 4 unless it is already 1 or 4. An advisory is posted when
 * Auto is off, a dither-specific disabled message is installed, and the control ends up disabled.
 * Otherwise the original disabled message is restored, and with Auto on the value comes from the
 * platform LO mapping. PhaseNoiseOptAutoDepInfo clears Auto whenever the resolver's instigator is
 * a PhaseNoiseOptDepInfo. The two classes list each other as superiors.
 */
using System;
using BriroDor.Common;
using BriroDor.Vsa;
using BriroDor.Vsa.Measurement;
using BriroDor.Dsp;
using System.Collections;
using BriroDor.InstInterfaces;
using BriroDor.UI;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Application;
using BriroDor.PlatformDatabase;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements.SpectralFlatness
{
    public class PhaseNoiseOptDepInfo : DataObjDepInfo
    {
        #region Fields

        private IIntParameter m_PhaseNoiseOpt;
        private IBooleanParameter _loDither;
        private IBooleanParameter _phaseNoiseAuto;
        private Hashtable _pdb;
        /// <summary>
        /// Holds the disabled message captured at construction, so it can be put back once dither
        /// no longer applies.
        /// </summary>
        private string _orgDisabledMsg = string.Empty;

        #endregion
        #region Public methods
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">dataDictionary</param>
        public PhaseNoiseOptDepInfo(IDataDictionary data)
            : base(data.SafeGet<IIntParameter>("Phase Noise Opt"), data,
                                            new Type[] { typeof(InfoBWDepInfo), typeof(LoDitherDepInfo), typeof(PhaseNoiseOptAutoDepInfo) })
        {
            m_PhaseNoiseOpt = _externalObj as IIntParameter;
            // These lookups use the indexer with an as-cast, so a missing or differently typed
            // entry leaves the field null.
            _loDither = data["LoDither"] as IBooleanParameter;
            _phaseNoiseAuto = data["Phase Noise Opt Auto"] as IBooleanParameter;
            _orgDisabledMsg = m_PhaseNoiseOpt.DisabledErrorMessage;
            _pdb = data.SafeGet<Hashtable>("PlatformDatabase");
        }

        public override void Adjust()
        {
            base.Adjust();

            // The null check covers only _loDither here; the final Enabled line repeats the same
            // guard.
            if (_loDither != null && _loDither.Value && _loDither.Enabled)
            {
                // For example, a value of 2 becomes 4, while 1 or 4 is kept unchanged.
                if (m_PhaseNoiseOpt.Value != 1 && m_PhaseNoiseOpt.Value != 4)
                {
                    // Enabled is turned on before the write. The last line of Adjust turns it off
                    // again while dither stays active.
                    m_PhaseNoiseOpt.Enabled = true;
                    m_PhaseNoiseOpt.Value = 4;
                    // The advisory is posted only when Auto is off, meaning the value being
                    // replaced was not chosen automatically.
                    if (!_phaseNoiseAuto.Value)
                    {
                        IMessageService msgService = InstrumentServiceProvider.GetService<IMessageService>();
                        msgService.PostAdvisoryMsg(MessageResource.Common_PnoChangeWithLoDither);
                    }
                }
                m_PhaseNoiseOpt.DisabledErrorMessage = MessageResource.Common_PnoDisabledWithLoDither;
            }
            else
            {   // When LO Dither OFF
                if (_phaseNoiseAuto.Value)
                { // Recover when auto is ON
                    m_PhaseNoiseOpt.Enabled = true;
                    ILoMapping loMapping = _pdb["LOMapping"] as ILoMapping;
                    // The Auto default comes from the ILoMapping stored under "LOMapping" in the
                    // platform database; the entry must be present.
                    m_PhaseNoiseOpt.Value = loMapping.AutoRule_PhaseNoiseOptDefaultValue(2);
                }
                m_PhaseNoiseOpt.DisabledErrorMessage = _orgDisabledMsg;
            }
            // The final state is disabled exactly when dither is on and enabled, whatever the
            // branches above set.
            m_PhaseNoiseOpt.Enabled = (_loDither != null && _loDither.Value && _loDither.Enabled) ? false : true;

        }
        #endregion
    }

    /// <summary>
    /// Links the Auto flag to PhaseNoiseOptDepInfo, so that a change to the option made through
    /// that info turns Auto off.
    /// </summary>
    public class PhaseNoiseOptAutoDepInfo : DataObjDepInfo
    {
        private IBooleanParameter _phaseNoiseAuto;

        public PhaseNoiseOptAutoDepInfo(IDataDictionary data)
            : base(data.SafeGet<IBooleanParameter>("Phase Noise Opt Auto"), data, new Type[] { typeof(PhaseNoiseOptDepInfo) })
        {
            _phaseNoiseAuto = _externalObj as IBooleanParameter;
        }

        public override void Adjust()
        {
            base.Adjust();
            // When PhaseNoiseOpt is changed, make PhaseNoiseOptAuto to OFF.
            if (_dependencyResolver.Instigator != null
                && _dependencyResolver.Instigator is PhaseNoiseOptDepInfo)
            {
                _phaseNoiseAuto.Value = false;
            }
        }
    }
}
