namespace JalneBex.ServiceModel
{
    /// <summary>
    /// The account flags that a provisioning step sets on the accounts it creates. All are off by
    /// default.
    /// </summary>
    public class AccountControlOptions
    {
        public bool AccountIsDisabled { get; set; }

        public bool CannotChangePassword { get; set; }

        public bool ChangePasswordAtNextLogon { get; set; }

        public bool PasswordNeverExpires { get; set; }
    }
}
