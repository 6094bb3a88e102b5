// Stand-in for the phone: starts GuessPivot as the phone does and shows its screen after each
// command read from standard input.
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static void Main()
        {
            Phone phone = new Phone(typeof(GuessPivot.App));
            Console.Write(phone.Screen());
            string command;
            while (!phone.Closed && (command = Console.ReadLine()) != null)
            {
                if (Console.IsInputRedirected)
                    Console.WriteLine("> {0}", command);
                Console.Write(phone.Do(command));
            }
        }
    }
}
