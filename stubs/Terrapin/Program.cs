// Stand-in for the remote-test host's part for INexus (018): it creates INexus as the host loads
// its I/O plug-in, sends the commands of a file and prints each response and error.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Torsano.Elan.INexusLayer;
using Torsano.Elan.MNexusLayer;

namespace Terrapin
{
    internal static class Program
    {
        // The test path of the connection helper, which INexus does not use.
        private const string HelperUrl = "http://127.0.0.1:1234/TerrapinConnectionHelper.soap";

        private static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: Terrapin <commands file>");
                return 2;
            }
            List<KeyValuePair<bool, NexusCommandType>> commands = ReadCommands(args[0]);
            AutoResetEvent arrived = new AutoResetEvent(false);

            INexus nexus = new INexus();
            nexus.MessageReceived += delegate(string rsp)
            {
                Console.WriteLine("response: " + rsp.Replace("\r", "").Replace("\n", ""));
                arrived.Set();
            };
            nexus.CommError += delegate(string err) { Console.WriteLine("error: " + err); };
            nexus.Init();
            if (!nexus.StartIO())
            {
                return 1;
            }
            INexusToTerrapinTest test = (INexusToTerrapinTest)Activator.GetObject(typeof(INexusToTerrapinTest), HelperUrl);
            int failed = 0;
            foreach (KeyValuePair<bool, NexusCommandType> command in commands)
            {
                string xml = XMLSerialHelper.SerializeNexusCommand(command.Value);
                Console.WriteLine("send{0} type={1} ({2})", command.Key ? " test" : "",
                    command.Value.CommandHeader.Type, command.Value.CommandHeader.Description);
                if (command.Key)
                {
                    try
                    {
                        test.ElanRemoteCommandTest(xml);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                        failed++;
                    }
                }
                else if (!nexus.SendMessage(xml))
                {
                    failed++;
                }
            }
            // Responses come asynchronously: wait for the first (a server that has just started builds its
            // serializers first, which takes seconds on a busy machine), then till none has come for a while.
            arrived.WaitOne(30000);
            while (arrived.WaitOne(2000))
            {
            }
            nexus.StopIO();
            return failed == 0 ? 0 : 1;
        }

        /// <summary>
        /// Reads "[test] member [value]" lines; '#' starts a comment line.
        /// </summary>
        private static List<KeyValuePair<bool, NexusCommandType>> ReadCommands(string path)
        {
            List<KeyValuePair<bool, NexusCommandType>> commands = new List<KeyValuePair<bool, NexusCommandType>>();
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }
                List<string> words = new List<string>(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
                bool testPath = words[0] == "test";
                if (testPath)
                {
                    words.RemoveAt(0);
                }
                EnumCommandType type = (EnumCommandType)Enum.Parse(typeof(EnumCommandType), words[0]);
                string value = words.Count > 1 ? words[1] : null;
                NexusCommandType command;
                if (type == EnumCommandType.cmdStartPump)
                {
                    command = XMLSerialHelper.CreateCommandStartPump(double.Parse(value ?? "0", CultureInfo.InvariantCulture));
                }
                else if (type == EnumCommandType.cmdStartAcquisition)
                {
                    command = XMLSerialHelper.CreateCommandStartAcquisition();
                }
                else if ((int)type > 99)
                {
                    command = XMLSerialHelper.CreateTestCommand(type, value ?? "");
                }
                else
                {
                    command = XMLSerialHelper.CreateCommand(type);
                }
                commands.Add(new KeyValuePair<bool, NexusCommandType>(testPath, command));
            }
            return commands;
        }
    }
}
