/*
 * Holds one API login session as plain settable properties: a Guid token, the database, app key,
 * unique ID and user, an internal-app flag, and two timestamps, ValidTo and LastActivity.
 */
using System;

namespace DorviFen.Server.Service
{
   public class APILoginSession
   {
      public Guid Token { get; set; }
      public string Database { get; set; }
      public string AppKey { get; set; }
      public string UniqueID { get; set; }
      public string User { get; set; }
      public bool AppIsInternal { get; set; }
      public DateTime ValidTo { get; set; }
      public DateTime LastActivity { get; set; }

   }
}
