/*
 * Pairs a comparison operator with a note, for serialization as a data contract.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public class NoteArgumentEnity
    {
        [DataMember]
        public NoteOperatorEnum Operator { get; set; }

        [DataMember]
        public double Note { get; set; }
    }
}
