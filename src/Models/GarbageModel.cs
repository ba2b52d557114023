/*
 * Reads size and per-chop resource from the directory entry matching this object's kind, searched
 * again on every read, while initialize copies the garbage type and resource counts from the
 * server spec.
 */
using proto.model;

namespace Models
{
    /// <summary>
    /// Garbage on the map: each chop takes one unit of its resource until none is left.
    /// </summary>
    public class GarbageModel : AbstractObjectModel
    {
        private GarbageGeneralModel GeneralModel
        {
            get
            {
                buildUp.force();
                // When no entry has this kind, Find returns null, and Size and Resource then throw
                // NullReferenceException.
                return Directory.Garbage.Find(garbage => garbage.Kind == Kind);
            }
        }

        public override Size Size
        {
            get { return GeneralModel.Size; }
        }

        /// <summary>
        /// What one chop gives.
        /// </summary>
        public IResource Resource
        {
            get { return GeneralModel.Resource; }
        }

        public GarbageType Type { get; private set; }
        public int TotalResource { get; private set; }
        public int RestResource { get; set; }

        public override void initialize(PObj source, bool inactive = false, string kindToDisplay = null)
        {
            base.initialize(source, inactive, kindToDisplay);
            PGarbage spec = source.obj_spec.value as PGarbage;
            // Any variance outside 0 to 2 still casts, giving an unnamed GarbageType value.
            Type = (GarbageType)spec.ga_gtype.variance;
            TotalResource = spec.ga_resource_max;
            // RestResource starts at the server's remaining amount and keeps a public setter;
            // TotalResource holds the maximum.
            RestResource = spec.ga_resource;
            Stardust = spec.ga_stardust;
        }
    }
}
