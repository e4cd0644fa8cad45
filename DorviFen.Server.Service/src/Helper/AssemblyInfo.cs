namespace DorviFen.Server.Service.Helper
{
    public static class AssemblyInfo
    {
        /// <summary>
        /// The version of the service assembly, sent with every fault and by /System/Version.
        /// </summary>
        public static string AssemblyVersion
        {
            get { return typeof(AssemblyInfo).Assembly.GetName().Version.ToString(); }
        }
    }
}
