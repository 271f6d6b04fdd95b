/*
 * Holds an assembly name and version that cannot be changed from outside. Both are checked when
 * the object is made, and it serves as one line of a version listing.
 */
using System;

namespace TigerSwLoadUtils.Reporting
{
    public class VersionInfo
    {
        public VersionInfo(string assemblyName, Version assemblyVersion)
        {
            if (!string.IsNullOrEmpty(assemblyName))
                this.AssemblyName = assemblyName;
            else
                throw new Exception("Assembly name can not be null or empty!");

            if (assemblyVersion != null)
            {
                this.AssemblyVersion = assemblyVersion;
                this.AssemblyVersionStringPresentation = assemblyVersion.ToString();
            }
            else
            {
                throw new Exception("Assembly version can not be null!");
            }
        }

        public string AssemblyName 
        { 
            get; 
            private set; 
        }

        public Version AssemblyVersion 
        { 
            get; 
            private set; 
        }

        public string AssemblyVersionStringPresentation 
        { 
            get; 
            private set; 
        }

        /// <summary>
        /// Produces the version and the name separated by tabs, the same layout MessageReporter
        /// uses.
        /// </summary>
        public override string ToString()
        {
            return "\t" + this.AssemblyVersionStringPresentation + "\t" + this.AssemblyName;
        }
    }
}
