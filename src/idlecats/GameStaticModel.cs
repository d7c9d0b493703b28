/*
 * The game's static data, filled from JSON: resources keyed by type, plus the configuration.
 */
using System.Collections.Generic;
using zaltanix.corebase;

namespace zaltanix.idlecats
{
    public class GameStaticModel : IGameStaticModel
    {
        /// <summary>
        /// The resources by type.
        /// </summary>
        public Dictionary<string, ResourceStaticModel> resources;
        public ConfigurationStaticModel configuration;

        /// <summary>
        /// Returns null when the map is missing, when the type is null (a null key would make
        /// TryGetValue throw), or when the type is absent.
        /// </summary>
        public ResourceStaticModel GetResource(string resourceType)
        {
            ResourceStaticModel resource = null;
            if (resources != null && resourceType != null)
            {
                resources.TryGetValue(resourceType, out resource);
            }
            return resource;
        }

        public ConfigurationStaticModel GetConfiguration()
        {
            return configuration;
        }
    }
}
