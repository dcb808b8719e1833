// Stand-in for the host platform's program: the start. It reads SCPI lines from standard input, one
// command a line, and writes the answer of each query on a line of its own.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            // The answers keep standard output; what the code itself prints to the console goes to standard error.
            var answers = Console.Out;
            Console.SetOut(Console.Error);
            var session = new Session();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string answer = session.Execute(line);
                if (answer != null) answers.WriteLine(answer);
            }
            return 0;
        }
    }
}
