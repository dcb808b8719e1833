using System;
using System.Collections;
using BriroDor.MAC;
using BriroDor.Types;
using TmInstrInterfaces = BriroDor.InstInterfaces;
using Msr = BriroDor.MAC.Msr;
using Keysight.SA.Data;

namespace BriroDor.Measurements.MsrCevm
{
    /// <summary>
    /// A helper class for individual carrier measurement setup, for the CEVM measurement.
    /// </summary>
    abstract class CarrierSetupHelperBase
    {
        #region Data members

        /// <summary>
        /// Number of cached parameter data entries, one per format parameter set.
        /// </summary>
        private const int FormatCount = 3;

        /// <summary>
        /// Settings data.
        /// </summary>
        protected readonly TmInstrInterfaces.IDataDictionary _data;

        /// <summary>
        /// An instance of the measurement MAC.
        /// </summary>
        protected readonly MsrCevmMac _mac;

        /// <summary>
        /// Cache for the parameter data. Memory should be containing on all the array elements until
        /// the ReleaseResources() method is called.
        /// </summary>
        protected Msr::BebopParameterDataWrapper[] ParameterDataCache { get; private set; }

        /// <summary>
        /// Flags for whether the BEBOP parameter data have to re-calculated for the subsequent calls of
        /// GetSettings(). Cleared by GetSettings(), and set by ReleaseResources().
        /// </summary>
        public bool[] ParameterDataInvalidFlags { get; private set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="data">Settings data.</param>
        /// <param name="mac">The MAC object</param>
        /// <param name="bopConfiguration">BopConfiguration type. Use this parameter to get the reference table.</param>
        protected CarrierSetupHelperBase(
            TmInstrInterfaces.IDataDictionary data,
            MsrCevmMac mac,
            MsrBopConfiguration? bopConfiguration = null)
        {
            this._data = data;
            this._mac = mac;
            this.ParameterDataCache = new Msr::BebopParameterDataWrapper[FormatCount];
            this.ParameterDataInvalidFlags = new bool[FormatCount];

            // Stays null when no configuration is given, so every cache entry then has no
            // reference table.
            Hashtable referenceData = null;
            if (bopConfiguration.HasValue)
            {
                referenceData = mac.BebopReferenceTable[bopConfiguration.Value];
            }

            // Every slot starts flagged invalid so the first GetSettings() call for any format
            // builds its parameter data.
            for (int i = 0; i < FormatCount; i++)
            {
                ParameterDataCache[i] = new Msr::BebopParameterDataWrapper() { ReferenceData = referenceData };
                ParameterDataInvalidFlags[i] = true;
            }
        }
        #endregion

        #region Abstact methods

        /// <summary>
        /// Calculate and setup the acquisition config and calc engine for the specified carrier index.
        /// </summary>
        public abstract void GetSettings(
            int carrierIndex,
            out Keysight.SA.Data.AcqConfigBase acqConfig,
            out Msr::CalcEngineBase calcEngine);

        public abstract Hashtable CreateBebopOutputData(MsrBopConfiguration bopConfiguration);
        #endregion


        #region Override methods

        /// <summary>
        /// Setup the necessary resources to start <see cref="GetSettings"/>.
        /// </summary>
        public virtual void PrepareResources()
        {
            ;
        }

        /// <summary>
        /// Release the resources allocated by <see cref="PrepareResources"/>.
        /// </summary>
        public virtual void ReleaseResources()
        {
            // Clearing the cache and raising the flags together keeps the two arrays in step; a
            // cleared entry with a cleared flag would reach the calc engine empty.
            for (int i = 0; i < FormatCount; i++)
            {
                ParameterDataCache[i].Clear();
                ParameterDataInvalidFlags[i] = true;
            }
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Returns the average number.
        /// </summary>
        /// <returns></returns>
        protected int GetAverageNumber(string averageStateKey, string averageNumberKey)
        {
            // With averaging off the run count is 1, never 0, so callers can use it directly as a
            // run number.
            if (_data.SafeGet<IBooleanParameter>(averageStateKey).Value)
            {
                return _data.SafeGet<IIntParameter>(averageNumberKey).Value;
            }
            else
            {
                return 1;
            }
        }

        virtual protected string IFGainKeyName
        {
            get
            {
                return "IFGain";
            }
        }

        virtual protected string IFGainAutoKeyName
        {
            get
            {
                return "IFGainAuto";
            }
        }

        /// <summary>
        /// Returns 0 dB unless max IF gain is chosen; only the auto and manual-on paths read
        /// "MaxIfGainInDb" from the platform database.
        /// </summary>
        protected double DetermineIFGain(
          TmInstrInterfaces.IDataDictionary fplDic,
          Double cf,
          Double span)
        {

            Double dblIfGain = 0.0; // initialize to 0
            Hashtable platformDatabase = _data.SafeGet<Hashtable>("PlatformDatabase");

            if (fplDic.SafeGet<IBooleanParameter>(IFGainAutoKeyName).Value)
            {

                // Frequency checking
                Double startFreq = cf - (span / 2);
                // Example: cf 1 GHz with a 1.5 MHz span gives start 999.25 MHz and stop 1000.75
                // MHz.
                Double stopFreq = cf + (span / 2);
                // Below a 10 MHz start frequency auto mode leaves the gain at 0 dB.
                if (startFreq >= 10 * Constants.MHz)
                {
                    Double dblMEAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Mechanical Atten").Value;
                    Double dblEEAtten = _data.SafeGet<IRelativeAmplitudeParameter>("Electrical Atten").Value;
                    Boolean blnEAttenState = _data.SafeGet<IBooleanParameter>("Electrical Atten State").Value;
                    // Electrical attenuation counts only while its state is on.
                    Double dblAttenSum = dblMEAtten + (blnEAttenState ? dblEEAtten : 0);

                    Boolean blnIntPreAmp = _data.SafeGet<IBooleanParameter>("Internal Preamp").Value;
                    if (blnIntPreAmp == true)
                    {
                        // With the preamp on, max gain needs both a stop frequency of at most 3.6
                        // GHz and total attenuation of at most 2 dB.
                        if ((stopFreq <= 3.6e9) && (dblAttenSum <= 2))		// 3.6 GHz or 2 dB
                            dblIfGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");
                    }
                    else if (dblAttenSum == 0.0)
                    {
                        // Without the preamp, max gain is used only when total attenuation is
                        // exactly 0 dB.
                        dblIfGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");
                    }
                }
            }
            // If requested to be set to On
            else if (fplDic.SafeGet<IBooleanParameter>(IFGainKeyName).Value == true)
            {
                // Manual setting, read only when auto is off.
                dblIfGain = platformDatabase.SafeGet<double>("MaxIfGainInDb");
            }
            return dblIfGain;
        }
        #endregion
    }
}
