/*
 * Fills in missing photos on the given persons from their stored profiles. Only non-null persons
 * that have an id but no photo are looked up, in one batch call with duplicate ids removed, and
 * each takes the profile photo when that profile has one. The persons are changed in place and
 * nothing is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Containers;
using Common.Providers.Persons;
using Common.SharedObject.PersonBases;
using Evrifen.Service.Utilities;
using Unity;

namespace Common.Core.Users.Suggestions.Movies.Builders
{
    /// <summary>
    /// Gives the persons without photo the photo of their profile
    /// </summary>
    public class PersonsPhotoFixer : IPersonsPhotoFixer
    {
        public void Fix(IEnumerable<PersonBase> persons)
        {
            if (persons == null)
            {
                throw new ArgumentNullException(nameof(persons));
            }

            var personsToFix = persons.Where(a => a != null && a.Photo.IsNullOrEmpty() && !a.Id.IsNullOrEmpty()).ToList();
            // Returning early skips the provider call when no person needs a photo.
            if (!personsToFix.Any())
            {
                return;
            }

            var profiles = UnityContainerCommon.GetContainer().Resolve<IPersonsProvider>()
                .GetPersonsByIds(personsToFix.Select(a => a.Id).Distinct().ToList());
            personsToFix.ForEach(person =>
            {
                var profile = profiles.FirstOrDefault(a => a.Id == person.Id);
                if (profile != null && !profile.Photo.IsNullOrEmpty())
                {
                    person.Photo = profile.Photo;
                }
            });
        }
    }
}
