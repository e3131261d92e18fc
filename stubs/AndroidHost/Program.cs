// The phone stand-in's program: starts the app, prints its screen, then reads one command a line (typed, or
// from a file with `< steps.txt`) and prints the screen after each, until `quit` or the end of the input.
using System;

namespace AndroidHost
{
    static class Program
    {
        static void Main()
        {
            using (var phone = Phone.Start())
            {
                Console.WriteLine(phone.Screen);
                string line;
                while (!phone.IsClosed && (line = Console.ReadLine()) != null)
                {
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        continue;
                    }
                    if (Console.IsInputRedirected)
                    {
                        Console.WriteLine("> " + line);
                    }
                    if (line.Trim() == "quit")
                    {
                        break;
                    }
                    Console.WriteLine(phone.Do(line));
                }
            }
        }
    }
}
