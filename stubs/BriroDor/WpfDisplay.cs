// Stand-in for the host platform's services: WpfDisplay (BriroDor), the display helpers; the view switch
// dependency carries the view names and the keys of the view select and signal-tracking settings.
using System;
using System.Collections.Generic;

namespace BriroDor
{
    public class WpfDisplay
    {
        public class BasicDisplayUtil
        {
            public class WpfSigTrackViewSwitchDepInfo : global::Common.DR.DependencyInfo
            {
                public WpfSigTrackViewSwitchDepInfo(global::BriroDor.InstInterfaces.IDataDictionary data, string[] superiorNames) : base(superiorNames)
                {
                    _data = data;
                }

                public global::BriroDor.InstInterfaces.IMeasurementInfo Measinfo { get; set; }
                public string SigTrackViewName { get; set; }
                public string ViewSwitchDataKey { get; set; }
                public Dictionary<Enum, string> ViewNameTable { get; set; }
            }
        }
    }
}
