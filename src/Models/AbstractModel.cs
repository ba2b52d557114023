/*
 * Empty abstract base for models; it declares no members at all.
 */
namespace Models
{
    public abstract class AbstractModel
    {
    }
}
