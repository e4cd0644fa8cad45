/*
 * Reads candidate resumes and turns each row into a CandidateResumeLDTO, using two tables that map
 * DTO property names to column names. Each public method builds a CandidateResumeDAO from the
 * current user's database information and name, then reads rows through the base class. View
 * rights on MITARBEITER are checked before the read for a single id, and after the read for a
 * search result. Converting a record also loads the candidate's education and experience lists, so
 * each resume read runs two further queries.
 */
using System.Data;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Text.RegularExpressions;

using DorviFen.Common.DTO.Base;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Common.DTO.Lightweight;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Server.DataAccess.Lightweight;
using DorviFen.Server.BusinessLogic.Candidate;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Server.BusinessLogic.Lightweight.Interface;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.DataAccess.Lightweight.Interface;

namespace DorviFen.Server.BusinessLogic.Lightweight
{
    public class CandidateResumeBLL : BLLBase, Interface.ICandidateResumeBLL
    {
        /// <summary>
        /// Table name given to every view-right check here, so access to a resume follows the
        /// rights on MITARBEITER records.
        /// </summary>
        private readonly string RightsTable = "MITARBEITER";
        #region Mapping

        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>()
        {
            { "Id", "NR" },
            { "CreationDate", "ERFDATUM" },
            { "ChangeDate", "AENDDATUM" },
            { "CreatedBy", "CREATOR"},
            { "LastEditor", "LAST_EDITOR"},
        };

        /// <summary>
        /// Property-to-column pairs read into each resume; ExperienceSince and CVText are handled
        /// separately in ConvertRecordToDTO instead of being copied directly.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>()
        {
            { "Salutation", "ANREDE"},
            { "Title", "TITEL"},
            { "Gender", "GESCHLECHT"},
            { "LastName", "NACHNAME"},
            { "FirstName", "VORNAME"},
            { "Zip", "PLZ"},
            { "TelPrivate", "TELPRIV"},
            { "TelWork", "TELARB"},
            { "TelFax", "TELEFAX"},
            { "TelCell", "TELMOBIL"},
            { "TelProject", "TELPROJEKT"},
            { "EmailOne", "EMAIL"},
            { "EmailTwo", "EMAIL2"},
            { "EmailThree", "EMAIL3"},
            { "MotherTongue", "MUTTERSPR"},
            { "ForeignLanguage", "FREMDSPR"},
            { "ExperienceSince", "DVSEIT"},
            { "Availability", "VERFUEGBAR"},
            { "Skills", "SKILLS"},
            { "SkillsList", "SKILLS_LIST"},
            { "SoftSkills", "SOFTSKILLS"},
            { "HourlyPriceFrom", "SSATZ_V"},
            { "HourlyPriceTo", "SSATZ_B"},
            { "HourlyPriceCurrency", "SSATZ_W"},
            { "DailyPriceFrom", "TSATZ_V"},
            { "DailyPriceTo", "TSATZ_B"},
            { "DailyPriceCurrency", "TSATZ_W"},
            { "YearlySalaryFrom", "GEHALT_V"},
            { "YearlySalaryTo", "GEHALT_B"},
            { "YearlySalaryCurrency", "GEHALT_W"},
            { "BasicContract", "RAHMENVERTRAG"},
            { "PartTime", "TEILZEIT"},
            { "FullTime", "VOLLZEIT"},
            { "Freelancer", "FREIBERUFLICH"},
            { "Employee", "FESTANSTELLUNG"},
            { "InternShip", "PRAKTIKUM"},
            { "CVText", "CV"},
        };
        #endregion //Mapping
        public CandidateResumeBLL()
        {
            // ConvertRecordToDTO walks m_mapDictionaries, so a map left out of this list leaves
            // its properties unset.
            m_mapDictionaries = new List<Dictionary<string, string>>();
            m_mapDictionaries.Add(PropertyToColumnBaseMapping);
            m_mapDictionaries.Add(PropertyToColumnMapping);
        }

        // Names that MA and MACV both hold are qualified with MA.
        protected override string MapPropertyToColumn(string propertiesNames)
        {
            string result = base.MapPropertyToColumn(propertiesNames);
            // The pattern is anchored, so only a whole column name is qualified: Id maps to NR and
            // becomes MA.NR, while LastName maps to NACHNAME and is left as it is.
            return Regex.Replace(result, @"^(?<column>NR|ERFDATUM|AENDDATUM|CREATOR|LAST_EDITOR)$", @"MA.${column}");
        }

        #region Read
        protected override T ConvertRecordToDTO<T, U>(IDataReader dataReader)
        {
            // Only resumes can be built here; any other requested type raises
            // DorviFenAPIApplicationException before anything is read.
            if (typeof(T) != typeof(CandidateResumeLDTO))
            {
                throw new DorviFenAPIApplicationException();
            }
            T result = new T();
            CandidateResumeLDTO resume = result as CandidateResumeLDTO;

            foreach (Dictionary<string, string> map in m_mapDictionaries)
            {
                foreach (KeyValuePair<string, string> keyValuePair in map)
                {
                    if (keyValuePair.Key == "ExperienceSince")
                    {
                        // DVSEIT is read as text; a null, non-string or non-numeric value fails
                        // TryParse and leaves ExperienceSince unchanged, while "12" sets it to 12.
                        string experience = dataReader["DVSEIT"] as string;
                        int experienceInt;
                        if (int.TryParse(experience, out experienceInt))
                        {
                            resume.ExperienceSince = experienceInt;
                        }
                    }
                    else if (keyValuePair.Key == "CVText")
                    {
                        // CV is never read from the reader, so CVText stays unset on resumes built
                        // here.
                        continue;
                    }
                    else
                    {
                        // Every other pair copies the column named by the map value into the
                        // property named by the key, through ReflectionUtility.
                        ReflectionUtility.SetProperty<int>(resume, keyValuePair.Key, dataReader[keyValuePair.Value]);
                    }
                }
            }

            // This must run after the loop, because it uses resume.Id, which the loop fills from
            // the NR column.
            GetExerpienceAndEducation(resume);
            return result;
        }

        private void GetExerpienceAndEducation(CandidateResumeLDTO resume)
        {
            ICandidateBLL candidateBLL = new CandidateBLL(false, false);
            ICandidateEducationBLL educationBLL = new CandidateEducationBLL(false);
            ICandidateExperienceBLL experienceBLL = new CandidateExperienceBLL(false);
            int candidateId = resume.Id;
            // Page 1 with int.MaxValue as page size asks for every row in one page; both lists are
            // ordered by end date, then start date, newest first.
            resume.Education = educationBLL.GetAll(candidateId, "ToYear DESC, ToMonth DESC, FromYear DESC, FromMonth DESC", 1, int.MaxValue);
            resume.Experience = experienceBLL.GetAll(candidateId, "ToYear DESC, ToMonth DESC, FromYear DESC, FromMonth DESC", 1, int.MaxValue);
        }
        #endregion //Read

        #region Public methods
        #region access roles
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]     
        public CandidateResumeLDTO GetById(int candidateId)
        {
            // The view right on the requested candidate is checked first, before the DAO is
            // created or queried.
            CheckViewRight(RightsTable, candidateId);
            ICandidateResumeDAO dao = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            CandidateResumeLDTO result = null;
            using (IDataReader reader = dao.GetById(candidateId))
            {
                result = ReadDTO<CandidateResumeLDTO, int>(reader);
            }
            return result;
        }
        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]        
        public List<CandidateResumeLDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // Sort names are mapped like any other property, so sorting on Id produces MA.NR.
            string realSortField = MapPropertyToColumn(sortField);
            ICandidateResumeDAO dao = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            List<CandidateResumeLDTO> result;
            string whereClauseConverted = ConvertWhereClause(whereClause);
            using (IDataReader reader = dao.Search(whereClauseConverted, realSortField, pageNumber, pageSize))
            {
                result = ReadDTOList<CandidateResumeLDTO, int>(reader);
            }
            // Rights are applied to the page after it is read, using each resume's Id; the list is
            // passed by ref, so the check may replace it.
            CheckViewRightList(RightsTable, ref result, "Id");
            return result;
        }

        [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
        public int CountSearch(string whereClause)
        {
            ICandidateResumeDAO dao = new CandidateResumeDAO(CurrentUserIdentity.DatabaseInformation.ToString(), CurrentUserIdentity.Name);
            // Uses the same where-clause conversion as Search, but the counted rows are not
            // filtered by view rights.
            string whereClauseConverted = ConvertWhereClause(whereClause);
            return (int)dao.CountSearch(whereClauseConverted);
        }
        #endregion //access roles
        #endregion //Public methods

    }
}
