/*
 * Holds database connection settings as a data contract: database name, data source, user id, the
 * password as clear text and as encrypted bytes, and an integrated-security setting. Each property
 * reads and writes its private field directly. EncryptedPassword is a public field with no
 * wrapping property.
 */
namespace JalneBex.ServiceModel.Internal
{
  using System.Runtime.Serialization;

  [DataContract]
	public class DbConfig
	{
    [DataMember]
    private string database;

    [DataMember]
    private string dataSource;

    [DataMember]
    private string userId;

    [DataMember]
    private string clearTextPassword;

    [DataMember]
    public byte[] EncryptedPassword;

    /// <summary>
    /// Stored as an int rather than a bool. No property or method here checks which values it may
    /// hold.
    /// </summary>
    [DataMember]
    private int integratedSecurity;

		public string Database
		{
			get
			{
				return this.database;
			}

			set
			{
				this.database = value;
			}
		}

		public string DataSource
		{
			get
			{
				return this.dataSource;
			}

			set
			{
				this.dataSource = value;
			}
		}

		public string UserId
		{
			get
			{
				return this.userId;
			}

			set
			{
				this.userId = value;
			}
		}

		public string ClearTextPassword
		{
			get
			{
				return this.clearTextPassword;
			}

			set
			{
				this.clearTextPassword = value;
			}
		}

		public int IntegratedSecurity
		{
			get
			{
				return this.integratedSecurity;
			}

			set
			{
				this.integratedSecurity = value;
			}
		}
	}
}
