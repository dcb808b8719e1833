/*
 * Registers noise-correction dependencies for whichever of three parameters a dictionary holds. It
 * keeps a combined Off/Adaptive/Full setting in step with the two underlying on/off parameters.
 * FirstChange on either side also refreshes an alignment status bit on a background task. When the
 * input switches to RF2, the real parameters are saved to shadow parameters, forced on and
 * disabled; switching back re-enables them and restores the saved values.
 */
using System.Collections.Generic;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using Common.DR;
using Keysight.SA.Data;
using Keysight.SA.Hooks;

namespace BriroDor.Measurements
{
    public class NfeDepInfoFactory
    {
        /// <summary>
        /// Each dependency is added only when its key exists, and its type name is appended to
        /// instigatorList when a list is given. The order is NoiseCorrections, then the adaptive
        /// parameter, then the Gui parameter.
        /// </summary>
        public static void AddDeps(DependencyResolver dr, IDataDictionary data, IList<string> instigatorList = null)
        {
            if (data.Contains("NoiseCorrections"))
            {
                dr.Add(new NoiseCorrectionDepInfo(data));
                if (instigatorList != null)
                {
                    instigatorList.Add(typeof(NoiseCorrectionDepInfo).Name);
                }
            }
            if (data.Contains("NoiseCorrectionsAdaptive"))
            {
                dr.Add(new NoiseCorrectionAdaptiveDepInfo(data));
                if (instigatorList != null)
                {
                    instigatorList.Add(typeof(NoiseCorrectionAdaptiveDepInfo).Name);
                }
            }

            if (data.Contains("NoiseCorrectionsGui"))
            {
                dr.Add(new NoiseCorrectionsGuiDepInfo(data));
                if (instigatorList != null)
                {
                    instigatorList.Add(typeof(NoiseCorrectionsGuiDepInfo).Name);
                }
            }
        }
    }

    public class NoiseCorrectionDepInfo : DataObjDepInfo
    {
        private IOnOffParameter _nfe;
        private IOnOffParameter _adaptiveNfe;
        /// <summary>
        /// Shared by all instances. While it is true, a status-bit check is already running and any
        /// new request is dropped.
        /// </summary>
        static volatile bool _doingTest = false;
        private static bool _nf2Valid;
        private static string[] _sups = new string[] { };

        public NoiseCorrectionDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("NoiseCorrections"),_sups)
            {
                // The field is static, so each new instance refreshes the licence result for every
                // caller of CheckNfeStatusBits.
                _nf2Valid = LicenseUtil.IsNf2Valid();
                _nfe = (IOnOffParameter)_externalObj;
                _adaptiveNfe = dict["NoiseCorrectionsAdaptive"] as IOnOffParameter; 
                if (_adaptiveNfe != null)
                {
                    ConnectDataTouchedEvent();
                }
            }
            
        public override void FirstChange()
        {
            // Turning noise correction Off while adaptive is also Off turns adaptive On. The Gui
            // mapping reads that pair as Off rather than Adaptive.
            if (_adaptiveNfe != null && _nfe.Value == OnOffValue.Off && _adaptiveNfe.Value == OnOffValue.Off)
            {
                _adaptiveNfe.Value = OnOffValue.On;
            }
            CheckNfeStatusBits(_nfe);
        }

        public static void CheckNfeStatusBits(IOnOffParameter nfeOnOff)
        {
            if (!_nf2Valid || _doingTest) return;
            _doingTest = true;

            // Runs on the thread pool, so the caller does not wait. The finally block clears the
            // flag even if the alignment calls throw.
            System.Threading.Tasks.Task.Run(() =>
            {
                try
                {
                    AfterNfeStateChange(nfeOnOff);
                }
                finally
                {
                    _doingTest = false;
                }
            });
        }

        private static void AfterNfeStateChange(IOnOffParameter nfeOnOff)
        {
            var alignService = InstrumentServiceProvider.GetService<IAlignmentService>();
            // On clears the noise-floor-alignment-needed bit. Off sets the bit only when the
            // alignment has expired, and otherwise leaves it unchanged.
            if(nfeOnOff.Value == OnOffValue.On)
            {
                alignService.SetAlignNoiseFloorNeededStatusBit(false);
            }
            else
            {
                if(alignService.CheckNoiseFloorAlignExpired())
                {
                    alignService.SetAlignNoiseFloorNeededStatusBit(true);
                }
            }
        }
    }

    public class NoiseCorrectionAdaptiveDepInfo : DataObjDepInfo
    {
        public NoiseCorrectionAdaptiveDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("NoiseCorrectionsAdaptive"), s_sups)
        {
        }

        static string[] s_sups = new string[] { };
    }

    public class NoiseCorrectionsGuiDepInfo : DataObjDepInfo
    {
        private IOnOffParameter _nfe;
        private IOnOffParameter _nfeAdaptive;
        private static bool _inFirstChange = false;
        /// <summary>
        /// Superiors are given by type name: both real noise-correction dependencies and the two
        /// input port dependencies.
        /// </summary>
        static string[] s_sups = new string[] { typeof(NoiseCorrectionDepInfo).Name, typeof(NoiseCorrectionAdaptiveDepInfo).Name, typeof(InputPortDepInfo).Name, typeof(RFInputPortDepInfo).Name};
        private IOnOffParameter _shadowNFE;
        private IOnOffParameter _shadowNFEAdaptive;

        public NoiseCorrectionsGuiDepInfo(IDataDictionary dict)
            : base(dict.SafeGet<IParameter>("NoiseCorrectionsGui"), s_sups)
        {
            _nfe = dict.SafeGet<IOnOffParameter>("NoiseCorrections");
            _nfeAdaptive = dict["NoiseCorrectionsAdaptive"] as IOnOffParameter;
            _shadowNFE = dict.SafeGet<IOnOffParameter>("ShadowNFE");
            _shadowNFEAdaptive = (IOnOffParameter)dict["ShadowNFEAdaptive"];
            // Sets the Gui value from the real parameters at construction time.
            SyncToRealStates();
        }

        public override void FirstChange()
        {
            base.FirstChange();
            // While this flag is set, SyncToRealStates returns at once, so the writes below cannot
            // recompute the Gui value from a half-written pair.
            _inFirstChange = true;
            // Off maps to correction Off with adaptive On, Adaptive maps to both Off, and Full
            // maps to both On. This is the reverse of the mapping in SyncToRealStates.
            switch ((FullAdaptiveOff)_externalObj.Value)
            {
                case FullAdaptiveOff.Off:
                    _nfe.Value = OnOffValue.Off;
                    if (_nfeAdaptive != null)
                    {
                        _nfeAdaptive.Value = OnOffValue.On;
                    }
                    break;
                // Like the other cases, this one writes _nfeAdaptive only when it exists.
                case FullAdaptiveOff.Adaptive:
                    _nfe.Value = OnOffValue.Off;
                    if (_nfeAdaptive != null)
                    {
                        _nfeAdaptive.Value = OnOffValue.Off;
                    }
                    break;
                case FullAdaptiveOff.Full:
                    _nfe.Value = OnOffValue.On;
                    if (_nfeAdaptive != null)
                    {
                        _nfeAdaptive.Value = OnOffValue.On;
                    }
                    break;
                default:
                    // Any other enum value throws.
                    throw new System.ArgumentOutOfRangeException("newState", "NFEState");
            }
            _inFirstChange = false;
            NoiseCorrectionDepInfo.CheckNfeStatusBits(_nfe);
        }

        public override void Adjust()
        {
            // && binds tighter than ||. The RF2 branch runs when RFInput2mmWaveAvailable holds and
            // RFInputPortDepInfo instigated, or when either InputPortDepInfo instigated,
            // regardless of that check.
            if (IoUtils.RFInput2mmWaveAvailable &&
                (_dependencyResolver.Instigator as RFInputPortDepInfo) != null ||
                (_dependencyResolver.Instigator as InputPortDepInfo) != null ||
                (_dependencyResolver.Instigator as BriroDor.GPSA.Deps.InputPortDepInfo) != null)
            {
                if (IoUtils.RFInput2mmWaveAvailableAndRF2Selected == true ||
                    IoUtils.InputPortValue == SignalInput.RF2)
                {
                    // _nfe.Enabled shows whether the forced state is already applied, so the
                    // shadows are saved only once and are not overwritten by the forced On values.
                    if (_nfe.Enabled)
                    {

                        _shadowNFE.Value = _nfe.Value;
                        _shadowNFEAdaptive.Value = _nfeAdaptive.Value;
                        _nfe.Value = OnOffValue.On;
                        _nfeAdaptive.Value = OnOffValue.On;
                        _nfe.Enabled = false;
                        _nfeAdaptive.Enabled = false;
                        // Both On maps to Full, and disable=true leaves the Gui setting disabled
                        // after the write.
                        SyncToRealStates(true);
                    }
                }
                else
                {
                    // Only if the forced state was applied does this re-enable both parameters and
                    // restore their saved values.
                    if (!_nfe.Enabled)
                    {
                        _nfe.Enabled = true;
                        _nfeAdaptive.Enabled = true;
                        _nfe.Value = _shadowNFE.Value;
                        _nfeAdaptive.Value = _shadowNFEAdaptive.Value;
                    }
                    SyncToRealStates();
                }
            }
            else
            {
                SyncToRealStates();
            }
        }

        private void SyncToRealStates(bool disable = false)
        {
            // bail out if we're in the middle of the FirstChange method
            if (_inFirstChange) return;

            // Determine the new value of the NoiseCorrectionsGui setting based on the states of the two dependent settings
            FullAdaptiveOff newState;
            // Examples: correction Off with adaptive Off gives Adaptive; correction On gives Full
            // whatever adaptive is; correction Off with no adaptive parameter gives Off.
            if (_nfe.Value == OnOffValue.On)
            {
                newState = FullAdaptiveOff.Full;
            }
            else if (_nfeAdaptive != null && _nfeAdaptive.Value == OnOffValue.Off)
            {
                newState = FullAdaptiveOff.Adaptive;
            }
            else
            {
                newState = FullAdaptiveOff.Off;
            }

            // If the state changed, update the NoiseCorrectionsGui setting
            if (newState != (FullAdaptiveOff)_externalObj.Value)
            {
                // The setting is written only when the state changes. When not disabling, the
                // setting is enabled before the write; when disabling, it is disabled after the
                // write.
                if (!disable)
                {
                    _externalObj.Enabled = true;
                }
                _externalObj.Value = newState;
                if (disable)
                {
                    _externalObj.Enabled = false;
                }
            }
        }
    }
}
