/*
 * Passes a time string straight from the business layer to a data access object built for the
 * current user's database.
 */
using System.Linq.Expressions;

using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Server.DataAccess.System;

namespace DorviFen.Server.BusinessLogic.System
{
    public class MiscellaneousBLL : BLLBase, IMiscellaneousBLL
    {
        public void TestTimeout(string time)
        {
            // Throws before any data access when no UserContext identity is on the thread.
            IMiscellaneousDAO miscellaneousDAO = new MiscellaneousDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            miscellaneousDAO.TestTimeout(time);
        }
    }
}
