/*
 * Writes audit entries for inserts, updates and deletes of business records. A static table, built
 * once in the static constructor, links each LogDefinitionID to a short table name, a key column
 * and two lists of DTO property names. WriteActionToLog fills a LogDTO from the current thread
 * principal. For inserts and updates, it reloads the affected record by id through that record's
 * service and uses reflection to join chosen property values into Keywords (from KeywordFields)
 * and Details (from LoggedFields). The finished entry is stored through LogBLL.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using DorviFen.Common.Converters;
using DorviFen.Common.DTO.Base;
using copySystenm = System;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Server.DataAccess.System;
using DorviFen.Common.DTO.System;

namespace DorviFen.Server.BusinessLogic.System
{
	public static class Logging
	{
		/// <summary>
		/// Selects which definition in LogDefinitionItems, and which service in GetKeywords, is
		/// used for a logged record.
		/// </summary>
		public enum LogDefinitionID
		{ 
			Candidate,
			Client,
			Position,
			Contract,
			SmartCV,
			Application,
			Offer,
			Newsletter
		}

		/// <summary>
		/// Written into the log as the member name, for example "Update".
		/// </summary>
		public enum LogTransactionType
		{ 
			Insert,
			Update,
			Delete
		}
		
		/// <summary>
		/// The five-argument constructor leaves JoinTable null. Only the six-argument one sets it.
		/// </summary>
		public class LogDefinitionItem
		{			
			public LogDefinitionID DefinitionID;
			public string TableName;
			public string JoinTable;
			public string PrimaryKey;
			public List<string> KeywordFields;
			public List<string> LoggedFields;

			public LogDefinitionItem(LogDefinitionID definitionID, string tableName, string primaryKey, List<string> keywordFields, List<string> loggedFields) 
			{
				this.DefinitionID = definitionID;
				this.PrimaryKey = primaryKey;
				this.TableName = tableName;
				this.KeywordFields = keywordFields;
				this.LoggedFields = loggedFields;

			}
			public LogDefinitionItem(LogDefinitionID definitionID, string tableName, string primaryKey, List<string> keywordFields, List<string> loggedFields, string joinTable): this(definitionID, tableName, primaryKey, keywordFields, loggedFields)
			{
				JoinTable = joinTable;
			}
		}

		/// <summary>
		/// Filled once by the static constructor and only read after that. It holds exactly one
		/// item per LogDefinitionID member, so Find returns an item for every declared id.
		/// </summary>
		private static List<LogDefinitionItem> LogDefinitionItems;

		static Logging()
		{
			List<LogDefinitionItem> items = new List<LogDefinitionItem>();
			
			items.Add(new LogDefinitionItem(LogDefinitionID.Candidate, "MA", "NR", new List<string> { "Lastname", "Firstname" }, new List<string> { "Id", "User", "Lastname", "Firstname", "TelPrivate", "TelCell", "EmailOne" }));
			items.Add(new LogDefinitionItem(LogDefinitionID.Client, "KD", "NR", new List<string> { "Lastname", "Firstname" }, new List<string> { "Id", "User", "Lastname", "Firstname", "Phone", "Cell", "EmailOne" }));	
			items.Add(new LogDefinitionItem(LogDefinitionID.Position, "AF", "NR", new List<string> { "JobTitleInternal" }, new List<string> { "Id", "User", "CreationDate", "JobTitleInternal" }));
			items.Add(new LogDefinitionItem(LogDefinitionID.Contract, "PRVT", "PRVTNR", new List<string> { "Lastname", "Firstname"}, new List<string> { "PRVTNR", "BEZEICHNUNG", "KUNDE", "POSITION", "VTBEZKD" }));
			items.Add(new LogDefinitionItem(LogDefinitionID.SmartCV, "SCV_MA", "NR", new List<string> { "Lastname", "Firstname" }, new List<string> { "Id", "User", "Lastname", "Firstname", "TelPrivate", "TelCell", "EmailOne" }));
			items.Add(new LogDefinitionItem(LogDefinitionID.Application, "AP", "APNO", new List<string> { "ProjectList" }, new List<string> { "Id", "ProjectList" , "Remarks" }));
			items.Add(new LogDefinitionItem(LogDefinitionID.Offer, "OF1", "NR", new List<string> { "INTBEZ" }, new List<string> { "NR", "INTBEZ", "ERFDATUM" }));			
			items.Add(new LogDefinitionItem(LogDefinitionID.Newsletter, "NL", "ID", new List<string> { "NAME" }, new List<string> { "ID", "NAME", "NACHNAME", "DESCRIPTION", "CREATED" }));

			LogDefinitionItems = items;
		}

		/// <summary>
		/// Reads each named property from the DTO by reflection and joins the non-null values with
		/// single spaces. Names the DTO has no property for are skipped. For example, Lastname
		/// "Smith" and a null Firstname give "Smith", and both filled as "Ann" give "Smith Ann". No
		/// match at all gives an empty string.
		/// </summary>
		private static string GetFields(DTOBase<int> item, List<string> aFields)
		{
			string fieldValues = string.Empty;

			foreach (string fieldName in aFields)
			{
				PropertyInfo pi = item.GetType().GetProperty(fieldName);
				if (pi != null)
				{
					var value = pi.GetValue(item, null);
					if (value != null)
					{ 						
						if (!String.IsNullOrEmpty(fieldValues)) fieldValues += " ";
						fieldValues += pi.GetValue(item, null).ToString();
					}
				}
			}
			return fieldValues;
		}


		/// <summary>
		/// Loads the record with id nr through the service for its kind and joins either its
		/// keyword fields or, when extendedFields is true, its logged fields. The values reflect
		/// the record as stored at the time of the call. An id without a definition, and
		/// Newsletter, give an empty string.
		/// </summary>
		private static string GetKeywords(LogDefinitionID id, int nr, bool extendedFields)
		{
			string fieldValues = String.Empty;
			LogDefinitionItem logDefinitionItem = LogDefinitionItems.Find(o => o.DefinitionID == id);
			
			if (logDefinitionItem == null)
				return fieldValues;

			List<string> keywordFields; 
			if (extendedFields)
				keywordFields = logDefinitionItem.LoggedFields;
			else
				keywordFields = logDefinitionItem.KeywordFields;


			switch (id)
			{
				case LogDefinitionID.Application:
					{
						DorviFen.Server.BusinessLogic.Application.ApplicationBLL applicationBLL = new DorviFen.Server.BusinessLogic.Application.ApplicationBLL();
						var app = applicationBLL.GetById(nr);
						fieldValues = GetFields(app, keywordFields);
					}
					break;
				case LogDefinitionID.Client:
					{
						DorviFen.Server.BusinessLogic.Client.ClientBLL clientBLL = new DorviFen.Server.BusinessLogic.Client.ClientBLL();
						var client = clientBLL.GetById(nr);
						fieldValues = GetFields(client, keywordFields);
					}
					break;
				case LogDefinitionID.Candidate:
					{
						// Candidate and SmartCV records are both read through CandidateBLL, which
						// is built here with false as its first argument and with true in the
						// SmartCV case.
						DorviFen.Server.BusinessLogic.Candidate.CandidateBLL candidateBLL = new DorviFen.Server.BusinessLogic.Candidate.CandidateBLL(false, false);
						var candidate = candidateBLL.GetById(nr);
						fieldValues = GetFields(candidate, keywordFields);
					}
					break;
				case LogDefinitionID.Contract:
					{
						DorviFen.Server.BusinessLogic.Contract.ContractBLL contractBLL = new DorviFen.Server.BusinessLogic.Contract.ContractBLL();
						var contract = contractBLL.GetById(nr);
						fieldValues = GetFields(contract, keywordFields);
					}
					break;
				case LogDefinitionID.Newsletter: 
					{
						break;
					}
				case LogDefinitionID.Offer:
					{
						DorviFen.Server.BusinessLogic.Position.PositionOfferBLL positionOfferBLL = new DorviFen.Server.BusinessLogic.Position.PositionOfferBLL();
						var offer = positionOfferBLL.GetById(nr);
						fieldValues = GetFields(offer, keywordFields);
					}
					break;
				case LogDefinitionID.Position:
					{
						DorviFen.Server.BusinessLogic.Position.PositionBLL positionBLL = new DorviFen.Server.BusinessLogic.Position.PositionBLL();
						var position = positionBLL.GetById(nr);
						fieldValues = GetFields(position, keywordFields);
					}
					break;
				case LogDefinitionID.SmartCV:
					{

						DorviFen.Server.BusinessLogic.Candidate.CandidateBLL candidateBLL = new	DorviFen.Server.BusinessLogic.Candidate.CandidateBLL(true, false);
						var candidate = candidateBLL.GetById(nr);
						fieldValues = GetFields(candidate, keywordFields);
					}
					break;
				
				default:
					break;
			}

			return fieldValues;
		}


		/// <summary>
		/// Details are the same lookup as keywords but over the longer LoggedFields list, so a
		/// non-delete entry loads the record twice.
		/// </summary>
		private static string GetDetails(LogDefinitionID id, int nr)
		{
			return GetKeywords(id, nr, true);
		}

		#region Create

		/// <summary>
		/// nr is the id of the affected record. The table name comes from its definition, the time
		/// is local DateTime.Now, and the user is the current thread principal's identity name.
		/// </summary>
		public static void WriteActionToLog(LogDefinitionID id, LogTransactionType type, int nr)
		{ 
			LogDefinitionItem logDefinitionItem = LogDefinitionItems.Find(o => o.DefinitionID == id);
			UserPrincipal principal = Thread.CurrentPrincipal as UserPrincipal;

			LogDTO log = new LogDTO();
			log.Date = DateTime.Now;
			log.Table = logDefinitionItem.TableName;
			log.AffectedID = nr;
			log.Type = type.ToString();
			log.User = Thread.CurrentPrincipal.Identity.Name;
			// The IP is recorded only when the thread principal is a UserPrincipal; otherwise it
			// stays null.
			log.IP = principal != null ? principal.IP : null;
			// A deleted record can no longer be read, so it is logged without keywords and details
			if (type != LogTransactionType.Delete)
			{
				log.Keywords = GetKeywords(id, nr, false);
				log.Details = GetDetails(id, nr);
			}

			// Each entry is written through a new LogBLL, which opens its DAO with the current
			// user's database information.
			LogBLL logBLL = new LogBLL();
			logBLL.Create(log);
		}
		#endregion
	}
}
