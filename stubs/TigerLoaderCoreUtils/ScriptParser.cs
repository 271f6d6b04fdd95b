/*
 * Stand-in for the loader program's script parser, which is not to be had: it only reads a
 * software package's load priority from the "Priority=<number>" line of its script.txt.
 */
using System;
using System.IO;

namespace TigerLoaderCoreUtils
{
    public class ScriptParser
    {
        public int? Priority { get; private set; }

        public void ParseScriptFile(string path)
        {
            Priority = null;

            foreach (string line in File.ReadAllLines(path))
            {
                string[] pieces = line.Split('=');

                if (pieces.Length == 2 && pieces[0].Trim().Equals("Priority", StringComparison.OrdinalIgnoreCase))
                {
                    Priority = int.Parse(pieces[1].Trim());
                }
            }
        }
    }
}
