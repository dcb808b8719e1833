/*
 * Forces the Pilot Pattern parameter into a combination allowed by the T2 profile, transmission
 * mode, FFT size and guard interval. The constructor fetches five enum parameters by name and
 * passes the Pilot Pattern parameter and the four superior dependency types in m_superiors to the
 * base class. Adjust picks one of four tables by transmission mode (SISO or not) and profile (Base
 * or not), switches on the guard interval, and then narrows by FFT size. In each cell the current
 * pattern is kept if it is in the allowed set; otherwise it is replaced by a fallback pattern.
 */
using Common.DR;
using BriroDor.Vsa.Interfaces;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;
using System;

namespace BriroDor.Measurements.T2EVMMeasurement
{
    /// <summary>
    /// PilotPatternDepInfo is used to resolve the dependencies and valid states between
    /// T2Profile, Transmission Mode, FFT Size, Guard Interval, and Pilot Pattern.  
    /// </summary>
    public class PilotPatternDepInfo : DataObjDepInfo
    {
        #region Private Variables

        #region Data objects

        /// <summary>
        /// Profile, transmission mode, FFT size and guard interval are only read by Adjust;
        /// m_pilotPattern is the one field it writes.
        /// </summary>
        private IEnumParameter m_profile;
        private IEnumParameter m_T2TransMode;
        private IEnumParameter m_FFTSize;
        private IEnumParameter m_GI;
        private IEnumParameter m_pilotPattern;

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// PilotPatternDepInfo constructor.  Finds all of the data parameters that
        /// this dependency class needs and saves them as private variables.
        /// </summary>
        public PilotPatternDepInfo(IDataDictionary data)
            : base(data.SafeGet< IEnumParameter >("Pilot Pattern"), data, m_superiors)
        {
            m_profile = data.SafeGet<IEnumParameter>("T2Profile"); 
            m_T2TransMode = data.SafeGet<IEnumParameter>("Transmission Mode");
            m_FFTSize = data.SafeGet<IEnumParameter>("FFTSize");
            m_GI = data.SafeGet<IEnumParameter>("GI");
            // Looked up by the same key as the parameter given to the base constructor.
            m_pilotPattern = data.SafeGet<IEnumParameter>("Pilot Pattern");
        }

        /// <summary>
        /// Adjust makes sure T2Profile, Transmission Mode, FFT Size, Guard Interval, and 
        /// Pilot Pattern are all valid respectively.
        /// </summary>
        public override void Adjust()
        {
            // Any transmission mode other than SISO falls into the else branch, which uses the
            // MISO tables.
            if ((m_T2TransMode.Value).Equals(StateFactoryDigitalVideoModeSetup.enumT2TransMode.SISO))
            {
                // Any profile other than Base takes the HEF table in the else branch.
                if ((m_profile.Value).Equals(enumProfile.Base))
                {
                    #region T2Profile = Base, T2 Transmission Mode = SISO
                    // Guard intervals with no case here leave the pilot pattern unchanged, because
                    // the switch has no default. FFT tests compare the enum's integer values, so
                    // the <= car_num8k test takes in every FFT value numerically at or below
                    // car_num8k.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        #region Guard Interval = 1/128
                        // With 1/128 the pattern is forced to PP7, whatever the FFT size or
                        // current pattern.
                        case enumGaurdInterval.GI_128:
                            m_pilotPattern.Value = enumPilotPattern.PP7;
                            break;
                        #endregion
                        #region Guard Interval = 1/32
                        case enumGaurdInterval.GI_32:
                            // Up to car_num8k only PP4 and PP7 are kept. At car_num16k PP6 is also
                            // allowed, and any other value drops PP7 and keeps PP4 or PP6.
                            // Example: car_num16k with PP6 stays PP6, while PP2 becomes PP4.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP7 == (int)m_pilotPattern.Value)))
                                {
                                    // PP4 is the fallback in every FFT band of this 1/32 cell.
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP6 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP7 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else
                            {
                                // Reached by any FFT value above car_num8k other than car_num16k.
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP6 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/16
                        case enumGaurdInterval.GI_16:
                            // The allowed sets grow with FFT size: PP4 or PP5 up to car_num4k,
                            // with PP8 added at car_num8k. From car_num16k the fallback switches
                            // from PP4 to PP2.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                // At car_num16k, PP2, PP4, PP5 and PP8 are kept; anything else,
                                // for example PP7, becomes PP2 rather than PP4.
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            else
                            {
                                // Any FFT value above car_num4k that is neither car_num8k nor
                                // car_num16k drops PP5 from the allowed set.
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/256
                        case enumGaurdInterval.GI_19_256:
                            // Only exact matches are tested here, so FFT values below car_num8k
                            // fall through to the final else branch, which uses the PP2/PP4/PP8
                            // set.
                            if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                // Uses the same allowed set and PP2 fallback as the 1/16 interval
                                // at car_num16k.
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            else
                            {
                                // Example: car_num4k with PP5 is not an exact match above, so it
                                // lands here and becomes PP2.
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/128
                        case enumGaurdInterval.GI_19_128:
                            // PP2, PP3 and PP8 are allowed up to car_num16k, and PP3 is dropped
                            // above it; PP2 is the fallback in both bands.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            else
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/8
                        case enumGaurdInterval.GI_8:
                            // There are three FFT bands: PP2 or PP3 up to car_num4k, PP8 added up
                            // to car_num16k, then only PP2 or PP8 above that. PP2 is the fallback
                            // in every band.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            else if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            else
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/4
                        case enumGaurdInterval.GI_4:
                            // Up to car_num4k the pattern is forced to PP1; from there up to
                            // car_num16k, PP1 or PP8 is kept.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP1;
                            }
                            else if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP1 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP1;
                                }
                            }
                            // FFT values above car_num16k have no branch in the 1/4 cell, so the
                            // pattern is left as it was.
                            break;
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region T2Profile = HEF, T2 Transmission Mode = SISO
                    // In the HEF table several cells ignore FFT size, and some FFT values have no
                    // branch, so the pattern is kept unchanged for them.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        #region Guard Interval = 1/128
                        // Forced to PP7, as in the Base SISO table.
                        case enumGaurdInterval.GI_128:
                            m_pilotPattern.Value = enumPilotPattern.PP7;
                            break;
                        #endregion
                        #region Guard Interval = 1/32
                        case enumGaurdInterval.GI_32:
                            // Up to car_num8k, PP4 or PP7 is kept. At car_num16k the set becomes
                            // PP6 or PP7, with PP6 as fallback. Other FFT values keep their
                            // pattern.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP7 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP6 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP7 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP6;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/16
                        case enumGaurdInterval.GI_16:
                            // FFT size is not consulted here: any pattern other than PP4 or PP5
                            // becomes PP4.
                            if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                  ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP4;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/256
                        case enumGaurdInterval.GI_19_256:
                            // Only exact matches are tested; FFT values other than car_num8k and
                            // car_num16k leave the pattern untouched. Example: PP8 becomes PP2 at
                            // car_num16k but PP4 at car_num8k.
                            if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/128
                        case enumGaurdInterval.GI_19_128:
                            // Independent of FFT size, PP2 or PP3 is kept; any other pattern
                            // becomes PP2.
                            if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                  ((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value)))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP2;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/8
                        case enumGaurdInterval.GI_8:
                            // Same rule as the 19/128 interval in this table.
                            if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                  ((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value)))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP2;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/4
                        case enumGaurdInterval.GI_4:
                            // Forced to PP1 for every FFT size.
                            m_pilotPattern.Value = enumPilotPattern.PP1;
                            break;
                        #endregion
                    }
                    #endregion
                }
            }
            else
            {
                // This branch handles every non-SISO mode, split again by Base versus other
                // profiles.
                if ((m_profile.Value).Equals(enumProfile.Base))
                {
                    #region T2Profile = Base, T2 Transmission Mode = MISO
                    // This table has no GI_4 case, so a 1/4 guard interval leaves the pattern
                    // unchanged for Base MISO.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        #region Guard Interval = 1/128
                        case enumGaurdInterval.GI_128:
                            // Both bands keep PP4 and PP8. PP5 is allowed up to car_num16k and PP6
                            // only above it; PP4 is the fallback.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP6 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/32
                        case enumGaurdInterval.GI_32:
                            // PP4 or PP5 is allowed up to car_num4k, PP8 is added up to
                            // car_num16k, and PP5 is dropped above that. PP4 is the fallback in
                            // every band.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/16
                        case enumGaurdInterval.GI_16:
                            // Up to car_num4k, PP3 is the only allowed pattern, so this test
                            // simply forces PP3.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                if (!(((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP3;
                                }
                            }
                            else if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                // Above car_num4k and up to car_num16k, PP8 is also kept.
                                if (!(((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                   m_pilotPattern.Value = enumPilotPattern.PP3;
                                }
                            }
                            else
                            {
                                // Above car_num16k the fallback changes from PP3 to PP2, and PP8
                                // stays allowed.
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/256
                        case enumGaurdInterval.GI_19_256:
                            // PP3 or PP8 is allowed up to car_num16k, and PP2 or PP8 above it,
                            // each band falling back to its first pattern.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k)
                            {
                                if (!(((int)enumPilotPattern.PP3 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP3;
                                }
                            }
                            else
                            {
                                if (!(((int)enumPilotPattern.PP2 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP8 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP2;
                                }
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/8
                        case enumGaurdInterval.GI_8:
                            // Up to car_num4k PP1 is forced. Up to car_num16k PP1 or PP8 is kept,
                            // written as one compound condition instead of a nested test. Above
                            // car_num16k no branch fires and the pattern is kept.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num4k)
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP1;
                            }
                            else if (((int)enumFFTSize.car_num16k >= (int)m_FFTSize.Value) &&
                                      ((int)enumPilotPattern.PP1 != (int)m_pilotPattern.Value) &&
                                      ((int)enumPilotPattern.PP8 != (int)m_pilotPattern.Value))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP1;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 19/128
                        case enumGaurdInterval.GI_19_128:
                            // Same rule as the middle 1/8 band: up to car_num16k, anything but PP1
                            // or PP8 becomes PP1. Larger FFT values keep their pattern.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num16k &&
                                ((int)enumPilotPattern.PP1 != (int)m_pilotPattern.Value) &&
                                ((int)enumPilotPattern.PP8 != (int)m_pilotPattern.Value))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP1;
                            }
                            break;
                        #endregion
                    }
                    #endregion
                }
                else
                {
                    #region T2Profile = HEF, T2 Transmission Mode = MISO
                    // For HEF with MISO there is no GI_4 case, and most cells force a single
                    // pattern without looking at FFT size.
                    switch ((enumGaurdInterval)m_GI.Value)
                    {
                        #region Guard Interval = 1/128
                        case enumGaurdInterval.GI_128:
                            // Written with != and &&, this is equivalent to the negated-or form
                            // used elsewhere: PP4 or PP5 is kept, and anything else becomes PP4.
                            if (((int)enumPilotPattern.PP4 != (int)m_pilotPattern.Value) &&
                                ((int)enumPilotPattern.PP5 != (int)m_pilotPattern.Value))
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP4;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/32
                        case enumGaurdInterval.GI_32:
                            // PP4 or PP5 is kept up to car_num8k. At car_num16k PP4 is forced even
                            // if PP5 was set. Other FFT values keep their pattern.
                            if ((int)m_FFTSize.Value <= (int)enumFFTSize.car_num8k)
                            {
                                if (!(((int)enumPilotPattern.PP4 == (int)m_pilotPattern.Value) ||
                                      ((int)enumPilotPattern.PP5 == (int)m_pilotPattern.Value)))
                                {
                                    m_pilotPattern.Value = enumPilotPattern.PP4;
                                }
                            }
                            else if ((int)m_FFTSize.Value == (int)enumFFTSize.car_num16k)
                            {
                                m_pilotPattern.Value = enumPilotPattern.PP4;
                            }
                            break;
                        #endregion
                        #region Guard Interval = 1/16
                        case enumGaurdInterval.GI_16:
                            // The 1/16 and 19/256 intervals both force PP3 here.
                            m_pilotPattern.Value = enumPilotPattern.PP3;
                            break;
                        #endregion
                        #region Guard Interval = 19/256
                        case enumGaurdInterval.GI_19_256:
                            m_pilotPattern.Value = enumPilotPattern.PP3;
                            break;
                        #endregion
                        #region Guard Interval = 1/8
                        case enumGaurdInterval.GI_8:
                            // The 1/8 and 19/128 intervals both force PP1 here.
                            m_pilotPattern.Value = enumPilotPattern.PP1;
                            break;
                        #endregion
                        #region Guard Interval = 19/128
                        case enumGaurdInterval.GI_19_128:
                            m_pilotPattern.Value = enumPilotPattern.PP1;
                            break;
                        #endregion
                    }
                    #endregion
                }
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Static readonly initializers run before any instance constructor, so the constructor can
        /// pass this array to the base even though it is declared at the end of the class. It lists
        /// the profile, transmission mode, FFT size and guard interval dependency types.
        /// </summary>
        private readonly static Type[] m_superiors = { typeof(ProfileDepInfo), typeof(T2TransModeDepInfo), typeof(FFTSizeDepInfo), typeof(GIDepInfo) };

        #endregion
    }
}
