namespace DorviFen.Server.BusinessLogic.Resources
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCode]
    public class Translations
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Translations()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("DorviFen.Server.BusinessLogic.Resources.Translations", typeof(Translations).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string ApplicationStatusAbondoned
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusAbondoned", resourceCulture);
            }
        }

        public static string ApplicationStatusAddressable
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusAddressable", resourceCulture);
            }
        }

        public static string ApplicationStatusCompleted
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusCompleted", resourceCulture);
            }
        }

        public static string ApplicationStatusInProgress
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusInProgress", resourceCulture);
            }
        }

        public static string ApplicationStatusNew
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusNew", resourceCulture);
            }
        }

        public static string ApplicationStatusPostponed
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusPostponed", resourceCulture);
            }
        }

        public static string ApplicationStatusWaiting
        {
            get
            {
                return ResourceManager.GetString("ApplicationStatusWaiting", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusCancelled
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusCancelled", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusClosed
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusClosed", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusLost
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusLost", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusOpen
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusOpen", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusPosponed
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusPosponed", resourceCulture);
            }
        }

        public static string BusinessOpportunityStatusWon
        {
            get
            {
                return ResourceManager.GetString("BusinessOpportunityStatusWon", resourceCulture);
            }
        }
    }
}
