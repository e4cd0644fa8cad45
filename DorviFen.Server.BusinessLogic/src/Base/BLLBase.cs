/*
 * Provides the shared plumbing for business-logic classes: mapping DTO property names to database
 * column names, reading DTOs from data readers, turning client sort lists and where clauses into
 * column-based SQL text, and enforcing functional and data rights for the user on the current
 * thread. Three map fields drive the translation: the main property-to-column dictionaries,
 * per-DTO dictionaries and DTO-to-table names, and readers, sort lists and where clauses all look
 * names up in them. A where clause is decoded if needed, checked for a banned character, matched
 * against a whole-clause pattern and then mapped condition by condition. Every rights check reads
 * the current identity, so a UserPrincipal carrying a UserContext must be set on the thread before
 * any of them runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Extensions;
using DorviFen.Common.DTO.Helper;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.BusinessLogic.Security;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Base
{
    public abstract class BLLBase
    {
        /// <summary>
        /// Property-to-column maps, each keyed by DTO property name with the column name as value.
        /// No method in this class adds entries; they are read when filling DTOs, when mapping sort
        /// and where names, and when blanking denied rows in CheckViewRightList. A property present
        /// in two dictionaries is mapped once per dictionary.
        /// </summary>
        protected List<Dictionary<string, string>> m_mapDictionaries = new List<Dictionary<string, string>>();

        /// <summary>
        /// DTO name to table name. While it is empty, ConvertWhereClause ignores table prefixes,
        /// maps the bare column through m_mapDictionaries and drops the prefix from the output.
        /// </summary>
        protected Dictionary<string, string> m_tableMappingDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Per-DTO map lists keyed by DTO name, used when a where condition carries a table prefix;
        /// m_mapDictionaries is the fallback for names not registered here.
        /// </summary>
        protected Dictionary<string, List<Dictionary<string, string>>> m_otherDTOMapDictionaries = new Dictionary<string, List<Dictionary<string, string>>>();

        //  Checks if column exists in reader 
        protected bool ColumnExists(IDataReader reader, string columnName)
        {
            // Linear, case-sensitive scan of the reader's column names; it is called once per
            // mapping for every row, so cost grows with mappings times columns.
            for (int i = 0; i < reader.FieldCount; i++)
            {
                if (reader.GetName(i) == columnName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Builds one DTO from the reader's current row, so the reader must already be positioned
        /// on a row. Mappings whose column is missing from the result set are skipped, which leaves
        /// properties at their defaults when a query selects only some columns.
        /// </summary>
        protected virtual T ConvertRecordToDTO<T, U>(IDataReader dataReader)
            where T : DTOBase<U>, new()
        {
            T dto = new T();

            foreach (Dictionary<string, string> dictionary in m_mapDictionaries)
            {
                foreach (KeyValuePair<string, string> mapping in dictionary)
                {
                    if (ColumnExists(dataReader, mapping.Value))
                        dto.SetProperty(mapping.Key, dataReader[mapping.Value]);
                }
            }

            return dto;
        }

        protected virtual T ReadDTO<T, U>(IDataReader dataReader)
            where T : DTOBase<U>, new()
        {
            // Only the first row is consumed; when there is none, a fresh DTO marked through
            // SetInvalidId is returned instead of null, so callers test the id rather than the
            // reference.
            if (dataReader.Read())
            {
                return ConvertRecordToDTO<T, U>(dataReader);
            }
            else
            {
                T dto = new T();
                dto.SetInvalidId();
                return dto;
            }
        }

        protected virtual List<T> ReadDTOList<T, U>(IDataReader dataReader)
            where T : DTOBase<U>, new()
        {
            List<T> list = new List<T>();
            // Reads to the end of the result set; an empty set yields an empty list, not null.
            while (dataReader.Read())
            {
               list.Add(ConvertRecordToDTO<T, U>(dataReader));
            }

            return list;
        }

        /// <summary>
        /// An unknown DTO name throws a wrong-argument exception instead of returning null, so a
        /// bad table prefix stops the whole where-clause conversion.
        /// </summary>
        protected virtual string MapDTOToTableName(string dtoName)
        {
            if (m_tableMappingDictionary.ContainsKey(dtoName))
            {
                return m_tableMappingDictionary[dtoName];
            }
            else
                throw new DorviFenAPIWrongArgumentException(
                    ASE4003.NoMapForTable,
                    string.Format(
                        Messages.MapTableArgumentExceptionMessageFormat,
                        dtoName));
        }

        /// <summary>
        /// Maps a comma-separated list of property names, each optionally followed by ASC or DESC,
        /// through m_mapDictionaries, and throws one exception naming every unmapped name at once.
        /// </summary>
        protected virtual string MapPropertyToColumn(string propertiesNames)
        {
            string error;
            string columnNames = MapPropertyToColumn(propertiesNames, m_mapDictionaries, out error);
            if (string.IsNullOrEmpty(error))
            {
                    return RemoveLastComma(columnNames.ToString());
            }
            else
            {
                throw new DorviFenAPIWrongArgumentException(
                    ASE4001.NoMapForProperty,
                    string.Format(
                        Messages.MapArgumentExceptionMessageFormat,
                        RemoveLastComma(error)));
                        
            }
        }

        /// <summary>
        /// Works like the single-argument form, but uses the map list registered for dtoName when
        /// one exists and m_mapDictionaries otherwise.
        /// </summary>
        protected virtual string MapPropertyToColumn(string dtoName, string propertiesNames)
        {
            string error;
            List<Dictionary<string, string>> mapDictionaries;

            if (m_otherDTOMapDictionaries.ContainsKey(dtoName))
            {
                mapDictionaries = m_otherDTOMapDictionaries[dtoName];
            }
            else
            {
                mapDictionaries = m_mapDictionaries;
            }

            string columnNames = MapPropertyToColumn(propertiesNames, mapDictionaries, out error);
            if (string.IsNullOrEmpty(error))
            {
                return RemoveLastComma(columnNames.ToString());
            }
            else
            {
                throw new DorviFenAPIWrongArgumentException(
                    ASE4001.NoMapForProperty,
                    string.Format(
                        Messages.MapArgumentExceptionMessageFormat,
                        RemoveLastComma(error)));

            }
        }

        /// <summary>
        /// Reports failure through error instead of throwing. Example with Name mapped to NAME_COL
        /// and Id to ID: "Name descending, Id" gives "NAME_COL DESC, ID" and a null error; if Id
        /// were unmapped the result would be null and error would be "Id". A name found in several
        /// dictionaries is emitted once per dictionary.
        /// </summary>
        protected virtual string MapPropertyToColumn(string propertiesNames, List<Dictionary<string, string>> mapDictionaries, out string error)
        {
            MatchCollection matchCollection = SplitPropertiesNames(propertiesNames);

            StringBuilder columnNames = new StringBuilder();

            StringBuilder errors = new StringBuilder();
            bool exists;
            string temp;
            foreach (Match match in matchCollection)
            {
                exists = false;

                foreach (Dictionary<string, string> dictionary in mapDictionaries)
                {
                    if (dictionary.ContainsKey(match.Groups["columnname"].Value))
                    {
                        exists = true;
                        temp = JoinColumn(dictionary[match.Groups["columnname"].Value], match.Groups["sortcriteria"].Value);
                        columnNames.Append(temp);
                    }
                }

                // Unmapped names are collected rather than thrown so the caller's message can list
                // them all.
                if (!exists)
                {
                    errors.Append(JoinColumn(match.Groups["columnname"].Value, match.Groups["sortcriteria"].Value));
                }
            }

            //  Any missing fields?
            if (errors.Length == 0)
            {
                error = null;
                return RemoveLastComma(columnNames.ToString());
            }
            else
            {
                error = RemoveLastComma(errors.ToString());
                return null;
            }
        }

        /// <summary>
        /// Always appends a trailing ", " so pieces can simply be concatenated; RemoveLastComma
        /// strips the last one.
        /// </summary>
        protected string JoinColumn(string columnName, string sortCriteria)
        {
            StringBuilder sortExpression = new StringBuilder();
            sortExpression.Append(columnName);
            if (!string.IsNullOrEmpty(sortCriteria))
            {
                sortExpression.Append(" ");
                sortExpression.Append(sortCriteria);
            }
            sortExpression.Append(", ");

            return sortExpression.ToString();
        }

        /// <summary>
        /// Trims first so the separator's trailing space does not hide the final comma; at most one
        /// comma is removed.
        /// </summary>
        protected string RemoveLastComma(string sortExpression)
        {
            string columnNames = sortExpression.Trim();
            if (columnNames.EndsWith(","))
            {
                columnNames = columnNames.Remove(columnNames.Length - 1);
            }
            return columnNames;
        }

        /// <summary>
        /// ASCENDING and DESCENDING are shortened first because the pattern only captures ASC and
        /// DESC as sort criteria. Names may contain word characters and dots, and characters that
        /// fit no name are skipped by Matches rather than rejected.
        /// </summary>
        protected virtual MatchCollection SplitPropertiesNames(string propertiesNames)
        {
            StringBuilder sortExpression = new StringBuilder();

            string pattern = @"(?<columnname>(\w|\.)+)(\s+(?<sortcriteria>(ASC|DESC)))?\s*,?\s*";

            // Replace ASCENDING with ASC
            propertiesNames = Regex.Replace(propertiesNames, "ASCENDING", "ASC", RegexOptions.IgnoreCase);

            // Replace DESCENDING with DESC
            propertiesNames = Regex.Replace(propertiesNames, "DESCENDING", "DESC", RegexOptions.IgnoreCase);

            Regex attributesWithSortCriteria = new Regex(pattern, RegexOptions.IgnoreCase);
            return attributesWithSortCriteria.Matches(propertiesNames);
        }

        protected UserPrincipal CurrentUserPrincipal
        {
            get
            {
                // Any principal other than a UserPrincipal, or none at all, throws a security
                // exception, so every rights check and every data object built from
                // CurrentUserIdentity fails the same way.
                UserPrincipal userPrincipal = Thread.CurrentPrincipal as UserPrincipal;
                if (userPrincipal != null)
                    return userPrincipal;
                else
                    throw new DorviFenAPISecurityException(
                        ASE3001.NoPrincipal,
                        Messages.NoPrincipalExceptionMessage);
            }
        }

        protected UserContext CurrentUserIdentity
        {
            get
            {
                // Goes through CurrentUserPrincipal, so a missing principal fails first with the
                // no-principal error; a principal whose identity is not a UserContext throws the
                // no-identity error.
                UserContext userIdentity = CurrentUserPrincipal.Identity as UserContext;
                if (userIdentity != null)
                    return userIdentity;
                else
                    throw new DorviFenAPISecurityException(
                        ASE3002.NoIdentity,
                        Messages.NoIdentityExceptionMessage);
            }
        }

        /// <summary>
        /// Anchored form that accepts or rejects the whole clause as one or more conditions:
        /// optional opening parentheses, optional table prefix, column, operator, value, optional
        /// closing parentheses and optional AND or OR. A value is a single-quoted string with
        /// backslash escapes, a run of word characters and hyphens, or a parenthesized list of
        /// digits, commas and spaces.
        /// </summary>
        public static readonly string WherePattern = @"^((?<openparentheses>\(+)?\s*((?<tablename>\w+)\.)?(?<columnname>\w+)\s*(?<operator>=|<|<=|>=|>|<>|LIKE|IS NOT|IS|IN)\s*(?<value>'(?:[^\\']|\\.)*'|(\w|-)+|\((\d|,|\s)+\))\s*(?<closeparentheses>\)+)?\s*((?<logicaloperator>AND|OR)\s*)?)+$";

        /// <summary>
        /// Unanchored per-condition form, stepped through match by match to rebuild the clause once
        /// the anchored pattern has passed.
        /// </summary>
        public static readonly string WhereGroupPattern = @"(?<openparentheses>\(+)?\s*((?<tablename>\w+)\.)?(?<columnname>\w+)\s*(?<operator>=|<|<=|>=|>|<>|LIKE|IS NOT|IS|IN)\s*(?<value>'(?:[^\\']*|\\.)*'|(\w|-)+|\((\d|,|\s)+\))\s*(?<closeparentheses>\)+)?\s*(?<logicaloperator>AND|OR)?";

        /// <summary>
        /// Checked on the decoded clause before any pattern matching; a '*' in a value is turned
        /// into '%' by ConvertWhereValue instead.
        /// </summary>
        public static readonly HashSet<char> WhereClauseIllegalCharacters = new HashSet<char>() { '%' };

        /// <summary>
        /// Returns column-based condition text with tokens separated by spaces and a trailing
        /// space; null or blank input gives an empty string. Example with Name mapped to NAME_COL
        /// and Id to ID: "Name = 'Bob' AND Id &gt; 3" becomes "NAME_COL = 'Bob' AND ID &gt; 3 ".
        /// </summary>
        protected string ConvertWhereClause(string whereClause)
        {
            if (string.IsNullOrWhiteSpace(whereClause))
            {
                return string.Empty;
            }
            else
            {
                byte[] encodedDataAsBytes;

                // A clause that passes the URL-safe Base64 check is decoded as UTF-8 first, so
                // every check below applies to the decoded text.
                if (StringUtility.CheckBase64StringUrlSafe(whereClause))
                {
                    encodedDataAsBytes = StringUtility.ConvertFromBase64StringUrlSafe(whereClause);

                    whereClause = Encoding.UTF8.GetString(encodedDataAsBytes);
                }

                char[] illegalCharacters = whereClause.Where(x => WhereClauseIllegalCharacters.Contains(x)).Distinct().ToArray();

                if(illegalCharacters.Count() > 0)
                    throw new DorviFenAPIApplicationException(
                        ASE1001.WhereClauseIllegalCharacter,
                        string.Format(Messages.WhereIllegalCharacterMessageFormat, string.Join<char>(", ", illegalCharacters)));

                Regex whereRegex = new Regex(WherePattern, RegexOptions.IgnoreCase);
                Regex groupRegex = new Regex(WhereGroupPattern, RegexOptions.IgnoreCase);

                // The whole-clause check runs before mapping, so text between conditions that the
                // per-condition pattern would merely skip is rejected here.
                if (!whereRegex.IsMatch(whereClause))
                {
                    throw new DorviFenAPIWrongArgumentException(
                        ASE4002.NoMapForWhereClause,
                        string.Format(
                            Messages.WhereWrongAgumentMessageFormat,
                            whereClause));
                }
                else
                {
                    StringBuilder convertedWhereClause = new StringBuilder();

                    for (Match match = groupRegex.Match(whereClause); match.Success; match = match.NextMatch())
                    {
                        if (match.Groups["openparentheses"].Success)
                        {
                            convertedWhereClause.Append(match.Groups["openparentheses"].Value);
                            convertedWhereClause.Append(" ");
                        }
                        // A table prefix is honoured only when table mappings exist; the prefix is
                        // a DTO name mapped to a table, and the column is looked up in that DTO's
                        // own map list.
                        if (match.Groups["tablename"].Success && m_tableMappingDictionary.Count > 0)
                        {
                            string tablename = MapDTOToTableName(match.Groups["tablename"].Value);
                            convertedWhereClause.Append(tablename);
                            convertedWhereClause.Append(".");

                            string temp = MapPropertyToColumn(match.Groups["tablename"].Value, match.Groups["columnname"].Value);

                            convertedWhereClause.Append(temp);
                        }
                        else
                        {
                            // Without table mappings any prefix is dropped and the column maps
                            // through m_mapDictionaries; an unmapped name throws from
                            // MapPropertyToColumn.
                            string temp = MapPropertyToColumn(match.Groups["columnname"].Value);

                            convertedWhereClause.Append(temp);
                        }

                        string value = match.Groups["value"].Value;
                        // Unquoted values may contain single hyphens, such as -5, but a double
                        // hyphen outside a quoted literal rejects the clause; quoted values go on
                        // to ConvertWhereValue.
                        if (!value.StartsWith("'") && value.Contains("--"))
                        {
                            throw new DorviFenAPIWrongArgumentException(
                                ASE4002.NoMapForWhereClause,
                                string.Format(
                                    Messages.WhereWrongAgumentMessageFormat,
                                    whereClause));
                        }

                        convertedWhereClause.Append(' ');
                        convertedWhereClause.Append(match.Groups["operator"].Value);
                        convertedWhereClause.Append(' ');
                        convertedWhereClause.Append(ConvertWhereValue(value));
                        convertedWhereClause.Append(' ');
                        if (match.Groups["closeparentheses"].Success)
                        {
                            convertedWhereClause.Append(match.Groups["closeparentheses"].Value);
                            convertedWhereClause.Append(" ");
                        }
                        if (match.Groups["logicaloperator"].Success)
                        {
                            convertedWhereClause.Append(match.Groups["logicaloperator"].Value);
                            convertedWhereClause.Append(' ');
                        }
                    }

                    return convertedWhereClause.ToString();
                }
            }
        }

        // Converts a where clause value to SQL text: a quoted value is read escape by escape,
        // \' becomes '' and every other quote inside the literal is doubled.
        private static string ConvertWhereValue(string value)
        {
            // Unquoted values such as 42, NULL or (1, 2) only have '*' turned into '%'.
            if (!value.StartsWith("'") || value.Length < 2)
                return value.Replace('*', '%');

            StringBuilder converted = new StringBuilder("'");
            int end = value.Length - 1;
            // Walks the characters between the outer quotes. Example: the value 'O\'Br*' becomes
            // 'O''Br%'; a backslash before any other character is kept together with that
            // character, and a lone backslash just before the closing quote is copied as is.
            for (int i = 1; i < end; i++)
            {
                char c = value[i];
                if (c == '\\' && i + 1 < end)
                {
                    char next = value[++i];
                    if (next == '\'')
                        converted.Append("''");
                    else
                        converted.Append(c).Append(next == '*' ? '%' : next);
                }
                else if (c == '\'')
                {
                    // A bare quote inside the literal is doubled in the same way as an escaped
                    // one.
                    converted.Append("''");
                }
                else
                {
                    converted.Append(c == '*' ? '%' : c);
                }
            }
            converted.Append('\'');
            return converted.ToString();
        }

        /// <summary>
        /// Flattens the named properties of one DTO into a single separator-joined string alongside
        /// its Id. Whitespace in fields is removed and names are split on commas; a null property
        /// leaves an empty slot but its separator is still written, so positions line up. Example:
        /// fields "Name, Born" with separator "|" gives "Bob|" followed by Born in ToSqlFormat, and
        /// just "|" if both are null.
        /// </summary>
        protected virtual MiniDTO<U> ConvertToMiniDTO<T, U>(T dto, string fields, string separator)
            where T : DTOBase<U>, new()
        {
            #region parameters
            MiniDTO<U> miniDTO = new MiniDTO<U>();

            StringBuilder fieldsValue = new StringBuilder();

            //replace all whitespace characters with nothing
            fields = Regex.Replace(fields, @"\s", string.Empty);

            //split the fields into an array
            string[] fieldsArray = Regex.Split(fields, ",");

            object fieldValue;
            #endregion

            for (int i = 0; i < fieldsArray.Length; i++)
            {
                string fieldName = fieldsArray[i];
                fieldValue = dto.GetPropertyValue(fieldName);
                if(fieldValue != null)
                {
                    if (fieldValue is DateTime)
                    {
                        fieldsValue.Append(((DateTime)fieldValue).ToSqlFormat());
                    }
                    else
                    {
                        fieldsValue.Append(fieldValue);
                    }
                }

                if (i < fieldsArray.Length - 1)
                {
                    fieldsValue.Append(separator);
                }
            }

            miniDTO.Id = dto.Id;
            miniDTO.Fields = fieldsValue.ToString();

            return miniDTO;
        }

        /// <summary>
        /// Applies ConvertToMiniDTO to each DTO in order with the same field list and separator; an
        /// empty list gives an empty list.
        /// </summary>
        protected virtual List<MiniDTO<U>> ConvertToListMiniDTO<T, U>(List<T> dtoList, string fields, string separator)
            where T : DTOBase<U>, new()
        {
            #region parameters
            List<MiniDTO<U>> miniDTOList = new List<MiniDTO<U>>();
            #endregion

            foreach (T dto in dtoList)
            {
                miniDTOList.Add(ConvertToMiniDTO<T, U>(dto, fields, separator));
            }

            return miniDTOList;
        }

        //controls functional rights with exception
        protected void CheckFunctionalRightWithException(string functionalRightsTable,
            FunctionalRightsEnum right)
        {
            // Throws a security exception naming the right and the table whenever
            // CheckFunctionalRight reports that it is not granted.
            if (!CheckFunctionalRight(functionalRightsTable, right))
            {
                throw new DorviFenAPISecurityException(ASE3003.NoFunctionalRights,
                    string.Format(Messages.NoFunctionalRightsMessageFormat, right, functionalRightsTable));
            }
        }

        //Checks the functional right; a result of 1 means granted
        protected bool CheckFunctionalRight(string functionalRightsTable, FunctionalRightsEnum right)
        {
            // The right reaches the data layer as its description text, not as its enum value.
            var rightdescription = right.ToDescription();

            IFunctionalRights functionalRights = new FunctionalRights(CurrentUserIdentity.DatabaseInformation.ToString());
            // The result is converted to an integer and only exactly 1 counts as granted; a null
            // result converts to 0 and is denied.
            return Convert.ToInt32(functionalRights.CheckRight(CurrentUserIdentity.Name.ToString(), functionalRightsTable, rightdescription)) == 1;
        }

        //controls data rights with exception
        protected void CheckDataRightWithException(string dataRightsTable, string userToChange, int id,
            DataRightsEnum restriction)
        {
            // Unlike the functional check, the data-rights result is read as a string, and the
            // call throws when that string contains the restriction's description.
            var typedescription = restriction.ToDescription();

            IDataRights dataRights = new DataRights(CurrentUserIdentity.DatabaseInformation.ToString());
            string checkedrights = Convert.ToString(dataRights.CheckRight(CurrentUserIdentity.Name.ToString(), dataRightsTable, userToChange, id));

            if (checkedrights.Contains(typedescription))
            {
                throw new DorviFenAPISecurityException(ASE3004.NoDataRights,
                    string.Format(Messages.NoDataRightsMessageFormat, restriction, dataRightsTable, id));
            }
        }

        protected void CheckDataRightById(string dataRightsTable, int id, DataRightsEnum restriction, string newUser = null)
        {
            IDataRights dataRights = new DataRights(CurrentUserIdentity.DatabaseInformation.ToString());
            // The owning user is looked up from the row id and then checked for the requested
            // restriction.
            string userToChange = Convert.ToString(dataRights.GetUserbyId(dataRightsTable, id));
            CheckDataRightWithException(dataRightsTable, userToChange, id, restriction);

            // When a different owner is requested, ChangeOwner is also checked against the current
            // owner; an empty or equal newUser skips this second check.
            if (!string.IsNullOrEmpty(newUser))
            {
                if (!userToChange.Equals(newUser))
                {
                    CheckDataRightWithException(dataRightsTable, userToChange, id, DataRightsEnum.ChangeOwner);
                }
            }
        }

        protected void CheckViewRight(string dataRightsTable, int id)
        {
            // Runs the same test as CheckDataRightWithException with the View restriction,
            // resolving the owner from the id itself; the exception message gets the description
            // text rather than the enum value.
            IDataRights dataRights = new DataRights(CurrentUserIdentity.DatabaseInformation.ToString());
            var typedescription = DataRightsEnum.View.ToDescription();

            string userToChange = Convert.ToString(dataRights.GetUserbyId(dataRightsTable, id));
            string checkedrights = Convert.ToString(dataRights.CheckRight(CurrentUserIdentity.Name.ToString(), dataRightsTable, userToChange, id));

            if (checkedrights.Contains(typedescription))
            {
                throw new DorviFenAPISecurityException(ASE3004.NoDataRights,
                    string.Format(Messages.NoDataRightsMessageFormat, typedescription, dataRightsTable, id));
            }
        }

        /// <summary>
        /// Default ownerIdPropertyName name is "Id" for set Property on DTO
        /// If other pass it with objects parameter
        /// </summary>
        protected void CheckViewRightList<T>(string dataRightsTable, ref List<T> list, string ownerIdPropertyName = "Id")
            where T : DTOBase<int>, new()
        {
            
            // The owner id is read by property name and cast with as, so a property that is
            // missing or not an int yields null and that DTO is left untouched.
            this.CheckViewRightList<T, int>(dataRightsTable, ref list, dto => dto.GetPropertyValue(ownerIdPropertyName) as int?);
        }

        /// <summary>
        /// Filters a list in place for view rights without removing entries: denied DTOs have every
        /// mapped property set to null and their id marked invalid. The decision is cached per
        /// owning user, so CheckRight runs only for the first DTO of each user and later DTOs reuse
        /// it.
        /// </summary>
        protected void CheckViewRightList<T,U>(string dataRightsTable, ref List<T> list, Func<T, int?> getOwnerId)
            where T : DTOBase<U>, new()
        {
            // Cache string of comma-bounded "user-flag" entries, -1 for allowed and -0 for denied;
            // the leading comma lets each lookup search for ",user-flag,". Example: after user 7
            // is allowed and user 9 denied, it holds ",7-1,9-0,".
            string ownedUser = ",";
            var typedescription = DataRightsEnum.View.ToDescription();

            IDataRights dataRights = new DataRights(CurrentUserIdentity.DatabaseInformation.ToString());
            string userIdToCheck;

            foreach (T dto in list)
            {
                int? ownerId = getOwnerId(dto);
                // DTOs with no owner id, or whose owner resolves to an empty user, are kept
                // unchanged.
                if (!ownerId.HasValue)
                    continue;

                userIdToCheck = Convert.ToString(dataRights.GetUserbyId(dataRightsTable, ownerId.Value));
                if (string.IsNullOrEmpty(userIdToCheck))
                    continue;

                if (ownedUser.Contains("," + userIdToCheck + "-1,"))
                {
                    continue;
                }
                else if (ownedUser.Contains("," + userIdToCheck + "-0,"))
                {
                    // A cached denial blanks the DTO the same way as a fresh denial below.
                    foreach (Dictionary<string, string> dictionary in m_mapDictionaries)
                    {
                        foreach (KeyValuePair<string, string> mapping in dictionary)
                        {
                            dto.SetProperty(mapping.Key, null);
                        }
                    }
                    dto.SetInvalidId();
                }
                else
                {

                    // The DTO's own Id is passed only when U is int; otherwise 0 is sent.
                    string checkedrights = Convert.ToString(dataRights.CheckRight(CurrentUserIdentity.Name.ToString(), dataRightsTable, userIdToCheck, dto.Id is int ? (dto.Id as int?).GetValueOrDefault(0) : 0));
                    if (checkedrights.Contains(typedescription))
                    {
                        ownedUser += userIdToCheck + "-0,";

                        foreach (Dictionary<string, string> dictionary in m_mapDictionaries)
                        {
                            foreach (KeyValuePair<string, string> mapping in dictionary)
                            {
                                dto.SetProperty(mapping.Key, null);
                            }
                        }
                        dto.SetInvalidId();
                    }
                    else
                    {
                        ownedUser += userIdToCheck + "-1,";
                    }
                }
                

                
            }

        }
    }
}
