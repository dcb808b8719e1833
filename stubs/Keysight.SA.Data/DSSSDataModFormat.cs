// Stand-in for the host platform's data model: DSSSDataModFormat (Keysight.SA.Data).
namespace Keysight.SA.Data
{
    public enum DSSSDataModFormat
    {
        DSSS_MOD_BAKER1,
        DSSS_MOD_BAKER2,
        DSSS_MOD_CCK11,
        DSSS_MOD_CCK5_5,
        DSSS_MOD_PBCC11,
        DSSS_MOD_PBCC22,
        DSSS_MOD_PBCC33,
        DSSS_MOD_PBCC5_5,
    }
}
