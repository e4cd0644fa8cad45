/*
 * Holds one integer per module. License serializes each nonzero value as a tag under
 * ModuleLicenses, ClearProps resets them to 0, and LoadProps fills them back by property name.
 */
namespace DorviFen.Server.Service.License
{
    public class ModuleLicenses
    {
        public int Tasks { get; set; }
        public int Applications { get; set; }
        public int Candidates { get; set; }
        public int BusinessContacts { get; set; }
        public int Positions { get; set; }
        public int Offers { get; set; }
        public int Contracts { get; set; }
        public int Documents { get; set; }
        public int Archive { get; set; }
        public int GeneralReports { get; set; }
        public int JobMarket { get; set; }
        public int Newsletters { get; set; }
        public int BusinessReports { get; set; }
        public int WebSMS { get; set; }
        public int SmartCV { get; set; }
        public int Portals { get; set; }
        public int SmartMail { get; set; }
        public int TAPI { get; set; }
        public int CustomAPI { get; set; }
    }
}
