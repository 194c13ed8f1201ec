using System;
using System.Runtime.Serialization;
using AutoMapper;
using MongoDB.Bson;
using Common.Providers.Searches;
using Common.Updaters.Searches;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Search.Cache.Models
{
    /// <summary>
    /// Class that represent a Searched entity
    /// </summary>
    [DataContract]
    public   class SearchedEntity : SharedObject.Data
    {
        #region Public properties

        /// <summary>
        /// To manage the id of the entity
        /// </summary>
        [DataMember]
        public string EntityId { get; set; }

        /// <summary>
        /// To manage the name of the entity
        /// </summary>
        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// To manage the type of the entity
        /// </summary>
        [DataMember]
        public SearchedEntityType Type { get; set; }

        /// <summary>
        /// To manage the photo of the entity
        /// </summary>
        [DataMember]
        public string Photo { get; set; }


        /// <summary>
        /// To manage the pertinence of the entity
        /// </summary>
        [DataMember]
        public int Pertinence
        {
            // Overwritten on every Build of an already stored entity, so it follows the
            // searcheable's latest value.
            get;
            set;
        }

        /// <summary>
        /// To manage the description of the entity
        /// </summary>
        [DataMember]
        public string Description { get; set; }


        /// <summary>
        /// To manage the created date of the entity
        /// </summary>
        [DataMember]
        public DateTime CreatedDate { get; set; }

        #endregion
    }
}
