/*
 * Empty Zenject factory that produces IClan instances through inherited Factory behavior.
 */
using Zenject;

namespace Zaltanix.Frameworks.Clans.Model
{
    public class ClanFactory : Factory<IClan>
    {
    }
}
