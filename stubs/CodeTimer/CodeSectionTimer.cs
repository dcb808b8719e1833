// Stand-in for the host platform's services: CodeSectionTimer (CodeTimer).
namespace CodeTimer
{
    public class CodeSectionTimer
    {
    }
}
