// Stand-in for the RecogniContact COM contact parser, which can't be had here: the members that
// DorviFen.Common.Converters.FileDTOConverter calls, parsing the text of a CV or signature for real
// (name, salutation, title, company, street, post code, city, state, country, phones, fax, mobile,
// e-mail, web address).
namespace RecogniContact
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Text.RegularExpressions;

    public enum Language
    {
        Language_EN,
        Language_DE
    }

    public enum Country
    {
        Country_US,
        Country_DE
    }

    public enum ContactFieldType
    {
        ContactFieldType_Gender,
        ContactFieldType_Prefix,
        ContactFieldType_FirstName,
        ContactFieldType_LastName,
        ContactFieldType_Company,
        ContactFieldType_StreetAddress1,
        ContactFieldType_StreetAddress2,
        ContactFieldType_PostCode,
        ContactFieldType_PlaceName,
        ContactFieldType_Province,
        ContactFieldType_Country,
        ContactFieldType_Phone1,
        ContactFieldType_Phone2,
        ContactFieldType_Mobile,
        ContactFieldType_Fax,
        ContactFieldType_Email,
        ContactFieldType_Url
    }

    public interface IParserSettings
    {
        bool UseCountryFromPlaceName { get; set; }
        bool TranslateExistingCountryNames { get; set; }
        Language CountryNameLanguage { get; set; }
        Country MakeAllPhoneNumbersInternational_DefaultCountry { get; set; }
        bool StandardizePhoneNumberFormat { get; set; }
        string InternationalPhoneNumber_IntlAccessCode { get; set; }
        string InternationalPhonePrefixFormat { get; set; }
        bool MakeAllPhoneNumbersInternational { get; set; }
    }

    public interface IParsedContact
    {
        string GetValue(ContactFieldType field);
    }

    internal class ParserSettings : IParserSettings
    {
        public bool UseCountryFromPlaceName { get; set; }
        public bool TranslateExistingCountryNames { get; set; }
        public Language CountryNameLanguage { get; set; }
        public Country MakeAllPhoneNumbersInternational_DefaultCountry { get; set; }
        public bool StandardizePhoneNumberFormat { get; set; }
        public string InternationalPhoneNumber_IntlAccessCode { get; set; }
        public string InternationalPhonePrefixFormat { get; set; }
        public bool MakeAllPhoneNumbersInternational { get; set; }
    }

    internal class ParsedContact : IParsedContact
    {
        private readonly Dictionary<ContactFieldType, string> m_values = new Dictionary<ContactFieldType, string>();

        public string GetValue(ContactFieldType field)
        {
            string value;
            return m_values.TryGetValue(field, out value) ? value : string.Empty;
        }

        public bool Has(ContactFieldType field)
        {
            return m_values.ContainsKey(field);
        }

        public void Replace(ContactFieldType field, string value)
        {
            m_values[field] = value;
        }

        public void Set(ContactFieldType field, string value)
        {
            if (!string.IsNullOrWhiteSpace(value) && !m_values.ContainsKey(field))
            {
                m_values[field] = value.Trim();
            }
        }
    }

    /// <summary>
    /// Finds the contact data in a text line by line.
    /// </summary>
    public class Parser
    {
        private static readonly Regex Email = new Regex(@"[\w.+-]+@[\w-]+(\.[\w-]+)+", RegexOptions.Compiled);
        private static readonly Regex Url = new Regex(@"\b(https?://[^\s,;]+|www\.[^\s,;]+)", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex PhoneNumber = new Regex(@"\+?\(?\d[\d\s()/.-]{4,}\d", RegexOptions.Compiled);
        private static readonly Regex PhoneLabel = new Regex(@"^\s*(?<label>mobile|mobil|cell(phone)?|handy|fax|telefax|phone|tel(efon|ephone)?|fon|work|office|home|privat)\b\.?", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex GermanPlace = new Regex(@"^(?:D-\s*)?(?<zip>\d{5})\s+(?<city>\p{Lu}[\p{L} .-]+)$", RegexOptions.Compiled);
        private static readonly Regex UsPlace = new Regex(@"^(?<city>\p{Lu}[\p{L} .-]+),\s*(?<state>[A-Z]{2})\s+(?<zip>\d{5}(-\d{4})?)$", RegexOptions.Compiled);
        private static readonly Regex Street = new Regex(@"^(\d+[a-z]?\s+\p{L}.*|\p{L}[\p{L} .-]*(str\.|straße|strasse|weg|gasse|platz|allee|ring|street|st\.|avenue|ave\.|road|rd\.|drive|lane|way|boulevard|blvd\.)?\s*\d+[a-z]?(\s*-\s*\d+)?)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex SecondStreet = new Regex(@"^(suite|apt\.?|apartment|floor|unit|postfach|p\.?\s?o\.?\s?box|c/o)\b.*$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly Regex CompanyForm = new Regex(@"\b(GmbH|AG|KG|OHG|GbR|SE|Inc\.?|Ltd\.?|LLC|Corp\.?|Corporation|Company|Co\.)(\s|$|,)", RegexOptions.Compiled);
        private static readonly Regex Heading = new Regex(@"^(curriculum vitae|lebenslauf|r[eé]sum[eé]|cv|profil(e)?|personal (data|details)|pers[oö]nliche daten|contact|kontakt)$", RegexOptions.Compiled | RegexOptions.IgnoreCase);
        private static readonly string[] Prefixes = { "Prof. Dr.", "Dr.", "Prof.", "Dipl.-Ing.", "Dipl.-Kfm.", "Ing.", "Mag." };
        private static readonly Dictionary<string, string> Salutations = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Mr", "M" }, { "Mr.", "M" }, { "Herr", "M" }, { "Hr.", "M" },
            { "Mrs", "F" }, { "Mrs.", "F" }, { "Ms", "F" }, { "Ms.", "F" }, { "Miss", "F" }, { "Frau", "F" }, { "Fr.", "F" }
        };
        private static readonly Dictionary<string, string[]> Countries = new Dictionary<string, string[]>
        {
            // English name, German name
            { "DE", new[] { "Germany", "Deutschland" } },
            { "US", new[] { "United States", "Vereinigte Staaten" } },
            { "AT", new[] { "Austria", "Österreich" } },
            { "CH", new[] { "Switzerland", "Schweiz" } }
        };
        private static readonly Dictionary<string, string> CountryCodes = new Dictionary<string, string> { { "DE", "49" }, { "US", "1" }, { "AT", "43" }, { "CH", "41" } };

        private IParserSettings m_settings = new ParserSettings();

        public void Initialize(string userName, string password)
        {
        }

        public IParserSettings CreateSettingsObject()
        {
            return new ParserSettings();
        }

        public void Settings(IParserSettings settings)
        {
            m_settings = settings;
        }

        public IParsedContact Parse(string text)
        {
            var contact = new ParsedContact();
            var phones = new List<string>();
            string countryKey = null;
            var lines = (text ?? string.Empty).Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None)
                .Select(l => l.Trim()).Where(l => l.Length > 0).ToList();

            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i];

                Match email = Email.Match(line);
                if (email.Success)
                {
                    contact.Set(ContactFieldType.ContactFieldType_Email, email.Value);
                    line = line.Remove(email.Index, email.Length);
                }

                Match url = Url.Match(line);
                if (url.Success)
                {
                    contact.Set(ContactFieldType.ContactFieldType_Url, url.Value);
                    line = line.Remove(url.Index, url.Length);
                }

                line = Regex.Replace(line, @"^(e-?mail|web|internet|homepage|url)\s*:?\s*$", string.Empty, RegexOptions.IgnoreCase).Trim();
                if (line.Length == 0)
                {
                    continue;
                }

                Match label = PhoneLabel.Match(line);
                Match number = PhoneNumber.Match(line);
                if (number.Success && (label.Success || number.Length >= line.Length - 2))
                {
                    string kind = label.Success ? label.Groups["label"].Value.ToLowerInvariant() : string.Empty;
                    if (kind.StartsWith("mobil") || kind.StartsWith("cell") || kind == "handy")
                    {
                        contact.Set(ContactFieldType.ContactFieldType_Mobile, number.Value);
                    }
                    else if (kind.EndsWith("fax"))
                    {
                        contact.Set(ContactFieldType.ContactFieldType_Fax, number.Value);
                    }
                    else
                    {
                        phones.Add(number.Value);
                    }

                    continue;
                }

                string foundCountry = FindCountry(line);
                if (foundCountry != null)
                {
                    countryKey = foundCountry;
                    contact.Set(ContactFieldType.ContactFieldType_Country, m_settings.TranslateExistingCountryNames ? CountryName(foundCountry) : line);
                    continue;
                }

                Match place = GermanPlace.Match(line);
                Match usPlace = UsPlace.Match(line);
                if ((place.Success || usPlace.Success) && !contact.Has(ContactFieldType.ContactFieldType_PlaceName))
                {
                    Match found = place.Success ? place : usPlace;
                    contact.Set(ContactFieldType.ContactFieldType_PostCode, found.Groups["zip"].Value);
                    contact.Set(ContactFieldType.ContactFieldType_PlaceName, found.Groups["city"].Value);
                    if (usPlace.Success)
                    {
                        contact.Set(ContactFieldType.ContactFieldType_Province, usPlace.Groups["state"].Value);
                    }

                    if (m_settings.UseCountryFromPlaceName && countryKey == null)
                    {
                        countryKey = place.Success ? "DE" : "US";
                    }

                    continue;
                }

                if (SecondStreet.IsMatch(line) && contact.Has(ContactFieldType.ContactFieldType_StreetAddress1))
                {
                    contact.Set(ContactFieldType.ContactFieldType_StreetAddress2, line);
                    continue;
                }

                if (Street.IsMatch(line) && Regex.IsMatch(line, @"\d") && !contact.Has(ContactFieldType.ContactFieldType_StreetAddress1))
                {
                    contact.Set(ContactFieldType.ContactFieldType_StreetAddress1, line);
                    continue;
                }

                if (CompanyForm.IsMatch(line))
                {
                    contact.Set(ContactFieldType.ContactFieldType_Company, line);
                    continue;
                }

                if (!contact.Has(ContactFieldType.ContactFieldType_LastName) && !Heading.IsMatch(line))
                {
                    ParseName(line, contact);
                }
            }

            if (countryKey != null)
            {
                contact.Set(ContactFieldType.ContactFieldType_Country, CountryName(countryKey));
            }

            string defaultCountry = countryKey ?? (m_settings.MakeAllPhoneNumbersInternational_DefaultCountry == Country.Country_DE ? "DE" : "US");
            if (phones.Count > 0)
            {
                contact.Set(ContactFieldType.ContactFieldType_Phone1, FormatPhone(phones[0], defaultCountry));
            }

            if (phones.Count > 1)
            {
                contact.Set(ContactFieldType.ContactFieldType_Phone2, FormatPhone(phones[1], defaultCountry));
            }

            foreach (var field in new[] { ContactFieldType.ContactFieldType_Mobile, ContactFieldType.ContactFieldType_Fax })
            {
                if (contact.Has(field))
                {
                    contact.Replace(field, FormatPhone(contact.GetValue(field), defaultCountry));
                }
            }

            return contact;
        }

        /// <summary>
        /// A name line: an optional salutation and academic title, then first and last name, no digits.
        /// </summary>
        private static void ParseName(string line, ParsedContact contact)
        {
            if (Regex.IsMatch(line, @"[\d@:]") || line.Length > 60)
            {
                return;
            }

            string rest = line.Replace(",", " ");
            var words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).ToList();
            string gender = null;
            if (words.Count > 0 && Salutations.TryGetValue(words[0], out gender))
            {
                words.RemoveAt(0);
            }

            string prefix = string.Empty;
            foreach (string title in Prefixes)
            {
                var titleWords = title.Split(' ');
                if (words.Count > titleWords.Length && words.Take(titleWords.Length).SequenceEqual(titleWords, StringComparer.OrdinalIgnoreCase))
                {
                    prefix = title;
                    words.RemoveRange(0, titleWords.Length);
                    break;
                }
            }

            if (words.Count < 2 || words.Count > 4 || !words.All(w => char.IsUpper(w[0])))
            {
                return;
            }

            contact.Set(ContactFieldType.ContactFieldType_Gender, gender);
            contact.Set(ContactFieldType.ContactFieldType_Prefix, prefix);
            contact.Set(ContactFieldType.ContactFieldType_FirstName, string.Join(" ", words.Take(words.Count - 1)));
            contact.Set(ContactFieldType.ContactFieldType_LastName, words[words.Count - 1]);
        }

        private static string FindCountry(string line)
        {
            foreach (var country in Countries)
            {
                if (country.Value.Any(name => string.Equals(name, line, StringComparison.OrdinalIgnoreCase)) || string.Equals(country.Key, line, StringComparison.Ordinal) || (country.Key == "US" && (line == "USA" || line == "U.S.A.")))
                {
                    return country.Key;
                }
            }

            return null;
        }

        private string CountryName(string key)
        {
            return Countries[key][m_settings.CountryNameLanguage == Language.Language_DE ? 1 : 0];
        }

        /// <summary>
        /// Makes a number international (access code, country code, area code in the prefix format) when the settings ask for it.
        /// </summary>
        private string FormatPhone(string number, string defaultCountry)
        {
            if (!m_settings.MakeAllPhoneNumbersInternational && !m_settings.StandardizePhoneNumberFormat)
            {
                return number;
            }

            string trimmed = number.Trim();
            string digits = new string(trimmed.Where(char.IsDigit).ToArray());
            string countryCode;
            string national;
            if (trimmed.StartsWith("+") || digits.StartsWith("00"))
            {
                string all = trimmed.StartsWith("+") ? digits : digits.Substring(2);
                countryCode = CountryCodes.Values.OrderByDescending(c => c.Length).FirstOrDefault(c => all.StartsWith(c)) ?? all.Substring(0, Math.Min(2, all.Length));
                national = all.Substring(countryCode.Length).TrimStart('0');
            }
            else
            {
                countryCode = CountryCodes[defaultCountry];
                national = digits.StartsWith("1") && countryCode == "1" && digits.Length == 11 ? digits.Substring(1) : digits.TrimStart('0');
            }

            if (!m_settings.MakeAllPhoneNumbersInternational)
            {
                return digits;
            }

            // The area code: three digits in North America, otherwise the first group as written.
            Match firstGroup = Regex.Match(trimmed.TrimStart('+'), @"^\(?0*(\d+)\)?[\s/.-]");
            int areaLength = countryCode == "1" ? 3 : Math.Min(firstGroup.Success && !trimmed.StartsWith("+") && !digits.StartsWith("00") ? firstGroup.Groups[1].Value.Length : 3, Math.Max(national.Length - 1, 0));
            string area = national.Substring(0, Math.Min(areaLength, national.Length));
            string prefixFormat = string.IsNullOrEmpty(m_settings.InternationalPhonePrefixFormat) ? "_(123)_" : m_settings.InternationalPhonePrefixFormat;
            var result = new StringBuilder();
            result.Append(m_settings.InternationalPhoneNumber_IntlAccessCode ?? "+").Append(countryCode);
            result.Append(prefixFormat.Replace('_', ' ').Replace("123", area));
            result.Append(national.Substring(area.Length));
            return result.ToString();
        }
    }
}
