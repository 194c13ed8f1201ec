/*
 * Read-only cinema basics: id, name, photo, link and release date.
 */
using System;

namespace Common.SharedObject.Cinemas
{
    public interface ICinemaBase
    {
        string Id { get; }
        string Name { get; }
        string Photo { get; }
        string Link { get; }
        DateTime ReleaseDate { get; }
    }
}
