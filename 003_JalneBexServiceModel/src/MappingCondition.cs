/*
 * Holds one value-generation rule per connection of a parent linked-object-types pair and exposes
 * both through a single indexer keyed by connection id. The accessor checks the id against the
 * parent's Connection1Id, then Connection2Id, and reads or writes system1Rule or system2Rule to
 * match; any other id throws ArgumentOutOfRangeException.
 */
using System;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class MappingCondition
    {
        public interface IValueRuleAccessor
        {
            ValueGenerationRule this[Guid connectionId] { get; set; }
        }

        private class ValueRuleAccessor : IValueRuleAccessor
        {
            private readonly MappingCondition parent;

            public ValueRuleAccessor(MappingCondition parent)
            {
                this.parent = parent;
            }

            #region IValueRuleAccessor Members

            /// <summary>
            /// Connection1Id is tested first, so if both parent ids were equal, every read and
            /// write would go to system1Rule.
            /// </summary>
            public ValueGenerationRule this[Guid connectionId]
            {
                get
                {
                    if (parent.parent.Connection1Id.Equals(connectionId))
                    {
                        return parent.system1Rule;
                    }
                    else if (parent.parent.Connection2Id.Equals(connectionId))
                    {
                        return parent.system2Rule;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("connectionId");
                    }
                }
                set
                {
                    // Null is accepted and clears the rule; a non-null rule needs an InnerRule.
                    // This check runs before the id lookup, so a bad rule throws ArgumentException
                    // even for an unknown id.
                    if (value != null && value.InnerRule == null) throw new ArgumentException("invalid value rule", "value.InnerRule");
                    if (parent.parent.Connection1Id.Equals(connectionId))
                    {
                        parent.system1Rule = value;
                    }
                    else if (parent.parent.Connection2Id.Equals(connectionId))
                    {
                        parent.system2Rule = value;
                    }
                    else
                    {
                        throw new ArgumentOutOfRangeException("connectionId");
                    }
                }
            }

            #endregion IValueRuleAccessor Members
        }

        private Guid id;
        /// <summary>
        /// The linked pair whose two connection ids select which rule field the accessor uses.
        /// </summary>
        private readonly LinkedObjectTypesPair parent;
        private ValueGenerationRule system1Rule;
        private ValueGenerationRule system2Rule;
        private readonly IValueRuleAccessor valueRuleAccessor;

        /// <summary>
        /// Both rules start null and the id is a fresh Guid from Guid.NewGuid.
        /// </summary>
        public MappingCondition(LinkedObjectTypesPair parent)
            : this(parent, null, null)
        {
        }

        internal MappingCondition(LinkedObjectTypesPair parent, ValueGenerationRule system1Rule, ValueGenerationRule system2Rule)
            : this(parent, Guid.NewGuid(), system1Rule, system2Rule)
        {
        }

        internal MappingCondition(LinkedObjectTypesPair parent, Guid id, ValueGenerationRule system1Rule, ValueGenerationRule system2Rule)
        {
            this.parent = parent;
            this.id = id;
            // One accessor is created per condition and keeps a reference to it, so it always sees
            // the current rule fields.
            this.valueRuleAccessor = new ValueRuleAccessor(this);
            this.system1Rule = system1Rule;
            this.system2Rule = system2Rule;
        }

        public Guid Id
        {
            get { return id; }
            // The id can be replaced after construction by code in the same assembly.
            internal set { id = value; }
        }

        public IValueRuleAccessor ValueRule
        {
            get { return valueRuleAccessor; }
        }

        internal LinkedObjectTypesPair Parent
        {
            get { return parent; }
        }
    }
}
