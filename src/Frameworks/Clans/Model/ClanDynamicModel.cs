/*
 * Holds a clan's state as public fields behind IClan, shaped for Newtonsoft.Json; the constructor
 * starts both dictionaries empty, so they are non-null even without deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Zaltanix.Frameworks.Clans.Model
{
    public class ClanDynamicModel : IClan
    {
        public string id;
        public string name;
        public string description;
        public string leaderId;

        /// <summary>
        /// Replace makes Json.NET assign a freshly built dictionary instead of adding entries into
        /// the one the constructor created.
        /// </summary>
        [JsonProperty(ObjectCreationHandling = ObjectCreationHandling.Replace)]
        public Dictionary<string, IClanMember> members;
        public Dictionary<string, string> visuals;

        public int score;
        public int maxMembers;
        public string countryCode;

        public int membersCount;

        public ClanDynamicModel()
        {
            members = new Dictionary<string, IClanMember>();
            visuals = new Dictionary<string, string>();
        }
    }
}
