/*
 * Holds a string value with two flags: whether it is currently encrypted and whether it must be
 * encrypted. The base Value setter always clears IsEncrypted, and otherwise only subclasses can
 * change the flags.
 */
namespace JalneBex.ServiceModel
{
    public class SecureValue
    {
        private string _value;
        private bool _isEncrypted;
        private bool _mustBeEncrypted;

        /// <summary>
        /// Leaves the value null and both flags false.
        /// </summary>
        public SecureValue()
        {
        }

        public SecureValue(string value, bool encrypt)
        {
            _value = value;
            _isEncrypted = false;
            _mustBeEncrypted = encrypt;
        }

        public virtual string Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // Any newly assigned text counts as plain, so code that checks IsEncrypted will
                // treat it as needing encryption again.
                _isEncrypted = false;
            }
        }

        public bool IsEncrypted
        {
            get { return _isEncrypted; }
            protected set
            {
                _isEncrypted = value;
            }
        }

        public bool MustBeEncrypted
        {
            get { return _mustBeEncrypted; }
            protected set { _mustBeEncrypted = value; }
        }
    }
}
