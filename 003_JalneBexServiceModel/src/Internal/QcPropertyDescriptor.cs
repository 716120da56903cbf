/*
 * Describes a property of an entry by name and by the source its value comes from, as a
 * serializable data contract. Each subclass fixes the source in its constructor, and a few change
 * the display name or searchability. Two descriptors are equal when their sources match and their
 * names match ignoring case. The KnownType list lets the data contract serializer accept the
 * listed subclasses wherever the base type is declared.
 */
using System;
using System.ServiceModel;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
	[DataContract]
	[KnownType(typeof(QcAttributePropertyDescriptor))]
	[KnownType(typeof(QcPropertyPropertyDescriptor))]
	[KnownType(typeof(QcCustomPropertyDescriptor))]
	[KnownType(typeof(QcImagePropertyDescriptor))]
	[KnownType(typeof(MultiplePropertyDescriptor))]
	public abstract class QcPropertyDescriptor : IEquatable<QcPropertyDescriptor>
	{
		[DataMember]
		private string propertyName;
		[DataMember]
		private QcPropertySource propertySource;
		/// <summary>
		/// The initializer runs only when an object is constructed; a deserialized descriptor takes
		/// its value from the incoming data.
		/// </summary>
		[DataMember]
		private bool isSearchable = true;

		public QcPropertyDescriptor(string propertyName, QcPropertySource propertySource)
		{
			this.propertyName = propertyName;
			this.propertySource = propertySource;
		}

		public string PropertyName 
		{
			get { return propertyName; }
			set{propertyName = value;}
		}

		public virtual string PropertyDisplayName
		{
			get { return PropertyName; }
		}

		public QcPropertySource PropertySource
		{
			get { return propertySource; }
            set{ propertySource = value; }
		}
		
		public bool IsSearchable
		{
			get { return isSearchable; }
			set{ isSearchable = value; }
		}

		/// <summary>
		/// Example: ("Name", Attribute) equals ("NAME", Attribute) but not ("Name", Property),
		/// since the source must match exactly.
		/// </summary>
		public bool Equals(QcPropertyDescriptor other)
		{
			if (ReferenceEquals(this, other))
			{
				return true;
			}
			if (ReferenceEquals(other, null))
			{
				return false;
			}
			return propertySource == other.propertySource && String.Equals(propertyName, other.propertyName, StringComparison.OrdinalIgnoreCase);
		}

		public override int GetHashCode()
	    {
	        // Uses a case-insensitive string hash to match Equals; a null propertyName hashes to 0.
	        return propertyName == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(propertyName);
	    }
	}

	[DataContract]
	public class QcAttributePropertyDescriptor : QcPropertyDescriptor
	{
		public QcAttributePropertyDescriptor(string attributeName)
			: base(attributeName, QcPropertySource.Attribute)
		{}
	}

	[DataContract]
	public class QcPropertyPropertyDescriptor : QcPropertyDescriptor
	{
		public QcPropertyPropertyDescriptor(string propertyName)
			: base(propertyName, QcPropertySource.Property)
		{ }
	}

	[DataContract]
	public class QcNestedOperationsPropertyDescriptor : QcPropertyDescriptor
	{
		[DataMember]
		private readonly string displayName;

		/// <summary>
		/// The cookie becomes PropertyName, so equality and hashing use the cookie, while
		/// displayName is only shown.
		/// </summary>
		public QcNestedOperationsPropertyDescriptor(string cookie, string displayName)
			: base(cookie, QcPropertySource.NestedOperations)
		{
			this.displayName = displayName;
		}

		/// <summary>
		/// Returns the stored display name instead of the cookie held in PropertyName.
		/// </summary>
		public override string PropertyDisplayName
		{
			get { return displayName; }
		}
	}

	[DataContract]
	public class QcParentObjectPropertyDescriptor : QcPropertyDescriptor
	{
		public QcParentObjectPropertyDescriptor(string propertyName)
			: base(propertyName, QcPropertySource.ParentObject)
		{ }
	}

	[DataContract]
	public class QcCustomPropertyDescriptor : QcPropertyDescriptor
	{
		public QcCustomPropertyDescriptor(string propertyName)
			: base(propertyName, QcPropertySource.CustomProperty)
		{ }
	}

	[DataContract]
	public class QcImagePropertyDescriptor : QcPropertyDescriptor
	{
		/// <summary>
		/// Image values are marked not searchable, unlike the base default of true.
		/// </summary>
		public QcImagePropertyDescriptor(string propertyName)
			: base(propertyName, QcPropertySource.Image)
		{ IsSearchable = false; }
	}

	[DataContract]
	public class MultiplePropertyDescriptor : QcPropertyDescriptor
	{
		/// <summary>
		/// Without DataMember these two fields are not part of the data contract, so only the base
		/// members are serialized.
		/// </summary>
		private string _format;
		private IList<QcPropertyDescriptor> _innerDescriptors = new List<QcPropertyDescriptor>();

        public MultiplePropertyDescriptor(string propertyName, IList<QcPropertyDescriptor> innerDescriptors, string format)
            : base(propertyName, QcPropertySource.Multiple)
        {
            // This replaces the empty list from the initializer, so a null argument leaves
            // InnerDescriptors null.
            _innerDescriptors = innerDescriptors;
            _format = format;
			IsSearchable = true;
        }

		public IList<QcPropertyDescriptor> InnerDescriptors
		{
			get { return _innerDescriptors; }
		}

		public string Format
		{
			get { return _format; }
		}
	}
}
