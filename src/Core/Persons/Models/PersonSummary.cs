/*
 * Serializable summary models for a person: a typed, labelled section holding counted labels,
 * where an item may be an award item that also carries an award summary type.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Common.Core.Persons.Builders;

namespace Common.Core.Persons.Models
{
    [DataContract]
    public class PersonSummary
    {
        /// <summary>
        /// Values starts empty so a new summary can be filled without a null check.
        /// </summary>
        public PersonSummary()
        {
            Values = new List<PersonSummaryItem>();
        }

        [DataMember]
        public PersonSummaryType Type { get; set; }

        [DataMember]
        public string Label { get; set; }      

        [DataMember]
        public List<PersonSummaryItem> Values { get; set; }
    }

    /// <summary>
    /// KnownType lets the serializer carry award items wherever a plain summary item is declared,
    /// as in the Values list.
    /// </summary>
    [DataContract]
    [KnownType(typeof(PersonAwarSummaryItem))]
    public class PersonSummaryItem
    {
        [DataMember]
        public int Count { get; set; }

        [DataMember]
        public string Label { get; set; }

    }

    [DataContract]
    public class PersonAwarSummaryItem : PersonSummaryItem
    {
        [DataMember]
        public AwardsSummaryType Type { get; set; }
    }
}
