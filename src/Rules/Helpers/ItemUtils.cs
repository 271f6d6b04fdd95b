/*
 * Splits an item's CharNo text into position numbers and its Value text into alternative values,
 * for ItemWrapper and the order code checks, and OrderCodeReference's Indexes and Characters the
 * same way. For example, CharNo "3,4" gives [3,4] and Value "AB,CD" gives ["AB","CD"].
 */
using System;

namespace TigerSwLoadUtils.Rules.Helpers
{
    internal static class ItemUtils
    {
        internal static int[] GetCharacterNumbers(string charNo)
        {
            string[] tmpCharNumbers;

            if (charNo.Contains(","))
            {
                tmpCharNumbers = charNo.Split(',');
            }
            else
            {
                tmpCharNumbers = new string[] { charNo };
            }

            int[] charNumbers = new int[tmpCharNumbers.Length];

            for (int i = 0; i < tmpCharNumbers.Length; i++)
            {
                int parsedCharNumber;

                // Any part that is not an integer, such as the empty piece in "3,,4", stops
                // construction with an exception.
                if (int.TryParse(tmpCharNumbers[i], out parsedCharNumber))
                {
                    charNumbers[i] = parsedCharNumber;
                }
                else
                {
                    throw new Exception(tmpCharNumbers[i] + " is not valid integer!");
                }
            }

            return charNumbers;
        }

        internal static string[] GetValues(string value)
        {
            if (value.Contains(","))
            {
                return value.Split(',');
            }
            else
            {
                return new string[] { value };
            }
        }
    }
}
