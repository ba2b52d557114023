/*
 * Decodes the family 5, subfamily 2 response: an optional game dictionary, then a PUser, a PUmap
 * and server_time. The file also defines PDict, the dictionary, with matching Write and Read
 * methods. Packet_0005_02.Read checks a presence byte before calling PDict.Read, then reads the
 * remaining parts in a fixed order. PDict.Write and PDict.Read walk the same twenty-three fields
 * in the same order. Each list is a 16-bit count followed by its elements, the quest map is a
 * count followed by key and value pairs, and references_info has no count. A change to the order
 * on one side must be made on the other too.
 */
using System;
using System.Collections.Generic;
using System.IO;
namespace proto.game.family_0005
{
  /// <summary>
  /// Its fields are filled only by Read, which must consume bytes in exactly the order the sender
  /// wrote them.
  /// </summary>
  public class Packet_0005_02 : IResponsePacket
  {
    /// <summary>
    /// Null when the presence byte was anything other than 1.
    /// </summary>
    public packet_0005_02.PDict dict;
    public proto.model.PUser me;
    public proto.model.PUmap map;
    /// <summary>
    /// An eight-byte double, the last item in the body.
    /// </summary>
    public double server_time;
    public int Family { get { return 5; } }
    public int SubFamily { get { return 2; } }

      /// <summary>
      /// Fills this instance in place; every field is overwritten on each call, including dict,
      /// which is set to null when absent.
      /// </summary>
      public void Read(BinaryReader buf)
      {
      // One flag byte comes before the dictionary. 1 means a PDict follows; any other value, such
      // as 0, means none follows and the next bytes already belong to me.
      if(buf.ReadByte() == 1)
      {
          dict = packet_0005_02.PDict.Read(buf);
      } else dict = null;
      // These three reads have no presence flag, so the body must always contain a user, a map and
      // the time after the optional dictionary.
      me = proto.model.PUser.Read(buf);
      map = proto.model.PUmap.Read(buf);
      server_time = buf.ReadDouble();
      }
  }
}
namespace proto.game.family_0005.packet_0005_02
{
using System;
using System.Collections.Generic;

  /// <summary>
  /// Create only copies its arguments into the fields; Write and Read define the wire layout.
  /// </summary>
  public class PDict : IRequestPacket
  {
    public  List<proto.model.PBuildingInfo> buildings_info;
    public  List<proto.model.PAnimalInfo> animals_info;
    public  List<proto.model.PPlantInfo> plants_info;
    public  List<proto.model.PRareItemsInfo> rare_items_info;
    public  List<proto.model.PSeedbedInfo> seedbeds_info;
    public  List<proto.model.PCraftInfo> crafts_info;
    public  List<proto.model.PFruitInfo> fruits_info;
    public  List<proto.model.PExpansionInfo> expansions_info;
    public  List<proto.model.PPromotionInfo> promotions_info;
    public  List<proto.model.PInactiveExpansion> map_expansions_inactive;
    /// <summary>
    /// On the wire, each entry is its key string followed directly by the quest value.
    /// </summary>
    public  Dictionary<string, proto.model.PQuestInfo> quests_info;
    public  List<proto.model.PBuildingUpgradeInfo> buildings_upgrade_info;
    /// <summary>
    /// The only field written with no count and no null branch, unlike every other field.
    /// </summary>
    public  proto.model.PReferencesInfo references_info;
    public  List<proto.model.PCollectionInfo> collections_info;
    public  List<proto.model.PGarbageInfo> garbages_info;
    public  List<proto.model.PQuestOwnerDict> quest_owners_info;
    public  List<proto.model.PDecorInfo> decors_info;
    /// <summary>
    /// gold_price_info, coin_price_info and stardust_price_info share the PMoneyPriceInfo element
    /// type and differ only in position. They must stay in this order on both sides.
    /// </summary>
    public  List<proto.model.PMoneyPriceInfo> gold_price_info;
    public  List<proto.model.PMoneyPriceInfo> coin_price_info;
    public  List<proto.model.PMoneyPriceInfo> stardust_price_info;
    /// <summary>
    /// Plain strings, written one by one with the writer rather than through an element Write
    /// method.
    /// </summary>
    public  List<string> stages;
    public  List<proto.model.PFertilizerInfo> fertilizers_info;
    public  List<proto.model.PNewsInfo> news_info;
      /// <summary>
      /// Takes the twenty-three fields in declaration order and stores the references as given.
      /// Nothing is validated, and the lists themselves are not copied.
      /// </summary>
      public static PDict Create( List<proto.model.PBuildingInfo> buildings_info,  List<proto.model.PAnimalInfo> animals_info,  List<proto.model.PPlantInfo> plants_info,  List<proto.model.PRareItemsInfo> rare_items_info,  List<proto.model.PSeedbedInfo> seedbeds_info,  List<proto.model.PCraftInfo> crafts_info,  List<proto.model.PFruitInfo> fruits_info,  List<proto.model.PExpansionInfo> expansions_info,  List<proto.model.PPromotionInfo> promotions_info,  List<proto.model.PInactiveExpansion> map_expansions_inactive,  Dictionary<string, proto.model.PQuestInfo> quests_info,  List<proto.model.PBuildingUpgradeInfo> buildings_upgrade_info, proto.model.PReferencesInfo references_info,  List<proto.model.PCollectionInfo> collections_info,  List<proto.model.PGarbageInfo> garbages_info,  List<proto.model.PQuestOwnerDict> quest_owners_info,  List<proto.model.PDecorInfo> decors_info,  List<proto.model.PMoneyPriceInfo> gold_price_info,  List<proto.model.PMoneyPriceInfo> coin_price_info,  List<proto.model.PMoneyPriceInfo> stardust_price_info,  List<string> stages,  List<proto.model.PFertilizerInfo> fertilizers_info,  List<proto.model.PNewsInfo> news_info)
      {
          return new PDict { buildings_info = buildings_info, animals_info = animals_info, plants_info = plants_info, rare_items_info = rare_items_info, seedbeds_info = seedbeds_info, crafts_info = crafts_info, fruits_info = fruits_info, expansions_info = expansions_info, promotions_info = promotions_info, map_expansions_inactive = map_expansions_inactive, quests_info = quests_info, buildings_upgrade_info = buildings_upgrade_info, references_info = references_info, collections_info = collections_info, garbages_info = garbages_info, quest_owners_info = quest_owners_info, decors_info = decors_info, gold_price_info = gold_price_info, coin_price_info = coin_price_info, stardust_price_info = stardust_price_info, stages = stages, fertilizers_info = fertilizers_info, news_info = news_info };
      }

      /// <summary>
      /// Serialises every field in declaration order. A null list is written as count 0, the same
      /// bytes as an empty list, so after a round trip through Read it comes back as an empty list,
      /// never null.
      /// </summary>
      public void Write(BinaryBuffer buf)
      {
      // The pattern for every list below: a 16-bit count cast to short, then each element's own
      // Write in index order.
      if(buildings_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          // The count goes out as a short, but Read takes it back as an unsigned 16-bit value, so
          // counts up to 65535 survive. For example, 40000 is cast to -25536, whose two bytes read
          // back as 40000.
          buf.writer.Write((short)buildings_info.Count);
          // The count is captured once in the loop header, so the number of elements written
          // matches the prefix just written.
          for(int i = 0, count = buildings_info.Count; i < count; i++) 
          {
          buildings_info[i].Write(buf);
          }
      }
      if(animals_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)animals_info.Count);
          for(int i = 0, count = animals_info.Count; i < count; i++) 
          {
          animals_info[i].Write(buf);
          }
      }
      if(plants_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)plants_info.Count);
          for(int i = 0, count = plants_info.Count; i < count; i++) 
          {
          plants_info[i].Write(buf);
          }
      }
      if(rare_items_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)rare_items_info.Count);
          for(int i = 0, count = rare_items_info.Count; i < count; i++) 
          {
          rare_items_info[i].Write(buf);
          }
      }
      if(seedbeds_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)seedbeds_info.Count);
          for(int i = 0, count = seedbeds_info.Count; i < count; i++) 
          {
          seedbeds_info[i].Write(buf);
          }
      }
      if(crafts_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)crafts_info.Count);
          for(int i = 0, count = crafts_info.Count; i < count; i++) 
          {
          crafts_info[i].Write(buf);
          }
      }
      if(fruits_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)fruits_info.Count);
          for(int i = 0, count = fruits_info.Count; i < count; i++) 
          {
          fruits_info[i].Write(buf);
          }
      }
      if(expansions_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)expansions_info.Count);
          for(int i = 0, count = expansions_info.Count; i < count; i++) 
          {
          expansions_info[i].Write(buf);
          }
      }
      if(promotions_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)promotions_info.Count);
          for(int i = 0, count = promotions_info.Count; i < count; i++) 
          {
          promotions_info[i].Write(buf);
          }
      }
      if(map_expansions_inactive == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)map_expansions_inactive.Count);
          for(int i = 0, count = map_expansions_inactive.Count; i < count; i++) 
          {
          map_expansions_inactive[i].Write(buf);
          }
      }
      // The quest map uses a shorter form of the same rule: count 0 for null, then each entry as
      // its key followed by its value.
      buf.writer.Write((short)(quests_info == null ? 0 : quests_info.Count));
      // Entries go out in the dictionary's enumeration order. Read rebuilds them by key, so that
      // order has no meaning on the receiving side.
      if(quests_info != null) foreach(var quest_info in quests_info) { buf.writer.Write(quest_info.Key); quest_info.Value.Write(buf); }
      if(buildings_upgrade_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)buildings_upgrade_info.Count);
          for(int i = 0, count = buildings_upgrade_info.Count; i < count; i++) 
          {
          buildings_upgrade_info[i].Write(buf);
          }
      }
      // Sits between buildings_upgrade_info and collections_info in both Write and Read. Moving it
      // on only one side would shift every later field.
      references_info.Write(buf);
      if(collections_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)collections_info.Count);
          for(int i = 0, count = collections_info.Count; i < count; i++) 
          {
          collections_info[i].Write(buf);
          }
      }
      if(garbages_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)garbages_info.Count);
          for(int i = 0, count = garbages_info.Count; i < count; i++) 
          {
          garbages_info[i].Write(buf);
          }
      }
      if(quest_owners_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)quest_owners_info.Count);
          for(int i = 0, count = quest_owners_info.Count; i < count; i++) 
          {
          quest_owners_info[i].Write(buf);
          }
      }
      if(decors_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)decors_info.Count);
          for(int i = 0, count = decors_info.Count; i < count; i++) 
          {
          decors_info[i].Write(buf);
          }
      }
      if(gold_price_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)gold_price_info.Count);
          for(int i = 0, count = gold_price_info.Count; i < count; i++) 
          {
          gold_price_info[i].Write(buf);
          }
      }
      if(coin_price_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)coin_price_info.Count);
          for(int i = 0, count = coin_price_info.Count; i < count; i++) 
          {
          coin_price_info[i].Write(buf);
          }
      }
      if(stardust_price_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)stardust_price_info.Count);
          for(int i = 0, count = stardust_price_info.Count; i < count; i++) 
          {
          stardust_price_info[i].Write(buf);
          }
      }
      if(stages == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)stages.Count);
          for(int i = 0, count = stages.Count; i < count; i++) 
          {
          // Each stage is a raw string, matched by ReadString in Read.
          buf.writer.Write(stages[i]);
          }
      }
      if(fertilizers_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)fertilizers_info.Count);
          for(int i = 0, count = fertilizers_info.Count; i < count; i++) 
          {
          fertilizers_info[i].Write(buf);
          }
      }
      if(news_info == null) 
      {
          buf.writer.Write((short)0);
      } 
      else {
          buf.writer.Write((short)news_info.Count);
          for(int i = 0, count = news_info.Count; i < count; i++) 
          {
          news_info[i].Write(buf);
          }
      }
      }

      /// <summary>
      /// Builds a new PDict by reading each part in the order Write emits it. Every list and the
      /// quest map are always created, even for a count of 0, so no collection field of the result
      /// is null.
      /// </summary>
      public static PDict Read(BinaryReader buf)
      {
        PDict sv = new PDict();
                
// Each list starts with an unsigned 16-bit count from 0 to 65535. The count also sets the list's
// initial capacity, so adding the elements causes no regrowth.
int objs_count_sv_buildings_info = buf.ReadUInt16();
sv.buildings_info = new  List<proto.model.PBuildingInfo>(objs_count_sv_buildings_info); 
for(int a = 0; a < objs_count_sv_buildings_info; a++)
{
        // Element decoding is left to each model type's static Read, which must consume exactly
        // the bytes its Write produced.
        sv.buildings_info.Add(proto.model.PBuildingInfo.Read(buf));
}
        
int objs_count_sv_animals_info = buf.ReadUInt16();
sv.animals_info = new  List<proto.model.PAnimalInfo>(objs_count_sv_animals_info); 
for(int a = 0; a < objs_count_sv_animals_info; a++)
{
        sv.animals_info.Add(proto.model.PAnimalInfo.Read(buf));
}
        
int objs_count_sv_plants_info = buf.ReadUInt16();
sv.plants_info = new  List<proto.model.PPlantInfo>(objs_count_sv_plants_info); 
for(int a = 0; a < objs_count_sv_plants_info; a++)
{
        sv.plants_info.Add(proto.model.PPlantInfo.Read(buf));
}
        
int objs_count_sv_rare_items_info = buf.ReadUInt16();
sv.rare_items_info = new  List<proto.model.PRareItemsInfo>(objs_count_sv_rare_items_info); 
for(int a = 0; a < objs_count_sv_rare_items_info; a++)
{
        sv.rare_items_info.Add(proto.model.PRareItemsInfo.Read(buf));
}
        
int objs_count_sv_seedbeds_info = buf.ReadUInt16();
sv.seedbeds_info = new  List<proto.model.PSeedbedInfo>(objs_count_sv_seedbeds_info); 
for(int a = 0; a < objs_count_sv_seedbeds_info; a++)
{
        sv.seedbeds_info.Add(proto.model.PSeedbedInfo.Read(buf));
}
        
int objs_count_sv_crafts_info = buf.ReadUInt16();
sv.crafts_info = new  List<proto.model.PCraftInfo>(objs_count_sv_crafts_info); 
for(int a = 0; a < objs_count_sv_crafts_info; a++)
{
        sv.crafts_info.Add(proto.model.PCraftInfo.Read(buf));
}
        
int objs_count_sv_fruits_info = buf.ReadUInt16();
sv.fruits_info = new  List<proto.model.PFruitInfo>(objs_count_sv_fruits_info); 
for(int a = 0; a < objs_count_sv_fruits_info; a++)
{
        sv.fruits_info.Add(proto.model.PFruitInfo.Read(buf));
}
        
int objs_count_sv_expansions_info = buf.ReadUInt16();
sv.expansions_info = new  List<proto.model.PExpansionInfo>(objs_count_sv_expansions_info); 
for(int a = 0; a < objs_count_sv_expansions_info; a++)
{
        sv.expansions_info.Add(proto.model.PExpansionInfo.Read(buf));
}
        
int objs_count_sv_promotions_info = buf.ReadUInt16();
sv.promotions_info = new  List<proto.model.PPromotionInfo>(objs_count_sv_promotions_info); 
for(int a = 0; a < objs_count_sv_promotions_info; a++)
{
        sv.promotions_info.Add(proto.model.PPromotionInfo.Read(buf));
}
        
int objs_count_sv_map_expansions_inactive = buf.ReadUInt16();
sv.map_expansions_inactive = new  List<proto.model.PInactiveExpansion>(objs_count_sv_map_expansions_inactive); 
for(int a = 0; a < objs_count_sv_map_expansions_inactive; a++)
{
        sv.map_expansions_inactive.Add(proto.model.PInactiveExpansion.Read(buf));
}
        // Filled through the indexer, so a key repeated in the stream does not throw: the later
        // entry replaces the earlier one. For example, keys a, b, a give two entries, with a
        // holding the third value.
        sv.quests_info = new  Dictionary<string, proto.model.PQuestInfo>();
int objs_count_quests_info = buf.ReadUInt16();
// Counts down from the count just read; a count of 0 skips the loop and leaves the map empty.
for(; objs_count_quests_info > 0; objs_count_quests_info--)
{
        // C# evaluates the index expression before the right-hand side, so the key string is read
        // before the quest value, matching Write's key-then-value order.
        sv.quests_info[buf.ReadString()] = proto.model.PQuestInfo.Read(buf);
}
        
int objs_count_sv_buildings_upgrade_info = buf.ReadUInt16();
sv.buildings_upgrade_info = new  List<proto.model.PBuildingUpgradeInfo>(objs_count_sv_buildings_upgrade_info); 
for(int a = 0; a < objs_count_sv_buildings_upgrade_info; a++)
{
        sv.buildings_upgrade_info.Add(proto.model.PBuildingUpgradeInfo.Read(buf));
}
// Read with no count prefix, mirroring Write.
sv.references_info = proto.model.PReferencesInfo.Read(buf);
            
int objs_count_sv_collections_info = buf.ReadUInt16();
sv.collections_info = new  List<proto.model.PCollectionInfo>(objs_count_sv_collections_info); 
for(int a = 0; a < objs_count_sv_collections_info; a++)
{
        sv.collections_info.Add(proto.model.PCollectionInfo.Read(buf));
}
        
int objs_count_sv_garbages_info = buf.ReadUInt16();
sv.garbages_info = new  List<proto.model.PGarbageInfo>(objs_count_sv_garbages_info); 
for(int a = 0; a < objs_count_sv_garbages_info; a++)
{
        sv.garbages_info.Add(proto.model.PGarbageInfo.Read(buf));
}
        
int objs_count_sv_quest_owners_info = buf.ReadUInt16();
sv.quest_owners_info = new  List<proto.model.PQuestOwnerDict>(objs_count_sv_quest_owners_info); 
for(int a = 0; a < objs_count_sv_quest_owners_info; a++)
{
        sv.quest_owners_info.Add(proto.model.PQuestOwnerDict.Read(buf));
}
        
int objs_count_sv_decors_info = buf.ReadUInt16();
sv.decors_info = new  List<proto.model.PDecorInfo>(objs_count_sv_decors_info); 
for(int a = 0; a < objs_count_sv_decors_info; a++)
{
        sv.decors_info.Add(proto.model.PDecorInfo.Read(buf));
}
        
// Read back in gold, coin, stardust order. Because the three lists share an element type, swapping
// them would still parse but would assign the prices to the wrong currencies.
int objs_count_sv_gold_price_info = buf.ReadUInt16();
sv.gold_price_info = new  List<proto.model.PMoneyPriceInfo>(objs_count_sv_gold_price_info); 
for(int a = 0; a < objs_count_sv_gold_price_info; a++)
{
        sv.gold_price_info.Add(proto.model.PMoneyPriceInfo.Read(buf));
}
        
int objs_count_sv_coin_price_info = buf.ReadUInt16();
sv.coin_price_info = new  List<proto.model.PMoneyPriceInfo>(objs_count_sv_coin_price_info); 
for(int a = 0; a < objs_count_sv_coin_price_info; a++)
{
        sv.coin_price_info.Add(proto.model.PMoneyPriceInfo.Read(buf));
}
        
int objs_count_sv_stardust_price_info = buf.ReadUInt16();
sv.stardust_price_info = new  List<proto.model.PMoneyPriceInfo>(objs_count_sv_stardust_price_info); 
for(int a = 0; a < objs_count_sv_stardust_price_info; a++)
{
        sv.stardust_price_info.Add(proto.model.PMoneyPriceInfo.Read(buf));
}
        
// Stages are strings, so each element is read with ReadString instead of a model Read.
int objs_count_sv_stages = buf.ReadUInt16();
sv.stages = new  List<string>(objs_count_sv_stages); 
for(int a = 0; a < objs_count_sv_stages; a++)
{
sv.stages.Add(buf.ReadString());
}        
int objs_count_sv_fertilizers_info = buf.ReadUInt16();
sv.fertilizers_info = new  List<proto.model.PFertilizerInfo>(objs_count_sv_fertilizers_info); 
for(int a = 0; a < objs_count_sv_fertilizers_info; a++)
{
        sv.fertilizers_info.Add(proto.model.PFertilizerInfo.Read(buf));
}
        
int objs_count_sv_news_info = buf.ReadUInt16();
sv.news_info = new  List<proto.model.PNewsInfo>(objs_count_sv_news_info); 
for(int a = 0; a < objs_count_sv_news_info; a++)
{
        sv.news_info.Add(proto.model.PNewsInfo.Read(buf));
}

        // The reader now sits right after the last news entry, where Packet_0005_02.Read continues
        // with me.
        return sv ;
              }
  }
}
