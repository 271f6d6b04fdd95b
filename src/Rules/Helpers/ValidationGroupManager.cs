/*
 * Keeps one ValidationGroup per validation rule for a single order code, keyed by the rule's
 * TestChars text. It lets the checker set each group's result by rule.
 */
using System;
using System.Collections.Generic;

namespace TigerSwLoadUtils.Rules.Helpers
{
    public class ValidationGroupManager
    {
        public ValidationGroupManager(string orderCode, ValidationRule[] validationRules)
        {
            foreach (ValidationRule rule in validationRules)
            {
                // Two rules with the same TestChars make Dictionary.Add throw.
                _validationGroups.Add(rule.TestChars, new ValidationGroup(orderCode, rule));
            }
        }

        /// <summary>
        /// The group is found by TestChars, so the rule must share its TestChars with one passed to
        /// the constructor. An unknown key throws.
        /// </summary>
        public void SetGroupOk(ValidationRule rule, bool ok)
        {
            if (_validationGroups.ContainsKey(rule.TestChars))
            {
                _validationGroups[rule.TestChars].Ok = ok;
            }
            else
            {
                throw new Exception("Dictionary does not contain key " + rule.TestChars);
            }
        }

        public Dictionary<string, ValidationGroup> ValidationGroups { get { return _validationGroups; } }

        #region Private variables

        Dictionary<string, ValidationGroup> _validationGroups = new Dictionary<string, ValidationGroup>();

        #endregion
    }
}
