using System;

namespace JalneBex.ServiceModel
{
    /// <summary> Holds the settings required for the connection to SQL database/s </summary>
    public class QcSqlConfiguration
    {
        /// <summary>
        /// The server and the two database names are plain strings with no checks; null or empty
        /// values pass through unchanged.
        /// </summary>
        private String sqlServer;
        private String configurationDb;
        private String executionDb;

        /// <summary> Indicates the SQL server instance </summary>
        public String SqlServer
        {
            get
            {
                return this.sqlServer;
            }

            set
            {
                this.sqlServer = value;
            }
        }

        /// <summary> Indicates the SQL database containing the configuration settings </summary>
        public String ConfigurationDatabase
        {
            get
            {
                return this.configurationDb;
            }

            set
            {
                this.configurationDb = value;
            }
        }

        /// <summary> Indicates the SQL database containing the execution settings </summary>
        public String ExecutionDatabase
        {
            get
            {
                return this.executionDb;
            }

            set
            {
                this.executionDb = value;
            }
        }

        /// <summary>
        /// Created with the object and never replaced, so callers change credentials through this
        /// instance rather than by assigning a new one.
        /// </summary>
        private readonly QcSqlCredentials sqlCredentials = new QcSqlCredentials();

        /// <summary> Indicates the SQL credentials </summary>
        public QcSqlCredentials SqlCredentials
        {
            get
            {
                return this.sqlCredentials;
            }
        }
    }
}
