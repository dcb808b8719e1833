/*
 * Member values skip 1, 5 and 7, and each equals the number in its name.
 */
namespace BriroDor.Measurements.Lte.FddScp.BasicUL5
{
    public enum PuschDMRS2Type
    {
        Dmrs_0 = 0,
        Dmrs_2 = 2,
        Dmrs_3 = 3,
        Dmrs_4 = 4,
        Dmrs_6 = 6,
        Dmrs_8 = 8,
        Dmrs_9 = 9,
        Dmrs_10 = 10
    }
}
