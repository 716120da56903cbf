/*
 * Public wrapper around an internal password synchronization rule. Each property reads or writes
 * straight through to the wrapped rule, and SaveConfiguration persists it through the service
 * client. On a save where the rule has no object types pair yet, it first finds or creates the
 * linked connections pair and object types pair that match the rule's connections and object
 * types. It saves the connections pair when a new object types pair was needed, then records both
 * pair ids on the rule. Set SourceConnectionId, TargetConnectionId and both object types before
 * that first save, because the pair lookup uses them.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class QcPasswordSynchronizationRule : IQcPasswordSynchronizationRule
    {
#region Private fields

        /// <summary>
        /// Supplies the service client that SaveConfiguration uses for every lookup and save.
        /// </summary>
        private readonly QcService _qcService;
        /// <summary>
        /// Holds all rule state; there is no local copy, so property changes land here and are
        /// persisted by SaveConfiguration.
        /// </summary>
        private readonly PasswordSynchronizationRule _passwordSynchronizationRule;
        #endregion

        #region ctor

       /// <summary>
       /// Leaves both fields null, so only instances built by the internal constructor can use the
       /// members below.
       /// </summary>
       public QcPasswordSynchronizationRule()
       {
       }

        internal QcPasswordSynchronizationRule(QcService qcService, PasswordSynchronizationRule passwordSynchronizationRule)
        {
            _qcService = qcService;
            _passwordSynchronizationRule = passwordSynchronizationRule;
        }

        #endregion

        #region IQcPasswordSynchronizationRule Members

        /// <inheritdoc/>
        public Guid Id
        {
            get { return _passwordSynchronizationRule.Id; }
        }
        /// <inheritdoc/>
        public Guid SourceConnectionId
        {
            get
            {
                return _passwordSynchronizationRule.SourceConnectionId;
            }
            set
            {
                _passwordSynchronizationRule.SourceConnectionId = value;
            }
        }

        /// <inheritdoc/>
        public Guid TargetConnectionId
        {
            get
            {
                return _passwordSynchronizationRule.TargetConnectionId;
            }
            
            set
            {
                _passwordSynchronizationRule.TargetConnectionId = value;
            }
        }

        /// <inheritdoc/>
        public string SourceObjectType
        {
            get
            {
                return _passwordSynchronizationRule.SourceObjectType;
            }
            set
            {
                _passwordSynchronizationRule.SourceObjectType = value;
            }
        }

        /// <inheritdoc/>
        public string TargetObjectType
        {
            get
            {
                return _passwordSynchronizationRule.TargetObjectType;
            }
            set
            {
                _passwordSynchronizationRule.TargetObjectType = value;
            }
        }

        /// <inheritdoc/>
        public ExtensionCommand PasswordTransformationExtension
        {
            get
            {
                return _passwordSynchronizationRule.PasswordTransformationExtension;
            }
            set
            {
                _passwordSynchronizationRule.PasswordTransformationExtension = value;
            }
        }

        /// <inheritdoc/>
        public int RetryCount
        {
            get
            {
                return _passwordSynchronizationRule.RetryCount;
            }
            set
            {
                _passwordSynchronizationRule.RetryCount = value;
            }
        }

        /// <inheritdoc/>
        public AttributeGenerationRuleCollection AttributeRules
        {
            get
            {
                return _passwordSynchronizationRule.AttributeRules;
            }
        }

        /// <inheritdoc/>
        public void SaveConfiguration()
        {
            // An empty LinkedObjectTypesPairId marks a rule not yet tied to a pair; once the ids
            // are set below, later saves skip straight to saving the rule.
            if (_passwordSynchronizationRule.LinkedObjectTypesPairId == Guid.Empty)
            {
                bool pairNotExist;
                // Fetches all existing pairs so that a pair matching these connections can be
                // reused rather than duplicated.
                LinkedConnectionsPair[] linkedConnectionsPairs = _qcService.QcServiceClient.EnumerateLinkedConnectionsPairs();
                // Returns the matching connections pair or a new one; its pairNotExist result is
                // overwritten by the next call before being read.
                LinkedConnectionsPair linkedConnectionsPair = LinkedConnectionsPairUtils.GetExistingOrCreateNewItem(linkedConnectionsPairs,
                                                                                                                   SourceConnectionId,
                                                                                                                   TargetConnectionId,
                                                                                                                   out pairNotExist);
                // Finds or adds the object types pair inside the connections pair, so pairNotExist
                // now reflects only this second lookup.
                LinkedObjectTypesPair linkedObjectTypesPair = linkedConnectionsPair.LinkedObjectTypePairs.GetExistingOrCreateNewItem(SourceConnectionId,
                                                                                                                                     TargetConnectionId,
                                                                                                                                     SourceObjectType,
                                                                                                                                     TargetObjectType,
                                                                                                                                     out pairNotExist);
                // The connections pair, which now contains the new object types pair, is saved
                // only when that object types pair had to be created.
                if (pairNotExist)
                {
                    _qcService.QcServiceClient.SaveLinkedConnectionsPair(linkedConnectionsPair);
                }
                // Both ids are set together from the object types pair, which keeps the empty-id
                // check above meaningful on later saves.
                _passwordSynchronizationRule.LinkedConnectionsPairId = linkedObjectTypesPair.LinkedConnectionsPairId;
                _passwordSynchronizationRule.LinkedObjectTypesPairId = linkedObjectTypesPair.Id;
            }
            // The rule itself is saved on every call, whether or not pairs were resolved above.
            _qcService.QcServiceClient.SavePasswordSynchronizationRule(_passwordSynchronizationRule);
        }
        #endregion
    }
}
