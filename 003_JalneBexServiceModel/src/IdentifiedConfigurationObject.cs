using System;

namespace JalneBex.ServiceModel
{
    /// <summary>
    /// Base class for all configuration objects in a configuration model that possess a unique identifier.
    /// </summary>
    /// <remarks>
    /// Note that configuration model must not contain any reference cycles.
    /// Use parent-children and reference-value semantic of child and reference relationships.
    /// </remarks>
    public abstract class IdentifiedConfigurationObject<TypeOf> : ConfigurationObject<TypeOf>
        where TypeOf : IdentifiedConfigurationObject<TypeOf>, new()
    {
        /// <summary>
        /// Identifier of the configuration object.
        /// </summary>
        private Guid id;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifiedConfigurationObject{TypeOf}" /> class and sets its identifier to <see cref="Guid.NewGuid" />.
        /// </summary>
        public IdentifiedConfigurationObject()
            : this(Guid.NewGuid())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="IdentifiedConfigurationObject{TypeOf}" /> class using specified identifier.
        /// </summary>
        /// <param name="id">The object's identifier.</param>
        public IdentifiedConfigurationObject(Guid id)
        {
            this.id = id;
        }

        #endregion

        /// <summary>
        /// Gets an identifier of the configuration object.
        /// </summary>
        public Guid Id
        {
            get
            {
                return id;
            }

            // Protected, so only derived types, including their own deserialization code, can
            // reassign the identifier after construction.
            protected set
            {
                id = value;
            }
        }

        /// <summary>
        /// Returns a clone of the current configuration object with a new identifier.
        /// </summary>
        /// <param name="newId">The new identifier of the cloned object.</param>
        /// <returns>The cloned object.</returns>
        public TypeOf CloneWithNewId(Guid newId)
        {
            var result = Clone();
            // Set after cloning, so the copy never keeps whatever identifier Clone gave it. The
            // protected setter is reachable here because TypeOf is constrained to derive from this
            // class.
            result.Id = newId;

            return result;
        }

        /// <summary>
        /// Returns a clone of the current configuration object with a new identifier that equals <see cref="Guid.NewGuid"/>.
        /// </summary>
        /// <returns>The cloned object.</returns>
        public TypeOf CloneWithNewId()
        {
            // Each call yields a different identifier, so two clones of the same object never
            // share one.
            return CloneWithNewId(Guid.NewGuid());
        }
    }
}
