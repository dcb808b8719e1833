// Stand-in for the host platform's data model: NumericUpDown (BriroDor.Types).
namespace BriroDor.Types
{
    public enum NumericUpDown
    {
        None,
        Update,
        DownButton,
        UpButton,
    }
}
