using System.Resources;
using System.Windows.Forms;
using BriroDor.Application;
using BriroDor.Application.UserInterface;
using BriroDor.BackusDsp;
using BriroDor.Dsp;
using BriroDor.GpsaEngine;
using BriroDor.InstConfInterfaces;
using BriroDor.InstInterfaces;
using BriroDor.Measurement;
using BriroDor.PlatformDatabase;
using BriroDor.Types;
using BriroDor.Utils;
using Agilent.TMFrameworkInternal;
using Keysight.NativeMemory.Arrays;
using Keysight.SA.Data;
using EditableStateInfo = BriroDor.Application.UserInterface.EditableStateInfo;
using DataDictionary = Keysight.SA.Data.DataDictionary;
using StateInfo = BriroDor.Application.UserInterface.StateInfo;
using StaticStepTranslator = BriroDor.Application.UserInterface.StaticStepTranslator;


namespace BriroDor.Measurements
{
    public partial class StateFactoryWlanModeSetup : StateFactoryBase
    {
        /// <summary>
        /// This is the radio standard enum parameter as defined by the instrument hardware
        ///  It contains values that describe discrete radio standards.
        /// </summary>
        public IEnumParameter RadioStandard
        {
            // Returns the radio standard parameter held by this factory for the WLAN mode. Callers
            // receive that same object, so any change they make to it is seen by the mode setup.
            get { return m_radioStd; }
        }
    }
}
