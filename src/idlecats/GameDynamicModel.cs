using System.Collections.Generic;
using Zaltanix.Zensabex;

namespace zaltanix.idlecats
{
    public class GameDynamicModel
    {
        /// <summary>
        /// The cross-promotion campaigns by campaign id.
        /// </summary>
        public Dictionary<string, ZensabexGameDynamicModel> zensabex;
    }
}
