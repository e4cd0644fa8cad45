/*
 * Serves paged reads and counts of position rows joined to their client and the client's location,
 * through the shared paging stored procedures. The filtered views (by client, newly assigned,
 * critical) work in two steps. A private builder first queries a narrower join that the main table
 * expression lacks, collects the distinct matching AF.NR values and turns them into an AF.NR IN
 * (...) clause; that clause then filters the full join for paging. Each public reader has a count
 * twin that rebuilds the same clause with its own id query, so a page and its count come from
 * separate lookups.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;

using DorviFen.Server.DataAccess.Lightweight.Interface;
using DorviFen.Server.DataAccess.Base;
using Microsoft.Practices.EnterpriseLibrary.Data;
using DorviFen.Common.DTO.Extensions;

namespace DorviFen.Server.DataAccess.Lightweight {
	public class PositionDAO : DAOBase, IPositionDAO {

		string m_connectionString;
		string m_user;

		public PositionDAO(string connectionString, string user) {
			m_connectionString = connectionString;
			m_user = user;
		}

		
		/// <summary>
		/// AF rows are kept even without a matching KD row, in which case the KD columns are NULL.
		/// The link tables AF_KD and AFMA are not part of this join, so filters on them are first
		/// resolved into id lists by the builders below.
		/// </summary>
		private static readonly string Tables =
			  "[dbo].[AF] "
			+ "LEFT OUTER JOIN [dbo].[KD] ON [AF].[KDNR] = [KD].[NR] "
			+ "LEFT OUTER JOIN KD_COMPANIES grp ON KD.GROUP_ID = grp.CO_ID "
			+ "LEFT OUTER JOIN KD_COMPANIES comp ON KD.CO_ID = comp.CO_ID "
			+ "LEFT OUTER JOIN KD_LOC loc ON KD.LOC_ID = loc.LOC_ID "
			+ "LEFT OUTER JOIN KD_DEP dep ON KD.DEP_ID = dep.DEP_ID";

		/// <summary>
		/// loc.ORT is returned under the name LOCORT, so readers must use that column name.
		/// </summary>
		private static readonly string Fields = "AF.*, KD.KONZERN, KD.FIRMA, KD.ABTEILUNG, KD.NACHNAME, KD.VORNAME, KD.ANREDE, KD.TITEL, KD.FUNKTION, KD.GROUP_ID, KD.CO_ID, KD.LOC_ID, KD.DEP_ID, loc.STRASSE, loc.STRASSE2, loc.PLZ, loc.ORT AS LOCORT, loc.BUNDESLAND, loc.LAND, loc.TELEFON0, loc.TELEFAX0, loc.EMAIL0";

		private static readonly string Group = string.Empty;

		/// <summary>
		/// Builds the by-client filter for the main join from an id query over AF and its AF_KD
		/// link rows.
		/// </summary>
		private string CreateGetByClientWhere(int clientId) {

			var recordsPerPage = 0;
			var primaryKey = "AF.NR";
			var srouceTables = "[dbo].[AF] LEFT OUTER JOIN [dbo].[AF_KD] ON AF.NR = AF_KD.AF_NR";
			// A position matches either through its own KDNR or through any AF_KD link row. For
			// example, client 5 gives AF.KDNR = 5 OR AF_KD.KD_NR = 5.
			var whereClause = string.Format("AF.KDNR = {0} OR AF_KD.KD_NR = {0}", clientId);
			// AF.NR is passed in the column-list position, so only ids are fetched, and page 1 of
			// size int.MaxValue returns every match at once. Distinct is needed because the left
			// join emits one row per AF_KD link, so a position linked several times, or both owned
			// and linked, would otherwise repeat.
			var positionIds = this.ReadSimpleTypeList<int>(DatabaseCustomConnection(m_connectionString).ExecuteReader(
				"REST_uspUniversalPagingCompositePKGet", srouceTables, "NR", 1, int.MaxValue, primaryKey, whereClause, Group, m_user, 4, recordsPerPage
				), "NR").Distinct().ToList();

			// Ids are joined with commas and the parenthesis is closed after the last one, e.g.
			// ids 7, 12 and 30 give AF.NR IN (7, 12, 30).
			var positionIdBuilder = new StringBuilder("AF.NR IN (");
			for (var i = 0; i < positionIds.Count; i++) {
				positionIdBuilder.Append(positionIds[i]);
				if (i < positionIds.Count - 1) {
					positionIdBuilder.Append(", ");
				} else {
					positionIdBuilder.Append(")");
				}
			}

			// With no ids the builder would still hold an unclosed AF.NR IN (, so an always-false
			// condition is returned instead. The main query then yields no rows and a count of
			// zero.
			return positionIds.Count > 0 ? positionIdBuilder.ToString() : "1 <> 1";
		}


		private string CreateGetNewlyAssignedWhere(DateTime startTime) {

			var recordsPerPage = 0;
			var primaryKey = "AF.NR";
			// The inner join limits results to positions with at least one AFMA row; Distinct
			// below collapses positions that have several.
			var srouceTables = "[dbo].[AF] INNER JOIN [dbo].[AFMA] ON AF.NR = AFMA.NR";
			var whereClauseBuilder = new StringBuilder();
			// startTime is rendered by the ToSqlFormat extension and quoted as a literal. Because
			// the test is >=, assignments at exactly startTime are included.
			whereClauseBuilder.Append(string.Format("ASSIGN_DATE >= '{0}'", startTime.ToSqlFormat()));

			var positionIds = this.ReadSimpleTypeList<int>(DatabaseCustomConnection(m_connectionString).ExecuteReader(
				"REST_uspUniversalPagingCompositePKGet", srouceTables, "NR", 1, int.MaxValue, primaryKey, whereClauseBuilder.ToString(), Group, m_user, 4, recordsPerPage
				), "NR").Distinct().ToList();

			var positionIdBuilder = new StringBuilder("AF.NR IN (");
			for (var i = 0; i < positionIds.Count; i++) {
				positionIdBuilder.Append(positionIds[i]);
				if (i < positionIds.Count - 1) {
					positionIdBuilder.Append(", ");
				} else {
					positionIdBuilder.Append(")");
				}
			}

			return positionIds.Count > 0 ? positionIdBuilder.ToString() : "1 <> 1";
		}

		/// <summary>
		/// Builds the critical filter: positions with status 0 or 1 where either all seven flags of
		/// the first group or all five of the second are unset. It can further require receipt
		/// before startTime and handling by the given user.
		/// </summary>
		private string CreateGetCriticalWhere(DateTime? startTime, string user) {

			var recordsPerPage = 0;
			var primaryKey = "AF.NR";
			// The left join keeps positions without any AFMA row. Their flag columns are NULL,
			// which ISNULL turns into 0, so such positions pass both flag groups whenever their
			// status matches.
			var srouceTables = "[dbo].[AF] LEFT OUTER JOIN [dbo].[AFMA] ON AF.NR = AFMA.NR";
			var whereClauseBuilder = new StringBuilder();

			// The AND is appended only after a date condition, so a null startTime leaves no
			// leading AND.
			if (startTime != null) {
				whereClauseBuilder.Append(string.Format("EINGANG_D < '{0}'", startTime.Value.ToSqlFormat()));
				whereClauseBuilder.Append(" AND ");
			}

			// With no startTime and no user, the finished clause reads (AF.STATUS = 0 OR AF.STATUS
			// = 1) AND (((ISNULL(VORGESTELLT, 0) = 0) AND ...) OR ((ISNULL(KEININTERESSE, 0) = 0)
			// AND ...)).
			whereClauseBuilder.Append("(AF.STATUS = 0 OR AF.STATUS = 1)");
			whereClauseBuilder.Append(" AND ");
			// The double parenthesis opens both the OR group and its first branch. The single one
			// after the seventh flag closes that branch, and the final double one closes the
			// second branch and the group, keeping the OR inside the AND with the status test.
			whereClauseBuilder.Append("((");

			whereClauseBuilder.Append("(ISNULL(VORGESTELLT, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(ANGEBOTEN, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(PROFIL, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(CA_INTERVIEW, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(INTERES_KD, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(INTEREST, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(INTERES_PA, 0) = 0)");
			whereClauseBuilder.Append(")");

			whereClauseBuilder.Append(" OR ");

			whereClauseBuilder.Append("(");
			whereClauseBuilder.Append("(ISNULL(KEININTERESSE, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(NICHTFACHLICH, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(NICHTVERF, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(VERMITTELT, 0) = 0)");
			whereClauseBuilder.Append(" AND ");
			whereClauseBuilder.Append("(ISNULL(ABGELEHNT, 0) = 0)");
			whereClauseBuilder.Append("))");

			// This user filters AF.BEARBEITER and is separate from m_user, which still goes to the
			// procedure. Single quotes are doubled, e.g. ab'c becomes 'ab''c'.
			if (!string.IsNullOrWhiteSpace(user)) {
				whereClauseBuilder.Append(string.Format(" AND AF.BEARBEITER = '{0}'", user.Replace("'", "''")));
			}

			// Same id-only fetch as the other builders; Distinct collapses positions that match on
			// several AFMA rows.
			var positionIds = this.ReadSimpleTypeList<int>(DatabaseCustomConnection(m_connectionString).ExecuteReader(
				"REST_uspUniversalPagingCompositePKGet", srouceTables, "NR", 1, int.MaxValue, primaryKey, whereClauseBuilder.ToString(), Group, m_user, 4, recordsPerPage
				), "NR").Distinct().ToList();

			var positionIdBuilder = new StringBuilder("AF.NR IN (");
			for (var i = 0; i < positionIds.Count; i++) {
				positionIdBuilder.Append(positionIds[i]);
				if (i < positionIds.Count - 1) {
					positionIdBuilder.Append(", ");
				} else {
					positionIdBuilder.Append(")");
				}
			}

			return positionIds.Count > 0 ? positionIdBuilder.ToString() : "1 <> 1";
		}

		/// <summary>
		/// sortColumn must name a column that is valid over the joined tables, since it is
		/// forwarded to the procedure unchanged.
		/// </summary>
		public IDataReader GetAll(string sortColumn, int pageNumber, int pageSize) {
			var whereClause = String.Empty;
			var recordsPerPage = 0;
			
			////4=staffing request
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 4, recordsPerPage);
		}

		/// <summary>
		/// Returns the procedure's raw scalar; it pairs with GetAll, since both pass the same empty
		/// clause.
		/// </summary>
		public object CountGetAll() {
			var whereClause = string.Empty;

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				Tables, Fields, whereClause, Group, m_user, 4);
		}


		/// <summary>
		/// entityId is an int, so the clause is plain digits, e.g. AF.NR = 17. A single-row page
		/// sorted by NR is requested.
		/// </summary>
		public IDataReader GetById(int entityId) {
			var whereClause = "AF.NR = " + entityId;
			var recordsPerPage = 0;

			//4=staffing request
			IDataReader reader = DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, "NR", 1, 1, Fields, whereClause, Group, m_user, 4, recordsPerPage);

			return reader;
		}

		/// <summary>
		/// The by-client clause is built first, which runs its own id query before the paged read.
		/// </summary>
		public IDataReader GetByClient(int entityId, string sortColumn, int pageNumber, int pageSize) {
			var whereClause = CreateGetByClientWhere(entityId);
			var recordsPerPage = 0;

			////4=staffing request
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 4, recordsPerPage);
		}

		/// <summary>
		/// Rebuilds the clause independently of GetByClient, so the count reflects the ids as they
		/// stand at the time of this call.
		/// </summary>
		public object CountGetByClient(int entityId) {
			var whereClause = CreateGetByClientWhere(entityId);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				Tables, Fields, whereClause, Group, m_user, 4);
		}

		public IDataReader Search(string whereClause, string sortColumn, int pageNumber, int pageSize) {
			var recordsPerPage = 0;

			////4=staffing request
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 4, recordsPerPage);
		}

		public object CountSearch(string whereClause) {
			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				Tables, Fields, whereClause, Group, m_user, 4);
		}

		/// <summary>
		/// Filters the full join to positions that have an AFMA row with ASSIGN_DATE at or after
		/// startTime.
		/// </summary>
		public IDataReader GetNewlyAssigned(DateTime startTime, string user, string sortColumn, int pageNumber, int pageSize) {

			var whereClause = CreateGetNewlyAssignedWhere(startTime);
			var recordsPerPage = 0;

			////4=staffing request
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 4, recordsPerPage);
		}

		public object CountGetNewlyAssigned(DateTime startTime, string user) {

			var whereClause = CreateGetNewlyAssignedWhere(startTime);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				Tables, Fields, whereClause, Group, m_user, 4);
		}


		/// <summary>
		/// A null startTime drops the date test, and a null, empty or whitespace user drops the
		/// handler test.
		/// </summary>
		public IDataReader GetCritical(DateTime? startTime, string user, string sortColumn, int pageNumber, int pageSize) {

			var whereClause = CreateGetCriticalWhere(startTime, user);
			var recordsPerPage = 0;

			////4=staffing request
			return DatabaseCustomConnection(m_connectionString).ExecuteReader("REST_uspUniversalPagingCompositePKGet",
				Tables, sortColumn, pageNumber, pageSize, Fields, whereClause, Group, m_user, 4, recordsPerPage);
		}

		/// <summary>
		/// Count twin of GetCritical; it must receive the same startTime and user for its total to
		/// match the pages.
		/// </summary>
		public object CountGetCritical(DateTime? startTime, string user) {

			var whereClause = CreateGetCriticalWhere(startTime, user);

			return DatabaseCustomConnection(m_connectionString).ExecuteScalar("REST_uspUniversalPagingCountGet",
				Tables, Fields, whereClause, Group, m_user, 4);
		}

	}
}
