/*
 * Shared state of a map object; subclasses give its Size and may allow moving. It is set up from a
 * kind alone or from the server's PObj.
 */
using proto.model;
using UnityDI;

namespace Models
{
    /// <summary>
    /// An object placed on the map, as the server keeps it.
    /// </summary>
    public abstract class AbstractObjectModel : Dependent, IAbstractObjectModel
    {
        [Dependency]
        public ModelsDirectory Directory { get; private set; }

        public int Id { get; protected set; }
        public string Kind { get; protected set; }
        public string kindToDisplay { get; protected set; }
        public Position Position { get; set; }
        public int? Stardust { get; set; }
        public bool Inactive { get; protected set; }

        public abstract Size Size { get; }

        public virtual bool CanMove
        {
            get { return false; }
        }

        /// <summary>
        /// A new object starts at (0, 0) in location 0, shown under its own kind unless another is
        /// given.
        /// </summary>
        public virtual void initialize(string kind, string kindToDisplay = null)
        {
            Kind = kind;
            this.kindToDisplay = kindToDisplay ?? kind;
            Position = new Position(0, 0);
        }

        /// <summary>
        /// The kind overload is virtual, so a subclass override runs first; the server's id and
        /// position then replace its defaults.
        /// </summary>
        public virtual void initialize(PObj source, bool inactive = false, string kindToDisplay = null)
        {
            initialize(source.obj_kind, kindToDisplay);
            Id = source.obj_id;
            Position = new Position(source.obj_pos);
            Inactive = inactive;
        }
    }
}
