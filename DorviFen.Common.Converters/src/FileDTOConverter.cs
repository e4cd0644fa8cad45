namespace DorviFen.Common.Converters
{
    using System;
    using System.Runtime.InteropServices;
    using DorviFen.Common.Converters.Helper;
    using DorviFen.Common.Converters.Resources;
    using DorviFen.Common.DTO.Candidate;
    using DorviFen.Common.DTO.Exceptions;
    using DorviFen.Common.DTO.Universal;

    /// <summary>
    /// Defines a DTO converter.
    /// </summary>
    public class FileDTOConverter
    {
        /// <summary>
        /// Contact manager not registered error class.
        /// </summary>
        public const string RecogniContactNotRegisteredErrorClass = "REGDB_E_CLASSNOTREG";

        /// <summary>
        /// The DTO to file parser.
        /// </summary>
        private RecogniContact.Parser m_parser;

        /// <summary>
        /// The parser settings object.
        /// </summary>
        private RecogniContact.IParserSettings m_settings;

        /// <summary>
        /// Initializes a new instance of the <see cref="FileDTOConverter"/> class.
        /// </summary>
        /// <param name="userName">
        /// The RecogniContact user name.
        /// </param>
        /// <param name="password">
        /// The RecogniContact password.
        /// </param>
        /// <param name="language">
        /// The language of the converter.
        /// </param>
        public FileDTOConverter(string userName, string password, string language)
        {
            // Arguments are checked before any COM work, so a null argument never creates the
            // parser.
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (language == null)
            {
                throw new ArgumentNullException("language");
            }

            // The parser must exist before InitializeSettings uses it. The language string is
            // checked only after the parser has been created and initialized.
            this.Initialize(userName, password);

            this.InitializeSettings(this.ConvertStringToLanguage(language));
        }

        /// <summary>
        /// Converts the specified file to a candidate DTO.
        /// </summary>
        /// <param name="file">The file.</param>
        /// <returns>
        /// The candidate DTO.
        /// </returns>
        /// <exception cref="DorviFenAPIApplicationException">Is thrown when an error occurs in the converter.</exception>
        public CandidateDTO ConvertToCandidate(DocumentDTO file)
        {
            // Only a COMException is mapped to DorviFenAPIApplicationException with code 1029. Any
            // other exception propagates as it is.
            try
            {
                FileExtractor fileExtractor = new FileExtractor();
                string text = fileExtractor.ExtractText(file);

                // The parser gets lines of at most 150 characters, broken at whitespace where
                // possible and each ending in "\r\n".
                text = StringUtility.WordWrap(text, 150);
                RecogniContact.IParsedContact contact = m_parser.Parse(text);

                CandidateDTO candidateDTO = new CandidateDTO();
                candidateDTO.SetInvalidId();
                // The salutation follows the converter language, not the document: "Herr"/"Frau"
                // for DE and "Mr."/"Ms." otherwise.
                candidateDTO.Salutation = this.GetGender(contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Gender));
                candidateDTO.Firstname = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_FirstName);
                candidateDTO.Lastname = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_LastName);
                candidateDTO.Title = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Prefix);
                candidateDTO.Company = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Company);
                candidateDTO.StreetOne = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_StreetAddress1);
                candidateDTO.StreetTwo = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_StreetAddress2);
                candidateDTO.Zip = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_PostCode);
                candidateDTO.State = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Province);
                candidateDTO.City = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_PlaceName);
                // Both the English and the German spelling of the United States become "USA".
                candidateDTO.Country = this.GetCountry(contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Country));
                candidateDTO.TelCell = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Mobile);
                // Phone1 is stored as the private number and Phone2 as the work number. Both come
                // in the international format set up in InitializeSettings.
                candidateDTO.TelPrivate = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Phone1); 
                candidateDTO.TelWork = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Phone2); 
                candidateDTO.TelFax = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Fax);  
                candidateDTO.EmailOne = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Email); 
                candidateDTO.Homepage = contact.GetValue(RecogniContact.ContactFieldType.ContactFieldType_Url);

                return candidateDTO;
            }
            catch (COMException ex)
            {
                // A missing registration is detected from the message text containing the error
                // name, not from the HRESULT.
                if (ex.Message.Contains(FileDTOConverter.RecogniContactNotRegisteredErrorClass))
                {
                    throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorNotRegisteredMessage);
                }

                throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorMessage);
            }
        }

        /// <summary>
        /// Initializes the specified user name and password.
        /// </summary>
        /// <param name="userName">The RecogniContact user name.</param>
        /// <param name="password">The RecogniContact password.</param>
        /// <exception cref="DorviFenAPIApplicationException">Is thrown when an error occurs in the converter.</exception>
        private void Initialize(string userName, string password)
        {
            try
            {
                // Mono has no COM, so the parser class is created through its interop type, which
                // on Windows reaches the same class as CLSID 5FB4E7C5-A715-4180-B92E-813FC6EB6B41. If
                // that class is not registered, a COMException names REGDB_E_CLASSNOTREG, which maps
                // to the support message below.
                m_parser = new RecogniContact.Parser();
                m_parser.Initialize(userName, password);
            }
            catch (COMException ex)
            {
                if (ex.Message.Contains(FileDTOConverter.RecogniContactNotRegisteredErrorClass))
                {
                    throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorNotRegisteredMessage);
                }

                throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorMessage);
            }
        }

        /// <summary>
        /// Initializes the settings.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <exception cref="DorviFenAPIApplicationException">Is thrown when the language is not supported.</exception>
        /// <exception cref="DorviFenAPIApplicationException">Is thrown when an error occurs during the converter initialization.</exception>
        private void InitializeSettings(RecogniContact.Language language)
        {
            try
            {
                // Kept as a field because GetGender reads CountryNameLanguage from it after
                // construction.
                m_settings = m_parser.CreateSettingsObject();
                m_settings.UseCountryFromPlaceName = true;
                m_settings.TranslateExistingCountryNames = false;

                // The language also picks the default country used when phone numbers are made
                // international: Germany for DE, the US for EN.
                if (language == RecogniContact.Language.Language_DE)
                {
                    m_settings.CountryNameLanguage = RecogniContact.Language.Language_DE;
                    m_settings.MakeAllPhoneNumbersInternational_DefaultCountry = RecogniContact.Country.Country_DE;
                }
                else if (language == RecogniContact.Language.Language_EN)
                {
                    m_settings.CountryNameLanguage = RecogniContact.Language.Language_EN;
                    m_settings.MakeAllPhoneNumbersInternational_DefaultCountry = RecogniContact.Country.Country_US;
                }
                else
                {
                    // ConvertStringToLanguage already rejects other values. This exception is not
                    // a COMException, so it passes the catch below unchanged.
                    throw new DorviFenAPIApplicationException(1029, string.Format(Messages.SIPConverterInitializationErrorLanguageNotSupportedMessageFormat, language));
                }

                m_settings.StandardizePhoneNumberFormat = true;
                // Phone numbers are standardised and made international, with "+" as the access
                // code.
                m_settings.InternationalPhoneNumber_IntlAccessCode = "+";
                m_settings.InternationalPhonePrefixFormat = "_(123)_";
                m_settings.MakeAllPhoneNumbersInternational = true;

                // All settings are assigned before this call, which is the only place this class
                // hands them to the parser.
                m_parser.Settings(m_settings);
            }
            catch (COMException ex)
            {
                if (ex.Message.Contains(FileDTOConverter.RecogniContactNotRegisteredErrorClass))
                {
                    throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorNotRegisteredMessage);
                }

                throw new DorviFenAPIApplicationException(1029, Messages.SIPConverterInitializationErrorMessage);
            }
        }

        /// <summary>
        /// Converts the RecogniContact gender treatment into an appropriate string.
        /// </summary>
        /// <param name="recogniGender">The RecogniContact gender.</param>
        /// <returns>The CRM gender.</returns>
        private string GetGender(string recogniGender)
        {
            string gender = string.Empty;

            if (!string.IsNullOrEmpty(recogniGender))
            {
                // The comparison ignores case. Any other non-empty value leaves the salutation
                // empty.
                if (recogniGender.ToUpper() == "M")
                {
                    gender = m_settings.CountryNameLanguage == RecogniContact.Language.Language_DE ? "Herr" : "Mr.";
                }
                else if (recogniGender.ToUpper() == "F")
                {
                    gender = m_settings.CountryNameLanguage == RecogniContact.Language.Language_DE ? "Frau" : "Ms.";
                }
            }

            return gender;
        }

        /// <summary>
        /// Converts the RecogniContact country into an appropriate string.
        /// </summary>
        /// <param name="recogniCountry">The RecogniContact country.</param>
        /// <returns>The RecogniContact country.</returns>
        private string GetCountry(string recogniCountry)
        {
            string country = string.Empty;

            if (!string.IsNullOrEmpty(recogniCountry))
            {
                // Matched ignoring case. All other names pass through as returned, and null or
                // empty becomes an empty string.
                if (recogniCountry.Equals("United States", StringComparison.InvariantCultureIgnoreCase) || recogniCountry.Equals("Vereinigte Staaten", StringComparison.InvariantCultureIgnoreCase))
                {
                    country = "USA";
                }
                else
                {
                    country = recogniCountry;
                }
            }

            return country;
        }

        /// <summary>
        /// Converts the string to language.
        /// </summary>
        /// <param name="language">The language.</param>
        /// <returns>
        /// The languge.
        /// </returns>
        /// <exception cref="DorviFenAPIApplicationException">Is thrown when the language is not supported.</exception>
        private RecogniContact.Language ConvertStringToLanguage(string language)
        {
            // Case-sensitive: only exactly "US" or "DE" is accepted, so "us" or "EN" throws. "US"
            // selects the English language.
            if (language == "US")
            {
                return RecogniContact.Language.Language_EN;
            }
            else if (language == "DE")
            {
                return RecogniContact.Language.Language_DE;
            }
            else
            {
                throw new DorviFenAPIApplicationException(1029, string.Format(Messages.SIPConverterInitializationErrorLanguageNotSupportedMessageFormat, language));
            }
        }
    }
}
