/*
 * Contract that builds TwitterSeoInfo in three ways: from an entity, a note and an actor; from an
 * entity, a note and a default image; or from text and a default image.
 */
using Common.SharedObject;
using Common.SharedObject.ESeries;
using Common.SharedObject.PersonBases;

namespace Common.Core.Files.Recorders
{
    public interface ITwitterSeoInfoProvider
    {
        TwitterSeoInfo GetInfo(IEntityPersonPhotos entity, EvaluatedItem note, Actor actor);
        TwitterSeoInfo GetInfo(IEntityPersonPhotos entity, EvaluatedItem note,string defaultImage);
        TwitterSeoInfo GetInfo(string text, string defaultImage);
    }
}
