namespace zaltanix.corebase
{
    public class ResourceStaticModel
    {
        /// <summary>
        /// Spending a premium resource is tracked.
        /// </summary>
        public bool premium;
    }
}
