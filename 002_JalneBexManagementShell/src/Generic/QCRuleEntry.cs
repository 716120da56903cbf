/*
 * Wraps one RuleEntry of a by-rule name-generation rule; an entry is either literal text or an
 * attribute value with transformation settings. The nullable getters report those settings (cut
 * range, padding, trim, capitalization) and return null for non-attribute entries.
 * GetQCRuleEntryList wraps an existing collection under a parent. QCRuleEntryCreate builds a new
 * detached entry, which QCNameGenerationRule.Create later re-parents to the rule it builds.
 */
using System;
using System.Collections.Generic;

using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Generic
{
    internal class QCRuleEntry : QCChildBase
    {
        private RuleEntry source;
        internal QCRuleEntry(RuleEntry source, QCChildBase parent)
            : base(source)
        {
            this.source = source;
            this.parent = parent;
        }
        internal RuleEntry Source
        {
            get
            {
                return source;
            }
        }
        /// <summary>
        /// Only Text and Attribute are named; any other entry type gives null.
        /// </summary>
        internal string Type
        {
            get
            {
                if (Source.Type == RuleEntryType.Text)
                    return QCRuleEntryType.Text.ToString();
                if (Source.Type == RuleEntryType.Attribute)
                    return QCRuleEntryType.Attribute.ToString();
                return null;
            }
        }
        internal string View
        {
            get
            {
                return Source.LongDisplayView;
            }
        }
        /// <summary>
        /// Any type other than Attribute is read as a text entry, so Name holds either the
        /// attribute name or the literal text.
        /// </summary>
        internal string Name
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.AttributeName;
                else
                    return Source.AsTextRuleEntry.Value;
            }
        }
        internal bool? CutValue
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.CutAttributeValue;
                return null;
            }
        }
        internal int? FromPosition
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.FromPosition;
                return null;
            }
        }
        internal int? ToPosition
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.ToPosition;
                return null;
            }
        }
        internal bool? PadRight
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.PadRight;
                return null;
            }
        }
        internal char? PaddingChar
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.PaddingChar;
                return null;
            }
        }
        internal bool? Trim
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.TrimAttributeValue;
                return null;
            }
        }
        internal bool? ChangeCapitalization
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.ChangeCapitalization;
                return null;
            }
        }
        /// <summary>
        /// Reports the target case as its enum name even when ChangeCapitalization is false.
        /// </summary>
        internal string Capitalization
        {
            get
            {
                if (Source.Type == RuleEntryType.Attribute)
                    return Source.AsAttributeRuleEntry.ChangeCapitalizationTo.ToString();
                return null;
            }
        }
        /// <summary>
        /// Keeps the collection's order, so wrappers line up with the entries of the rule. Every
        /// wrapper shares the given parent.
        /// </summary>
        internal static List<QCRuleEntry> GetQCRuleEntryList(RuleEntryCollection collection, QCChildBase parent)
        {
            var ruleEntryList = new List<QCRuleEntry>();
            foreach (RuleEntry entry in collection)
            {
                ruleEntryList.Add(new QCRuleEntry(entry, parent));
            }
            return ruleEntryList;
        }
        /// <summary>
        /// The defaults describe an attribute entry with cutting, padding, trimming and case change
        /// all off, ToPosition -1 and '.' as the padding character. For a Text entry only name is
        /// used and the other arguments are ignored. A type other than Text or Attribute returns
        /// null. Example: Attribute, "sn", cutValue true, fromPosition 0, toPosition 3 stores those
        /// settings and keeps the remaining defaults.
        /// </summary>
        internal static QCRuleEntry QCRuleEntryCreate(QCRuleEntryType type, string name, bool cutValue = false, int fromPosition = 0, int toPosition = -1, bool padRight = false, char paddingChar = '.', bool trim = false, bool changeCapitalization = false, QCCase capitalization = QCCase.Uppercase)
        {
            if (type == QCRuleEntryType.Text)
            {
                var entry = RuleEntryFactory.CreateTextRuleEntry();
                entry.AsTextRuleEntry.Value = name;
                return new QCRuleEntry(entry, null);
            }
            if (type == QCRuleEntryType.Attribute)
            {
                var entry = RuleEntryFactory.CreateAttributeRuleEntry();
                entry.AsAttributeRuleEntry.AttributeName = name;
                entry.AsAttributeRuleEntry.CutAttributeValue = cutValue;
                entry.AsAttributeRuleEntry.FromPosition = fromPosition;
                entry.AsAttributeRuleEntry.ToPosition = toPosition;
                entry.AsAttributeRuleEntry.PadRight = padRight;
                entry.AsAttributeRuleEntry.PaddingChar = paddingChar;
                entry.AsAttributeRuleEntry.TrimAttributeValue = trim;
                entry.AsAttributeRuleEntry.ChangeCapitalization = changeCapitalization;
                // Only Uppercase and Lowercase are mapped. Any other QCCase value leaves
                // ChangeCapitalizationTo as the factory set it.
                if (capitalization == QCCase.Uppercase)
                {
                    entry.AsAttributeRuleEntry.ChangeCapitalizationTo = Case.Uppercase;
                }
                if (capitalization == QCCase.Lowercase)
                {
                    entry.AsAttributeRuleEntry.ChangeCapitalizationTo = Case.Lowercase;
                }
                return new QCRuleEntry(entry, null);
            }
            return null;
        }
    }
}
