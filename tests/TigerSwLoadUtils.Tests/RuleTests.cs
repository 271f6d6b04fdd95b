/*
 * Builds a Rule from RuleSet.xml in the test output folder and validates OrderCode instances
 * against it. The tests check whether a code belongs to the rule, the group and character reports
 * for invalid codes, and which plus codes a code yields. MaterialCodeDescription.ToString is
 * checked separately.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Xunit;
using TigerSwLoadUtils.Rules.Classes;
using TigerSwLoadUtils.Rules.Helpers;

namespace TigerSwLoadUtils.Tests
{
    public class RuleTests
    {
        /// <summary>
        /// Reads the file again on every call, so a test that changes ROOT does not affect the
        /// others.
        /// </summary>
        private static Rule ReadRule()
        {
            using (StreamReader reader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RuleSet.xml")))
            {
                return new Rule((ROOT)new XmlSerializer(typeof(ROOT)).Deserialize(reader));
            }
        }

        [Fact]
        public void OrderCodeIsCheckedAgainstARuleSetReadFromXml()
        {
            Rule rule = ReadRule();

            OrderCode valid = new OrderCode("TS100BD0000000000A", rule);
            Assert.True(rule.IsThisCorrectRule(valid.Code));
            Assert.True(valid.Valid);
            Assert.Equal(string.Empty, valid.ValidationReport);
            Assert.Equal("TS100", valid.MaterialCode);
            Assert.Equal(new[] { "PC01", "PC02" }, valid.PlusCodes);

            // The pair A,D at positions 6 and 7 is not allowed, while B,D is. The report names the
            // group and the pair, and only PC02 still applies.
            OrderCode invalid = new OrderCode("TS100AD0000000000A", rule);
            Assert.True(rule.IsThisCorrectRule(invalid.Code));
            Assert.False(invalid.Valid);
            Assert.Contains("Group 6,7", invalid.ValidationReport);
            Assert.Contains("6,7\tA,D", invalid.ValidationReport);
            Assert.Equal(new[] { "PC02" }, invalid.PlusCodes);
        }

        [Fact]
        public void CharacterOutsideTheAllowedCharsIsReported()
        {
            // Positions count from 1: E is the sixth character of TS100EC.
            OrderCode orderCode = new OrderCode("TS100EC0000000000A", ReadRule());

            Assert.False(orderCode.Valid);
            Assert.Contains("Character E at position 6", orderCode.ValidationReport);
        }

        [Fact]
        public void CodeOfAnotherLengthOrSeriesIsNotThisRule()
        {
            Rule rule = ReadRule();

            // A 17-character code and a code of another series both fail IsThisCorrectRule. An
            // empty code or a null rule throws instead.
            Assert.False(rule.IsThisCorrectRule("TS100AC0000000000"));
            Assert.False(rule.IsThisCorrectRule("TS200AC0000000000A"));
            Assert.Throws<Exception>(() => new OrderCode("", rule));
            Assert.Throws<Exception>(() => new OrderCode("TS100AC0000000000A", null));
        }

        [Fact]
        public void CodeLongerOrShorterThanTheAllowedCharsIsInvalid()
        {
            Rule rule = ReadRule();

            // A 19-character code is invalid, and the extra X is reported at position 19.
            OrderCode longer = new OrderCode("TS100BD0000000000AX", rule);
            Assert.False(longer.Valid);
            Assert.Contains("Character X at position 19", longer.ValidationReport);

            // A 12-character code is invalid too, with the report listing positions 8 to 17.
            OrderCode shorter = new OrderCode("TS100BD00000", rule);
            Assert.False(shorter.Valid);
            Assert.Contains("Characters 00000 at position 8,9,10,11,12,13,14,15,16,17", shorter.ValidationReport);
        }

        [Fact]
        public void SelecticaIDWithAnEmptyItemListIsAPlusCodeOfEveryCode()
        {
            Rule rule = ReadRule();
            // An empty item list makes that plus code apply to any code. A new Rule is built from
            // the changed ROOT so the change is read.
            rule.ROOT.SelecticaIDs[1].Items = new Item[0];

            Assert.Equal(new[] { "PC01", "PC02" }, new OrderCode("TS100BD0000000000A", new Rule(rule.ROOT)).PlusCodes);
        }

        [Fact]
        public void MaterialCodeDescriptionShowsTheVersionOnlyWhenSet()
        {
            // ProductSeriesVersion is inserted between name and area only once it is set.
            MaterialCodeDescription description = new MaterialCodeDescription { ProductName = "Tester", MarketingArea = "EU" };
            Assert.Equal("Tester EU", description.ToString());

            description.ProductSeriesVersion = "2";
            Assert.Equal("Tester 2 EU", description.ToString());
        }
    }
}
