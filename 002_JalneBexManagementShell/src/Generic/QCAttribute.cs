/*
 * Wraps a QcAttribute for shell output, exposing its name, type text, values and encryption flags.
 * GetPrintString formats sets of attributes into aligned name = value text, using ConverToString
 * so that 16-byte binary values appear in Guid form.
 */
using JalneBex.UnifiedConnectorModel;
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace JalneBex.ManagementShell.Generic
{
    public class QCAttribute : QCBase
    {
        private readonly QcAttribute source;

        internal QCAttribute(QcAttribute source) : base(source)
        {
            this.source = source;
        }

        public string Name => source.Name;

        public string Type => source.Type.ToString();

        /// <summary>
        /// Copies the source values into a new array on every read, so each caller gets a snapshot
        /// and every read repeats the copy.
        /// </summary>
        public object[] Values
        {
            get
            {
                List<object> result = new List<object>();
                using (IEnumerator<object> enumerator = source.Values.GetEnumerator())
                    while (enumerator.MoveNext())
                    {
                        result.Add(enumerator.Current);
                    }
                return result.ToArray();
            }
        }

        public bool Encrypted => source.Encrypted;

        public bool Secure => source.Secure;

        public byte[][] EncryptedValues => source.EncryptedValues;

        /// <summary>
        /// A byte array of exactly 16 bytes is shown in Guid form. Any other length makes the Guid
        /// constructor throw; that exception is swallowed and the item falls back to ToString. A
        /// null item throws NullReferenceException.
        /// </summary>
        public string ConverToString(object item)
        {
            if (item is byte[])
            {
                try
                {
                    Guid guid = new Guid(item as byte[]);
                    return guid.ToString();
                }
                catch
                {
                }
            }
            return item.ToString();
        }

        /// <summary>
        /// Returns an empty string for a null array. Each attribute's name is padded to n and
        /// followed by " = ", with its first value on that line. Later values go on their own
        /// lines, left-padded to n + 3 so they line up under the first. For n = 6, a second value
        /// "b" becomes nine spaces then "b", matching the six padded name characters plus the three
        /// of " = ".
        /// </summary>
        public static string GetPrintString(QCAttribute[] attributes, int n)
        {
            string result = string.Empty;
            if (attributes != null)
            {
                foreach (QCAttribute attribute in attributes)
                {
                    result += attribute.Name.PadRight(n) + " = ";
                    // An attribute with no values still gets its line, which ends right after " =
                    // ".
                    if (attribute.Values.Length == 0)
                    {
                        result += "\r\n";
                    }
                    else
                    {
                        int i = 1;
                        foreach (object value in attribute.Values)
                        {
                            string str = attribute.ConverToString(value);
                            if (i != 1)
                            {
                                result += str.PadLeft(str.Length + n + 3) + "\r\n";
                            }
                            else
                            {
                                result += str + "\r\n";
                            }
                            i++;
                        }
                    }
                }
            }
            return result;
        }
    }
}
