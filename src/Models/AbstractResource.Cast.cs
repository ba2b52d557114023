namespace Models {
	public abstract partial class AbstractResource<TSelf> {

		/// <summary>
		/// Lets through only a resource of the same class and kind as this one.
		/// </summary>
		protected IResource cast(IResource resource) {
			if (!(resource is TSelf) || resource.Kind != Kind) {
				throw new ResourceException(string.Format("Cannot use {0} as {1}", resource.Kind, Kind));
			}
			return resource;
		}
	}
}
