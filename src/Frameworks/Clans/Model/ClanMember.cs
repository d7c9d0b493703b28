/*
 * Clan member record implementing IClanMember and IModel; Id serializes as "id", and the other
 * properties serialize under their own names.
 */
using Zaltanix.Frameworks.MVC;
using Newtonsoft.Json;

namespace Zaltanix.Frameworks.Clans.Model
{
    public class ClanMember : IClanMember, IModel
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        public string nick { get; set; }
        public int elo { get; set; }
        public int level { get; set; }
    }
}
