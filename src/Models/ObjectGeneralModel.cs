/*
 * Abstract base that adds a size, settable only by subclasses, to the general model.
 */
namespace Models
{
    public abstract class ObjectGeneralModel : AbstractGeneralModel
    {
        protected ObjectGeneralModel()
        {
        }

        public Size Size { get; protected set; }
    }
}
