/*
 * Reads definitions of user-defined fields: column name and type with min and max, field and label
 * position and size, default value, linked system list and owning tab. Each method opens a
 * UserDefinedFieldDAO on the current user's database. It reads the result into UserDefinedFieldDTO
 * objects with int as the key type and disposes the reader. None of these methods has a
 * PrincipalPermission attribute or a functional-right check.
 */
using System.Collections.Generic;
using System.Data;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Universal
{
	/// <summary>
	///     Implements the UserDefinedFieldBLL class
	/// </summary>
	public class UserDefinedFieldBLL : BLLBase, IUserDefinedFieldBLL
	{

		#region "Constructors"

		/// <summary>
		///     Default constructor
		/// </summary>
		public UserDefinedFieldBLL()
		{
			m_mapDictionaries = new List<Dictionary<string, string>>();
			m_mapDictionaries.Add(PropertyToColumnBaseMapping);
			m_mapDictionaries.Add(PropertyToColumnMapping);
		}

		#endregion

		#region "Static/Const & declares"

		public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>() {
			{ "Id", "ID"}
		};

		/// <summary>
		/// Several names differ from their columns, for example ColumnXYLeft to COL_LEFT and
		/// ColumnLabelWidth to COL_LABELW, so this table is where each property's column is found.
		/// </summary>
		public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>() {
			{ "ColumnIndex", "COL_INDEX"},
			{ "ColumnName", "COL_NAME"},
			{ "ColumnDisplayName", "COL_DISPLAYNAME"},
			{ "ColumnType", "COL_TYPE"},
			{ "ColumnTypeMin", "COL_TYPE_MIN"},
			{ "ColumnTypeMax", "COL_TYPE_MAX"},
			{ "ColumnXYLeft", "COL_LEFT" },
			{ "ColumnXYTop", "COL_TOP" },
			{ "ColumnWidth", "COL_WIDTH" },
			{ "ColumnHeight", "COL_HEIGHT" },
			{ "ColumnDefaultValue", "COL_DEFAULT_VALUE" },
			{ "ColumnLabelXYLeft", "COL_LABELX" },
			{ "ColumnLabelXYTop", "COL_LABELY" },
			{ "ColumnLabelWidth", "COL_LABELW" },
			{ "ColumnLabelHeight", "COL_LABELH" },
			{ "ColumnSysList", "COL_SYSLIST" },
			{ "TabId", "TAB_ID"}
		};
		#endregion

		#region "Retrieve methods"
	
		/// <summary>
		/// Retrieves a list of objects
		/// </summary>
		/// <param name="tabId">tabId</param>
		/// <returns>a list of UserDefinedFieldDTO</returns>
		public List<UserDefinedFieldDTO> GetAllByTabId(int tabId)
		{
			IUserDefinedFieldDAO userDefinedFieldDAO = new UserDefinedFieldDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			List<UserDefinedFieldDTO> result;
			using (IDataReader schema = userDefinedFieldDAO.GetAllByTabId(tabId))
			{
				// Returns every field of one tab as a list.
				result = ReadDTOList<UserDefinedFieldDTO, int>(schema);
			}
			return result;
		}

		#endregion

		#region "Retrieve methods"

		/// <summary>
		/// Retrieves an object UserDefinedFieldDTO
		/// </summary>
		/// <param name="tabId">natural key</param>
		/// <param name="columnIndex">natural key</param>
		/// <returns>UserDefinedFieldDTO</returns>
		public UserDefinedFieldDTO GetByIndex(int tabId, int columnIndex)
		{
			IUserDefinedFieldDAO userDefinedFieldDAO = new UserDefinedFieldDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			// A field is identified by its tab and column index together. ReadDTO builds one DTO,
			// and the reader is disposed after the return value is built.
			using (IDataReader schema = userDefinedFieldDAO.GetByIndex(tabId, columnIndex))
			{
				return ReadDTO<UserDefinedFieldDTO, int>(schema); 
			}
		}

		#endregion

		#region "Retrieve methods"

		/// <summary>
		/// Retrieves an object UserDefinedFieldDTO
		/// </summary>
		/// <param name="columnName">natural key</param>
		/// <returns>UserDefinedFieldDTO</returns>
		public UserDefinedFieldDTO GetByName(string columnName)
		{
			IUserDefinedFieldDAO userDefinedFieldDAO = new UserDefinedFieldDAO(CurrentUserIdentity.DatabaseInformation.ToString());

			// Looks up by column name alone, with no tab argument; otherwise works like
			// GetByIndex.
			using (IDataReader schema = userDefinedFieldDAO.GetByName(columnName))
			{
				return ReadDTO<UserDefinedFieldDTO, int>(schema); 
			}
		}

		#endregion

	}

}
