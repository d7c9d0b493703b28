namespace zaltanix.corebase
{
    public interface IGameStaticModel
    {
        /// <summary>
        /// The static model of the resource type, or null when the game has no such resource.
        /// </summary>
        ResourceStaticModel GetResource(string resourceType);
    }
}
