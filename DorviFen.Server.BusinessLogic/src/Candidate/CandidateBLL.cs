/*
 * Business logic for candidate records in one of two modes chosen at construction: plain
 * candidates or SmartCV ones. The mode switches the rights table, the DAO mode, custom-field
 * loading, the list reader and the document module. Most public calls build a CandidateDAO from
 * the current user's database information and turn the IDataReader it returns into DTOs. Writes go
 * the other way, through a positional array of values. Caller sort field names are translated to
 * columns through the dictionaries picked in the constructor and rejected when unknown.
 * CalculateFillPercentage builds on GetById to score how complete a stored candidate is, and
 * ParseFromFile runs an external parser over a document and reads a CandidateDTO back.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.IO;
using System.Diagnostics;

using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Candidate;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.Universal;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Candidate.Interface;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Server.BusinessLogic.Position;
using DorviFen.Server.BusinessLogic.Position.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.BusinessLogic.Universal;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.DataAccess.Candidate;
using DorviFen.Server.DataAccess.Candidate.Interface;
using DorviFen.Server.DataAccess.Position;
using DorviFen.Server.DataAccess.Position.Interface;
using DorviFen.Server.DataAccess.System.Interface;
using DorviFen.Common.DTO.System;

#endregion Using Directives

namespace DorviFen.Server.BusinessLogic.Candidate
{
  public class CandidateBLL : CustomFieldsBLLBase, ICandidateBLL
  {
    #region Members

    /// <summary>
    /// Maps DTO property names to database column names for the identity and audit fields. The
    /// constructor always adds this table and the basic one to m_mapDictionaries, so every instance
    /// accepts these names as sort fields.
    /// </summary>
    public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
    {
      { "Id", "NR"},
      { "CreationDate", "ERFDATUM"},
      { "ChangeDate", "AENDDATUM"},
      { "CreatedBy", "CREATOR"},
      { "LastEditor", "LAST_EDITOR"},
    };

    /// <summary>
    /// Column names for the basic candidate fields. Every instance has this table in
    /// m_mapDictionaries, whatever the constructor flags, so these names are always valid sort
    /// fields.
    /// </summary>
    public static readonly Dictionary<string, string> PropertyToColumnBasicMapping = new Dictionary<string, string>
      {
        { "User", "BEARBEITER"},
        { "Company", "FIRMA"},
        { "Partner", "BESCHAFFER"},
        { "Salutation", "ANREDE"},
        { "Title","TITEL"},
        { "Gender", "GESCHLECHT"},
        { "Lastname", "NACHNAME"},
        { "Middlename", "MIDDLENAME"},
        { "Firstname", "VORNAME"},
        { "AdrType", "ADRART"},
        { "StreetOne","STRASSE"},
        { "StreetTwo","STRASSE2"},
        { "State","BUNDESLAND"},
        { "Country","LAND"},
        { "Zip","PLZ"},
        { "City","ORT"},
        { "TelPrivate", "TELPRIV"},
        { "TelWork", "TELARB"},
        { "TelFax", "TELEFAX"},
        { "TelCell", "TELMOBIL"},
        { "TelProject", "TELPROJEKT"},
        { "EmailOne", "EMAIL"},
        { "EmailTwo", "EMAIL2"},
        { "EmailThree", "EMAIL3"},
        { "Homepage", "HOMEPAGE"},
        { "ContactType", "ANFRAGEVERSAND"},
        { "Nationality", "NATION"},
        { "MotherTongue", "MUTTERSPR"},
        { "ForeignLanguage", "FREMDSPR"},
        { "Availability", "VERFUEGBAR"},
        { "Skills", "SKILLS"},
        { "SkillsList", "SKILLS_LIST"},
        { "SoftSkills", "SOFTSKILLS"},
      };

    /// <summary>
    /// Column names for the fields only CandidateExtendedDTO carries. ConvertRecordToExtendedDTO
    /// walks every entry and reads each column from the current row, so each column listed here has
    /// to be present in the result set handed to it. The table joins the sort-field lookup only
    /// when the instance is built with isExtendedDTO.
    /// </summary>
    public static readonly Dictionary<string, string> PropertyToColumnExtendedMapping = new Dictionary<string, string>
      {
        { "PersonalImpression", "PEINDRUCK"},
        { "Remarks", "BEMERK"},
        { "InitialContact", "ERSTKONTAKT"},
        { "InitialContactDate", "ERSTKONTAKTAM"},
        { "BasicContract", "RAHMENVERTRAG"},
        { "PartTime", "TEILZEIT"},
        { "FullTime","VOLLZEIT"},
        { "Freelancer", "FREIBERUFLICH"},
        { "Employee", "FESTANSTELLUNG"},
        { "InternShip", "PRAKTIKUM"},
        { "Relocation", "UMZUG"},
        { "Status", "STATUS"},
        { "StatusRemarks","STATUSBEM"},
        { "ContractUser","VERTRAGB"},
        { "ExperienceSince", "DVSEIT"},
        { "Industries", "BRANCHEN"},
        { "Activities", "TAETIGKEITEN"},
        { "Specialization", "SPEZIALGEBIET"},
        { "Category1", "KAT1"},
        { "Category1Percent", "KAT1P"},
        { "Category2", "KAT2"},
        { "Category2Percent", "KAT2P"},
        { "Category3", "KAT3"},
        { "Category3Percent", "KAT3P"},
        { "Category4", "KAT4"},
        { "Category4Percent", "KAT4P"},
        { "Category5", "KAT5"},
        { "Category5Percent", "KAT5P"},
        { "HourlyPriceFrom", "SSATZ_V"},
        { "HourlyPriceTo", "SSATZ_B"},
        { "HourlyPriceCurrency", "SSATZ_W"},
        { "DailyPriceFrom", "TSATZ_V"},
        { "DailyPriceTo", "TSATZ_B"},
        { "DailyPriceCurrency","TSATZ_W"},
        { "ProjectLocation","EINSATZORT"},
        { "EMailContact", "Z_ERREICHBAR_E"},
        { "PostalContact", "Z_ERREICHBAR_P"},
        { "SkillsAssigned", "Z_DV"},
        { "ResumeEntered", "Z_PROFIL_ERF"},
        { "ResumeChecked", "Z_PROFIL_GEP"},
        { "Interview", "Z_PGESPRAECH"},
        { "CategoryAssigned", "Z_KATEGORIE"},
        { "AvailabilitySet", "Z_VERFUEGBARKEIT"},
        { "DateOfContract", "RAHMENVERTRAGDATUM"},
        { "PaymentDueInDays", "ZAHLUNGSZIEL"},
        { "OtherRemarks", "SONSTIGEHINWEISE"},
        { "PartnerRefId", "PARTNERREFID"},
        { "DateOfBirth", "GEBURTSDATUM"},
        { "YearlySalaryFrom", "GEHALT_V"},
        { "YearlySalaryTo", "GEHALT_B"},
        { "YearlySalaryCurrency", "GEHALT_W"},
        { "ProjectLocations", "EINSATZORT_B"},
        { "PartnerId", "PARTNERID"},
        { "ApNo", "APNO"},
        { "TemporaryWorker", "ZEITARBEIT"},
        { "WorkStatus", "WORK_STATUS"},
        { "DriverLicense", "DRIVER_LIC"},
        { "CareerLevel", "CAREER_LEVEL"},
        { "Profession", "PROF"},
        { "JobTitle", "JOB_TITLE"},
        { "MaRefId", "MAREFID"},
        { "StatusDef", "STATUS_DEF"},
        { "InternalResource", "INTERNAL"},
        { "GLocation", "G_ORT"},
        { "FStatus", "F_STAND"},
        { "Block", "BLOCK"},
        { "Lz", "LZ"},
        { "Summary", "SUMMARY"},
        { "PartTimePercent", "TEILZEIT_PERCENT"},
        { "ExpirationDate", "EXPIREDATUM"},
        { "WorkedAtLocation", "WKIN"},
      };

    /// <summary>
    /// Set once at construction. It selects the SmartCV mode of every CandidateDAO except the one
    /// in MiniSearch, and it also drives the rights table, custom-field loading, the list reader
    /// and the document module.
    /// </summary>
    private readonly bool IsSmartCV;
    /// <summary>
    /// The rights checks name this table; the constructor replaces it with SMARTCV for SmartCV
    /// instances.
    /// </summary>
    private readonly string RightsTable = "MITARBEITER";

    #endregion Members

    #region Constructors

    /// <summary>
    /// isExtendedDTO only widens which property names MapPropertyToColumn accepts; for example,
    /// Remarks is a valid sort field only on an instance built with it.
    /// </summary>
    public CandidateBLL(bool isSmartCV, bool isExtendedDTO = false)
    {
      IsSmartCV = isSmartCV;
      if (isSmartCV)
      {
        RightsTable = "SMARTCV";
      }

      // MapPropertyToColumn passes this list to the base overload, so the sort lookup sees exactly
      // the dictionaries added here, in this order.
      m_mapDictionaries = new List<Dictionary<string, string>>();
      m_mapDictionaries.Add(PropertyToColumnBaseMapping);
      m_mapDictionaries.Add(PropertyToColumnBasicMapping);
      if (isExtendedDTO) m_mapDictionaries.Add(PropertyToColumnExtendedMapping);
    }

    #endregion Constructors

    #region Private Methods

    /// <summary>
    /// Reads the current row only; the caller advances the reader. The basic part and the custom
    /// fields come from ConvertRecordToDTO, and the result is wrapped into an extended DTO before
    /// the extended columns are copied in by name.
    /// </summary>
    private CandidateExtendedDTO ConvertRecordToExtendedDTO(IDataReader dataReader, List<UserDefinedFieldDTO> customFields)
    {
      CandidateExtendedDTO candidate = new CandidateExtendedDTO(ConvertRecordToDTO<CandidateDTO, int>(dataReader, customFields));
      foreach (KeyValuePair<string, string> keyValuePair in PropertyToColumnExtendedMapping)
      {
        // DVSEIT is read as text and parsed, because ExperienceSince holds a number. "2005" sets
        // 2005, while a non-numeric value, or a database null that the as cast turns into null,
        // leaves the property at its default.
        if (keyValuePair.Key == "ExperienceSince")
        {
          string experienceString = dataReader["DVSEIT"] as string;
          int experienceValue;
          if (int.TryParse(experienceString, out experienceValue))
          {
            candidate.ExperienceSince = experienceValue;
          }
        }
        else
        {
          // Every other extended property is set by reflection from the column its mapping names.
          ReflectionUtility.SetProperty<int>(candidate, keyValuePair.Key, dataReader[keyValuePair.Value]);
        }
      }

      return candidate;
    }

    /// <summary>
    /// The list is positional: no names travel with the values, so its order alone decides which
    /// slot each value takes in the arrays given to dao.Create and dao.Update. It does not follow
    /// the mapping dictionaries. Skills, SkillsList and SoftSkills sit near the end, and the birth
    /// date is spread over several places.
    /// </summary>
    private List<object> ConvertDTOToCommonRecord(CandidateExtendedDTO candidate)
    {
      // Date of birth is sent both split and whole. The year follows ContactType; the day and
      // month follow PartnerRefId, and the full date comes right after them. A null date sends
      // null in all four slots.
      int? dateOfBirthDay = null;
      int? dateOfBirthMonth = null;
      int? dateOfBirthYear = null;
      if (candidate.DateOfBirth != null)
      {
        dateOfBirthDay = candidate.DateOfBirth.Value.Day;
        dateOfBirthMonth = candidate.DateOfBirth.Value.Month;
        dateOfBirthYear = candidate.DateOfBirth.Value.Year;
      }

      List<object> record = new List<object>
                              {
                                candidate.User,
                                candidate.Company,
                                candidate.Partner,
                                candidate.Salutation,
                                candidate.Title,
                                candidate.Gender,
                                candidate.Lastname,
                                candidate.Middlename,
                                candidate.Firstname,
                                candidate.AdrType,
                                candidate.StreetOne,
                                candidate.StreetTwo,
                                candidate.State,
                                candidate.Country,
                                candidate.Zip,
                                candidate.City,
                                candidate.TelPrivate,
                                candidate.TelWork,
                                candidate.TelFax,
                                candidate.TelCell,
                                candidate.TelProject,
                                candidate.EmailOne,
                                candidate.EmailTwo,
                                candidate.EmailThree,
                                candidate.Homepage,
                                candidate.ContactType,
                                dateOfBirthYear,
                                candidate.Nationality,
                                candidate.MotherTongue,
                                candidate.ForeignLanguage,
                                candidate.PersonalImpression,
                                candidate.Remarks,
                                candidate.InitialContact,
                                candidate.InitialContactDate,
                                candidate.Availability,
                                candidate.BasicContract,
                                candidate.PartTime,
                                candidate.FullTime,
                                candidate.Freelancer,
                                candidate.Employee,
                                candidate.InternShip,
                                candidate.Relocation,
                                candidate.Status,
                                candidate.StatusRemarks,
                                candidate.ContractUser,
                                candidate.ExperienceSince,
                                candidate.Industries,
                                candidate.Activities,
                                candidate.Specialization,
                                candidate.Category1  ,
                                candidate.Category1Percent,
                                candidate.Category2,
                                candidate.Category2Percent,
                                candidate.Category3,
                                candidate.Category3Percent,
                                candidate.Category4,
                                candidate.Category4Percent,
                                candidate.Category5,
                                candidate.Category5Percent,
                                candidate.HourlyPriceFrom,
                                candidate.HourlyPriceTo,
                                candidate.HourlyPriceCurrency,
                                candidate.DailyPriceFrom,
                                candidate.DailyPriceTo,
                                candidate.DailyPriceCurrency,
                                candidate.ProjectLocation,
                                candidate.EMailContact,
                                candidate.PostalContact,
                                candidate.SkillsAssigned,
                                candidate.ResumeEntered,
                                candidate.ResumeChecked,
                                candidate.Interview,
                                candidate.CategoryAssigned,
                                candidate.AvailabilitySet,
                                candidate.DateOfContract,
                                candidate.PaymentDueInDays,
                                candidate.OtherRemarks,
                                candidate.PartnerRefId,
                                dateOfBirthDay,
                                dateOfBirthMonth,
                                candidate.DateOfBirth,
                                candidate.YearlySalaryFrom,
                                candidate.YearlySalaryTo,
                                candidate.YearlySalaryCurrency,
                                candidate.ProjectLocations,
                                candidate.PartnerId,
                                candidate.ApNo,
                                candidate.TemporaryWorker,
                                candidate.WorkStatus,
                                candidate.DriverLicense,
                                candidate.CareerLevel,
                                candidate.Profession,
                                candidate.JobTitle,
                                candidate.Skills,
                                candidate.SkillsList,
                                candidate.SoftSkills,
                                candidate.MaRefId,
                                candidate.StatusDef,
                                candidate.InternalResource,
                                candidate.GLocation,
                                candidate.FStatus,
                                candidate.Block,
                                candidate.Lz,
                                candidate.Summary,
                                candidate.PartTimePercent,
                                candidate.ExpirationDate,
                                candidate.WorkedAtLocation
                              };
      return record;
    }

    /// <summary>
    /// The create array is the common record with the current user's name appended last. It carries
    /// no Id, because dao.Create hands the new one back.
    /// </summary>
    private object[] ConvertDTOToCreateRecord(CandidateExtendedDTO candidate)
    {
      List<object> record = ConvertDTOToCommonRecord(candidate);
      record.Add(CurrentUserIdentity.Name);
      return record.ToArray();
    }

    /// <summary>
    /// The update array puts the Id first, which shifts every common value one position right, and
    /// appends the current user's name last. It is therefore two entries longer than the common
    /// record.
    /// </summary>
    private object[] ConvertDTOToUpdateRecord(CandidateExtendedDTO candidate)
    {
      List<object> record = ConvertDTOToCommonRecord(candidate);
      record.Insert(0, candidate.Id);
      record.Add(CurrentUserIdentity.Name);
      return record.ToArray();
    }

    /// <summary>
    /// Reads only the first row. Custom field definitions are loaded only for plain candidates;
    /// SmartCV gets an empty list.
    /// </summary>
    private CandidateExtendedDTO ReadExtendedCandidate(IDataReader dataReader)
    {
      List<UserDefinedFieldDTO> customFields;
      if(!IsSmartCV) customFields = this.GetCustomFields<CandidateExtendedDTO>(); else customFields = new List<UserDefinedFieldDTO>();
      if (dataReader.Read())
      {
        return ConvertRecordToExtendedDTO(dataReader,customFields);
      }
      else
      {
              // When there is no row, the result is an empty DTO with Id -1 instead of null.
              // Callers always get an object and must check the Id to tell a missing candidate
              // apart.
              CandidateExtendedDTO dtoCandidate  = new CandidateExtendedDTO();
        dtoCandidate.Id = -1;
        return dtoCandidate;
      }
    }


    /// <summary>
    /// Custom field definitions are fetched once, before the loop, and shared by every row read.
    /// </summary>
    private List<CandidateExtendedDTO> ReadExtendedCandidateList(IDataReader dataReader)
    {
      List<UserDefinedFieldDTO> customFields;
      List<CandidateExtendedDTO> candidates = new List<CandidateExtendedDTO>();
      if (!IsSmartCV) customFields = this.GetCustomFields<CandidateExtendedDTO>(); else customFields = new List<UserDefinedFieldDTO>();
      
      while (dataReader.Read())
      {
        candidates.Add(ConvertRecordToExtendedDTO(dataReader, customFields));
      }

      return candidates;
    }

    /// <summary>
    /// Plain candidates go through the CustomFieldsBLLBase list reader. SmartCV records take
    /// ReadDTOListBase instead, matching the empty custom field list they get in the extended
    /// readers.
    /// </summary>
    protected override List<T> ReadDTOList<T, U>(IDataReader dataReader)
    {
      if (!IsSmartCV)
      {
        return base.ReadDTOList<T, U>(dataReader);
      }
      else
      {
        return ReadDTOListBase<T, U>(dataReader);
      }
    }

    /// <summary>
    /// Translates caller sort field names into column names, using only the dictionaries in
    /// m_mapDictionaries. Any name the overload returns in unknownServerColumns aborts the call
    /// with OrderByWrongArgument, and the message lists those names. Because every list method maps
    /// first, a bad sort field fails before any DAO is created.
    /// </summary>
    protected override string MapPropertyToColumn(string propertiesNames)
    {
      string unknownServerColumns;
      string columnsList = MapPropertyToColumn(propertiesNames, m_mapDictionaries, out unknownServerColumns);

      if (string.IsNullOrEmpty(unknownServerColumns))
      {
        return RemoveLastComma(columnsList.ToString());
      }
      else
      {
        throw new
          DorviFenAPIWrongArgumentException((int)DorviFenExceptionCode.OrderByWrongArgument, string.Format(Messages.MapArgumentExceptionMessageFormat, RemoveLastComma(unknownServerColumns)));
      }
    }

    /// <summary>
    /// Prepares the language for the parser's command line, where it is wrapped in double quotes.
    /// Quotes are removed and trailing backslashes trimmed, since a backslash right before the
    /// closing quote would escape it. For example, de"x\\ becomes dex. Null stays null, which
    /// string.Format renders as an empty quoted argument.
    /// </summary>
    private static string SanitizeArgument(string value)
    {
      if (value == null)
      {
        return null;
      }

      return value.Replace("\"", string.Empty).TrimEnd('\\');
    }

    #endregion Private Methods

    #region Candidate Base Methods

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int Create(CandidateExtendedDTO candidate)
    {
      // Only the functional right is checked, since no stored record exists yet for a data right.
      CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Create);

      // Each call builds its own DAO from the current user's database information, the instance's
      // mode and the user's name.
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      var newCandidateId = dao.Create(ConvertDTOToCreateRecord(candidate), candidate.CustomFields);
      // The DAO returns an object. DBNull becomes -1, which is also the value logged and returned,
      // so -1 means no Id came back.
      int candidateId = newCandidateId is DBNull ?  -1 : Convert.ToInt32(newCandidateId);
      Logging.WriteActionToLog(Logging.LogDefinitionID.Candidate, Logging.LogTransactionType.Insert, candidateId);
      return candidateId;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public void Update(CandidateExtendedDTO candidate)
    {
      // The data right is checked against the stored Id and candidate.User before the functional
      // right is checked.
      CheckDataRightById(RightsTable, candidate.Id, DataRightsEnum.Edit, candidate.User);
      CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Update);

      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      // Custom fields travel separately from the positional array.
      dao.Update(ConvertDTOToUpdateRecord(candidate), candidate.CustomFields);

      Logging.WriteActionToLog(Logging.LogDefinitionID.Candidate, Logging.LogTransactionType.Update, candidate.Id);
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public void Delete(int candidateId)
    {
      // Check Data Rights
      CheckDataRightById(RightsTable, candidateId, DataRightsEnum.Delete, null);

      // Check Function Rights
      CheckFunctionalRightWithException(RightsTable, FunctionalRightsEnum.Delete);

      // Check Candidate is Assigned/Offered to Position
      IPositionOfferCandidateBLL positionOfferCandidateBLL = new PositionOfferCandidateBLL();
      // A candidate that is offered to or assigned to any position cannot be deleted. Both checks
      // throw the same exception code. Positions hold plain candidates only, so a SmartCV candidate
      // is never offered or assigned.
      int positionOfferCandidateCount = IsSmartCV ? 0 : positionOfferCandidateBLL.CountGetByCandidate(candidateId);
      if (positionOfferCandidateCount > 0)
      {
        throw new DorviFenAPIApplicationException((int)DorviFenExceptionCode.CandidateDeleteErrorIsAssigned, Messages.CandidateDeleteErrorIsAssignedMessage);
      }
      IPositionAssignedCandidateBLL positionAssignedCandidateBLL = new PositionAssignedCandidateBLL();
      int positionAssignedCandidateCount = IsSmartCV ? 0 : positionAssignedCandidateBLL.CountGetByCandidate(candidateId);
      if (positionAssignedCandidateCount > 0)
      {
        throw new DorviFenAPIApplicationException((int)DorviFenExceptionCode.CandidateDeleteErrorIsAssigned, Messages.CandidateDeleteErrorIsAssignedMessage);
      }

      // The candidate's documents are removed before the candidate row. They are looked up under
      // the SmartCV or Candidate module, matching the instance's mode.
      IDocumentBLL documentBLL = new DocumentBLL();
      documentBLL.DeleteAllByParent(IsSmartCV ? DorviFenModule.SmartCV : DorviFenModule.Candidate, candidateId);

      // Delete Candidate
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      dao.Delete(candidateId);

      // The delete is logged only after dao.Delete returns.
      Logging.WriteActionToLog(Logging.LogDefinitionID.Candidate, Logging.LogTransactionType.Delete, candidateId);

    }

    #endregion Candidate Base Methods

    #region Candidate Select Methods

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateDTO> GetAll(string sortField, int pageNumber, int pageSize)
    {
      // Sort mapping runs first, so an unknown sort field throws before a DAO or reader exists.
      // The using block disposes the reader once the list has been built.
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      using (IDataReader dataReader = dao.GetAll(mappedSortField, pageNumber, pageSize))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CountGetAll()
    {
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      // The cast unboxes the DAO result, so it works only when CountGetAll returns a boxed int; a
      // boxed long would raise InvalidCastException. The same holds for every Count method below.
      return (int)dao.CountGetAll();
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public CandidateExtendedDTO GetById(int candidateId)
    {
      // The view right is checked before any data is read.
      CheckViewRight(RightsTable, candidateId);

      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      using (IDataReader dataReader = dao.GetById(candidateId))
      {
        // An unknown Id returns a DTO with Id -1, not null.
        return ReadExtendedCandidate(dataReader);
      }
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateDTO> GetByName(string firstName, string lastName, string sortField, int pageNumber, int pageSize)
    {
      // No rights check applies here, as in the other list and count methods; paging values pass
      // to the DAO unchanged.
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      using (IDataReader dataReader = dao.GetByName(firstName, lastName, mappedSortField, pageNumber, pageSize))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CountGetByName(string firstName, string lastName)
    {
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      return (int)dao.CountGetByName(firstName, lastName);
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateDTO> GetByPartner(string partner, string sortField, int pageNumber, int pageSize)
    {
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      using (IDataReader dataReader = dao.GetByPartner(partner, mappedSortField, pageNumber, pageSize))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CountGetByPartner(string partner)
    {
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      return (int)dao.CountGetByPartner(partner);
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateDTO> GetByCompany(string company, string sortField, int pageNumber, int pageSize)
    {
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      using (IDataReader dataReader = dao.GetByCompany(company, mappedSortField, pageNumber, pageSize))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CountGetByCompany(string company)
    {
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      return (int)dao.CountGetByCompany(company);
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateDTO> Search(string whereClause, string sortField, int pageNumber, int pageSize)
    {
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      // The caller's where clause goes through ConvertWhereClause before reaching the DAO.
      // CountSearch converts it the same way, so the count and the page match.
      string mappedWhereClause = ConvertWhereClause(whereClause);
      using (IDataReader dataReader = dao.Search(mappedWhereClause, mappedSortField, pageNumber, pageSize))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<CandidateExtendedDTO> ExtendedSearch(string whereClause, string sortField, int pageNumber, int pageSize)
    {
      // Sort names are mapped with this instance's dictionaries, so extended property names sort
      // only when the instance was built with isExtendedDTO.
      string mappedSortField = MapPropertyToColumn(sortField);
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), IsSmartCV, CurrentUserIdentity.Name);
      List<CandidateExtendedDTO> result;
      string mappedWhereClause = ConvertWhereClause(whereClause);
      using (IDataReader dataReader = dao.Search(mappedWhereClause, mappedSortField, pageNumber, pageSize))
      {
        // Read by an instance without the extended mapping: the extended reader builds the basic part
        // first, and DVSEIT is text that it parses into ExperienceSince.
        result = new CandidateBLL(IsSmartCV).ReadExtendedCandidateList(dataReader);
      }

      return result;
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CountSearch(string whereClause)
    {
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(),IsSmartCV, CurrentUserIdentity.Name);
      string mappedWhereClause = ConvertWhereClause(whereClause);
      return (int)dao.CountSearch(mappedWhereClause);
    }

    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public List<MiniDTO<int>> MiniSearch(string whereClause, string fields, string separator, string sortField)
    {
      //Mini Search ignores IsSmartCV
      string mappedSortField = MapPropertyToColumn(sortField);
      // The DAO is built for plain candidates whatever this instance's mode.
      ICandidateDAO dao = new CandidateDAO(CurrentUserIdentity.DatabaseInformation.ToString(), false, CurrentUserIdentity.Name);
      List<CandidateDTO> result;
      string mappedWhereClause = ConvertWhereClause(whereClause);
      // Page 1 with a page size of int.MaxValue asks for every matching row in one page.
      using (IDataReader dataReader = dao.Search(mappedWhereClause, mappedSortField, 1, int.MaxValue))
      {
        result = ReadDTOList<CandidateDTO, int>(dataReader);
      }

      // Each DTO is reduced to a MiniDTO built from the named fields, joined by separator.
      return ConvertToListMiniDTO<CandidateDTO, int>(result, fields, separator);
    }

    #endregion Candidate Select Methods

    #region Candidate specific Methods

    /// <summary>
    /// Averages four scores, each capped at 100: personal data, skill lines, education entries and
    /// experience entries. The candidate is loaded through GetById, so the view right applies. A
    /// missing candidate comes back with Id -1 and is scored from its empty fields.
    /// </summary>
    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public int CalculateFillPercentage(int candidateId)
    {
      CandidateExtendedDTO candidate = GetById(candidateId);
      int candidatePercent = 0;
      int skillPercent = 0;
      int eductionPercent = 0;
      int experiencePercent = 0;
      int percent;

      // Each of the 23 checks below adds 5, so the raw sum can reach 115. The cap further down
      // limits it to 100, which any 20 filled fields already reach.
      if (!string.IsNullOrEmpty(candidate.Company))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Lastname))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Firstname))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Salutation))
      {
        candidatePercent += 5;
      }

      if (candidate.DateOfBirth != null)
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.StreetOne))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.State))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Zip))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.City))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Country))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.TelPrivate))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.TelWork))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.TelCell))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.TelFax))
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.EmailOne))
      {
        candidatePercent += 5;
      }

      if (candidate.Availability != null)
      {
        candidatePercent += 5;
      }

      if (!string.IsNullOrEmpty(candidate.Remarks))
      {
        candidatePercent += 5;
      }

      if (candidate.HourlyPriceFrom != null)
      {
        candidatePercent += 5;
      }

      if (candidate.HourlyPriceTo != null)
      {
        candidatePercent += 5;
      }

      if (candidate.DailyPriceFrom != null)
      {
        candidatePercent += 5;
      }

      if (candidate.DailyPriceTo != null)
      {
        candidatePercent += 5;
      }

      if (candidate.YearlySalaryFrom != null)
      {
        candidatePercent += 5;
      }

      if (candidate.YearlySalaryTo != null)
      {
        candidatePercent += 5;
      }

      if (candidatePercent > 100)
      {
        candidatePercent = 100;
      }


      // Skills counts one line per newline-separated entry, with empty lines dropped, at 10 points
      // each. "a\n\nb" gives 2 lines and 20 points; ten lines or more give 100.
      if (!string.IsNullOrEmpty(candidate.Skills))
      {
        string[] skillList = candidate.Skills.Split(new[] { "\n" }, StringSplitOptions.RemoveEmptyEntries);
        skillPercent = skillList.Length * 10;
        if (skillPercent > 100)
        {
          skillPercent = 100;
        }
      }

      ICandidateEducationBLL candidateEducationBLL = new CandidateEducationBLL(IsSmartCV);
      int candidateEductionItems = candidateEducationBLL.CountGetAll(candidate.Id);
      // Education scores in steps: no entries give 0, one gives 50, and two or more give 100.
      if (candidateEductionItems > 1)
      {
        eductionPercent = 100;
      }
      else if (candidateEductionItems == 1)
      {
        eductionPercent = 50;
      }

      ICandidateExperienceBLL candidateExperienceBLL = new CandidateExperienceBLL(IsSmartCV);
      int candidateExperienceItems = candidateExperienceBLL.CountGetAll(candidate.Id);
      // Each experience entry adds 20 points, so five entries reach the cap of 100.
      experiencePercent = candidateExperienceItems * 20;
      if (experiencePercent > 100)
      {
        experiencePercent = 100;
      }

      // The average uses integer division, which truncates. Personal 60, skills 30, education 50
      // and experience 40 sum to 180 and give 45; a sum of 183 also gives 45.
      percent = (candidatePercent + skillPercent + eductionPercent + experiencePercent) / 4;

      // Write percent rate to SmartCVUser
      if (IsSmartCV)
      {
        // The result is stored on the matching SmartCV user only when one exists with a valid Id;
        // otherwise it is just returned.
        ISmartCVUserBLL smartCVUserBLL = new SmartCVUserBLL();
        SmartCVUserDTO smartCVUserDTO = smartCVUserBLL.GetBySmartCVCandidate(candidate.Id);
        if (smartCVUserDTO != null && smartCVUserDTO.IsValidId)
        {
          smartCVUserDTO.FillPercent = percent;
          smartCVUserBLL.Update(smartCVUserDTO, false);
        }
      }

      return percent;
    }

    /// <summary>
    /// Round trip through an external parser. The document is serialized as XML to a temp file, and
    /// the parser runs with the input path, output path and language as quoted arguments. Its XML
    /// output is then deserialized as a CandidateDTO.
    /// </summary>
    [PrincipalPermission(SecurityAction.Demand, Authenticated = true)]
    public CandidateDTO ParseFromFile(DocumentDTO file, string language, string parserPath, string docExtractorPath, string tempPath)
    {
      if(file == null) { throw new ArgumentNullException("file");}
      if(file.File == null) { throw new ArgumentNullException("file.File");}
      if(string.IsNullOrWhiteSpace(file.FileName)) { throw new ArgumentNullException("file.FileName");}
      // A fresh Guid prefixes both temp file names, so calls sharing tempPath get distinct files.
      Guid workingGuid = Guid.NewGuid();
      string inputPath = Path.Combine(tempPath, workingGuid.ToString() + "input");
      string outputPath = Path.Combine(tempPath, workingGuid.ToString() + "output");
      XmlSerializer serializerInput = new XmlSerializer(typeof(DocumentDTO));
      XmlSerializer serializerOutput = new XmlSerializer(typeof(CandidateDTO));
      using (StreamWriter writeXml = new StreamWriter(inputPath,false))
      {
        serializerInput.Serialize(writeXml, file); 
      }

      Process converter = Process.Start(parserPath, string.Format(@"""{0}"" ""{1}"" ""{2}""", inputPath, outputPath, SanitizeArgument(language)));
      // Waits up to 1,000,000 ms, about 16.7 minutes.
      converter.WaitForExit(1000000);
      // Any nonzero exit code counts as failure, and the output file is not read.
      if (converter.ExitCode != 0)
      {
        throw new DorviFenAPIApplicationException((int)(DorviFenExceptionCode.SIPConverterFailed), Messages.SIPConverterFailedMessage);
      }

      CandidateDTO newCandidate;
      using (StreamReader readOuput = new StreamReader(outputPath))
      {
        // The output must be XML that XmlSerializer can read as a CandidateDTO.
        newCandidate = (CandidateDTO)serializerOutput.Deserialize(readOuput);
      }

      // Both temp files are deleted after the output has been read.
      File.Delete(inputPath);
      File.Delete(outputPath);
      return newCandidate;
    }

    #endregion
  }
}
