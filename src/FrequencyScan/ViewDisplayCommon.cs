/*
 * Helpers over a shared list of view-on booleans stored under ViewList in the data dictionary.
 * Each view entry adds its own flag once. When one flag first changes, the rest are switched off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.DR;
using BriroDor.InstInterfaces;
using Keysight.SA.Data;

namespace BriroDor.Measurements.FrequencyScan
{
    public class ViewDisplayCommon
    {

        public static void AddList(IBooleanParameter viewOnBoolean, IDataDictionary data)
        {
            List<IBooleanParameter> list = data.SafeGet<List<IBooleanParameter>>("ViewList");
            // This check stops a flag from being added twice when a view entry is constructed
            // again.
            if (!list.Contains(viewOnBoolean))
            {
                list.Add(viewOnBoolean);
            }
        }

        public static void DisableInactiveViews(IBooleanParameter firstChangeView, IDataDictionary data)
        {
            List<IBooleanParameter> list = data.SafeGet<List<IBooleanParameter>>("ViewList");
            if (firstChangeView.Value)
            {
                foreach (IBooleanParameter viewState in list)
                {
                    // Entries are compared by Key, so the changing flag itself is skipped and
                    // stays on.
                    if (viewState.Key != firstChangeView.Key)
                    {
                        viewState.Value = false;
                    }
                }
            }
            else
            {
                // When the changing flag went off, the swept measurement view becomes the default.
                // For example, turning the limits table off turns SweptMeasViewOn on and all
                // others off.
                foreach (IBooleanParameter viewState in list)
                {
                    if (viewState.Key == "SweptMeasViewOn")
                    {
                        viewState.Value = true;
                    }
                    else
                    {
                        viewState.Value = false;
                    }
                }
            }

        }
    }
}
