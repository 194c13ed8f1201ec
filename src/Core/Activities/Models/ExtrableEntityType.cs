/*
 * Two enums with the same members in the same order, so their integer values match.
 */
namespace Common.Core.Activities.Models
{
    public enum ActivityEntityType { User, Movie, Series, Person, UserRanking, UserPost }
    public enum ExtrableEntityType { User, Movie, Series, Person,UserRanking, UserPost }
}
