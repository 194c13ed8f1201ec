/*
 * Wraps a tag-movie question with a user's selection flag and degree.
 */
using System.Runtime.Serialization;

namespace Common.SharedObject.Questions
{
    [DataContract]
    public class UserQuestionOnTagMovies : QuestionOnTagMovies
    {
        /// <summary>
        /// Copies each public property of the parent's runtime type onto the same-named property
        /// here by reflection, sharing references such as Samples; parent must not be null.
        /// </summary>
        public UserQuestionOnTagMovies(QuestionOnTagMovies parent)
        {
            var parentProperties = parent.GetType().GetProperties();
            foreach (var parentProperty in parentProperties)
            {
                var property = GetType().GetProperty(parentProperty.Name);
                property?.SetValue(this, parentProperty.GetValue(parent));
            }
        }

        [DataMember]
        public bool Selected { get; set; }
        [DataMember]
        public double Degree { get; set; }
    }
}
