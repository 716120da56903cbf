using System;

namespace JalneBex.ServiceModel
{
    /// <summary> Represents the parameters of the connection to SQL DB </summary>
    public class QcSqlCredentials
    {
        /// <summary>
        /// Defaults to true in the constructor, so login and password are unused until this is
        /// switched off.
        /// </summary>
        private Boolean useWindowsAuth;
        private String login;
        private String password;

        /// <summary> Indicates whether to use windows authentication </summary>
        public Boolean UseWindowsAuthentication
        {
            get
            {
                return this.useWindowsAuth;
            }

            set
            {
                this.useWindowsAuth = value;
            }
        }

        /// <summary> Indicates the user name used to connect to SQL Server. </summary>
        public String SqlUserName
        {
            get
            {
                return this.login;
            }

            set
            {
                this.login = value;
            }
        }

        /// <summary> Indicates the password used to connect to SQL Server. Is ignored if UseWindowsAuthentication is set to true </summary>
        public String SqlUserPassword
        {
            // The getter is internal so callers of this library can set the password but cannot
            // read it back.
            internal get
            {
                return this.password;
            }

            set
            {
                this.password = value;
            }
        }

        /// <summary> Initializes instance. Connect with AD authentication by default. </summary>
        public QcSqlCredentials()
        {
            this.useWindowsAuth = true;
        }
    }
}
