/*
 * Holds the ordered conditions of one mapping rule, keyed by condition Id, plus a container
 * collection and a filter for each of its parent type pair's two connections. Both per-connection
 * maps are filled in the constructor from the parent's connection ids at that moment, so those ids
 * must already be final when a rule is created. Conditions can be reordered by index or by
 * instance. Validation rejects a condition unless it belongs to the same parent and has a value
 * rule for both connections.
 */
using System;
using System.Collections.Generic;
using JalneBex.ServiceModel.Internal;

namespace JalneBex.ServiceModel
{
    public class MappingRule : ConfigurationObjectsKeyedCollection<Guid, MappingCondition>
    {
		private Guid id;

		private readonly LinkedObjectTypesPair parent;

		public MappingRule(LinkedObjectTypesPair parent)
			: this(parent, Guid.NewGuid())
		{
		}

        /// <summary>
        /// Field initializers run before the constructor body, so both dictionaries exist when the
        /// constructor seeds them.
        /// </summary>
        private ContainersAccessor _containers = new ContainersAccessor();
        private FilterAccessor _filters = new FilterAccessor();

    	internal MappingRule(LinkedObjectTypesPair parent, Guid id)
			: base(condition => condition.Id)
		{
            this.parent = parent;
            this.id = id;

            this._containers[parent.Connection1Id] = new ContainerNodeCollection();
            this._containers[parent.Connection2Id] = new ContainerNodeCollection();
            this._filters[parent.Connection1Id] = new Filter();
            this._filters[parent.Connection2Id] = new Filter();
		}

		public Guid Id
		{
			get { return id; }
            internal set { id = value; }
		}

        public IContainersAccessor Containers
		{
			get { return _containers; }
		}

        public IFilterAccessor Filter
        {
            get { return _filters; }
        }

		/// <summary>
		/// The condition is removed first and then inserted, so newIndex counts positions after the
		/// removal. With [a, b, c], MoveCondition(0, 2) removes a to give [b, c], then inserts it
		/// to give [b, c, a].
		/// </summary>
		public void MoveCondition(int oldIndex, int newIndex)
		{
			MappingCondition condition = this[oldIndex];
			base.RemoveItem(oldIndex);
			
			base.InsertItem(newIndex, condition);
		}
    
		public void MoveConditionDown(int index)
		{
			MoveConditionUpDown(index, true);
		}

		public void MoveConditionUp(int index)
		{
			MoveConditionUpDown(index, false);
		}

		/// <summary>
		/// Swaps the condition with its neighbour through the indexer, so index + 1 (down) or index
		/// - 1 (up) must be a valid position. With [a, b, c], MoveConditionDown(1) gives [a, c, b].
		/// </summary>
		private void MoveConditionUpDown(int index, bool toMoveDown)
		{
			int moveVector = toMoveDown ? +1 : -1;
			MappingCondition middle = this[index + moveVector];
			this[index + moveVector] = this[index];
			this[index] = middle;
		}

		private void MoveConditionUpDown(MappingCondition condition, bool toMoveDown)
		{
			MoveConditionUpDown(IndexOf(condition), toMoveDown);
		}

		public void MoveConditionDown(MappingCondition condition)
		{
			MoveConditionUpDown(condition, true);
		}

		public void MoveConditionUp(MappingCondition condition)
		{
			MoveConditionUpDown(condition, false);
		}

		/// <summary>
		/// A condition created for another type pair, or one missing a value rule on either
		/// connection, is refused with ArgumentException.
		/// </summary>
		protected override void ValidateItem(MappingCondition item)
		{
			base.ValidateItem(item);
            
			if (!ReferenceEquals(parent, item.Parent))
				throw new ArgumentException("invalid mapping condition", "item.Parent");
    
			if (item.ValueRule[parent.Connection1Id] == null)
				throw new ArgumentException("invalid mapping condition", "item.system1Rule");
    
			if (item.ValueRule[parent.Connection2Id] == null)
				throw new ArgumentException("invalid mapping condition", "item.system2Rule");
		}

		internal LinkedObjectTypesPair Parent
		{
			get { return parent; }
		}

        #region ContainersAccessor

        private class ContainersAccessor : IContainersAccessor
        {
            /// <summary>
            /// The getter throws ArgumentOutOfRangeException for any id not stored. The setter
            /// replaces an existing entry, so assigning one of the parent's connection ids swaps
            /// that side's collection.
            /// </summary>
            public ContainerNodeCollection this[Guid connectionId]
            {
                get
                {
                    if(_containers.ContainsKey(connectionId))
                    {
                        return _containers[connectionId];
                    }
                    throw new ArgumentOutOfRangeException("connectionId");
                }
                set
                {
                    if (_containers.ContainsKey(connectionId))
                    {
                        _containers.Remove(connectionId);
                    }
                    _containers.Add(connectionId, value);
                }
            }

            private Dictionary<Guid, ContainerNodeCollection> _containers = new Dictionary<Guid, ContainerNodeCollection>();
        }

        #endregion

        #region FilterAccessor

        private class FilterAccessor : IFilterAccessor
        {
            public Filter this[Guid connectionId]
            {
                get
                {
                    if(_filters.ContainsKey(connectionId))
                    {
                        return _filters[connectionId];
                    }
                    throw new ArgumentOutOfRangeException("connectionId");
                }
                set
                {
                    if (_filters.ContainsKey(connectionId))
                    {
                        _filters.Remove(connectionId);
                    }
                    _filters.Add(connectionId, value);
                }
            }

            private Dictionary<Guid, Filter> _filters = new Dictionary<Guid, Filter>();
        }

        #endregion

        #region Fancy accessor interfaces

        public interface IContainersAccessor
        {
            ContainerNodeCollection this[Guid connectionId] { get; set; }
        }

        public interface IFilterAccessor
        {
            Filter this[Guid connectionId] { get; set; }
        }
        #endregion
    }
}
