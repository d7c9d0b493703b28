/*
 * Empty marker for clan members; DIClansInstaller binds it to ClanMember.
 */
namespace Zaltanix.Frameworks.Clans.Model
{
    public interface IClanMember
    {
    }
}
