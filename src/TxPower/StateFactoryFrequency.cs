/*
 * Builds the frequency state factory for the TxPower measurement on top of the shared one, handing
 * its base constructor a table of state names to leave out. The table depends on the measurement
 * mode: outside Normal mode the center frequency UI and frequency offset entries are excluded.
 * ConfigureComponent then points the center frequency step provider at the UI or hardware
 * parameter by mode, and bounds the CF step from the platform frequency limits.
 */
using System.Collections;
using System.ComponentModel;

using Keysight.Ccl.Api.UI;

using BriroDor.Application;
using BriroDor.Utils;
using Keysight.SA.Data;
using BriroDor.Vsa.Interfaces;
using BriroDor.MacUtilities;
using BriroDor.InstInterfaces;

using BriroDor.GpsaEngine;


namespace BriroDor.Measurements.TxPower
{
    #region StateFactoryFrequency
    //------------------------------------------------------------------
    // StateFactoryFrequency
    //------------------------------------------------------------------
    [DesignerCategory("")]
    public class StateFactoryFrequency : SharedFreqStateFactory
    {
        #region Constructors
        /// <summary>Initializes a new instance of the <see cref="StateFactoryFrequency"/> class</summary>
        public StateFactoryFrequency(IDataDictionary dic, IApplication parentApp, MeasMode measMode, bool supportExtMixing)
            : base(dic, parentApp, BuildExcludeList(measMode, null), false, supportExtMixing)
        {
        }

        /// <summary>
        /// The caller's table is filled in place and then handed to the base, so entries it already
        /// holds are excluded along with the mode-driven ones.
        /// </summary>
        public StateFactoryFrequency(IDataDictionary dic, IApplication parentApp, MeasMode measMode, Hashtable list, bool supportExtMixing)
            : base(dic, parentApp, BuildExcludeList(measMode, list), false, supportExtMixing)
        {
        }
        #endregion

        // Builds the list of states to be excluded from the standard StateFactoryFrequency
        protected static Hashtable BuildExcludeList(MeasMode measMode, Hashtable list)
        {
            #region sanity checking
            // A null table is replaced with an empty one, so both constructors share one path.
            if (list == null)
            {
                list = new Hashtable();
            }
            #endregion

            AddExcludeItemsToList(measMode, list);

            return list;
        }

        // Builds the list of states to be excluded from the standard StateFactoryFrequency
        private static void AddExcludeItemsToList(MeasMode measMode, Hashtable list)
        {
            //  Remove these items from the application and from the Preset Hashtable
            if (measMode != MeasMode.Normal)
            {
                // Hashtable.Add throws ArgumentException if a caller-supplied table already holds
                // either key.
                list.Add("Center Frequency UI", true);
                list.Add("Frequency Offset", true);
            }
        }

        private void ConfigureComponent(MeasMode measMode)
        {
            //Change Step Provider of Center Frequency
            if (measMode == MeasMode.Normal)
            {
                // The step is read from _cfStep as it stands now, before the lines below reset it
                // to the 3e6 default.
                _centerUI.StepProvider = new ConstantStepProvider(_cfStep.Value);
            }
            else
            {
                _centerHW.StepProvider = new ConstantStepProvider(_cfStep.Value);
            }

            //Update CF Step Freq 
            Hashtable TableProp = DataDictionary.SafeGet<Hashtable>("PlatformDatabase");
            // Unboxing throws if either key is missing or not stored as a double.
            double fmin = (double)TableProp["FreqMin"];
            double fmax = (double)TableProp["FreqMax"];

            _cfStep.DefaultValue = 3e6;
            // The step range is pulled 5 in from each platform limit, e.g. fmin 10 and fmax 100
            // give 15 to 95.
            _cfStep.MaxValue = fmax - 5;
            _cfStep.MinValue = fmin + 5;
            _cfStep.DisplayName = "Step Freq";
            _cfStep.FormattedValue = "10.000 MHz";

            _cfStep.SaveRecallType = SaveRecallType.Instance;

            _cfStep.StepProvider = new ThreePPDStepProvider();

            _cfStep.Value = _cfStep.DefaultValue;

            _cfStepAuto.DisplayName = "CF Step Auto";

            //Update the value on the softkeys
            _cfStepAuto.Value = _cfStepAuto.DefaultValue;

            _cfStepAuto.SaveRecallType = SaveRecallType.Instance;
        }
    }
    #endregion

    [DesignerCategory("")]
    public class NameStringIF
    {
        public const string InfoBw = "TXP_InfoBw";
        public const string IFFilterShape = "TXP_IFFilterType"; 
        public const string IFFlatnessOnOff = "TXP_IFFlatnessOnOff";

        public const string FrameLength = "FrameLength";
    }
}
