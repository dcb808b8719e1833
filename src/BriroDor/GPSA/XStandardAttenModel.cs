/*
 * Splits a requested attenuation into mechanical and electrical parts, using step size and limits
 * read from the platform table. When electrical attenuation is bypassed or the stop frequency
 * exceeds its maximum frequency, only mechanical attenuation is used, rounded up to the step.
 * Otherwise a fixed rule that depends on whether the step is 2 dB sets the mechanical part, and
 * electrical takes the rest. Returning false makes AutoLevelCore score that path as unusable.
 */
using System;
using System.Collections;
using BriroDor.GPSA;
using BriroDor.Types;
using BriroDor.Utils;

namespace BriroDor.GPSA
{
    public class XStandardAttenModel : IAttenModel
    {
        private double _mechStep;
        private double _maxMech;
        private double _elecMaxFreq;
        private double _maxElec;

        public XStandardAttenModel(Hashtable platformConfig)
        {
            _mechStep = platformConfig.SafeGet<double>("MechAttenStepSize", 10.0, false);
            _maxMech = platformConfig.SafeGet<double>("MaxMechAttenuation", 0.0, false);
            _elecMaxFreq = platformConfig.SafeGet<double>("ElectricalAttenMaxFreq", 0.0, false);
            _maxElec = platformConfig.SafeGet<double>("MaxElecAttenuation", 0.0, false);
        }

        public bool RealizeAttenuation(SweepParms spec, AutoLevelCore.BandSpec bandSpec, double requiredAtten, out AttenSettings atten)
        {
            atten = new AttenSettings(0,0,0);
            double topFreq = spec.StopFrequency;
            bool useElec = !spec.BypassElecAttenuation && _elecMaxFreq >= topFreq;
            if (!useElec)
            {
                if (requiredAtten > _maxMech)
                    return false;

                // Rounded up to the step: 25 dB with a 10 dB step gives 30. A negative request
                // such as -3 gives 0.
                atten.MechAtten = Math.Ceiling(requiredAtten / _mechStep) * _mechStep;
                return true;
            }

            // c based on accounting for max e and m atten - check limits
            if (requiredAtten > _maxMech + _maxElec)
                return false;

            // With a 2 dB step, 9 dB gives 2*floor(2.5) = 4 mechanical, and 3 dB goes below zero
            // so it is clamped to 0. Anything from 14 to 34 uses 10 mechanical, and 40 gives
            // 2*floor(8.5) = 16.
            if (_mechStep == 2.0)
            {
                // G3303
                if (requiredAtten <= 13)
                    atten.MechAtten = Math.Max(0, 2 * Math.Floor((requiredAtten - 4) / 2));
                else if (requiredAtten <= 34)
                    atten.MechAtten = 10;
                else
                    atten.MechAtten = 2 * Math.Floor((requiredAtten - 23) / 2.0);
            }
            else
            {
                // 10dB step -- equation works for PXA w/ bypass
                if (requiredAtten <= 13)
                    atten.MechAtten = 0;
                else if (requiredAtten <= 34)
                    atten.MechAtten = 10;
                else
                    atten.MechAtten = 10 * Math.Floor((requiredAtten - 15) / 10.0);
            }

            // Electrical takes the remainder. For example, 40 dB with 16 dB mechanical leaves 24
            // dB electrical.
            atten.ElecAtten = requiredAtten - atten.MechAtten;
            return true;
        }
    }

}
