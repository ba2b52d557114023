/*
 * Creates prefab instances by kind from Resources. Kinds are remapped by prefix, load results are
 * cached per kind, and a placeholder is used when nothing loads. By default the instance is
 * wrapped in a new GameObject named after the kind. The helpers create ruins, scaffolds and plants
 * and parent them under the given controller.
 */
using UnityEngine;
using System.Collections.Generic;
using Controllers;

namespace Prefabs
{
    public class PrefabsFactory
    {
        private static Dictionary<string, Transform> cache = new Dictionary<string, Transform>();

        private static Dictionary<string, string> kindRemapByPrefix = new Dictionary<string, string>();

        static PrefabsFactory()
        {
            kindRemapByPrefix.Add("fr", "fr_apply");
        }

        /* creates prefab instances for objects from the model */
        public static Transform create(string kind, bool wrap = true)
        {
            Transform prefab;

            // The first matching prefix wins; for example, any kind starting with "fr" becomes
            // "fr_apply".
            foreach(string prefix in kindRemapByPrefix.Keys) {
                if(kind.StartsWith(prefix)) {
                    kind = kindRemapByPrefix[prefix];
                    break;
                }
            }

            // A null load result is cached too, so a missing kind is not looked up again. The
            // placeholder itself is loaded on each call.
            if(!cache.ContainsKey(kind)) {
                prefab = Resources.Load<Transform>(kind);
                cache[kind] = prefab;
            } else {
                prefab = cache[kind];
            }

            if(prefab == null) {
                prefab = Resources.Load<Transform>("Not Added Yet Object");
            }

            var instance = Object.Instantiate(prefab);

            if(!wrap) {
                instance.name = kind;
                return instance;
            }

            // The wrapper starts at the origin with no rotation and takes the instance's layer.
            // SetParent with false keeps the instance's local transform under the wrapper.
            var wrapper = new GameObject(kind).transform;
            wrapper.localPosition = Vector3.zero;
            wrapper.localRotation = Quaternion.identity;
            wrapper.gameObject.layer = instance.gameObject.layer;
            instance.SetParent(wrapper, false);
            
            return wrapper;
        }
        
        public static Transform createBuildingRuins(BuildingController buildingController)
        {
            // The prefab name is built from the string form of the building's size.
            var ruins = PrefabsFactory.create("bl_ruins_" + buildingController.Model.Size, false);
            ruins.SetParent(buildingController.transform, false);
            return ruins;
        }

        public static Transform createBuildingScaffold(BuildingController buildingController)
        {
            var ruins = PrefabsFactory.create("bl_scaffold_" + buildingController.Model.Size, false);
            ruins.SetParent(buildingController.transform, false);
            return ruins;
        }

        public static Transform createSeebedPlant(SeedbedController seedbedController)
        {
            var plant = PrefabsFactory.create(seedbedController.Model.Producer.Kind, false);
            plant.SetParent(seedbedController.transform, false);
            // The plant is first parented under the seedbed with local placement. It is then moved
            // into the plant container while its world position is kept.
            plant.SetParent(seedbedController.getPlantContainer(), true);

            return plant;
        }
    }
}
