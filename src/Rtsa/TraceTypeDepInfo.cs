/*
 * Extends the GPSA trace type dependency with RTSA menu rules applied after the base adjustment.
 * For each trace in the first half of the trace type array, it turns the Radar trace type option
 * on or off according to the current RtsaViewMenu and the density and spectrogram results. When
 * Radar becomes unavailable, any trace set to Radar is switched off. For trace 1 only, clear-write
 * and average are locked out under spectrogram conditions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;

using BriroDor.Graph.DrawEngine;
using BriroDor.InstInterfaces;
using BriroDor.GPSA;
using BriroDor.GPSA.Deps;
using BriroDor.Types;
using BriroDor.Utils;
using BriroDor.Vsa;
using Keysight.SA.Data;

using DR = Common.DR;

namespace BriroDor.Measurements.Rtsa
{
    using TraceType = BriroDor.Types.TraceType;

    [DesignerCategory("")]
    public class TraceTypeDepInfo : GPSA.Deps.TraceTypeDepInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TraceTypeDepInfo(IDataDictionary info)
            : base(info, typeof(TraceTypeDepInfo).Name, DR.DependencyInfo.GenerateMergedSuperiors<string>(s_sups, s_rtsaSups))
        {
            // When the current menu is one of these entries, Adjust disables the Radar option and
            // resets any trace set to Radar.
            m_disableList = new List<RtsaViewMenu>();
            m_disableList.Add(RtsaViewMenu.Radar);
            m_disableList.Add(RtsaViewMenu.Spectrogram);
            m_disableList.Add(RtsaViewMenu.Powergram);
            m_disableList.Add(RtsaViewMenu.Histogram);
            m_disableList.Add(RtsaViewMenu.Persist);
            m_disableList.Add(RtsaViewMenu.Color);
            m_disableList.Add(RtsaViewMenu.Spectrum);
            m_disableList.Add(RtsaViewMenu.Radar_2);
        }

        public override void ElementFirstChanged(int indexThatChanged)
        {
            base.ElementFirstChanged(indexThatChanged);
        }

        public override void Adjust()
        {
            base.Adjust();

            RtsaViewMenu menu = (RtsaViewMenu)_data.SafeGet<IEnumParameter>

            ("RtsaViewMenu").Value;
            // disable is true when the menu is not in the list, and a true value enables the Radar
            // member below.
            bool disable = !m_disableList.Contains(menu);

            // In a user view, a density result without a spectrogram result keeps Radar available
            // whatever the menu is.
            if (ViewUtil.IsUserView() && RtsaCommon.IsDensityResultOn(_data) &&
                !RtsaCommon.IsSpectrogramResultOn(_data))
            {
                disable = true;
            }

            // Only the lower half of the array is processed; a size of 12 covers indices 0 to 5.
            int halfCount = _traceType.Size / 2;

            for (int i = 0; i < halfCount; ++i)
            {
                IEnumParameter evp = _traceType[i];

                EnumMemberInfo emiRad = evp.GetEnumMemberInfo(TraceType.VSA_TRACE_RADAR);

                // A trace still set to Radar when Radar is unavailable is switched to Off.
                if (!disable && (TraceType)evp.Value == TraceType.VSA_TRACE_RADAR)
                {
                    evp.Value = TraceType.VSA_TRACE_OFF;
                }

                if (emiRad.Enabled != disable)
                {
                    emiRad.Enabled = disable;
                }

                // Only the first trace has its clear-write and average options locked, using the
                // same spectrogram test as the trace math rule.
                if (i == 0)
                {
                    bool userView = ViewUtil.IsUserView();

                    EnumMemberInfo emiClearwrite = evp.GetEnumMemberInfo(TraceType.VSA_TRACE_CLEARWRITE);
                    EnumMemberInfo emiAverage = evp.GetEnumMemberInfo(TraceType.VSA_TRACE_AVERAGE);

                    if ((RtsaCommon.IsSpectrogramRelatedView(_data) && !userView) ||
                        (userView && (RtsaCommon.IsSpectrogramResultOn(_data))))
                    {
                        emiClearwrite.Enabled = false;
                        emiAverage.Enabled = false;
                    }
                    else
                    {
                        emiClearwrite.Enabled = true;
                        emiAverage.Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// These superiors are merged with the base s_sups in the constructor.
        /// </summary>
        private static string[] s_rtsaSups = new string[] {    "ViewTypeDepInfo",
                                                               "RtsaViewMenuDepInfo",
                                                               "DensityResultState",
                                                               "WpfSimpleViewSwitchDepInfo"
                                                           };

        private IList<RtsaViewMenu> m_disableList;       // List of menu items that should not clear
        // the trace to Blank when selected
    }
}
