using System;
using System.Collections.Generic;
using JalneBex.ManagementShell.Interfaces;
using JalneBex.ServiceModel;

namespace JalneBex.ManagementShell.Commandlets.BusinessLogic
{
    /// <summary>
    /// The base of the managers: the connection a cmdlet opened, with its service, and the
    /// parameters the cmdlet collected.
    /// </summary>
    internal abstract class BaseManager
    {
        private readonly ConnectionEntry connection;
        private readonly IParameterCollection parametes;

        protected BaseManager(object connection, IParameterCollection parameteCollection)
        {
            this.connection = (ConnectionEntry)connection;
            this.parametes = parameteCollection;
        }

        protected QcService Service
        {
            get { return connection.Service; }
        }

        protected IParameterCollection Parametes
        {
            get { return parametes; }
        }

        /// <summary>
        /// Adds a found item to the list, creating the list on the first one; a null item, or one
        /// that equals an item already there, is not added.
        /// </summary>
        protected static void AddToList<T>(ref List<T> list, T item, Func<T, T, bool> equals) where T : class
        {
            if (item == null)
            {
                return;
            }
            if (list == null)
            {
                list = new List<T>();
            }
            foreach (T existing in list)
            {
                if (equals(existing, item))
                {
                    return;
                }
            }
            list.Add(item);
        }
    }
}
