/*
 * Empty Zenject factory that produces IClanMember instances through inherited Factory behavior.
 */
using Zenject;

namespace Zaltanix.Frameworks.Clans.Model
{
    public class ClanMemberFactory : Factory<IClanMember>
    {
    }
}
