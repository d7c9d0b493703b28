namespace zaltanix.coreserver
{
    public class CoreServerSettings
    {
        public string session;
        /// <summary>
        /// The server's address; each call's command is appended to it.
        /// </summary>
        public string url;
    }
}
