/*
 * Picks the average type automatically while Average Type Auto is on, and FirstChange turns Auto
 * off. Adjust runs a priority chain of checks, most ending in an early return: source tracking,
 * detectors of updating traces, active marker functions, percent Y scale, an EMC standard, then
 * wide-bandwidth zero span, with Vrms as the usual fallback. Every write goes through
 * SetIfDifferent.
 */
using System;
using BriroDor.GPSA.Rules;
using BriroDor.InstInterfaces;
using BriroDor.Measurements;
using BriroDor.Types;
using Common.DR;
using Keysight.SA.Data;
using Detector = BriroDor.Types.Detector;

namespace BriroDor.GPSA.Deps
{
	public class AverageTypeDepInfo : DataObjDepInfo
	{
		/// <summary>
		/// Superior dependency types passed to the base; most of them match a parameter that Adjust
		/// reads.
		/// </summary>
		private static Type[] _sups = new Type[] {typeof (PresetEventDepInfo),
		                                          typeof(MarkerFuncDepInfo),
		                                          typeof(YScaleTypeDepInfo), 
		                                          typeof(AverageTypeAutoDepInfo), 
		                                          typeof(DetectorDepInfo), 
		                                          typeof(EmcStandardDepInfo),
		                                          typeof(TraceUpdateDepInfo),
            typeof(EscTrackingEnabledDepInfo),
            typeof(NoiseCorrectionDepInfo),
                                                  typeof (SpanDepInfo),
                                                  typeof (RbwDepInfo),
                                                  typeof (VbwDepInfo)
		};

		/// <summary>
		/// Per-trace arrays read with the same index; the loop in Adjust is bounded by _det.Size,
		/// so _update and _detAuto need at least that many entries.
		/// </summary>
		private readonly IBooleanParameterArray _update;
		private readonly IEnumParameterArray _det;
		private readonly IBooleanParameterArray _detAuto;
		private readonly IEnumParameter _averType;
        private readonly IFrequencyParameter _rbw;
        private readonly IFrequencyParameter _span;
        private readonly IFrequencyParameter _vbw;
        


        public AverageTypeDepInfo(IDataDictionary info)
			: base(info["Average Type"], info, _sups)
		{
            ConnectDataTouchedEvent();
			_averType = (IEnumParameter)_externalObj;
			_det = _data.SafeGet<IEnumParameterArray>("Detector");
			_detAuto = _data.SafeGet<IBooleanParameterArray>("Detector Auto");
			_update = _data.SafeGet<IBooleanParameterArray>("Trace Update");
			_span = _data.SafeGet<IFrequencyParameter>("Span");
			_rbw = _data.SafeGet<IFrequencyParameter>("Resolution Band Width");
			_vbw =_data.SafeGet<IFrequencyParameter>("Video Bandwidth");
            
		}

	    public override void FirstChange()
	    {
            // With Auto false, later Adjust calls return at once and keep the current type.
            _data.SafeGet<IBooleanParameter>("Average Type Auto").Value = false;
        }

        /// <summary>
        /// Adjust the pre dependency, if needed.
        /// Called before the dependencies perform 
        /// their calculations
        /// </summary>
        
        public override void Adjust()
        {
            var averTypeAuto = _data.SafeGet<IBooleanParameter>("Average Type Auto");
            var emc = _data.SafeGet<IEnumParameter>(BriroDor.Names.EmcStandard);
            if (!averTypeAuto.Value)
                return;

            // The as casts give null when an entry is not of the expected type; the null checks
            // then treat tracking as off and noise corrections as not on.
            var trackEnbaled = _data["SourceTrackingEnabled"] as IBooleanParameter;
            var noise = _data["NoiseCorrections"] as IOnOffParameter;
            // Source tracking overrides every later rule: LogPwrAvg with noise corrections on,
            // Vrms otherwise.
            if (trackEnbaled != null && trackEnbaled.Value)
            {

                if (noise != null && noise.Value == OnOffValue.On)
                {
                    SetIfDifferent(AverageType.LogPwrAvg);
                }
                else
                {
                    SetIfDifferent(AverageType.Vrms);
                }
                

                return;
            }



            bool detIsNormal = false;
            bool detIsEMC = false;
            // Only updating traces count. A Normal detector counts only with its Auto flag off;
            // any other detector, including an auto-set Normal one, is tested with
            // DetectorRule.IsEmi.
            for (int i = 0; i < _det.Size; i++)
            {
                if (_update[i].Value)
                {
                    var det = (Types.Detector)_det[i].Value;
                    if (det == Detector.Normal && !_detAuto[i].Value)
                        detIsNormal = true;
                    else
                        if (DetectorRule.IsEmi(det))
                            detIsEMC = true;
                }
            }

            // No return here, so a later rule may replace LogPower; e.g. an EMI detector plus an
            // active marker function ends as LogPwrAvg.
            if (detIsEMC)
            {
                SetIfDifferent(AverageType.LogPower);
            }

            //handle the delta marker and delta band markers off case
            IEnumParameterArray mffunc = _data.SafeGet<IEnumParameterArray>("MarkerFunction");
            bool performLogAvr = false;
            for (int i = 0; i < mffunc.Size; i++)
            {
                // Any marker function other than Off selects log-power averaging, as does a
                // manually set Normal detector.
                if (!mffunc[i].Value.Equals(BandFunctionMode.Off))
                {
                    performLogAvr = true;
                }
            }
            if (performLogAvr || detIsNormal)
            {
                SetIfDifferent(AverageType.LogPwrAvg);
                return;
            }

            var yscaletype = (ScaleTypeEnumParam)_data["Y Scale Type"];
            if (yscaletype.Value.Equals(ScaleType.Percent))
            {
                SetIfDifferent(AverageType.LogPower);
                return;
            }
            var estandard = (EmcStandard)emc.Value;
            if (estandard != EmcStandard.Off)
            {
                SetIfDifferent(AverageType.LogPower);
                return;
            }

            //set average type to power when in zero span 

            if (_span.Value == 0 && _rbw.Value >= 4000000 && _vbw.Value >= 4000000)
            {
                // Zero span means span exactly 0, with RBW and VBW both at least 4 MHz; e.g. RBW 8
                // MHz with VBW 3 MHz skips this.
                SetIfDifferent(AverageType.LogPower);
                return;
            }

            // LogPower when an updating trace has an EMI detector, otherwise Vrms.
            SetIfDifferent(detIsEMC ? AverageType.LogPower : AverageType.Vrms);
        }


        private void SetIfDifferent(AverageType newType)
        {
            // Compares before writing, so a type that already matches is not assigned again.
            if (!_averType.Value.Equals(newType))
                _averType.Value = newType;
        }
	}
}
