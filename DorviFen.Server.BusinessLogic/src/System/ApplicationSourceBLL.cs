/*
 * Supplies the list of application sources and the source recorded for one candidate assignment.
 * GetAll builds six entries in memory from localized resource strings, with fixed ids 0 to 5.
 * GetById loads the assignment through PositionAssignedCandidateBLL. When the assignment carries a
 * source, GetById asks ApplicationSourceDAO for the display text.
 */
using System.Collections.Generic;
using System.Security.Permissions;
using DorviFen.Common.DTO.System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;
using Resources = DorviFen.Server.BusinessLogic.Resources;

namespace DorviFen.Server.BusinessLogic.System
{
    public class ApplicationSourceBLL : BLLBase, IApplicationSourceBLL
    {
        #region "Constructors"
        /// <summary>
        ///     Default constructor
        /// </summary>
        public ApplicationSourceBLL()
        {
            // No property mappings are registered; neither method maps sort fields or reads rows
            // through the base class.
            m_mapDictionaries = new List<Dictionary<string, string>>();
        }
        #endregion

        #region "Retrieve methods"

        /// <summary>
        ///     Retrieves a list of objects
        /// </summary>
        /// <returns>a list of ApplicationSourceDTO</returns>
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public List<ApplicationSourceDTO> GetAll()
        {
            IStatusDAO statusDAO = new StatusDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // Ids are fixed positions 0 to 5. GetById returns the candidate's stored
            // ApplicationSource number as Id, so a caller can match it against these entries.
            List<ApplicationSourceDTO> result = new List<ApplicationSourceDTO>();
            result.Add(new ApplicationSourceDTO() { Id = 0, Source = Resources.ApplicationSource.ByEmail });
            result.Add(new ApplicationSourceDTO() { Id = 1, Source = Resources.ApplicationSource.ByMail });
            result.Add(new ApplicationSourceDTO() { Id = 2, Source = Resources.ApplicationSource.ByFax });
            result.Add(new ApplicationSourceDTO() { Id = 3, Source = Resources.ApplicationSource.SmartCV });
            result.Add(new ApplicationSourceDTO() { Id = 4, Source = Resources.ApplicationSource.Consultant });
            result.Add(new ApplicationSourceDTO() { Id = 5, Source = Resources.ApplicationSource.iPhone });


            return result;
        }

        #endregion

        #region Retrieve Method
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public ApplicationSourceDTO GetById(int positionAssignedCandidateId)
        {
            // The parameter is an assignment id, not a source id; it is used both to load the
            // assignment and as the DAO lookup key.
            IPositionAssignedCandidateBLL positionAssignedCandidateBLL = new PositionAssignedCandidateBLL();
            var positionAssignedCandidate = positionAssignedCandidateBLL.GetById(positionAssignedCandidateId);
            ApplicationSourceDTO result = new ApplicationSourceDTO();
            if (positionAssignedCandidate.ApplicationSource != null)
            {
                IApplicationSourceDAO applicationSourceDAO = new ApplicationSourceDAO(CurrentUserIdentity.DatabaseInformation.ToString());
                // Three localized labels are passed along with the id. The DAO result is then cast
                // to string, so it must be a string or null.
                var applicationSourceList = applicationSourceDAO.GetById(positionAssignedCandidateId, Resources.ApplicationSource.ByEmail, Resources.ApplicationSource.ByMail, Resources.ApplicationSource.Consultant);
                string applicationSource = (string)applicationSourceList;
                // Id comes from the assignment's stored value, while Source comes from the DAO
                // lookup.
                result.Id = (int)positionAssignedCandidate.ApplicationSource;
                result.Source = applicationSource;
            }
            else
            {
                // An assignment without a source yields an invalid-id DTO with empty text, never
                // null.
                result.SetInvalidId();
                result.Source = string.Empty;
            }

            return result;
        }
        #endregion
    }
}
