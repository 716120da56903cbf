/*
 * Builds a rule entry from command parameters. The Type parameter, compared with the Text and
 * Attribute names ignoring case, picks the factory overload, and the Name parameter supplies the
 * entry's name.
 */
using JalneBex.ManagementShell.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;
using JalneBex.UnifiedConnectorModel;
using System;
using System.Management.Automation;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    class RuleEntryManager : BaseManager
    {
        public RuleEntryManager(object connection, IParameterCollection parameteCollection) :
            base(connection, parameteCollection) { }

        public QCRuleEntry NewRuleEntry()
        {
            // A missing Name or Type returns null, while a Type matching neither name throws
            // below.
            if (Parametes.Get(ParameterId.Name).IsEmpty){ return null; }
            if (Parametes.Get(ParameterId.Type).IsEmpty) { return null; }
            if (Parametes.Get(ParameterId.Type).Value.ToString().ToLower() == QCRuleEntryType.Text.ToString().ToLower())
            {
                return QCRuleEntry.QCRuleEntryCreate(QCRuleEntryType.Text, Parametes.Get(ParameterId.Name).Value.ToString());
            }
            else if (Parametes.Get(ParameterId.Type).Value.ToString().ToLower() == QCRuleEntryType.Attribute.ToString().ToLower())
            {
                // Absent settings take defaults: CutValue false, FromPosition 0, ToPosition -1,
                // PadRight false, PaddingChar '.', Trim false and ChangeCapitalization false. The
                // casts unbox, so supplied values must already be bool, int or char.
                // Capitalization becomes (QCCase)1 when its text equals the Lowercase name
                // ignoring case, and (QCCase)0 otherwise or when absent.
                return QCRuleEntry.QCRuleEntryCreate(QCRuleEntryType.Attribute, Parametes.Get(ParameterId.Name).Value.ToString(),
                    !Parametes.Get(ParameterId.CutValue).IsEmpty ? (bool)Parametes.Get(ParameterId.CutValue).Value : false,
                    !Parametes.Get(ParameterId.FromPosition).IsEmpty ? (int)Parametes.Get(ParameterId.FromPosition).Value : 0,
                    !Parametes.Get(ParameterId.ToPosition).IsEmpty ? (int)Parametes.Get(ParameterId.ToPosition).Value : -1,
                    !Parametes.Get(ParameterId.PadRight).IsEmpty ? (bool)Parametes.Get(ParameterId.PadRight).Value : false,
                    !Parametes.Get(ParameterId.PaddingChar).IsEmpty ? (char)Parametes.Get(ParameterId.PaddingChar).Value : '.',
                    !Parametes.Get(ParameterId.Trim).IsEmpty ? (bool)Parametes.Get(ParameterId.Trim).Value : false,
                    !Parametes.Get(ParameterId.ChangeCapitalization).IsEmpty ? (bool)Parametes.Get(ParameterId.ChangeCapitalization).Value : false,
                    (QCCase)(!Parametes.Get(ParameterId.Capitalization).IsEmpty ? Parametes.Get(ParameterId.Capitalization).Value.ToString().ToLower() == QCCase.Lowercase.ToString().ToLower() ? 1 : 0 : 0));
            }
            throw new Exception("Type not found.");
        }
    }
}
