// Stand-in for the native instrument application that hosts the managed parts: one verb per
// hosted part, each doing the host's part for it and no more.
using System;
using System.Collections.Generic;

namespace ElanHost
{
    internal static class Program
    {
        private static readonly Dictionary<string, Func<string[], int>> Verbs =
            new Dictionary<string, Func<string[], int>>
            {
                { "nexus", NexusVerb.Run },
                { "upgrade", UpgradeVerb.Run },
                { "realtime", RealTimeVerb.Run },
                { "reporter", ReporterVerb.Run },
            };

        private static int Main(string[] args)
        {
            Func<string[], int> verb;
            if (args.Length == 0 || !Verbs.TryGetValue(args[0], out verb))
            {
                Console.Error.WriteLine("usage: ElanHost <verb> [options]; verbs: " + string.Join(", ", Verbs.Keys));
                return 2;
            }
            // The instrument application runs in its own folder, where the files it ships lie.
            Environment.CurrentDirectory = AppDomain.CurrentDomain.BaseDirectory;
            string[] rest = new string[args.Length - 1];
            Array.Copy(args, 1, rest, 0, rest.Length);
            return verb(rest);
        }
    }
}
