/*
 * Stores audit entries. Create turns a LogDTO into a positional array of column values and hands
 * it to LogDAO, which is opened with the current user's database information. The constructor
 * gives the base class short column names for each LogDTO property and a DTO-to-table map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Common.DTO.System;
using DorviFen.Server.DataAccess.System;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Exceptions;
using System.Security.Permissions;
using DorviFen.Common.DTO.Enums;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.BusinessLogic.Client.Interface;
using DorviFen.Common.DTO.Client;
using DorviFen.Server.BusinessLogic.Client;
using DorviFen.Server.BusinessLogic.Security.Interface;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Position;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Common.DTO.Contract;
using DorviFen.Server.BusinessLogic.Contract;
using DorviFen.Server.DataAccess.Contract;
using DorviFen.Server.DataAccess.Client.Interface;
using DorviFen.Server.DataAccess.Client;
using DorviFen.Server.DataAccess.Lightweight;

namespace DorviFen.Server.BusinessLogic.System
{
    public class LogBLL : BLLBase, ILogBLL    
	{
		#region Constructor
		
		/// <summary>
		/// Besides the two property maps, this constructor also sets the inherited table mapping,
		/// which the client service above does not do.
		/// </summary>
		public LogBLL()
		{
			m_mapDictionaries = new List<Dictionary<string, string>>();

			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnBasicMapping);

			m_tableMappingDictionary = DTOToTableMapping;
		}

        #endregion

        #region Members

		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
		{
			{ "Id", "trlID" },
		};

		/// <summary>
		/// Log properties mapped to their short column names, so sorting or filtering on "User"
		/// addresses TUSR.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnBasicMapping = new Dictionary<string, string>()
		{                                         
			{ "Date", "TD" },
			{ "Table", "TTB" },
			{ "AffectedID", "TRID" },
			{ "Type", "TT" },
			{ "User", "TUSR" },
			{ "IP", "TPC" },
			{ "Keywords", "TKW" },
			{ "Details", "TRD" },
			{ "HashD", "TH" },
			{ "HashS", "THH" }	
		};

		public static readonly Dictionary<string, string> DTOToTableMapping = new Dictionary<string, string>()
		{
			{ "UserDTO", "TRL" }
		};
        #endregion

        #region Methods

		#region ConvertDTOToRecord

		/// <summary>
		/// Builds the shared part of a log row. The values are passed by position, so their order,
		/// Date first and HashS last as listed, is the order LogDAO.Create receives. HashD is not
		/// among them.
		/// </summary>
		private List<Object> ConvertDTOToCommonRecord(LogDTO user)
		{
			return new List<Object>
            { 
                user.Date,
                user.Table,
                user.AffectedID,
				user.Type,
				user.User,
				user.IP,
				user.Keywords,
				user.Details,
				user.HashS
            };
		}

		/// <summary>
		/// Returns the common record as the object array that LogDAO.Create takes.
		/// </summary>
		private Object[] ConvertDTOToCreateRecord(LogDTO user)
		{
			List<Object> record = ConvertDTOToCommonRecord(user);

			return record.ToArray();
		}
		#endregion
		#region Create

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public void Create(LogDTO log)
		{
			// Unlike the client DAOs, this DAO is given only the database information, not the
			// user name.
			ILogDAO cmDao = new LogDAO(CurrentUserIdentity.DatabaseInformation.ToString());
			cmDao.Create(ConvertDTOToCreateRecord(log));
		}
		#endregion
        #endregion
    }
}
