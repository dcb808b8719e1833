// Stand-in for the host platform's program: the start. It reads SCPI lines from standard input, one
// command a line, and writes the answer of each query on a line of its own.
using System;

namespace Host
{
    public static class Program
    {
        public static int Main()
        {
            var session = new Session();
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string answer = session.Execute(line);
                if (answer != null) Console.WriteLine(answer);
            }
            return 0;
        }
    }
}
