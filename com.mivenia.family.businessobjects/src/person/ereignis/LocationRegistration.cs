/*
 * Replaces the static location delegates on PersonEvent, which all events share. ForUnitTest keeps
 * created locations in the caller's dictionary and looks them up there. Reset installs stubs that
 * create Guid.Empty and find nothing. Each setting stays until the other method is called.
 */
using System;
using System.Collections.Generic;
using com.mivenia.family.businessobjects.location;

namespace com.mivenia.family.businessobjects.person.ereignis
{
  public static class LocationRegistration
  {
    public static void ForUnitTest(IDictionary<Guid, Location> register)
    {
      PersonEvent.CreateLocation = s =>
                                           {
                                             Location loc = Location.FromUser(s);
                                             register[loc.Id] = loc;
                                             return loc.Id;
                                           };
      // An id missing from the dictionary makes the indexer throw KeyNotFoundException.
      PersonEvent.GetLocation = guid => register[guid];
    }

    public static void Reset()
    {
      PersonEvent.CreateLocation = l => Guid.Empty;
      PersonEvent.GetLocation = id => null;
    }
  }
}
