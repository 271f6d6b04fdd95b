/*
 * Lists the name and version of each assembly loaded into the program.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using TigerSwLoadUtils.Reporting;

namespace TigerSwLoadUtils.IO
{
    public class AssemblyUtils
    {
        /// <summary>
        /// The list is a snapshot taken once here; assemblies loaded into the domain afterwards do
        /// not appear until a new AssemblyUtils is made.
        /// </summary>
        public AssemblyUtils()
        {
            VersionInfos = new List<VersionInfo>();

            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                AssemblyName name = assembly.GetName();
                // Each entry takes the simple name and Version from the assembly's AssemblyName.
                VersionInfos.Add(new VersionInfo(name.Name, name.Version));
            }
        }

        public List<VersionInfo> VersionInfos { get; private set; }

        /// <summary>
        /// One VersionInfo a line.
        /// </summary>
        public string VersionInfosAsString
        {
            get
            {
                // The text is rebuilt on every read. AppendLine ends each entry, including the
                // last, with a newline, and an empty list gives an empty string.
                StringBuilder text = new StringBuilder();

                foreach (VersionInfo versionInfo in VersionInfos)
                {
                    text.AppendLine(versionInfo.ToString());
                }

                return text.ToString();
            }
        }
    }
}
