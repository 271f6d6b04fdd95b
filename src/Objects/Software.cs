/*
 * Describes one software package stored in a folder named after its BOM. Building from a path
 * takes the folder name as BOM and looks up its Variant in VariantManager for a description and
 * language ID. It then parses the folder's script.txt with ScriptParser to get the load priority.
 * CompareTo orders packages by ascending priority, so a sorted list loads lower values first.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using TigerSwLoadUtils.Variants;
using TigerSwLoadUtils.Variants.Objects;

namespace TigerSwLoadUtils.Objects
{
    [Serializable]
    public class Software : IComparable<Software>
    {
        #region constructors

        /// <summary>
        /// Parameterless constructor, as serialization requires; Priority stays null.
        /// </summary>
        public Software()
        {

        }

        //path: <sw system folder>/SW/<bom>
        public Software(string path)
        {
            this.Path = path;

            Init();
        }

        #endregion

        #region private methods

        /// <summary>
        /// BOM must be set before the two lookups, which use it as the key. When script.txt is
        /// missing, this throws after description and language ID have already been set.
        /// </summary>
        private void Init()
        {
            DirectoryInfo dirInfo = new DirectoryInfo(this.Path);

            this.BOM = dirInfo.Name;

            this.Description = GetSoftwareDescription();
            this.LanguageID = GetLanguageID();

            string fileName = "script.txt";

            string fullPath = System.IO.Path.Combine(this.Path, fileName);

            if (!File.Exists(fullPath))
                throw new Exception(fileName + " not found from " + this.Path);

            TigerLoaderCoreUtils.ScriptParser scriptParser = new TigerLoaderCoreUtils.ScriptParser();
            scriptParser.ParseScriptFile(fullPath);

            this.Priority = scriptParser.Priority;
        }

        /// <summary>
        /// Joins the variant fields as "series version\area\name\software\configuration" and skips
        /// empty ones. For example, series "S", version "2" and area "EU" give "S 2\EU". The result
        /// is empty when BOM is not a known variant.
        /// </summary>
        private string GetSoftwareDescription()
        {
            StringBuilder description = new StringBuilder();

            if (VariantManager.Variants.Contains(this.BOM))
            {
                Variant variant = VariantManager.Variants[this.BOM] as Variant;

                if (!string.IsNullOrEmpty(variant.ProductSeries))
                    description.Append(variant.ProductSeries);

                if (!string.IsNullOrEmpty(variant.ProductSeriesVersion))
                    description.Append(" " + variant.ProductSeriesVersion);

                if (!string.IsNullOrEmpty(variant.MarketingArea))
                    description.Append(@"\" + variant.MarketingArea);

                if (!string.IsNullOrEmpty(variant.ProductName))
                    description.Append(@"\" + variant.ProductName);

                if (!string.IsNullOrEmpty(variant.SoftwareVersion))
                    description.Append(@"\" + variant.SoftwareVersion);

                if (!string.IsNullOrEmpty(variant.Configuration))
                    description.Append(@"\" + variant.Configuration);
            }

            return description.ToString();
        }

        /// <summary>
        /// Empty when BOM is not a known variant or the variant has no language ID.
        /// </summary>
        private string GetLanguageID()
        {
            StringBuilder languageID = new StringBuilder();

            if (VariantManager.Variants.Contains(this.BOM))
            {
                Variant variant = VariantManager.Variants[this.BOM] as Variant;

                if (!string.IsNullOrEmpty(variant.LanguageID))
                    languageID.Append(variant.LanguageID);
            }

            return languageID.ToString();
        }

        #endregion

        #region public methods

        /// <summary>
        /// Ascending by priority, so 1 sorts before 5. Throws when either priority is null, so
        /// every package in a sorted list needs one.
        /// </summary>
        public int CompareTo(Software obj)
        {
            if (!this.Priority.HasValue || !obj.Priority.HasValue)
                throw new Exception("Cannot compare software priorities because one / both value(s) are null.");

            return this.Priority.Value.CompareTo(obj.Priority.Value);
        }

        #endregion

        #region properties

        public string Path
        {
            get;
            set;
        }

        public string BOM
        {
            get;
            set;
        }

        public int? Priority
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        public string LanguageID
        {
            get;
            set;
        }

        #endregion
    }
}
