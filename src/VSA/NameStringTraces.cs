/*
 * Key strings that TracesStateFactory uses to tag its trace parameters and the zoom action.
 */
namespace BriroDor.Measurements.VSA
{
    [System.ComponentModel.DesignerCategory("")]
    public class NameStringTraces
    {
        public static readonly string ActiveTrace = "ActiveTrace";
        public static readonly string DisplayAllLines = "DisplayAllLines";
        public static readonly string ZoomWindow = "ZoomWindow";
    }
}
