/*
 * Turns an object kind into a prefab instance with a controller attached, and then initializes
 * that controller. A kind string goes through a fixed order: prefabs that already carry a
 * controller, then exact-kind types, then two-letter-prefix types. A server object instead falls
 * back, for kinds missing from the kind map, to a type chosen from its spec variance. Both paths
 * pass the controller through the overridable assembleController before initialize.
 */
using System.Collections.Generic;
using Prefabs;
using Controllers;
using UIControllers;
using Logger = Controllers.Logger;

namespace Controllers {
	public class ObjectControllersFactory
		: IObjectControllersFactory
	{
		public static Dictionary<string, System.Type> kindTypeMap;
		public static Dictionary<string, System.Type> prefixTypeMap;
		public static List<string> alreadyWithControllers;
		public static List<string> alreadyOnStage;

		/// <summary>
		/// The lookup tables are static, but each new factory rebuilds them, so the latest
		/// instance's tables are what every instance uses.
		/// </summary>
		public ObjectControllersFactory()
		{
			kindTypeMap = new Dictionary<string, System.Type>();
			kindTypeMap.Add("bl_storage", typeof(StorageController));
			kindTypeMap.Add("bl_trader", typeof(TraderController));
			kindTypeMap.Add("bl_prince_house", typeof(PrinceHouseController));
			kindTypeMap.Add("bl_scope", typeof(TelescopeController));
			kindTypeMap.Add("bl_fox_den", typeof(FoxDenController));
			kindTypeMap.Add("ga_baobab", typeof(BaobabController));
			kindTypeMap.Add("ga_baobab_green", typeof(BaobabController));
			kindTypeMap.Add("ga_thorn_ruins", typeof(PrinceHouseThornController));
			kindTypeMap.Add("ra_rose", typeof(RaRoseController));
			kindTypeMap.Add("ra_wand", typeof(RaWandController));
			kindTypeMap.Add("bl_mailbox", typeof(MailboxController));
			kindTypeMap.Add("bl_tiger", typeof(TigerController));
			kindTypeMap.Add("bl_pond", typeof(PondController));
			kindTypeMap.Add("bl_plane", typeof(PlaneController));
			prefixTypeMap = new Dictionary<string, System.Type>();
			prefixTypeMap.Add("bl", typeof(BuildingController));
			prefixTypeMap.Add("an", typeof(AnimalController));
			prefixTypeMap.Add("sb", typeof(SeedbedController));
			prefixTypeMap.Add("ga", typeof(GarbageController));
			prefixTypeMap.Add("dc", typeof(DecorController));
			prefixTypeMap.Add("fr", typeof(FertilizerApplyController));

			alreadyWithControllers = new List<string>();
			// These prefabs already have a controller component, which is looked up rather than
			// added.
			alreadyWithControllers.Add("bl_bridge");
			alreadyWithControllers.Add("ga_thorn_pond");
			alreadyWithControllers.Add("bl_rose");
		}

		public virtual IAbstractObjectController assembleController(IAbstractObjectController controller)
		{
			return controller;
		}

		public virtual IAbstractObjectController create(string kind)
		{
			IObjectKindMapper mapper = new DefaultObjectKindMapper();
			kind = mapper.mapObjectKind(kind);
			var prefabKind = mapper.mapPrefabKind(kind);
			var created = PrefabsFactory.create(prefabKind);

			IAbstractObjectController controller = null;
			// The loop never repeats: each branch breaks or throws, so it works as an ordered
			// first-match lookup. For example "bl_bridge" uses the prefab's own controller,
			// "ga_baobab" gets BaobabController, and a kind starting with "sb" that is not in
			// kindTypeMap gets SeedbedController.
			while (true) {
				if (alreadyWithControllers.Contains(kind)) {
					controller = created.GetComponentInChildren(typeof(IAbstractObjectController)) as IAbstractObjectController;
					break;
				}
				if (kindTypeMap.ContainsKey(kind)) {
					controller = created.gameObject.AddComponent(kindTypeMap[kind]) as IAbstractObjectController;
					break;
				}
				// A kind shorter than two characters makes Substring throw before the unknown-type
				// exception is reached.
				var prefix = kind.Substring(0, 2);
				if (prefixTypeMap.ContainsKey(prefix)) {
					controller = created.gameObject.AddComponent(prefixTypeMap[prefix]) as IAbstractObjectController;
					break;
				}
				throw new ObjectControllersFactoryException("cannot determine object controller type");
			}
			assembleController(controller).initialize(kind);

		    return controller;
		}

		public virtual IAbstractObjectController create(proto.model.PObj source, bool inactive = false)
		{
			// A source whose obj_pos.field_2 equals 3 uses the snow kind mapper, and every other
			// source uses the default one.
			IObjectKindMapper mapper = source.obj_pos.field_2 == 3
				? (IObjectKindMapper)new SnowObjectKindMapper()
				: new DefaultObjectKindMapper();
			var kind = mapper.mapObjectKind(source.obj_kind);
			var prefabKind = mapper.mapPrefabKind(kind);
			// Prefabs that come with their own controller are created with trackable set to false.
			var trackable = !alreadyWithControllers.Contains(kind);
			var created = PrefabsFactory.create(prefabKind, trackable);

			IAbstractObjectController controller = null;
			if (alreadyWithControllers.Contains(kind)) {
				controller = created.GetComponentInChildren(typeof(IAbstractObjectController)) as IAbstractObjectController;
			} else {
				try {
					// This path has no prefix lookup. A kind missing from kindTypeMap throws here,
					// is logged, and the spec variance picks the controller type.
					controller = created.gameObject.AddComponent(kindTypeMap[kind]) as IAbstractObjectController;
				}
				catch (KeyNotFoundException ex) {
					Logger.LogException(ex);
					switch (source.obj_spec.variance) {
						case proto.model.PObjSpec.OS_ANIMAL:
							controller = created.gameObject.AddComponent<AnimalController>();
							break;
						case proto.model.PObjSpec.OS_GARBAGE:
							controller = created.gameObject.AddComponent<GarbageController>();
							break;
						case proto.model.PObjSpec.OS_BUILDING:
							controller = created.gameObject.AddComponent<BuildingController>();
							break;
						case proto.model.PObjSpec.OS_SEEDBED:
							controller = created.gameObject.AddComponent<SeedbedController>();
							break;
						case proto.model.PObjSpec.OS_DECOR:
							controller = created.gameObject.AddComponent<DecorController>();
							break;
						case proto.model.PObjSpec.OS_RARE_ITEM:
							controller = created.gameObject.AddComponent<FakeRareController>();
							break;
					}
				}
			}
			// A variance with no case leaves controller null, so the prefab instance is destroyed
			// before the exception to avoid leaving an orphan in the scene.
			if(controller == null)
			{
				UnityEngine.Object.Destroy(created.gameObject);
				throw new ObjectControllersFactoryException("unknown type of object");
			}
			// The prefab kind is passed as kindToDisplay.
			assembleController(controller).initialize(source, inactive, prefabKind);
			return controller;
		}
	}
}
