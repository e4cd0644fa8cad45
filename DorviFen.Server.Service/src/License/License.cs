/*
 * Holds a license and converts it to and from a tagged text form by reflecting over its public
 * properties. GetObjText walks readable properties in alphabetical order and writes each
 * non-default value as <Name>value</Name>. It recurses into types from this namespace, wraps each
 * application in <obj>, and joins other string lists with "|". GetFullText encrypts that text with
 * the serial number and hashes the result. It wraps these, the encrypted serial and a few plain
 * fields in a SIPLicense element, which SaveToFile writes. LoadFromFile reverses this: it recovers
 * the serial, checks the hash, decrypts, and hands the text to LoadFromXML, which clears the
 * object and fills it through LoadProps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Reflection;
using DorviFen.Server.Service.License.Encryption;
using DorviFen.Server.Service.License.Files;
using System.Diagnostics;

namespace DorviFen.Server.Service.License
{
    //    if this object is used to write a file with license information, the structure is

    //<File>
    //  <SIPLicense>
    //    <LK>this line contains the serial number (encrypted with the known password)</LK>
    //    <LDH> this line contains the hash code based on the license string </LDH>
    //    <LicenseData>this line contains the encrypted license data containing all the license properties</LicenseData>
    //    <Version>
    //      1.0
    //    </Version>
    //    <Company>
    //      company name
    //    </Company>
    //    <DemoExpireDate>
    //      demo expire date
    //    </DemoExpireDate>
    //  </SIPLicense>
    //</File>



    public class License
    {
        public string Company { get; set; }
        public string ContactPerson { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public bool IsDemo { get; set; }

        public string LicenseKey { get; set; }
        public string SerialNumber { get; set; }
        public DateTime DemoExpireDate { get; set; }

        
        public int UserNumber { get; set; }

        /// <summary>
        /// Version has no setter. GetObjText still writes it, but ClearProps and LoadProps skip it
        /// because CanWrite is false.
        /// </summary>
        public string Version { get { return "1.0"; } }
        public bool IsHosting { get; set; }
        public string LZ { get; set; }
        public string LG { get; set; }
        public int LicenseType { get; set; }

        /// <summary>
        /// A private setter still counts as CanWrite for reflection, so ClearProps and LoadProps
        /// reach these lists. Both change the existing list instance and never replace it.
        /// </summary>
        public List<string> SystemListings { get; private set; }
        public List<string> Languages { get; private set; }

        /// <summary>
        /// ModuleLicenses lives in this namespace, so the reflection methods recurse into it and
        /// its values nest under a ModuleLicenses tag.
        /// </summary>
        public ModuleLicenses ModuleLicenses { get; private set; }

        public List<SIPApplication> Applications { get; private set; }


        public License()
        {
            this.ModuleLicenses = new ModuleLicenses();
            Applications = new List<SIPApplication>();
            SystemListings = new List<string>();
            Languages = new List<string>();

            // 1 Jan 1900 is the same date ClearProps resets to. In OLE Automation days, counted
            // from 30 Dec 1899, it is 2, so GetObjText writes <DemoExpireDate>2</DemoExpireDate>.
            this.DemoExpireDate = new DateTime(1900, 1, 1);
        }

        public string AsString()
        {
            return GetObjText(this, "License");
        }



        /// <summary>
        /// Returns "" for a null object. A non-empty aRootText wraps the result in that tag, while
        /// nested calls pass "" so their tags sit directly inside the property's own tag.
        /// </summary>
        private string GetObjText(object aObj, string aRootText = "")
        {
            if (aObj == null) return "";

            string t = "";
            PropertyInfo[] ps = aObj.GetType().GetProperties();

            //Sort the properties alphabetically
            Array.Sort(ps, delegate(PropertyInfo propertyInfo1, PropertyInfo propertyInfo2)
                { return propertyInfo1.Name.CompareTo(propertyInfo2.Name); }
            );

            string pv;
            foreach (PropertyInfo p in ps)
            {
                if (!p.CanRead) continue;

                pv = "";
                object pObj = p.GetValue(aObj, null);
                if (pObj == null) continue;

                string pn = p.Name;

                // The namespace is compared as a string, so only property types declared in
                // DorviFen.Server.Service.License are recursed into.
                if (p.PropertyType.Namespace == "DorviFen.Server.Service.License")
                {
                    pv = GetObjText(pObj, "");

                }
                else switch (p.PropertyType.Name)
                    {
                        case "String": pv = pObj.ToString(); break;
                        case "Int32": pv = pObj.ToString(); break;
                        case "Boolean": pv = ((Boolean)pObj).ToString(); break;
                        // Only the whole day count is kept and the time of day is dropped. For
                        // example, 1900-01-01 15:00 gives OA date 2.625, which floors to 2.
                        // LoadProps turns the number back with FromOADate.
                        case "DateTime": pv = Math.Floor(((DateTime)pObj).ToOADate()).ToString(); break;
                        case "List`1":
                            // Each SIPApplication is written as <obj>…</obj>, and its own fields
                            // go through the same switch. An empty list yields "" and no tag.
                            if (pn == "Applications")
                            {
                                List<SIPApplication> appList = (List<SIPApplication>)p.GetValue(aObj, null);
                                foreach (SIPApplication oApp in appList)
                                    pv += GetObjText(oApp, "obj");
                            }
                            else
                            {
                                List<String> strList = (List<String>)p.GetValue(aObj, null);
                                // LoadProps splits on the same '|' character to rebuild the list.
                                pv = String.Join("|", strList.ToArray()); ;
                            }
                            break;
                    }
                pv = pv.Trim();
                // Default values produce no tag, and neither do types the switch does not handle.
                // This includes a string whose text is exactly "0" or "False". On load, any
                // missing tag leaves the value that Clear set.
                if ((pv == "") || (pv == "0") || (pv == "False")) continue;

                t += String.Format("<{0}>{1}</{0}>", pn, pv);
            }

            if (aRootText.Trim() != "") t = String.Format("<{0}>{1}</{0}>", aRootText, t);
            return t;
        }

        public void Clear()
        {
            ClearProps(this);
        }

        /// <summary>
        /// Resets each writable property to the same defaults that GetObjText omits: "", 0, false
        /// or 1 Jan 1900, with lists emptied in place. Nested objects from this namespace are kept
        /// and cleared recursively. Any writable property of another type throws
        /// NotImplementedException, so a new property type needs a case here.
        /// </summary>
        public void ClearProps(object aObj)
        {
            if (aObj == null) return;

            PropertyInfo[] ps = aObj.GetType().GetProperties();
            foreach (PropertyInfo p in ps)
            {
                if (p.PropertyType.Namespace == "DorviFen.Server.Service.License")
                {
                    object pObj = p.GetValue(aObj, null);
                    ClearProps(pObj);
                }
                else
                {
                    Debug.WriteLine(p.Name + ":" + p.PropertyType.Name);

                    if (!p.CanWrite) continue;

                    switch (p.PropertyType.Name)
                    {
                        case "String": p.SetValue(aObj, "", null); break;
                        case "Int32": p.SetValue(aObj, 0, null); break;
                        case "Boolean": p.SetValue(aObj, false, null); break;
                        case "DateTime": p.SetValue(aObj, new DateTime(1900, 1, 1), null); break;
                        case "List`1":
                            if (p.Name == "Applications")
                            {
                                List<SIPApplication> appList;
                                appList = (List<SIPApplication>)p.GetValue(aObj, null);
                                appList.Clear();
                            }
                            else
                            {
                                List<String> strList;
                                strList = (List<String>)p.GetValue(aObj, null);
                                strList.Clear();
                            }
                            break;
                        default: throw new NotImplementedException(p.PropertyType.Name + " not implemented in ClearProps");
                    }
                }
            }
        }

        #region SV  save and load functions

        /// <summary>
        /// A null value adds nothing; any other value is appended as &lt;name&gt;value&lt;/name&gt;
        /// to the ref string. Callers build nested XML by passing an already built string as the
        /// value.
        /// </summary>
        public void AddProp(string aPropName, object aPropVal, ref string aXML)
        {
            if (aPropVal == null) return;

            string s;
            if (aPropVal.GetType().Name == "DateTime")   //Omit time associations
                s = aPropVal.ToString().Substring(0, 10);
            else
                s = aPropVal.ToString();

            aXML = aXML + String.Format("<{0}>{1}</{0}>", aPropName, s);

        }

        /// <summary>
        /// Returns "" when there is no serial number, because the serial is the key for the license
        /// data. The data must be encrypted before LDH is computed, since LDH is the encrypted MD5
        /// of that ciphertext. LoadFromFile reads only LK, LDH and LicenseData; Version, Company
        /// and DemoExpireDate are written in clear but not read back.
        /// </summary>
        public string GetFullText()
        {
            if ((SerialNumber == null) || (SerialNumber.Trim() == "")) return "";

            string s = "";
            string sLDH;
            string sTempXML = "";

            SIPEncryption enc = new SIPEncryption();
            string sSecuredLic = enc.Encrypt(this.AsString(), true, this.SerialNumber);

            sLDH = enc.Encrypt(SIPEncryption.MD5(sSecuredLic), false);

            AddProp("Version", this.Version, ref sTempXML);
            AddProp("Company", this.Company, ref sTempXML);
            AddProp("DemoExpireDate", this.DemoExpireDate, ref sTempXML);
            AddProp("LK", enc.Encrypt(this.SerialNumber, false), ref sTempXML);
            AddProp("LDH", sLDH, ref sTempXML);
            AddProp("LicenseData", sSecuredLic, ref sTempXML);

            // Passing the built string as a value makes SIPLicense the outer element around the
            // other six tags.
            AddProp("SIPLicense", sTempXML, ref s);

            return s;
        }

        public void SaveToFile(string aFileName)
        {
            SIPFiles.WriteTextToFile(aFileName, GetFullText());
        }

        /// <summary>
        /// Returns false as soon as SIPLicense, LK, LDH or LicenseData is missing, or when LK or
        /// LDH is blank. Clearing happens only in LoadFromXML, so these early exits leave the
        /// current values unchanged. Setting XmlResolver to null stops external resources in the
        /// file from being resolved. Malformed XML makes Load throw.
        /// </summary>
        public bool LoadFromFile(string aFileName)
        {
            bool rOk = false;
            SIPEncryption enc = new SIPEncryption();
            XmlDocument nodes = new XmlDocument();
            nodes.XmlResolver = null;
            nodes.Load(aFileName);
            XmlNodeList l = nodes.GetElementsByTagName("SIPLicense");
            if (l.Count == 0) return rOk;

            l = nodes.GetElementsByTagName("LK");
            if (l.Count == 0) return rOk;
            string sSerial = l.Item(0).InnerText;

            if (sSerial.Trim() == "") return rOk;

            // The serial must be decrypted first, because it is the key used to decrypt
            // LicenseData below.
            sSerial = enc.Decrypt(sSerial, false);

            l = nodes.GetElementsByTagName("LDH");
            if (l.Count == 0) return rOk;
            string sLDH = l.Item(0).InnerText;

            if (sLDH.Trim() == "") return rOk;

            sLDH = enc.Decrypt(sLDH, false);

            l = nodes.GetElementsByTagName("LicenseData");
            if (l.Count == 0) return rOk;
            string sLicText = l.Item(0).InnerXml;

            string sLDHCheck = SIPEncryption.MD5(sLicText);

            // The MD5 of the stored ciphertext must equal the decrypted LDH, otherwise the file is
            // rejected before any decryption of the data.
            if (!sLDHCheck.Equals(sLDH)) return rOk;

            sLicText = enc.Decrypt(sLicText, true, sSerial);


            rOk = LoadFromXML(sLicText);
            return rOk;
        }

        /// <summary>
        /// Blank input returns false before anything is cleared. Once past that check the object is
        /// cleared, so when no License element is found it returns false with all values already
        /// reset.
        /// </summary>
        public bool LoadFromXML(string aXML)
        {
            bool rOk = false;
            if (aXML.Trim() == "") return rOk;

            Clear();

            XmlDocument nodes = new XmlDocument();
            nodes.XmlResolver = null;
            nodes.LoadXml(aXML);

            XmlNodeList l = nodes.GetElementsByTagName("License");

            if (l.Count == 0) return rOk;

            LoadProps(this, l.Item(0));

            rOk = true;
            return rOk;
        }

        /// <summary>
        /// Matches each child element to a public property of the same name, case-sensitively.
        /// Unknown names and read-only properties are skipped. Malformed numbers or booleans make
        /// Convert throw, which can leave the object partly filled. Convert.ToBoolean accepts the
        /// "True" and "False" text that GetObjText writes.
        /// </summary>
        public void LoadProps(object aObj, XmlNode aNode)
        {
            XmlNodeList childs = aNode.ChildNodes;
            if (childs.Count == 0) return;

            PropertyInfo p;
            String s;
            object pObj;

            foreach (XmlNode n in childs)
            {
                Debug.WriteLine(n.Name);

                p = aObj.GetType().GetProperty(n.Name);

                s = n.InnerText;

                if (p == null) continue;
                if (!p.CanWrite) continue;

                if (p.PropertyType.Namespace == "DorviFen.Server.Service.License")
                {
                    pObj = p.GetValue(aObj, null);
                    // The nested object is filled in place, so it must already exist, as the
                    // constructor ensures for ModuleLicenses.
                    LoadProps(pObj, n);
                    continue;
                }

                switch (p.PropertyType.Name)
                {
                    case "String":
                        p.SetValue(aObj, s, null);
                        break;
                    case "Int32":
                        p.SetValue(aObj, Convert.ToInt32(s), null);
                        break;
                    case "Boolean":
                        p.SetValue(aObj, Convert.ToBoolean(s), null);
                        break;
                    case "DateTime":
                        p.SetValue(aObj, DateTime.FromOADate(Convert.ToDouble(s)), null);
                        break;
                    case "List`1":
                        if (p.Name == "Applications")
                        {
                            XmlNodeList objList = n.ChildNodes;
                            // Each child, normally an <obj> wrapper, becomes a new SIPApplication.
                            // It is appended to this.Applications rather than to aObj's list.
                            foreach (XmlNode oNode in objList)
                            {
                                SIPApplication app = new SIPApplication();
                                this.LoadProps(app, oNode);
                                this.Applications.Add(app);
                            }
                        }
                        else
                        {
                            List<String> strList;
                            strList = (List<String>)p.GetValue(aObj, null);
                            // The values are added to whatever the list holds; LoadFromXML empties
                            // it first through Clear.
                            strList.AddRange(s.Split('|'));
                        }
                        break;
                }
            }
        }

        #endregion SV  save and load functions
    }
}
