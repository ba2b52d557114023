/*
 * Encodes outgoing game requests and decodes incoming responses for the message families numbered
 * 0x10, 0x20 and 0x30. Each request class first stamps a family and subfamily onto the
 * BinaryBuffer, then appends its payload. Each response class reports its family and subfamily
 * through properties, and its Read fills public fields in the order they appear on the wire.
 * PAction, PResAction, PAuthRes and the body of Packet_0020_04 are tagged unions: one tag byte
 * chooses how an untyped value is laid out, so every Write case must stay the exact mirror of the
 * matching Read case. Lists are sent as a 16-bit count followed by the items, and optional values
 * are sent as a presence byte followed by the value.
 */
using System.Collections.Generic;
using System;
using proto.model;
using proto.game.family_0010.packet_0010_01;
using proto.game.family_0010.packet_0010_02;
using proto.game.family_0020;
using proto.game.family_0030.packet_0030_01;

namespace proto.game.family_0010 {
    /// <summary>
    /// Request that sends one PAction under family 16, subfamily 1. The action's tag and payload
    /// come entirely from the wrapped PAction.
    /// </summary>
    public class Packet_0010_01 : IRequestPacket {
        public proto.game.family_0010.packet_0010_01.PAction  value;
        public Packet_0010_01(proto.game.family_0010.packet_0010_01.PAction value) {
            this.value = value;
        }
        /// <summary>
        /// Sets the routing pair on the buffer before it appends the payload. value must not be
        /// null, because its instance Write is called directly.
        /// </summary>
        public void Write(BinaryBuffer buf) {
            // 16 is 0x10, which matches the family_0010 namespace. Subfamily 1 likewise matches
            // the 01 suffix in the class name.
            buf.family = (uint)16;
            buf.subfamily = (uint)1;
            value.Write(buf);
        }
    }
    /// <summary>
    /// Response with family 16, subfamily 2. It holds a tagged action result followed by a list of
    /// PCost entries.
    /// </summary>
    public class Packet_0010_02 : IResponsePacket {
        public proto.game.family_0010.packet_0010_02.PResAction  res;
        public List<proto.model.PCost>  goodies;
        public int Family { get { return 16; } }
        public int SubFamily { get { return 2; } }

        /// <summary>
        /// Fields are read in wire order: the tagged result first, then the cost list. Reading them
        /// in the other order would misplace every byte after the first field.
        /// </summary>
        public void Read(BinaryReader buf) {
            res = proto.game.family_0010.packet_0010_02.PResAction.Read(buf);
            
            {
                // The count is read as an unsigned 16-bit value, so the list can hold 0 to 65535
                // entries. A count of 0 still produces an empty list rather than null.
                int c = buf.ReadUInt16();
                // Using c as the initial capacity means the list never has to grow while exactly c
                // entries are added.
                goodies = new List<proto.model.PCost>(c);
                for (int a = 0; a < c; a++) {
                    goodies.Add(proto.model.PCost.Read(buf));
                }
            }
            
            
            
        }
    }
    /// <summary>
    /// Request with no payload. Only family 16 and subfamily 3 are set on the buffer.
    /// </summary>
    public class Packet_0010_03 : IRequestPacket {
        
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)16;
            buf.subfamily = (uint)3;
        }
    }
    /// <summary>
    /// Works like subfamily 3 but uses subfamily 4. Nothing follows the routing pair.
    /// </summary>
    public class Packet_0010_04 : IRequestPacket {
        
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)16;
            buf.subfamily = (uint)4;
        }
    }
    /// <summary>
    /// Response with family 16, subfamily 5. It carries a list of PObj entries followed by one
    /// double.
    /// </summary>
    public class Packet_0010_05 : IResponsePacket {
        public List<proto.model.PObj>  garbages;
        public double  nearest_garbage_grow_time;
        public int Family { get { return 16; } }
        public int SubFamily { get { return 5; } }

        /// <summary>
        /// The list comes first and must be read completely before the trailing double.
        /// </summary>
        public void Read(BinaryReader buf) {
             {
                int c = buf.ReadUInt16();
                garbages = new List<proto.model.PObj>(c);
                for (int a = 0; a < c; a++) {
                    garbages.Add(proto.model.PObj.Read(buf));
                }
            }
            // This double is only reached after all c PObj entries have been consumed, so a wrong
            // count would shift this value as well.
            nearest_garbage_grow_time = buf.ReadDouble();
            
            
        }
    }
}


namespace proto.game.family_0010.packet_0010_01 {
    /// <summary>
    /// Tagged union of the actions carried by Packet_0010_01. variance picks one of 39 tags,
    /// numbered 0 to 38, and value holds that tag's payload typed as object.
    /// </summary>
    public class PAction : IRequestPacket {
        /// <summary>
        /// These constants name the tag numbers. Each number must match the case label with the
        /// same value in both Write and Read.
        /// </summary>
        public const uint READ_NEWS =            38;
        public const uint SELL_DECOR =           37;
        public const uint USE_FERTILIZER =       36;
        public const uint COLLECT_STARDUST =     35;
        public const uint NEW_DECOR =            34;
        public const uint RARE_ITEM_MAP =        33;
        public const uint QUEST_STORY =          32;
        public const uint QUEST_EXECUTE =        31;
        public const uint QUEST_REWARD =         30;
        public const uint PICK_HARVEST_GARBAGE = 29;
        public const uint PICK_HARVEST_SEEDBED = 28;
        public const uint OPEN_BOOSTER =         27;
        public const uint BUY_FRUITS =           26;
        public const uint COLLECTION_REWARD =    25;
        public const uint BOARD_ORDER_COOLDOWN_SPEED_UP = 24;
        public const uint BOARD_ORDER_SKIP =     23;
        public const uint UPGRADE_BUILDING =     22;
        public const uint ANIMAL_FEEDING_SPEED_UP = 21;
        public const uint GROWN_PLANT_SPEED_UP = 20;
        public const uint UNLOCK_EXPANSION =     19;
        public const uint DEC_RESOURCE_GARBAGE = 18;
        public const uint CRAFT_SPEED_UP =       17;
        public const uint CRAFT_TAKE_RESULT =    16;
        public const uint CRAFT =                15;
        public const uint SELL_RESERVE =         14;
        public const uint BOARD_ORDER_EXECUTE =  13;
        public const uint SPEED_UP_CONSTRUCTION_BUILDING = 12;
        public const uint CONVERSION_RESOURCES = 11;
        public const uint EATING_REWARD_ANIMAL = 10;
        public const uint FEED_ANIMAL =          9;
        public const uint HARVEST_SEEDBED =      8;
        public const uint PLANTED_IN_SEEDBED =   7;
        public const uint NEW_SEEDBED =          6;
        public const uint BUY_RARE_ITEM =        5;
        public const uint MOVE =                 4;
        public const uint NEW_ANIMAL =           3;
        public const uint COMPLETE_CONSTRUCTION_BUILDING = 2;
        public const uint CONSTRUCTION_BUILDING = 1;
        public const uint NEW_BUILDING =         0;
        /// <summary>
        /// Only tags 0 to 38 are handled. Write and Read both throw for any other value.
        /// </summary>
        public uint     variance;
        /// <summary>
        /// The runtime type of the payload depends on variance. It can be a model object, a boxed
        /// number, a string, a list, or nothing at all for tag 27.
        /// </summary>
        public object   value;
        
        
        /// <summary>
        /// Pairs a tag with a payload without checking that they belong together. A mismatch only
        /// shows up when Write runs.
        /// </summary>
        public static PAction Create(uint variance, object value) {
            return new PAction {variance = variance, value = value};
        }
        
        /// <summary>
        /// Writes the tag as one byte, then writes the payload in the shape that tag requires. Tags
        /// that share a payload type, such as 12, 17, 20 and 21 with PSpeedUp, differ on the wire
        /// only by the tag byte.
        /// </summary>
        public void Write(BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
                // Model payloads are cast with as, so value has to actually hold the named type
                // for that type's Write to be reached.
                case 0: (value as proto.model.PNewBuilding).Write(buf);
                break;
                // Numeric tags go through Convert.ToUInt32, so a boxed int or a boxed uint both
                // work. For example, an int 7 is written as the 32-bit value 7, while a negative
                // int throws OverflowException.
                case 1: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 2: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 3: (value as proto.model.PNewAnimal).Write(buf);
                break;
                case 4: (value as proto.model.PMove).Write(buf);
                break;
                case 5: (value as proto.model.PBuyRareItem).Write(buf);
                break;
                case 6: (value as proto.model.PNewSeedbed).Write(buf);
                break;
                case 7: (value as proto.model.PPlantSeedbed).Write(buf);
                break;
                case 8: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 9: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 10: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 11: (value as proto.model.PConversionResources).Write(buf);
                break;
                case 12: (value as proto.model.PSpeedUp).Write(buf);
                break;
                // String payloads are written with the writer's string overload and read back on
                // the other side with ReadString.
                case 13: buf.writer.Write(value as string);
                break;
                case 14: (value as proto.model.PReserve).Write(buf);
                break;
                case 15: (value as proto.model.PCraft).Write(buf);
                break;
                case 16: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 17: (value as proto.model.PSpeedUp).Write(buf);
                break;
                case 18: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 19: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 20: (value as proto.model.PSpeedUp).Write(buf);
                break;
                case 21: (value as proto.model.PSpeedUp).Write(buf);
                break;
                case 22: buf.writer.Write(Convert.ToUInt32(value));
                break;
                case 23: buf.writer.Write(value as string);
                break;
                // The tag 24 payload is a string paired with an optional PCost, encoded by
                // str_oPCost.
                case 24: (value as proto.game.family_0010.packet_0010_01.str_oPCost).Write(buf);
                break;
                case 25: buf.writer.Write(value as string);
                break;
                // Tag 26 reuses the PBuyRareItem layout of tag 5. Only the tag byte tells the two
                // apart.
                case 26: (value as proto.model.PBuyRareItem).Write(buf);
                break;
                // Tag 27 carries no payload. Only the tag byte is sent, and Read leaves value
                // null.
                case 27: break;
                case 28: {
                    // A value that is not a List of uint_PCost, including null, is written as an
                    // empty list with count 0.
                    if (!(value is List<proto.game.family_0010.packet_0010_01.uint_PCost>)) { buf.writer.Write((short)0); }
                    else {
                        // The count is cast to short, which keeps only its low 16 bits, and the
                        // reader takes it back as unsigned. The list must therefore hold at most
                        // 65535 entries for the count to match the items that follow.
                        buf.writer.Write((short)(value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Count);
                        // Each entry writes its uint and then its PCost, in list order. The
                        // receiver rebuilds the list in the same order.
                        for (int a = 0; a < (value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Count; a++) {
                            (value as List<proto.game.family_0010.packet_0010_01.uint_PCost>)[a].Write(buf);
                        }
                    }
                }
                break;
                // Tag 29 uses exactly the same list encoding and entry type as tag 28.
                case 29: {
                    if (!(value is List<proto.game.family_0010.packet_0010_01.uint_PCost>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Count);
                        for (int a = 0; a < (value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Count; a++) {
                            (value as List<proto.game.family_0010.packet_0010_01.uint_PCost>)[a].Write(buf);
                        }
                    }
                }
                break;
                case 30: buf.writer.Write(value as string);
                break;
                case 31: buf.writer.Write(value as string);
                break;
                case 32: buf.writer.Write(value as string);
                break;
                case 33: (value as proto.model.PPos).Write(buf);
                break;
                case 34: (value as proto.model.PNewDecor).Write(buf);
                break;
                case 35: {
                    // Tag 35 encodes a list of PObjId in the same way: a 16-bit count followed by
                    // each id's own encoding.
                    if (!(value is List<proto.model.PObjId>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.model.PObjId>).Count);
                        for (int a = 0; a < (value as List<proto.model.PObjId>).Count; a++) {
                            (value as List<proto.model.PObjId>)[a].Write(buf);
                        }
                    }
                }
                break;
                // Tag 36 is sent through PUseFeritilizer, with that spelling.
                case 36: (value as proto.model.PUseFeritilizer).Write(buf);
                break;
                case 37: buf.writer.Write(Convert.ToUInt32(value));
                break;
                // The tag 38 payload is a str_bool tuple, and its layout comes from that type's
                // Write.
                case 38: (value as proto.tuples.str_bool).Write(buf);
                break;
                // Any tag outside 0 to 38 throws here.
                default: throw new Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// Builds a PAction from the stream. It reads one tag byte and then exactly the payload
        /// that the same tag's Write case produced.
        /// </summary>
        public static PAction Read(BinaryReader buf) {
            var obj = new PAction();
            // ReadByte limits the tag to 0 to 255. Any value above 38 reaches the default case and
            // throws.
            obj.variance = buf.ReadByte();
            switch (obj.variance) {
                case 0: obj.value = proto.model.PNewBuilding.Read(buf);
                break;
                // Numeric payloads always come back as a boxed uint, whatever numeric type was
                // handed to Create on the sending side.
                case 1: obj.value = buf.ReadUInt32();
                break;
                case 2: obj.value = buf.ReadUInt32();
                break;
                case 3: obj.value = proto.model.PNewAnimal.Read(buf);
                break;
                case 4: obj.value = proto.model.PMove.Read(buf);
                break;
                case 5: obj.value = proto.model.PBuyRareItem.Read(buf);
                break;
                case 6: obj.value = proto.model.PNewSeedbed.Read(buf);
                break;
                case 7: obj.value = proto.model.PPlantSeedbed.Read(buf);
                break;
                case 8: obj.value = buf.ReadUInt32();
                break;
                case 9: obj.value = buf.ReadUInt32();
                break;
                case 10: obj.value = buf.ReadUInt32();
                break;
                case 11: obj.value = proto.model.PConversionResources.Read(buf);
                break;
                case 12: obj.value = proto.model.PSpeedUp.Read(buf);
                break;
                case 13: obj.value = buf.ReadString();
                break;
                case 14: obj.value = proto.model.PReserve.Read(buf);
                break;
                case 15: obj.value = proto.model.PCraft.Read(buf);
                break;
                case 16: obj.value = buf.ReadUInt32();
                break;
                case 17: obj.value = proto.model.PSpeedUp.Read(buf);
                break;
                case 18: obj.value = buf.ReadUInt32();
                break;
                case 19: obj.value = buf.ReadUInt32();
                break;
                case 20: obj.value = proto.model.PSpeedUp.Read(buf);
                break;
                case 21: obj.value = proto.model.PSpeedUp.Read(buf);
                break;
                case 22: obj.value = buf.ReadUInt32();
                break;
                case 23: obj.value = buf.ReadString();
                break;
                case 24: obj.value = proto.game.family_0010.packet_0010_01.str_oPCost.Read(buf);
                break;
                case 25: obj.value = buf.ReadString();
                break;
                case 26: obj.value = proto.model.PBuyRareItem.Read(buf);
                break;
                // No bytes follow tag 27, so value stays null.
                case 27: break;
                case 28: {
                    // Reads the count that Write sent as a short. A count of 0 gives an empty
                    // list, never null, even when the sender's value was null.
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.game.family_0010.packet_0010_01.uint_PCost>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Add(proto.game.family_0010.packet_0010_01.uint_PCost.Read(buf)); }
                }
                break;
                case 29: {
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.game.family_0010.packet_0010_01.uint_PCost>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.game.family_0010.packet_0010_01.uint_PCost>).Add(proto.game.family_0010.packet_0010_01.uint_PCost.Read(buf)); }
                }
                break;
                case 30: obj.value = buf.ReadString();
                break;
                case 31: obj.value = buf.ReadString();
                break;
                case 32: obj.value = buf.ReadString();
                break;
                case 33: obj.value = proto.model.PPos.Read(buf);
                break;
                case 34: obj.value = proto.model.PNewDecor.Read(buf);
                break;
                case 35: {
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.model.PObjId>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.model.PObjId>).Add(proto.model.PObjId.Read(buf)); }
                }
                break;
                case 36: obj.value = proto.model.PUseFeritilizer.Read(buf);
                break;
                case 37: obj.value = buf.ReadUInt32();
                break;
                case 38: obj.value = proto.tuples.str_bool.Read(buf);
                break;
                // An unknown tag throws after only the tag byte has been consumed.
                default: throw new Exception("Packet incorrect");
            }
            return obj;
        }
    }

    /// <summary>
    /// Pairs a string with an optional PCost. This is the payload of PAction tag 24.
    /// </summary>
    public class str_oPCost : IRequestPacket {
        public string  field_0;
        public proto.model.PCost  field_1;
        public static str_oPCost Create(string field_0, proto.model.PCost field_1) {
            return new str_oPCost {field_0 = field_0, field_1 = field_1};
        }
        

        public void Write(BinaryBuffer buf) {
            // field_0 has no presence flag, so it is always written.
            buf.writer.Write(field_0);
            // A presence byte comes before field_1: 1 followed by the PCost, or 0 on its own when
            // field_1 is null.
            if (field_1 != null) { buf.writer.Write((byte)1); field_1.Write(buf); } else { buf.writer.Write((byte)0); }
            
        }
        public static str_oPCost Read(BinaryReader buf) {
            var obj = new str_oPCost();
            obj.field_0 = buf.ReadString();
            // Only a byte equal to 1 leads to reading a PCost. A 0, or any other byte, leaves
            // field_1 null without consuming anything more.
            if (buf.ReadByte() == 1) { obj.field_1 = proto.model.PCost.Read(buf); } else { obj.field_1 = null; }
            return obj;
        }
    }
    /// <summary>
    /// Pairs a uint with a PCost. Each entry of the tag 28 and tag 29 lists in PAction has this
    /// form.
    /// </summary>
    public class uint_PCost : IRequestPacket {
        public uint  field_0;
        public proto.model.PCost  field_1;
        public static uint_PCost Create(uint field_0, proto.model.PCost field_1) {
            return new uint_PCost {field_0 = field_0, field_1 = field_1};
        }
        

        public void Write(BinaryBuffer buf) {
            // Unlike str_oPCost, field_1 here has no presence flag, so Read always expects a PCost
            // right after the uint.
            buf.writer.Write((uint)field_0);
            field_1.Write(buf);
        }
        public static uint_PCost Read(BinaryReader buf) {
            // Object initializer expressions run in source order, which fixes the read order: the
            // uint first, then the PCost.
            return new uint_PCost {field_0 = buf.ReadUInt32(), field_1 = proto.model.PCost.Read(buf)};
        }
    }
}

namespace proto.game.family_0010.packet_0010_02 {
    /// <summary>
    /// Tagged union for action results. Its tag numbers line up with PAction's; for example,
    /// RES_MOVE and MOVE are both 4.
    /// </summary>
    public class PResAction : IRequestPacket {
        public const uint RES_READ_NEWS =        38;
        public const uint RES_SELL_DECOR =       37;
        public const uint RES_USE_FERTILIZER =   36;
        public const uint RES_COLLECT_STARDUST = 35;
        public const uint RES_NEW_DECOR =        34;
        public const uint RES_RARE_ITEM_MAP =    33;
        public const uint RES_QUEST_STORY =      32;
        public const uint RES_QUEST_EXECUTE =    31;
        public const uint RES_QUEST_REWARD =     30;
        public const uint RES_PICK_HARVEST_GARBAGE = 29;
        public const uint RES_PICK_HARVEST_SEEDBED = 28;
        public const uint RES_OPEN_BOOSTER =     27;
        public const uint RES_BUY_FRUITS =       26;
        public const uint RES_COLLECTION_REWARD = 25;
        public const uint RES_BOARD_ORDER_COOLDOWN_SPEED_UP = 24;
        public const uint RES_BOARD_ORDER_SKIP = 23;
        public const uint RES_UPGRADE_BUILDING = 22;
        public const uint RES_ANIMAL_FEEDING_SPEED_UP =   21;
        public const uint RES_GROWN_PLANT_SPEED_UP = 20;
        public const uint RES_UNLOCK_EXPANSION = 19;
        public const uint RES_DEC_RESOURCE_GARBAGE =      18;
        public const uint RES_CRAFT_SPEED_UP =   17;
        public const uint RES_CRAFT_TAKE_RESULT =         16;
        public const uint RES_CRAFT =            15;
        public const uint RES_SELL_RESERVE =     14;
        public const uint RES_BOARD_ORDER_EXECUTE = 13;
        public const uint RES_SPEED_UP_CONSTRUCTION_BUILDING =       12;
        public const uint RES_CONVERSION_RESOURCES = 11;
        public const uint RES_EATING_REWARD_ANIMAL = 10;
        public const uint RES_FEED_ANIMAL =      9;
        public const uint RES_HARVEST_SEEDBED =  8;
        public const uint RES_PLANTED_IN_SEEDBED = 7;
        public const uint RES_NEW_SEEDBED =      6;
        public const uint RES_BUY_RARE_ITEM =    5;
        public const uint RES_MOVE =             4;
        public const uint RES_NEW_ANIMAL =       3;
        public const uint RES_COMPLETE_CONSTRUCTION_BUILDING =       2;
        public const uint RES_CONSTRUCTION_BUILDING = 1;
        public const uint RES_NEW_BUILDING =     0;
        /// <summary>
        /// Tag value from 0 to 38. Write and Read both throw for any other value.
        /// </summary>
        public uint     variance;
        public object   value;
        
        
        public static PResAction Create(uint variance, object value) {
            return new PResAction {variance = variance, value = value};
        }
        
        /// <summary>
        /// Writes the tag byte and then the payload. Each case must mirror the same case in Read,
        /// and several tags write nothing beyond the tag byte.
        /// </summary>
        public void Write(BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
                case 0: (value as proto.model.PObj).Write(buf);
                break;
                case 1: (value as proto.model.PResConstructionBuilding).Write(buf);
                break;
                case 2: (value as proto.model.PObj).Write(buf);
                break;
                case 3: (value as proto.model.PObj).Write(buf);
                break;
                // Tag 4 unboxes a bool, so value must be a boxed bool. A null value or any other
                // type throws.
                case 4: buf.writer.Write((bool)value);
                break;
                // Tags 5, 11, 14, 24 to 26, 30 to 33, 35 and 37 carry no payload, only the tag
                // byte.
                case 5: break;
                case 6: (value as proto.model.PObj).Write(buf);
                break;
                case 7: (value as proto.model.PResPlantSeedbed).Write(buf);
                break;
                case 8: (value as proto.model.PObj).Write(buf);
                break;
                case 9: (value as proto.model.PResFeedAnimal).Write(buf);
                break;
                case 10: (value as proto.model.PObj).Write(buf);
                break;
                case 11: break;
                case 12: (value as proto.model.PObj).Write(buf);
                break;
                // Tag 13 is an optional PBoardOrder. When value is one, byte 1 is written followed
                // by the order; otherwise only byte 0 is written, so null is sent as absent.
                case 13: {
                    if(value is proto.model.PBoardOrder) {
                        buf.writer.Write((byte)1);
                        (value as proto.model.PBoardOrder).Write(buf);
                    } else { buf.writer.Write((byte)0); }
                }
                break;
                case 14: break;
                case 15: (value as proto.model.PResCraft).Write(buf);
                break;
                case 16: (value as proto.model.PObj).Write(buf);
                break;
                case 17: (value as proto.model.PObj).Write(buf);
                break;
                // Tag 18 uses the same optional encoding, wrapped around a PObj.
                case 18: {
                    if(value is proto.model.PObj) {
                        buf.writer.Write((byte)1);
                        (value as proto.model.PObj).Write(buf);
                    } else { buf.writer.Write((byte)0); }
                }
                break;
                // Tag 19 is a list of PObj. A value that is not such a list is sent as count 0,
                // and the same 16-bit limit on the count applies.
                case 19: {
                    if (!(value is List<proto.model.PObj>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.model.PObj>).Count);
                        for (int a = 0; a < (value as List<proto.model.PObj>).Count; a++) {
                            (value as List<proto.model.PObj>)[a].Write(buf);
                        }
                    }
                }
                break;
                case 20: (value as proto.model.PObj).Write(buf);
                break;
                case 21: (value as proto.model.PObj).Write(buf);
                break;
                case 22: (value as proto.model.PObj).Write(buf);
                break;
                // Tag 23 writes its PBoardOrder with no presence byte, unlike tag 13, so value
                // must hold one.
                case 23: (value as proto.model.PBoardOrder).Write(buf);
                break;
                case 24: break;
                case 25: break;
                case 26: break;
                // Tag 27 is a list of PCost, encoded as a 16-bit count followed by each cost.
                case 27: {
                    if (!(value is List<proto.model.PCost>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.model.PCost>).Count);
                        for (int a = 0; a < (value as List<proto.model.PCost>).Count; a++) {
                            (value as List<proto.model.PCost>)[a].Write(buf);
                        }
                    }
                }
                break;
                // Tags 28 and 29 each carry a list of uint_PPickedRes. The PAction tags with the
                // same numbers are the two that carry uint_PCost lists.
                case 28: {
                    if (!(value is List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Count);
                        for (int a = 0; a < (value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Count; a++) {
                            (value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>)[a].Write(buf);
                        }
                    }
                }
                break;
                case 29: {
                    if (!(value is List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>)) { buf.writer.Write((short)0); }
                    else {
                        buf.writer.Write((short)(value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Count);
                        for (int a = 0; a < (value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Count; a++) {
                            (value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>)[a].Write(buf);
                        }
                    }
                }
                break;
                case 30: break;
                case 31: break;
                case 32: break;
                case 33: break;
                case 34: (value as proto.model.PObj).Write(buf);
                break;
                case 35: break;
                case 36: (value as proto.model.PResUseFeritilizer).Write(buf);
                break;
                case 37: break;
                case 38: (value as proto.model.PResReadNews).Write(buf);
                break;
                default: throw new Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// Reads the tag byte and then its payload. value stays null for tags that carry nothing.
        /// </summary>
        public static PResAction Read(BinaryReader buf) {
            var obj = new PResAction();
            obj.variance = buf.ReadByte();
            switch (obj.variance) {
                case 0: obj.value = proto.model.PObj.Read(buf);
                break;
                case 1: obj.value = proto.model.PResConstructionBuilding.Read(buf);
                break;
                case 2: obj.value = proto.model.PObj.Read(buf);
                break;
                case 3: obj.value = proto.model.PObj.Read(buf);
                break;
                // The flag comes back as a boxed bool, which is the same type that Write unboxes.
                case 4: obj.value = buf.ReadBoolean();
                break;
                case 5: break;
                case 6: obj.value = proto.model.PObj.Read(buf);
                break;
                case 7: obj.value = proto.model.PResPlantSeedbed.Read(buf);
                break;
                case 8: obj.value = proto.model.PObj.Read(buf);
                break;
                case 9: obj.value = proto.model.PResFeedAnimal.Read(buf);
                break;
                case 10: obj.value = proto.model.PObj.Read(buf);
                break;
                case 11: break;
                case 12: obj.value = proto.model.PObj.Read(buf);
                break;
                // Only byte 1 means a PBoardOrder follows. Any other byte gives null and reads
                // nothing more.
                case 13: {                    if (buf.ReadByte() == 1) { obj.value = proto.model.PBoardOrder.Read(buf); } else { obj.value = null; }
                }
                break;
                case 14: break;
                case 15: obj.value = proto.model.PResCraft.Read(buf);
                break;
                case 16: obj.value = proto.model.PObj.Read(buf);
                break;
                case 17: obj.value = proto.model.PObj.Read(buf);
                break;
                case 18: {                    if (buf.ReadByte() == 1) { obj.value = proto.model.PObj.Read(buf); } else { obj.value = null; }
                }
                break;
                case 19: {
                    // A count of 0 yields an empty list rather than null.
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.model.PObj>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.model.PObj>).Add(proto.model.PObj.Read(buf)); }
                }
                break;
                case 20: obj.value = proto.model.PObj.Read(buf);
                break;
                case 21: obj.value = proto.model.PObj.Read(buf);
                break;
                case 22: obj.value = proto.model.PObj.Read(buf);
                break;
                case 23: obj.value = proto.model.PBoardOrder.Read(buf);
                break;
                case 24: break;
                case 25: break;
                case 26: break;
                case 27: {
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.model.PCost>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.model.PCost>).Add(proto.model.PCost.Read(buf)); }
                }
                break;
                case 28: {
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Add(proto.game.family_0010.packet_0010_02.uint_PPickedRes.Read(buf)); }
                }
                break;
                case 29: {
                    int c = buf.ReadUInt16();
                    obj.value = new List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>(c);
                    for (int a = 0; a < c; a++) { (obj.value as List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>).Add(proto.game.family_0010.packet_0010_02.uint_PPickedRes.Read(buf)); }
                }
                break;
                case 30: break;
                case 31: break;
                case 32: break;
                case 33: break;
                case 34: obj.value = proto.model.PObj.Read(buf);
                break;
                case 35: break;
                case 36: obj.value = proto.model.PResUseFeritilizer.Read(buf);
                break;
                case 37: break;
                case 38: obj.value = proto.model.PResReadNews.Read(buf);
                break;
                default: throw new Exception("Packet incorrect");
            }
            return obj;
        }
    }

    /// <summary>
    /// Pairs a uint with a PPickedRes, forming each entry of PResAction tags 28 and 29. As with
    /// uint_PCost, field_1 has no presence flag.
    /// </summary>
    public class uint_PPickedRes : IRequestPacket {
        public uint  field_0;
        public proto.model.PPickedRes  field_1;
        public static uint_PPickedRes Create(uint field_0, proto.model.PPickedRes field_1) {
            return new uint_PPickedRes {field_0 = field_0, field_1 = field_1};
        }
        

        public void Write(BinaryBuffer buf) {
            // The uint comes first, and Read relies on that order.
            buf.writer.Write((uint)field_0);
            field_1.Write(buf);
        }
        public static uint_PPickedRes Read(BinaryReader buf) {
            return new uint_PPickedRes {field_0 = buf.ReadUInt32(), field_1 = proto.model.PPickedRes.Read(buf)};
        }
    }
}

namespace proto.game.family_0020 {
    /// <summary>
    /// Tagged union for the authentication result. Tag 0 carries a string; tags 1 and 2 carry
    /// nothing.
    /// </summary>
    public class PAuthRes : IRequestPacket {
        public const uint UNKNOWN =      2;
        public const uint UNAUTHORIZED = 1;
        public const uint OK =           0;
        public uint     variance;
        public object   value;
        
        
        public static PAuthRes Create(uint variance, object value) {
            return new PAuthRes {variance = variance, value = value};
        }
        
        public void Write(BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
                // Only OK carries a payload, and that payload is written as a string.
                case 0: buf.writer.Write(value as string);
                break;
                case 1: break;
                case 2: break;
                default: throw new Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// Reads the tag and, for tag 0, a string. For tags 1 and 2 value stays null, and any other
        /// tag throws.
        /// </summary>
        public static PAuthRes Read(BinaryReader buf) {
            var obj = new PAuthRes();
            obj.variance = buf.ReadByte();
            switch (obj.variance) {
                case 0: obj.value = buf.ReadString();
                break;
                case 1: break;
                case 2: break;
                default: throw new Exception("Packet incorrect");
            }
            return obj;
        }
    }
    /// <summary>
    /// Request with family 32 (0x20), subfamily 1. Its payload is a PMobileAuth written by that
    /// type's own Write.
    /// </summary>
    public class Packet_0020_01 : IRequestPacket {
        public proto.model.PMobileAuth  value;
        public Packet_0020_01(proto.model.PMobileAuth value) {
            this.value = value;
        }
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)32;
            buf.subfamily = (uint)1;
            value.Write(buf);
        }
    }
    /// <summary>
    /// Response with family 32, subfamily 2. Its body is exactly one PAuthRes.
    /// </summary>
    public class Packet_0020_02 : IResponsePacket {
        /// <summary>
        /// These aliases let callers compare value.variance against names on the packet class
        /// itself. AUTH is the same as PAuthRes.OK, which is 0.
        /// </summary>
        public const uint AUTH = PAuthRes.OK;
        public const uint UNAUTHORIZED = PAuthRes.UNAUTHORIZED;
        public const uint UNKNOWN = PAuthRes.UNKNOWN;
        public PAuthRes  value;
        public int Family { get { return 32; } }
        public int SubFamily { get { return 2; } }

        public void Read(BinaryReader buf) {
            value = PAuthRes.Read(buf);
        }
    }
    /// <summary>
    /// Request with family 32, subfamily 3. Its payload is a PMobilePayment.
    /// </summary>
    public class Packet_0020_03 : IRequestPacket {
        public proto.model.PMobilePayment  value;
        public Packet_0020_03(proto.model.PMobilePayment value) {
            this.value = value;
        }
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)32;
            buf.subfamily = (uint)3;
            value.Write(buf);
        }
    }
    /// <summary>
    /// Response with family 32, subfamily 4. Its tagged union is read inline here rather than
    /// through a separate type, and the class has no Write.
    /// </summary>
    public class Packet_0020_04 : IResponsePacket {
        public const uint UNKNOWN =              6;
        public const uint UNKNOWN_VARIANCE =     5;
        public const uint OKLIST =               4;
        public const uint ERROR =                3;
        public const uint DUBLICATE_TRANSACTION = 2;
        public const uint RECEPT_NOT_VALID =     1;
        public const uint OK =                   0;
        public uint     variance;
        public object   value;
        public int Family { get { return 32; } }
        public int SubFamily { get { return 4; } }

        public void Read(BinaryReader buf) {
            // One tag byte selects which payload follows.
            variance = buf.ReadByte();
            switch (variance) {
                // Tags 0, 1 and 3 each carry one string. Tags 2, 5 and 6 carry nothing and leave
                // value as it was before Read.
                case 0: value = buf.ReadString();
                break;
                case 1: value = buf.ReadString();
                break;
                case 2: break;
                case 3: value = buf.ReadString();
                break;
                // Tag 4 carries a list of strings: a 16-bit count followed by each string. A count
                // of 0 yields an empty list.
                case 4: {
                    int c = buf.ReadUInt16();
                    value = new List<string>(c);
                    for (int a = 0; a < c; a++) { (value as List<string>).Add(buf.ReadString()); }
                }
                break;
                case 5: break;
                case 6: break;
                default: throw new Exception("Packet incorrect");
            }
        }
    }
    /// <summary>
    /// Request with family 32, subfamily 5. Its payload is a PMergeAccount.
    /// </summary>
    public class Packet_0020_05 : IRequestPacket {
        public proto.model.PMergeAccount  value;
        public Packet_0020_05(proto.model.PMergeAccount value) {
            this.value = value;
        }
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)32;
            buf.subfamily = (uint)5;
            value.Write(buf);
        }
    }
    /// <summary>
    /// Response with family 32, subfamily 6. Its body is a single PMergerAnswer.
    /// </summary>
    public class Packet_0020_06 : IResponsePacket {
        public proto.model.PMergerAnswer  value;
        public int Family { get { return 32; } }
        public int SubFamily { get { return 6; } }

        public void Read(BinaryReader buf) {
            value = proto.model.PMergerAnswer.Read(buf);
        }
    }
    /// <summary>
    /// Request with family 32, subfamily 7. Its four fields are written in declaration order after
    /// the routing pair.
    /// </summary>
    public class Packet_0020_07 : IRequestPacket {
        public string  device_id;
        public proto.model.PMarketType  market_type;
        public string  info;
        public int? init_id;
        public Packet_0020_07(string device_id, proto.model.PMarketType market_type, string info, int? init_id) {
            this.device_id = device_id;
            this.market_type = market_type;
            this.info = info;
            this.init_id = init_id;
        }
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)32;
            buf.subfamily = (uint)7;
            // device_id, market_type and info have no presence flags and are written
            // unconditionally.
            buf.writer.Write(device_id);
            market_type.Write(buf);
            buf.writer.Write(info);
            // init_id is optional: byte 1 followed by the int, or byte 0 on its own when it is
            // null. For example, an init_id of 5 sends the byte 1 and then 5, while null sends
            // only the byte 0.
            if(init_id != null) { buf.writer.Write((byte)1); buf.writer.Write((int)init_id.Value); } else { buf.writer.Write((byte)0); };
        }
    }
    /// <summary>
    /// Response with family 32, subfamily 8: a string followed by a 32-bit int, read in that order.
    /// </summary>
    public class Packet_0020_08 : IResponsePacket {
        public string  field_0;
        public int  field_1;
        public int Family { get { return 32; } }
        public int SubFamily { get { return 8; } }

        public void Read(BinaryReader buf) {
            field_0 = buf.ReadString();
            field_1 = buf.ReadInt32();
        }
    }
    /// <summary>
    /// Response with family 32, subfamily 9 and an empty body. Receiving it carries no data beyond
    /// its family and subfamily.
    /// </summary>
    public class Packet_0020_09 : IResponsePacket {
        public int Family { get { return 32; } }
        public int SubFamily { get { return 9; } }

        /// <summary>
        /// Reads nothing, so the stream position does not change.
        /// </summary>
        public void Read(BinaryReader buf) {
        }
    }
}

namespace proto.game.family_0030 {
    /// <summary>
    /// Request with family 48 (0x30), subfamily 1. It wraps the PAction from the packet_0030_01
    /// namespace, which is a different type from the family 0x10 PAction of the same name.
    /// </summary>
    public class Packet_0030_01 : IRequestPacket {
        public enum EventType { Send = 0, Accept = 1 }
        public proto.game.family_0030.packet_0030_01.PAction  value;
        public Packet_0030_01(proto.game.family_0030.packet_0030_01.PAction value) {
            this.value = value;
        }
        /// <summary>
        /// Like the other requests, it sets the routing pair first and then delegates the payload
        /// to the wrapped value.
        /// </summary>
        public void Write(BinaryBuffer buf) {
            buf.family = (uint)48;
            buf.subfamily = (uint)1;
            value.Write(buf);
        }
    }
}
