/*
 * Keeps one shared set of application ids, created lazily on the first read of Instance. It holds
 * three fixed GUID literals, each parsed and stored as its lowercase, hyphenated string. Only the
 * private constructor sets the ids, so callers can read them but not change them.
 */
namespace CommonControls
{
    public class ApplicationGuids
    {
        //*****************************************************************************************************
        //*** This prevents from more than one instance of this Class
        //*****************************************************************************************************
        private static ApplicationGuids _applicationGuids;

        private ApplicationGuids()
        {
            // Parsing through System.Guid checks each literal's format, so a malformed literal
            // would make the first Instance access throw a FormatException.
            NanoAppId = new System.Guid("2a2f0022-474b-408b-8fde-0bd5f0c4551e").ToString();
            SingleCellAppId = new System.Guid("b8ce59b8-4ae7-4d48-8ef1-6e64a25e788f").ToString();
            MethodValidationAppId = new System.Guid("96fd24d6-8088-4e24-9729-9e20402d8c1b").ToString();
        }

        //*****************************************************************************************************
        //*** App Ids for each application
        //*****************************************************************************************************
        public string NanoAppId { get; private set; }

        public string SingleCellAppId { get; private set; }

        public string MethodValidationAppId { get; private set; }
        
        public static ApplicationGuids Instance
        {
            get { return _applicationGuids ?? (_applicationGuids = new ApplicationGuids()); }
        }
    }
}
