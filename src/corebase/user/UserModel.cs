using System.Collections.Generic;

namespace zaltanix.corebase.user
{
    public class UserModel
    {
        /// <summary>
        /// The game ids of the player's installed apps.
        /// </summary>
        public List<int> installed_apps;
        public int prizes_to_claim;
    }
}
