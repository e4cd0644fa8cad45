/*
 * Describes one entry of License.Applications. It is written inside an <obj> tag, with ExpireDate
 * stored as a whole OLE Automation day number.
 */
using System;

namespace DorviFen.Server.Service.License
{
    public class SIPApplication
    {
        public string Name { get; set; }
        public string ID { get; set; }
        public int Users { get; set; }
        public bool Internal { get; set; }
        public string MinVersion { get; set; }
        public DateTime ExpireDate { get; set; }
    }
}
