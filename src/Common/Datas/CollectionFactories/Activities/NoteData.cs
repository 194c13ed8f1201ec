/*
 * Note activity on a movie holding a note Guid and the movie id.
 */
using System;
using System.Runtime.Serialization;
using Common.Core.Activities.Models;

namespace Common.Datas.CollectionFactories.Activities
{
	/// <summary>
	/// It declares no constructor, so it gets the implicit parameterless one and never assigns Type
	/// itself.
	/// </summary>
	[DataContract]
	public class NoteData : ActivityData, IExtrableMovie
	{
		[DataMember]
		public Guid NoteId { get; set; }

		[DataMember]
		public string MovieId { get; set; }
	}
}
