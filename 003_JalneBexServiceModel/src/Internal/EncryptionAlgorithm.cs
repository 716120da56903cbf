/*
 * Data contract carrying an algorithm type and its key, block and feedback sizes for data-contract
 * serialization.
 */
using System.Runtime.Serialization;

namespace JalneBex.ServiceModel.Internal
{
    [DataContract]
    public class EncryptionAlgorithm
    {
        [DataMember]
        public AlgorithmTypes AlgorithmType;
        [DataMember]
        public int KeySize;
        [DataMember]
        public int BlockSize;
        [DataMember]
        public int FeedbackSize;
    }
}
