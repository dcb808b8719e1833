/*
 * Derives the Boolean extend-IF-flatness parameter during dependency resolution from whichever
 * node triggered the pass. When the instigator is the IF path mode dep info, the flag follows the
 * path mode alone. For any other instigator it follows the IF path selection, and for the three
 * wideband digital IF selections it is looked up in the platform database using the current
 * information bandwidth. The constructor caches the parameters it reads from the shared data
 * dictionary.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using BriroDor.Types;
using BriroDor.Utils;
using System;
using Common.DR;
using System.Collections;

namespace BriroDor.Measurements.Waveform
{
    //need to be treated as rendering as well, which is before 
    //my rendering in meas behaviors
    public class ExtendIfFlatnessDepInfo : DataObjDepInfo
    {
        IBooleanParameter m_ExtendIfFlatness = null;
        IFrequencyParameter m_InfoBw = null;
        ActiveIFDatabase m_ActiveIFDB = null;
        IEnumParameter m_IfPathMode = null;
        IEnumParameter m_IfPathSelection = null;
        double m_WBDIF_MaxIFBw;

        //superior list
        static private Type[] m_superiors = { typeof(InfoBwDepInfo),
            typeof(IFPathSelectionDepInfo)
        };

        /// <summary>
        /// Passes the extend-IF-flatness parameter to the base as the object this node owns, so
        /// _externalObj read below is that same parameter.
        /// </summary>
        public ExtendIfFlatnessDepInfo(IDataDictionary data) 
            :base((IParameter)data.SafeGet<IBooleanParameter>("WAV_ExtendIfFlatness"), data, m_superiors)
        {
            m_ExtendIfFlatness = _externalObj as IBooleanParameter;
            m_InfoBw = data.SafeGet<IFrequencyParameter>("WAV_InfoBw");
            m_IfPathMode = data.SafeGet<IEnumParameter>("IFPathMode");
            m_IfPathSelection = data.SafeGet<IEnumParameter>("IFPathSelection");
            m_ActiveIFDB = data.SafeGet<ActiveIFDatabase>("ActiveIFDB");

            foreach (Hashtable ht in m_ActiveIFDB.DifCapabilities)
            {
                string difName = ht["Name"] as string;
                if (difName == "WBDIF")
                {
                    m_WBDIF_MaxIFBw = (double)ht["MaxIFBw"];
                }
            }
        }

        public override void Adjust()
        {
            base.Adjust();

            // Without an instigator there is no triggering change to react to, so the stored value
            // is left as it is.
            if (_dependencyResolver.Instigator == null) return;

            string depInfo = _dependencyResolver.Instigator.Name;
            // Instigators are matched by type name string, so renaming a dep info class changes
            // which branch runs.
            if (depInfo == typeof(IFPathModeDepInfo).Name)
            {
                IFPathMode pathMode = (IFPathMode)m_IfPathMode.Value;

                // Only Normal2 turns extension on; every other path mode turns it off.
                if (pathMode == IFPathMode.Normal2)
                {
                    m_ExtendIfFlatness.Value = true;
                }
                else
                {
                    m_ExtendIfFlatness.Value = false;
                }
            }
            else
            {
                IFPathSelection ifPath = (IFPathSelection)m_IfPathSelection.Value;
                switch (ifPath)
                {
                    // All three wideband selections share one platform lookup; any selection not
                    // listed here falls to default and disables extension.
                    case IFPathSelection.Wbdif:
                    case IFPathSelection.LongWbdif:
                    case IFPathSelection.LongestWbdif:
                        {
                            Hashtable PlatfromDB = _data.SafeGet<Hashtable>("PlatformDatabase");
                            m_ExtendIfFlatness.Value =
                                PlatformUtils.GetWBExtendIfFlatness(m_InfoBw.Value, PlatfromDB);
                        }
                        break;
                    default:
                        m_ExtendIfFlatness.Value = false;
                        break;
                }
            }
        }
    }
}
