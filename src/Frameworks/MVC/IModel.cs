/*
 * Empty marker interface for models; it declares no members.
 */
namespace Zaltanix.Frameworks.MVC
{
    public interface IModel
    {
    }
}
