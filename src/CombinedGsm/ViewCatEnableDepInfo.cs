/*
 * Derives view-enable flags for the combined GSM result categories. Per sweep, it decides whether
 * the PFER or the EDGE demod view and the ORFS view are shown; per ORFS offset, it decides which
 * modulation and transition entries are shown. Each class is a ParameterArrayDepInfo built from a
 * key name, a list of superior dep info names and its own name. Each Adjust rewrites every element
 * it covers from the current test states, sweep states, radio formats, measurement type and
 * per-offset state arrays, rather than patching single entries.
 */
using Keysight.SA.Data;
using BriroDor.InstInterfaces;
using Common.DR;

namespace BriroDor.Measurements.CombinedGsm
{
    /// <summary>
    /// Dependendency Class for View Demod Category Enable
    /// </summary>
    public class ViewDemodCatEnableDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// The PFER flags are the array this dep info owns; the EDGE flags are a second array
        /// written in the same pass.
        /// </summary>
        private readonly IBooleanParameterArray m_ViewPferCatEnableArray;
        private readonly IBooleanParameterArray m_ViewEdgeCatEnableArray;

        /// <summary>
        /// The sweep state superior is given through its type's name, so the string stays in step
        /// with that class name.
        /// </summary>
        private static string[] m_superiors =
        {
            "BebopTestStateDepInfo",
            "RadioFormatDepInfo",
            typeof(SweepStateArrayDepInfo).Name
        };

        public ViewDemodCatEnableDepInfo(IDataDictionary data) :
           base(data, "ViewPferCatEnableArray", m_superiors, "ViewDemodCatEnableDepInfo")
        {
            m_ViewPferCatEnableArray = (IBooleanParameterArray)_externalObj;
            m_ViewEdgeCatEnableArray = _data.SafeGet<IBooleanParameterArray>("ViewEdgeCatEnableArray");
        }

        public override void Adjust()
        {
            bool bebopTestState = DDUtil.ExtractBoolVal(_data, "BebopTestState");
            IBooleanParameterArray sweepState = _data.SafeGet<IBooleanParameterArray>("SweepStateArray");
            IEnumParameterArray radioFormatArray = _data.SafeGet<IEnumParameterArray>("RadioFormat");

            bool pferCatEnable;
            bool edgeCatEnable;

            // The loop is bounded by the PFER array size and uses the same j to index
            // SweepStateArray, RadioFormat and the EDGE array, so each of those needs at least
            // that many entries.
            for (int j = 0; j < m_ViewPferCatEnableArray.Size; j++)
            {
                // Both flags are reset on every pass, so a sweep that is off, or a Bebop test
                // state that is off, leaves both categories disabled for that sweep.
                pferCatEnable = false;
                edgeCatEnable = false;

                if (bebopTestState && sweepState[j].Value == true)
                {
                    // An active sweep enables exactly one demod category: PFER when its format is
                    // Gsm, and EDGE for any other format.
                    if ((BriroDor.MAC.CombinedGsm.RadioFormatType)radioFormatArray[j].Value == BriroDor.MAC.CombinedGsm.RadioFormatType.Gsm)
                    {
                        pferCatEnable = true;
                        edgeCatEnable = false;
                    }
                    else
                    {
                        pferCatEnable = false;
                        edgeCatEnable = true;
                    }
                }

                // For example, with Bebop on, sweeps on and off, and formats Gsm and non-Gsm, PFER
                // becomes true, false and EDGE becomes false, false.
                m_ViewPferCatEnableArray[j].Value = pferCatEnable;
                m_ViewEdgeCatEnableArray[j].Value = edgeCatEnable;
            }
        }
    }

    /// <summary>
    /// Dependendency Class for View ORFS Category Enable
    /// </summary>
    public class ViewOrfsCatEnableDepInfo : ParameterArrayDepInfo
    {
        private readonly IBooleanParameterArray m_ViewOrfsCatEnableArray;

        /// <summary>
        /// Superior names for the ORFS category view; the sweep state entry again uses the type's
        /// name.
        /// </summary>
        private static string[] m_superiors =
         {
             "OrfsTestStateDepInfo",
             typeof(SweepStateArrayDepInfo).Name
         };

        public ViewOrfsCatEnableDepInfo(IDataDictionary data) :
            base(data, "ViewOrfsCatEnableArray", m_superiors, "ViewOrfsCatEnableDepInfo")
        {
            m_ViewOrfsCatEnableArray = (IBooleanParameterArray)_externalObj;
        }

        public override void Adjust()
        {
            bool orfsTestState = DDUtil.ExtractBoolVal(_data, "OrfsTestState");
            IBooleanParameterArray sweepState = _data.SafeGet<IBooleanParameterArray>("SweepStateArray");

            bool ViewOrfsCatEnable;
            // Each sweep is enabled only when both the ORFS test and that sweep are on; for
            // example, test on with sweep states true, false gives true, false.
            for (int j = 0; j < m_ViewOrfsCatEnableArray.Size; j++)
            {
                ViewOrfsCatEnable = false;
                if (orfsTestState && sweepState[j].Value == true)
                {
                    ViewOrfsCatEnable = true;
                }
                m_ViewOrfsCatEnableArray[j].Value = ViewOrfsCatEnable;
            }
        }
    }

    /// <summary>
    /// Dependendency Class for View ORFS Modulation Enable
    /// </summary>
    public class ViewOrfsModEnableDepInfo : ParameterArrayDepInfo
    {
        /// <summary>
        /// Number of enable entries per offset. The flat enable array holds one group of six per
        /// offset, so offset i uses indices i*6 through i*6+5.
        /// </summary>
        private const int NUM_OF_FAV_OFFSET_PAIRS = 6;

        private readonly IBooleanParameterArray m_ViewOrfsModEnableArray;
        private readonly IBooleanParameterArray m_ModStateArray;

        /// <summary>
        /// ORFS Modulation Subparameters' Enable values depend on 3 parameters' change  
        /// </summary>
        public ViewOrfsModEnableDepInfo(IDataDictionary data, string suffix) :
            base(data, "ViewOrfsModEnableArray_" + suffix,
            new string[] { "OrfsMeasSelArrayDepInfo", "OrfsMeasTypeDepInfo", "ModStateArrayDepInfo" + suffix },
            "ViewOrfsModEnableDepInfo" + suffix)
        {
            m_ViewOrfsModEnableArray = (IBooleanParameterArray)_externalObj;
            // The suffix picks the matching enable array, mod state array, superior and dep info
            // name, so a separate instance is built for each suffix.
            m_ModStateArray = _data.SafeGet<IBooleanParameterArray>("ORFS ModStateArray_" + suffix);
        }

        public override void Adjust()
        {
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("ORFS MeasType");

            // If measType is Switch Spectrum, turns OFF all Modulation Enable's
            if ((MAC.Orfs.MeasType)(measType.Value) == MAC.Orfs.MeasType.SwitchSpectrum)
            {
                // Switch spectrum clears every element across the full array size, not only the
                // offset groups, and returns before the per-offset loop.
                for (int i = 0; i < m_ViewOrfsModEnableArray.Size; i++)
                {
                    m_ViewOrfsModEnableArray[i].Value = false;
                }
                return;
            }

            IBooleanParameterArray measArray = _data.SafeGet<IBooleanParameterArray>("OrfsMeasSelArray");

            // For each of the MAX_ORFS_OFFSETS offsets, an offset whose mod state is on copies the
            // six OrfsMeasSelArray flags into its group, and an offset that is off gets six false
            // entries. For example, if offset 2 is on and the selection starts true, false, index
            // 12 becomes true and index 13 becomes false.
            for (int i = 0; i < Constants.MAX_ORFS_OFFSETS; i++)
            {
                if (m_ModStateArray[i].Value)
                {
                    for (int j = 0; j < NUM_OF_FAV_OFFSET_PAIRS; j++)
                    {
                        bool viewOrfsModEnable = false;
                        if (measArray[j].Value)
                            viewOrfsModEnable = true;

                        m_ViewOrfsModEnableArray[i * NUM_OF_FAV_OFFSET_PAIRS + j].Value = viewOrfsModEnable;
                    }
                }
                else
                {
                    // index starts at the group's first entry and advances once per j, which
                    // reaches the same i*6+j positions as the branch above.
                    int index = 0;
                    index = i * NUM_OF_FAV_OFFSET_PAIRS;
                    for (int j = 0; j < NUM_OF_FAV_OFFSET_PAIRS; j++)
                    {
                        m_ViewOrfsModEnableArray[index++].Value = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Dependendency Class for View ORFS Transition Enable
    /// </summary>
    public class ViewOrfsTransEnableDepInfo : ParameterArrayDepInfo
    {
        private const int NUM_OF_FAV_OFFSET_PAIRS = 6;

        private readonly IBooleanParameterArray m_ViewOrfsTransEnableArray;
        /// <summary>
        /// Transition state per offset for this suffix; it decides which groups copy the
        /// measurement selection.
        /// </summary>
        private readonly IBooleanParameterArray m_TransStateArray;

        /// <summary>
        /// ORFS Trans Subparameters' Enable values depend on 3 parameters' change  
        /// </summary>
        public ViewOrfsTransEnableDepInfo(IDataDictionary data, string suffix) :
            base(data, "ViewOrfsOransEnableArray_" + suffix,
            new string[] { "OrfsMeasSelArrayDepInfo", "OrfsMeasTypeDepInfo", "TransStateArrayDepInfo" + suffix },
            "ViewOrfsTransEnableDepInfo" + suffix)
        {
            m_ViewOrfsTransEnableArray = (IBooleanParameterArray)_externalObj;
            m_TransStateArray = _data.SafeGet<IBooleanParameterArray>("ORFS TransStateArray_" + suffix);
        }

        public override void Adjust()
        {
            IEnumParameter measType = _data.SafeGet<IEnumParameter>("ORFS MeasType");

            // If measType is Mod., turns  OFF all Trans Enable's
            if ((MAC.Orfs.MeasType)(measType.Value) == MAC.Orfs.MeasType.ModSpectrum)
            {
                // Mod spectrum clears every transition enable and returns, mirroring the switch
                // spectrum case in the modulation class.
                for (int i = 0; i < m_ViewOrfsTransEnableArray.Size; i++)
                {
                    m_ViewOrfsTransEnableArray[i].Value = false;
                }
                return;
            }

            IBooleanParameterArray measArray = _data.SafeGet<IBooleanParameterArray>("OrfsMeasSelArray");

            // Same six-per-offset layout as the modulation case, driven by the transition state
            // array instead; for example, offset 0 being off writes false to indices 0 through 5.
            for (int i = 0; i < Constants.MAX_ORFS_OFFSETS; i++)
            {
                if (m_TransStateArray[i].Value)
                {
                    for (int j = 0; j < NUM_OF_FAV_OFFSET_PAIRS; j++)
                    {
                        bool viewOrfsTransEnable = false;
                        if (measArray[j].Value)
                            viewOrfsTransEnable = true;

                        m_ViewOrfsTransEnableArray[i * NUM_OF_FAV_OFFSET_PAIRS + j].Value = viewOrfsTransEnable;
                    }
                }
                else
                {
                    int index = 0;
                    index = i * NUM_OF_FAV_OFFSET_PAIRS;
                    for (int j = 0; j < NUM_OF_FAV_OFFSET_PAIRS; j++)
                    {
                        m_ViewOrfsTransEnableArray[index++].Value = false;
                    }
                }
            }
        }
    }
}
