// The host program: starts the app (Start.App) and reads the typed commands from standard input.
using System;

namespace DrameVik.Host
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int crm = Array.IndexOf(args, "--crm");
            Phone phone = Start.App(crm >= 0 && crm + 1 < args.Length ? args[crm + 1] : null);
            Console.WriteLine(Phone.Help);
            Console.WriteLine(phone.Do(""));
            while (!phone.Closed)
            {
                Console.Write("> ");
                string command = Console.ReadLine();
                Console.WriteLine(phone.Do(command));
            }
            return 0;
        }
    }
}
