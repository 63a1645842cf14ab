// Stand-in for the framework's code generators subgen, hartgen and arm_gen, which are outside
// programs. One program serves all three names; it reads the definition files as the real ones
// would and reports what it would generate, but writes no C code.
//   (no argument)                      prints "<name> Version 1.0"
//   subgen "<subsystem folder>" X.csv  checks ##ModuleRevision of X.csv, lists the objects
//   hartgen "<Hart folder>"            checks Hart_Cmd_Definition.csv, lists the commands
//   arm_gen <path of hart_arm.csv>     lists the access-rights rows
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Generators
{
    public static class Generator
    {
        const string Version = "1.0";

        public static int Main(string[] args)
        {
            string name = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location).ToLower();
            if (args.Length == 0)
            {
                Console.WriteLine(name + " Version " + Version);
                return 0;
            }
            try
            {
                if (name == "arm_gen")
                    return ArmGen(string.Join(" ", args));
                if (name == "hartgen")
                    return HartGen(args[0]);
                return SubGen(args[0], args.Length > 1 ? args[1] : Path.GetFileName(LocalPath(args[0])) + ".csv");
            }
            catch (IOException e)
            {
                Console.WriteLine("ERROR (100): " + e.Message);
                return 1;
            }
        }

        static int SubGen(string subsystemFolder, string mainFile)
        {
            string definition = Path.Combine(LocalPath(subsystemFolder), "Definition");
            if (!VersionMatches(Path.Combine(definition, mainFile)))
                return 2;
            string subsystem = Path.GetFileNameWithoutExtension(mainFile);
            List<string[]> objects = DataRows(Path.Combine(definition, subsystem + "_objects.csv"));
            Console.WriteLine("subgen: subsystem " + subsystem + ", " + objects.Count + " object(s):");
            foreach (string[] row in objects)
                Console.WriteLine("  " + Field(row, 1) + " : " + Field(row, 4) + " [" + Field(row, 5) + "] " + Field(row, 3));
            return 0;
        }

        static int HartGen(string hartFolder)
        {
            string definitionFile = Path.Combine(Path.Combine(LocalPath(hartFolder), "Definition"), "Hart_Cmd_Definition.csv");
            if (!VersionMatches(definitionFile))
                return 2;
            SortedDictionary<string, int> commands = new SortedDictionary<string, int>();
            foreach (string[] row in DataRows(definitionFile))
                commands[Field(row, 1)] = (commands.ContainsKey(Field(row, 1)) ? commands[Field(row, 1)] : 0) + 1;
            Console.WriteLine("hartgen: " + commands.Count + " command(s):");
            foreach (KeyValuePair<string, int> command in commands)
                Console.WriteLine("  command " + command.Key + ": " + command.Value + " entr" + (command.Value == 1 ? "y" : "ies"));
            return 0;
        }

        static int ArmGen(string hartArmFile)
        {
            List<string[]> rows = DataRows(LocalPath(hartArmFile));
            Console.WriteLine("arm_gen: " + rows.Count + " access right(s):");
            foreach (string[] row in rows)
                Console.WriteLine("  " + Field(row, 1) + "." + Field(row, 2) + "[" + Field(row, 3) + "] Bas " + Field(row, 4)
                                  + ", Std " + Field(row, 5) + ", Adv " + Field(row, 6) + ", Svc " + Field(row, 7));
            return 0;
        }

        static bool VersionMatches(string file)
        {
            string revision = string.Empty;
            foreach (string line in File.ReadAllLines(file))
                if (line.StartsWith("##ModuleRevision"))
                    revision = line.Split(';')[0].Substring("##ModuleRevision".Length).Trim();
            if (revision == Version)
                return true;
            Console.WriteLine("ERROR (203): version mismatch");
            Console.WriteLine("  " + Path.GetFileName(file) + " has version '" + revision + "', the generator is version '" + Version + "'");
            return false;
        }

        // Data lines leave the reserved first field empty; the header, marker and comment lines
        // do not.
        static List<string[]> DataRows(string file)
        {
            List<string[]> rows = new List<string[]>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file))
                    if (line.StartsWith(";") && line.Trim(';', ' ') != string.Empty)
                        rows.Add(line.Split(';'));
            return rows;
        }

        static string Field(string[] row, int index)
        {
            return index < row.Length ? row[index].Trim() : string.Empty;
        }

        static string LocalPath(string path)
        {
            return path.Replace('\\', Path.DirectorySeparatorChar).TrimEnd(Path.DirectorySeparatorChar);
        }
    }
}
