using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using DorviFen.Common.DTO.Base;
using DorviFen.Common.DTO.Enums;
using DorviFen.Common.DTO.Exceptions;
using DorviFen.Common.DTO.System;
using DorviFen.Common.DTO.Universal;
using DorviFen.Common.Converters;
using DorviFen.Server.BusinessLogic.Base;
using DorviFen.Server.BusinessLogic.Helper;
using DorviFen.Server.BusinessLogic.System;
using DorviFen.Server.BusinessLogic.System.Interface;
using DorviFen.Server.BusinessLogic.Universal.Interface;
using DorviFen.Server.BusinessLogic.Resources;
using DorviFen.Server.DataAccess.Universal;
using DorviFen.Server.DataAccess.Universal.Interface;

namespace DorviFen.Server.BusinessLogic.Universal
{
    /// <summary>
    /// Document business layer logic
    /// </summary>
    public class DocumentBLL : UniversalBLLBase, IDocumentBLL
    {
        #region Fields

        /// <summary>
        /// Format for the document upload path
        /// </summary>
        private static readonly string UploadFileFormat = @"{0}\{1}\{2}\{3}\#{4}\{5}";

        /// <summary>
        /// Mapping from modules to rights table
        /// </summary>
        private readonly Dictionary<string, string> ModuleToRightsTable = new Dictionary<string, string>
            {
                { DorviFenModule.Application.ToString(), "BEWERBUNGEN" },
                { DorviFenModule.Candidate.ToString(), "MITARBEITER" },
                { DorviFenModule.Client.ToString(), "KUNDEN" },
                { DorviFenModule.Position.ToString(), "ANFRAGEN" },
                { DorviFenModule.Contract.ToString(), "PROJEKTE" },
                { DorviFenModule.SmartCV.ToString(), "SMARTCV" }
            };

        #endregion

        #region Constructors
        
        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentBLL()
        {
            m_mapDictionaries = new List<Dictionary<string, string>>
                                    {
                                        PropertyToColumnBaseMapping,
                                        PropertyToColumnMapping
                                    };
            m_functionalityName = "Document";

            m_moduleToTableNameMapping.Add(DorviFenModule.Candidate, "MA_DOC");
            m_moduleToTableNameMapping.Add(DorviFenModule.Application, "AF_DOC");
            m_moduleToTableNameMapping.Add(DorviFenModule.Client, "KD_DOC");
            m_moduleToTableNameMapping.Add(DorviFenModule.Position, "PR_DOC");
            m_moduleToTableNameMapping.Add(DorviFenModule.Contract, "AP_DOC");
            m_moduleToTableNameMapping.Add(DorviFenModule.SmartCV, "SCV_DOC");
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Converts a document DTO to a common record (for Create and Update)
        /// </summary>
        /// <param name="document">The document DTO</param>
        /// <returns>The record</returns>
        private List<object> ConvertDTOToCommonRecord(DocumentDTO document)
        {
            // Define the record to save the documen to
            return new List<object>
                       {
                           MapModuleToTableName(document.Module),
                           document.FileName,
                           document.FileKeyWords,
                           document.SubPath,
                           document.FileAttribute,
                           document.FileAge,
                           document.FileComment,
                           document.FileLenght,
                           document.FileTitle,
                           document.ParentId
                       };
        }

        /// <summary>
        /// Converts a document DTO to a create record 
        /// </summary>
        /// <param name="document">The DTO</param>
        /// <returns>The record</returns>
        private object[] ConvertDTOToCreateRecord(DocumentDTO document)
        {
            var commonRecord = ConvertDTOToCommonRecord(document);
            commonRecord.Insert(3, CurrentUserIdentity.Name); // Created By
            commonRecord.Insert(4, DocumentDTO.DateTimeToDosFileTime(DateTime.UtcNow)); // Creation Date
            return commonRecord.ToArray();
        }

        /// <summary>
        /// Creates the upload path
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="parentId">The id of the parent</param>
        /// <param name="subPath">The sub path</param>
        /// <returns>The calculated upload path</returns>
        private string CreateUploadPath(DorviFenModule module, int parentId, string subPath)
        {
            // Get the files directory
            DorviFenWebConfig dorviFenWebConfig = new DorviFenWebConfig();
            string filesDirectory = dorviFenWebConfig.FilesDirectory;
            if (filesDirectory.EndsWith("\\"))
            {
                filesDirectory = filesDirectory.Remove(filesDirectory.Length - 1);
            }
            // Get the database name (may differ from the organization name that is used for the organization master data path)
            string database = CurrentUserIdentity.DatabaseInformation.Database;
            // Get the organization master data path
            IOrganizationProfileBLL provider = new OrganizationProfileBLL();
            List<SysOrgProfileDTO> profiles = provider.GetAll();
            if(profiles.Count <= 0)
            {
                throw new DorviFenAPIApplicationException(1016, Messages.NoOrganizationProfileMessage);
            }
            string organizationName = string.IsNullOrWhiteSpace(profiles[0].DataPath) ? @"Data" : profiles[0].DataPath;
            // Get the module path
            string modulePath = EnumHelper.ToDescription(module);
            // Create the path
            return string.Format(UploadFileFormat, filesDirectory, database, organizationName, modulePath, parentId, subPath);
        }

        /// <summary>
        /// Checks whether a path lies within (or equals) a folder
        /// </summary>
        /// <param name="folder">The folder</param>
        /// <param name="path">The path to check</param>
        /// <returns>True if the path lies within the folder</returns>
        private static bool IsInsideFolder(string folder, string path)
        {
            string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(path).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
        }

        #endregion

        #region Public methods - Implementation of IDocumentBLL

        /// <summary>
        /// Creates a document
        /// </summary>
        /// <param name="document">The new document</param>
        /// <returns>The new ID</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public int Create(DocumentDTO document)
        {
            // Check
            CheckFunctionalRightWithException(ModuleToRightsTable[document.Module.ToString()], FunctionalRightsEnum.Create);

            // Calculate the upload path
            string uploadPath = CreateUploadPath(document.Module, document.ParentId, document.SubPath);
            // Calculate the upload file name
            string uploadFileName = Path.Combine(uploadPath, document.FileName);

            // Validate the upload path and file name stay within the parent's document folder
            string parentFolder = CreateUploadPath(document.Module, document.ParentId, string.Empty);
            if (!IsInsideFolder(parentFolder, uploadPath) || !IsInsideFolder(parentFolder, uploadFileName))
            {
                throw new ArgumentException("The file name or sub path leads outside the document folder.");
            }

            // Validate the file was sent
            if (document.File == null || document.File.Length == 0)
            {
                throw new DorviFenAPIApplicationException(1012, Messages.DocumentFileEmptyMessage);
            }

            // Check if the document exists and if it exists in the database (validate inconsistencies)
            bool fileExists = File.Exists(uploadFileName);
            DocumentDTO fileInDatabase = GetByName(document.Module, document.ParentId, document.FileName, true);
            bool documentExists = fileInDatabase != null && fileInDatabase.Id > 0;
            if (fileExists != documentExists)
            {
                throw new DorviFenAPIException(2003, string.Format(Messages.DocumentDatabaseInconsistencyMessageFormat, document.FileName));
            }
            if (fileExists)
            {
                throw new DorviFenAPIApplicationException(1013, string.Format(Messages.DocumentFileExistsMessageFormat, document.FileName));
            }

            int result = -1;
            // Save the document
            try
            {
                // Create the directory if it does not exist
                if (!Directory.Exists(uploadPath))
                {
                    Directory.CreateDirectory(uploadPath);
                }
                // Save the file
                using (FileStream stream = new FileStream(uploadFileName, FileMode.Create))
                {
                    using (BinaryWriter writer = new BinaryWriter(stream))
                    {
                        writer.Write(document.File);
                    }
                }

                // Set the file access and creation date
                if(document.FileAge != null)
                {
                    File.SetLastAccessTimeUtc(uploadFileName, DocumentDTO.DosFileTimeToDateTime((int)document.FileAge).ToUniversalTime());
                    File.SetLastWriteTimeUtc(uploadFileName, DocumentDTO.DosFileTimeToDateTime((int)document.FileAge).ToUniversalTime());
                }

                // Data access
                document.FileLenght = document.File.Length; // Get the length of the file
                IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
                object id = CRUD.Create(ConvertDTOToCreateRecord(document));
                result = id is DBNull ? -1 : Convert.ToInt32(id);
                return result;
            }
            catch (DorviFenAPIException ex1)
            {
                // Clean up the created file in case anything goes wrong with the database saving
                try
                {
                    File.Delete(uploadFileName);
                    if (result > 0)
                    {
                        Delete(document.Module, result);
                    }
                }
                catch (DorviFenAPIException ex2)
                {
                    // Oh no, that is a fatal error! Better contact the development team!
                    throw new DorviFenAPIException(2004, Messages.DocumentFatalErrorMessage, ex2, ex1);
                }
                throw;
            }
        }

        /// <summary>
        /// Delete a document
        /// </summary>
        /// <param name="module">The module to delete</param>
        /// <param name="documentId">The id to delete</param>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public void Delete(DorviFenModule module, int documentId)
        {
            // Check
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.Delete);

            // Data access
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            DocumentDTO original;
            using (IDataReader reader = CRUD.GetById(MapModuleToTableName(module), documentId))
            {
                original = ReadDTO<DocumentDTO>(reader, module);
            }
            if (original == null || original.Id <= 0)
            {
                throw new DorviFenAPIWrongArgumentException(2005, string.Format(Messages.DocumentFileNotFoundMessageFormat, "Id: " + documentId, module.ToString()));
            }
            CRUD.Delete(MapModuleToTableName(module), documentId, CurrentUserIdentity.Name);

            // Delete the physical file
            string uploadPath = CreateUploadPath(original.Module, original.ParentId, original.SubPath);
            string uploadFileName = Path.Combine(uploadPath, original.FileName);
            if (File.Exists(uploadFileName))
            {
                File.Delete(uploadFileName);
            }
        }

        /// <summary>
        /// Deletes a document by checking the dependency: fails if the file is in use.
        /// </summary>
        /// <param name="module">The module</param>
        /// <param name="parentId">The parent to delete</param>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public void DeleteAllByParent(DorviFenModule module, int parentId)
        {
            // Get the items to delete (for very large document lists this may fail)
            int count = CountGetDirList(module, parentId);
            var documentsToDelete = GetDirList(module, parentId, "Id", 1, count);

            // Check if files are in use
            int documentInUseCount = (from documentToDelete in documentsToDelete
                                      where documentToDelete.FileInUse == true
                                      select documentsToDelete).Count();
            if(documentInUseCount > 0)
            {
                throw new DorviFenAPIApplicationException(1011, Messages.DocumentDeleteErrorFilesInUseMessage);
            }

            // Delete the files on by one
            foreach (var documentToDelete in documentsToDelete)
            {
                Delete(module, documentToDelete.Id);
            }
        } 

        /// <summary>
        /// Gets a paged document list
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="parentId">The reference rowid</param>
        /// <param name="sortField">The sort column</param>
        /// <param name="pageNumber">The page number</param>
        /// <param name="pageSize">The page size</param>
        /// <returns>The loaded and converted documents</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public List<DocumentDTO> GetDirList(DorviFenModule module, int parentId, string sortField, int pageNumber, int pageSize)
        {
            // Check
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.ReadAll);

            // Prepare the arguments
            string sortFieldMapped = MapPropertyToColumn(sortField);
            string moduleMapped = MapModuleToTableName(module);

            // Data access
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            List<DocumentDTO> result;
            using (IDataReader reader = CRUD.GetDirList(moduleMapped, parentId, sortFieldMapped, pageNumber, pageSize))
            {
                result = ReadDTOList<DocumentDTO>(reader, module);
                return result;
            }
        }

        /// <summary>
        /// Gets the document list count
        /// </summary>
        /// <param name="module">The module</param>
        /// <param name="parentId">The parent id</param>
        /// <returns>The number of list items</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public int CountGetDirList(DorviFenModule module, int parentId)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.ReadAll);
            string moduleMapped = MapModuleToTableName(module);
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            return (int)CRUD.CountGetDirList(moduleMapped, parentId);
        }

        /// <summary>
        /// Gets a document by id
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="documentId">The document id</param>
        /// <param name="isReadOnly">True if the document is used for reading only (enables the isReadOnly flag during database access)</param>
        /// <returns>The document or null if not found</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public DocumentDTO GetById(DorviFenModule module, int documentId, bool isReadOnly)
        {
            // Check
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.ReadSingle);

            // Prepare the arguments
            string moduleMapped = MapModuleToTableName(module);

            // Data access
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = CRUD.GetById(moduleMapped, documentId))
            {
                DocumentDTO result = ReadDTO<DocumentDTO>(reader, module);

                // Read the file and attach it to the document
                if (result != null && result.Id > 0)
                {
                    string uploadPath = CreateUploadPath(result.Module, result.ParentId, result.SubPath);
                    string uploadFileName = Path.Combine(uploadPath, result.FileName);
                    if (!File.Exists(uploadFileName))
                    {
                        throw new DorviFenAPIException(2005, string.Format(Messages.DocumentFileNotFoundMessageFormat, result.FileName, module.ToString()));
                    }
                    result.File = File.ReadAllBytes(uploadFileName);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets a document by name
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="fileName">The file name</param>
        /// <param name="isReadOnly">True if the document is used for reading only (enables the isReadOnly flag during database access)</param>
        /// <param name="parentId">The id of the parent to query</param>
        /// <returns>The document or null if not found</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public DocumentDTO GetByName(DorviFenModule module, int parentId, string fileName, bool isReadOnly)
        {
            // Prepare the arguments
            string moduleMapped = MapModuleToTableName(module);

            // Data access
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            using (IDataReader reader = CRUD.GetByName(moduleMapped, parentId, fileName))
            {
                DocumentDTO result = ReadDTO<DocumentDTO>(reader, module);

                // Read the file and attach it to the document
                if (result != null && result.Id > 0)
                {
                    string uploadPath = CreateUploadPath(result.Module, result.ParentId, result.SubPath);
                    string uploadFileName = Path.Combine(uploadPath, result.FileName);
                    if (!File.Exists(uploadFileName))
                    {
                        throw new DorviFenAPIException(2005, string.Format(Messages.DocumentFileNotFoundMessageFormat, fileName.ToString(), module.ToString()));
                    }
                    result.File = File.ReadAllBytes(uploadFileName);
                }

                return result;
            }
        }

        /// <summary>
        /// Search a document list by a criterion
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="whereClause">The client side where clause expression</param>
        /// <param name="sortField">The sort column</param>
        /// <param name="pageNumber">The page number</param>
        /// <param name="pageSize">The page size</param>
        /// <returns>The search results</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public List<DocumentDTO> SearchDirList(DorviFenModule module, string whereClause, string sortField, int pageNumber, int pageSize)
        {
            // Check
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.ReadAll);

            // Prepare the arguments
            string sortFieldMapped = MapPropertyToColumn(sortField);
            string moduleMapped = MapModuleToTableName(module);
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());

            // Data access
            List<DocumentDTO> result;
            string whereClauseMapped = ConvertWhereClause(whereClause);
            using (IDataReader reader = CRUD.Search(moduleMapped, whereClauseMapped, sortFieldMapped, pageNumber, pageSize))
            {
                result = ReadDTOList<DocumentDTO>(reader, module);
                return result;
            }
        }

        /// <summary>
        /// Gets the search document list count
        /// </summary>
        /// <param name="module">The module</param>
        /// <param name="whereClause">The client side where clause expression</param>
        /// <returns>The number of list items</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public int CountSearchDirList(DorviFenModule module, string whereClause)
        {
            CheckFunctionalRightWithException(ModuleToRightsTable[module.ToString()], FunctionalRightsEnum.ReadAll);
            string moduleMapped = MapModuleToTableName(module);
            IDocumentDAO CRUD = new DocumentDAO(CurrentUserIdentity.DatabaseInformation.ToString());
            string whereClauseMapped = ConvertWhereClause(whereClause);
            return (int)CRUD.CountSearch(moduleMapped, whereClauseMapped);
        }

        /// <summary>
        /// Gets the plain text of a document (for full text search)
        /// </summary>
        /// <param name="document">The document</param>
        /// <returns>The plain text</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public string GetPlainText(DocumentDTO document)
        {
            FileExtractor extractor = new FileExtractor();
            return extractor.ExtractText(document);
        }

        /// <summary>
        /// Gets the plain text of a document (for full text search)
        /// </summary>
        /// <param name="module">The staff IT pro module</param>
        /// <param name="documentId">The document id</param>
        /// <returns>The plain text</returns>
        [global::System.Security.Permissions.PrincipalPermission(global::System.Security.Permissions.SecurityAction.Demand, Authenticated = true)]
        public string GetPlainText(DorviFenModule module, int documentId)
        {
            DocumentDTO document = GetById(module, documentId, true);
            if(document == null || document.IsValidId == false)
            {
                throw new DorviFenAPIWrongArgumentException(2005, string.Format(Messages.DocumentFileNotFoundMessageFormat, "Id: " + documentId, module.ToString()));
            }
            return GetPlainText(document);
        }

        #endregion

        #region Property to column mapping

        /// <summary>
        /// Mapping document properties to database columns
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnMapping = new Dictionary<string, string>
            {
                // Properties
                { "FileName", "FNAME" },
                { "FileKeyWords", "FKEYWORDS" },
                { "FileCreationDate", "CREATEDAT" },
                { "SubPath", "SUBPATH" },
                { "FileAttribute", "ATR" },
                { "FileAge", "FAGE" },
                { "FileComment", "FCOMMENT" },
                { "FileLenght", "FLEN" },
                { "FileTitle", "FTITLE" },
                { "FileDeleted", "FDEL" },
                { "FileDeletedBy", "FDELBY" },
                { "FileInUse", "FINUSE" },
                { "FileInUseBy", "FINUSEBY" },
                { "ParentId", "NR" }
            };
        
        /// <summary>
        /// Mapping document base properties to database columns
        /// </summary>
        public static readonly Dictionary<string, string> PropertyToColumnBaseMapping = new Dictionary<string, string>
            {
                // Base
                { "Id", "LNR" },
                { "CreatedBy", "CREATEDBY" },
                { "LastEditor", "MODIFIEDBY" }
            };

        #endregion
    }
}
