using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    /// <summary>
    /// The movies compiled to be suggested to a user; they are compiled again once a day at most
    /// </summary>
    [Serializable]
    [DataContract]
    public class MoviesToSuggest : IMoviesToSuggest
    {
        public MoviesToSuggest()
        {
            Items = new List<MoviesToSuggestItem>();
        }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public List<MoviesToSuggestItem> Items { get; set; }

        [DataMember]
        public DateTime? CompileDate { get; set; }

        public bool ToCompute()
        {
            return !CompileDate.HasValue || CompileDate.Value.Date < DateTime.Today;
        }

        public void LockCompile()
        {
            CompileDate = DateTime.Now;
        }
    }
}
