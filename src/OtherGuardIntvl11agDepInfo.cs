/*
 * Binds the numeric "other guard interval" parameter of each WLAN mode and bandwidth to the
 * dependency framework. Every class has the same shape: its constructor fetches one entry from the
 * IDataDictionary by a fixed key through DDUtil.NullCheck, casts it to IDoubleParameter and passes
 * it to the DataObjDepInfo base. None of the classes declare superiors, cache fields or override
 * Adjust, so all adjustment behaviour comes from the base class.
 */
using BriroDor.InstInterfaces;
using Common.DR;
using Keysight.SA.Data;

namespace BriroDor.Measurements
{
    /// <summary>
    /// Holds the double-valued OtherGuardIntervalAG entry, whereas GuardIntvl11agDepInfo binds an
    /// enumerated entry for the same mode.
    /// </summary>
    public class OtherGuardIntvl11agDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// A non-null dictionary entry that is not an IDoubleParameter makes this cast throw
        /// InvalidCastException while the object is being built.
        /// </summary>
        public OtherGuardIntvl11agDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAG"))
        {
        }
    }
    /// <summary>
    /// The DSSS-OFDM variant reads the key with the GDO suffix.
    /// </summary>
    public class OtherGuardIntvlDsssOfdmDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvlDsssOfdmDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalGDO"))
        {
        }
    }
    public class OtherGuardIntvl11n20MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11n20MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalN20"))
        {
        }
    }
    /// <summary>
    /// 11n has only the 20 and 40 MHz classes.
    /// </summary>
    public class OtherGuardIntvl11n40MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11n40MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalN40"))
        {
        }
    }
    public class OtherGuardIntvl11ac20MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ac20MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAC20"))
        {
        }
    }
    public class OtherGuardIntvl11ac40MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ac40MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAC40"))
        {
        }
    }
    /// <summary>
    /// Each 11ac class, from 20 through 160 MHz plus Two80, reads its own key with the AC suffix.
    /// </summary>
    public class OtherGuardIntvl11ac80MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ac80MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAC80"))
        {
        }
    }
    public class OtherGuardIntvl11ac160MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ac160MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAC160"))
        {
        }
    }
    public class OtherGuardIntvl11acTwo80MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11acTwo80MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalACT80"))
        {
        }
    }
    /// <summary>
    /// Unlike the 11ax guard-interval classes, the 11ax classes here use the single-argument base
    /// constructor and add no Adjust step, so nothing in this file links this value to the HE-LTF
    /// size.
    /// </summary>
    public class OtherGuardIntvl11ax20MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ax20MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAX20"))
        {
        }
    }
    public class OtherGuardIntvl11ax40MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ax40MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAX40"))
        {
        }
    }
    public class OtherGuardIntvl11ax80MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ax80MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAX80"))
        {
        }
    }
    public class OtherGuardIntvl11ax160MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ax160MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAX160"))
        {
        }
    }
    /// <summary>
    /// The Two80 bandwidth uses the AXT80 suffix in its key, the same suffix its enumerated
    /// guard-interval counterpart uses.
    /// </summary>
    public class OtherGuardIntvl11axTwo80MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11axTwo80MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAXT80"))
        {
        }
    }
    /// <summary>
    /// The 11ah classes cover 1, 2, 4, 8 and 16 MHz, with one key for each bandwidth.
    /// </summary>
    public class OtherGuardIntvl11ah1MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ah1MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAH1"))
        {
        }
    }
    public class OtherGuardIntvl11ah2MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ah2MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAH2"))
        {
        }
    }
    public class OtherGuardIntvl11ah4MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ah4MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAH4"))
        {
        }
    }
    public class OtherGuardIntvl11ah8MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ah8MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAH8"))
        {
        }
    }
    public class OtherGuardIntvl11ah16MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11ah16MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAH16"))
        {
        }
    }
    public class OtherGuardIntvl11p10MDepInfo : DataObjDepInfo
    {
        /// <summary>
        /// Reads OtherGuardIntervalJP10, while the 5 MHz class reads OtherGuardIntervalP5. The
        /// strings have to match the dictionary keys exactly.
        /// </summary>
        public OtherGuardIntvl11p10MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalJP10"))
        {
        }
    }
    public class OtherGuardIntvl11p5MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11p5MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalP5"))
        {
        }
    }
    public class OtherGuardIntvl11af6MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11af6MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAF6"))
        {
        }
    }
    public class OtherGuardIntvl11af7MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11af7MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAF7"))
        {
        }
    }
    /// <summary>
    /// This is the last of the three 11af bandwidths (6, 7 and 8 MHz), and each of them differs
    /// only in its key string.
    /// </summary>
    public class OtherGuardIntvl11af8MDepInfo : DataObjDepInfo
    {
        public OtherGuardIntvl11af8MDepInfo(IDataDictionary data)
            : base((IDoubleParameter)DDUtil.NullCheck(data, "OtherGuardIntervalAF8"))
        {
        }
    }
}
