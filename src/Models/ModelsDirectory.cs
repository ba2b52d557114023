/*
 * Turns one protocol dictionary message into the game's static catalog of general models:
 * buildings, animals, plants, seedbeds, decor, crafts, fruits, rares, locations, upgrades, levels,
 * garbage, fertilizers, quests, achievements, quest owner levels and collections. Everything is
 * built once in the constructor, and the public properties only expose the result. Crafts are
 * expanded per matching building, quests are split by which optional part they carry, and
 * level-indexed data is kept in lists where index equals level minus one. The lookup helpers scan
 * these lists in order, and appendUnlockedItems gathers level unlocks from any list of unlockable
 * items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using proto.model;
using UnityEngine;
using Logger = Controllers.Logger;
using Utils;

namespace Models
{
    public class RareGeneralModelException : Exception
    {
        //Вызывается если параметры PRareItem-a не соответствуют RareCraft-у.
        public RareGeneralModelException(string message) : base(message)
        {
        }

    }

    public class ModelsDirectory
    {
        private ModelsDirectory()
        {
        }

        /// <summary>
        /// Crafts must be built after Buildings, because each craft reads the matching building's
        /// kind and speedup. The building sort that follows does not reorder Crafts, which keep
        /// crafts_info order and, within one craft, the unsorted building order.
        /// </summary>
        public ModelsDirectory(proto.game.family_0005.packet_0005_02.PDict source)
        {
            Buildings = source.buildings_info.ConvertAll(
                building => new BuildingGeneralModel(building));
            Animals = source.animals_info.ConvertAll(
                animal => new AnimalGeneralModel(animal));
            Plants = source.plants_info.ConvertAll(
                plant => new PlantGeneralModel(plant));
            Seedbeds = source.seedbeds_info.ConvertAll(
                seedbed => new SeedbedGeneralModel(seedbed));
            Decor = source.decors_info.ConvertAll(
                decor => new DecorGeneralModel(decor));

            Crafts = new List<CraftGeneralModel>();
            foreach (var craftInfo in source.crafts_info)
            {
                // One craft info becomes one model per building whose Kind or AnalogKind equals
                // cr_building. For example, a craft for kind A that matches building A and a
                // building with AnalogKind A gives two models, each with its own building's kind
                // and speedup. A craft that matches no building is dropped.
                var relaventBuildings =
                    Buildings.FindAll(
                        b => b.Kind == craftInfo.cr_building || b.AnalogKind == craftInfo.cr_building);
                foreach (var building in relaventBuildings)
                {
                    var buildingKind = building.Kind;                   
                    Crafts.Add(new CraftGeneralModel(craftInfo, buildingKind, building.SpeedupPercentage));
                }

            }

            Fruits = source.fruits_info.ConvertAll(
                fruit => new FruitGeneralModel(fruit));
            Rares = source.rare_items_info.ConvertAll(
                rare => new RareGeneralModel(rare));
            // Each location gets the inactive-expansion entry with the same id, or null when there
            // is none.
            Locations = source.expansions_info.ConvertAll(
                location => new LocationModel(location, source.map_expansions_inactive.Find(inactiveExpansion => inactiveExpansion.iex_id == location.ex_id)));
            BuildingUpgrades = source.buildings_upgrade_info.ConvertAll(
                upgrade => new BuildingUpgradeModel(upgrade));
            Levels = source.promotions_info.ConvertAll(
                level => new LevelModel(level));
            Garbage = source.garbages_info.ConvertAll(
                garbage => new GarbageGeneralModel(garbage));
            Fertilizers = source.fertilizers_info.ConvertAll(fertilizer => new FertilizerGeneralInfo(fertilizer));

            //sort allways buildings
            Buildings.Sort((a, b) => Comparer<int>.Default.Compare(a.OrderBy, b.OrderBy));
            // These sorts ascend by OrderBy; List.Sort is not stable, so entries with equal
            // OrderBy have no fixed relative order.
            Animals.Sort((a, b) => Comparer<int>.Default.Compare(a.OrderBy, b.OrderBy));
            Seedbeds.Sort((a, b) => Comparer<int>.Default.Compare(a.OrderBy, b.OrderBy));
            Decor.Sort((a, b) => Comparer<int>.Default.Compare(a.OrderBy, b.OrderBy));
            Fertilizers.Sort((a, b) => Comparer<int>.Default.Compare(a.OrderBy, b.OrderBy));

            Quests = new Dictionary<string, QuestGeneralModel>();
            GlobalQuests = new Dictionary<string, GlobalQuestGeneralModel>();
            Achievements = new Dictionary<string, List<AchievementGeneralModel>>();
            // The source list is referenced, not copied.
            AllStages = source.stages;
            foreach (var keyValuePair in source.quests_info)
            {
                QuestGeneralModelBase model;
                // The global part is checked first, so a quest with both a global and an
                // achievement part becomes a global quest. Achievements are not stored by id; they
                // are only grouped by kind below.
                if (keyValuePair.Value.qi_global != null)
                {
                    GlobalQuestGeneralModel generalModel = new GlobalQuestGeneralModel();
                    GlobalQuests[keyValuePair.Key] = generalModel;
                    model = generalModel;
                }
                else if (keyValuePair.Value.qi_achievement != null)
                    model = new AchievementGeneralModel();
                else
                {
                    QuestGeneralModel generalModel = new QuestGeneralModel();
                    Quests[keyValuePair.Key] = generalModel;
                    model = generalModel;
                }
                // Initialization runs after the model is put into its dictionary, which works
                // because the dictionary holds the same object.
                model.initialize(keyValuePair.Key, keyValuePair.Value);
                if ( model is AchievementGeneralModel ) {
                    var instance = model as AchievementGeneralModel;
                    List<AchievementGeneralModel> list;
                    if ( !Achievements.TryGetValue(instance.AchievementKind, out list) ) {
                        list = new List<AchievementGeneralModel>();
                        Achievements[instance.AchievementKind] = list;
                    }
                    list.Resize(instance.AchievementLevel);
                    // Levels are 1-based: an achievement of level 3 lands at index 2 of its kind's
                    // list, and a second one with the same kind and level replaces the first.
                    list[instance.AchievementLevel - 1] = instance;
                }
            }

            // -- Иходные Уровни для заказчиков
            QuestOwnerLevels = new Dictionary<string, List<QuestOwnerLevelModel>>();
            for (int i = 0; i < source.quest_owners_info.Count; i++)
            {
                var questOwner = new QuestOwnerLevelModel(source.quest_owners_info[i]);

                List<QuestOwnerLevelModel> qoLevels;
                try
                {
                    // The first owner of each kind is not yet in the dictionary, so the indexer
                    // throws; the catch logs that exception and creates the list.
                    qoLevels = QuestOwnerLevels[questOwner.Kind];
                }
                catch (KeyNotFoundException e)
                {
                    Logger.LogException(e);
                    qoLevels = new List<QuestOwnerLevelModel>();
                    QuestOwnerLevels[questOwner.Kind] = qoLevels;
                }

                // Pads with nulls up to the owner's level so that index Level - 1 exists. A level
                // 3 owner arriving into an empty list gives [null, null, owner], and a later level
                // 1 fills slot 0. A level of 0 or less gives a negative index and throws.
                while (qoLevels.Count < questOwner.Level)
                    qoLevels.Add(null);

                qoLevels[questOwner.Level - 1] = questOwner;
            }

            // -- Исходные коллекции
            Collections = new Dictionary<string, CollectionGeneralModel>();
            for (int i = 0; i < source.collections_info.Count; i++) {
                var collectionGeneralModel = new CollectionGeneralModel(source.collections_info[i]);
                // Collections are keyed by kind, so a repeated kind keeps the last one.
                Collections[collectionGeneralModel.Kind] = collectionGeneralModel;
            }
        }

        public List<BuildingGeneralModel> Buildings { get; private set; }

        public List<AnimalGeneralModel> Animals { get; private set; }

        public List<PlantGeneralModel> Plants { get; private set; }

        public List<SeedbedGeneralModel> Seedbeds { get; private set; }

        public List<DecorGeneralModel> Decor { get; private set; }

        public List<CraftGeneralModel> Crafts { get; private set; }

        public List<FruitGeneralModel> Fruits { get; private set; }

        public List<RareGeneralModel> Rares { get; private set; }

        public List<LocationModel> Locations { get; private set; }

        public List<BuildingUpgradeModel> BuildingUpgrades { get; private set; }

        public List<LevelModel> Levels { get; private set; }

        public List<GarbageGeneralModel> Garbage { get; private set; }

        public List<FertilizerGeneralInfo> Fertilizers { get; private set; }

        // Persistent information
        public Dictionary<string, List<QuestOwnerLevelModel>> QuestOwnerLevels { get; private set; }

        public Dictionary<string, CollectionGeneralModel> Collections { get; private set; }

        public Dictionary<string, QuestGeneralModel> Quests { get; private set; }

        public Dictionary<string, GlobalQuestGeneralModel> GlobalQuests { get; private set; }

        public Dictionary<string, List<AchievementGeneralModel>> Achievements { get; private set; }

        public List<string> AllStages { get; private set; }

        /// <summary>
        /// Returns the first animal in OrderBy order whose reward list holds a resource of the
        /// given kind, or null. Animals without rewards are skipped.
        /// </summary>
        public AnimalGeneralModel findAnimalByReward(string rewardKind)
        {
            if (Animals != null)
            {
                foreach (AnimalGeneralModel animal in Animals)
                {
                    if (animal.Reward != null)
                    {
                        foreach (IResource it in animal.Reward)
                        {
                            if (it.Kind == rewardKind)
                            {
                                return animal;
                            }
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the first craft, in the order Crafts was built, that has a product of the given
        /// kind. Since one craft info can yield several per-building models, the one for the
        /// earliest matching building in source order is returned.
        /// </summary>
        public CraftGeneralModel findCraftByProduct(string productKind)
        {
            if (Crafts != null)
            {
                foreach (CraftGeneralModel craftGeneralModel in Crafts)
                {
                    if (craftGeneralModel.Product != null)
                    {
                        //!!!для наиграркий чья доходность продукции одинакова мы пробегаемся по всем наименованиям!!!!!!!!!!
                        foreach (IResource iResource in craftGeneralModel.Product)
                        {
                            if (iResource.Kind == productKind)
                            {
                                return craftGeneralModel;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Adds the unlock entry of every item that reports one for the given level, and returns
        /// true only if at least one was added. The list's Capacity acts as a cap, so the caller
        /// must set it: with Capacity 10, Count 8 and three unlocking items, two are added, then
        /// the third step sees Count == Capacity and returns false. capacityBefore holds the
        /// starting Count.
        /// </summary>
        public static bool appendUnlockedItems<T>(List<T> items, LevelModel levelModel, List<LevelUnlockedModel> levelUnlockedModels) where T : ILevelUnlockedModel
        {
            int capacityBefore = levelUnlockedModels.Count;
            for (int i = 0; i < items.Count; i++)
            {
                //sanity check
                if (levelUnlockedModels.Count == levelUnlockedModels.Capacity)
                {
                    return false;
                }
                LevelUnlockedModel levelUnlockedModel = items[i].castToLevelUnlockedModel(levelModel);
                if (levelUnlockedModel != null)
                {
                    levelUnlockedModels.Add(levelUnlockedModel);
                }
            }
            
            bool result = levelUnlockedModels.Count > capacityBefore;
            return result;
        }
    }
}
