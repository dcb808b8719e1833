namespace BriroDor.Measurements;

public interface IOffsetResultsHolderForDTMB
{
}
