/*
 * Fifteen DataContract values, General through Emotion, taken by the Note methods of
 * IMovieCategoryNoter and IEpisodeCategoryHandler.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject
{
    [DataContract]
    public enum EvaluateElementType
    {
        /// <summary>
        /// Numbers are implicit, so General is 0 and Emotion is 14, and inserting a member shifts
        /// the number of every later member.
        /// </summary>
        [EnumMember]
        General,
        [EnumMember]
        Scenario,
        [EnumMember]
        ActionEffect,
        [EnumMember]
        SpecialEffects,
        [EnumMember]
        ActorGames,
        [EnumMember]
        Comedy,
        [EnumMember]
        Thriller,
        [EnumMember]
        Animation,
        [EnumMember]
        Horror,
        [EnumMember]
        Romance,
        [EnumMember]
        LoveTriangle,
        [EnumMember]
        Drug,
        [EnumMember]
        Dialogue,
        [EnumMember]
        Sad,
        [EnumMember]
        Emotion
    }
}
