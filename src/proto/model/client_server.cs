/*
 * Converts a family of game data records to and from a binary stream. Each class pairs an instance
 * Write, which appends its fields to a BinaryBuffer's writer, with a static Read, which rebuilds
 * an instance from a BinaryReader in the same field order. Nested records serialize themselves
 * through their own Write and Read, so a record such as PUmap or PResCraft becomes one unbroken
 * run of its children's bytes. Three shapes repeat throughout: lists prefixed with a 16-bit count,
 * optional values prefixed with a presence byte, and tagged unions stored as a one-byte variance
 * followed by the payload that tag selects. No field names or record lengths are stored, so the
 * writer and reader must agree on every field's type and position.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace proto.model {
    /// <summary>
    /// Quest target record. Write and Read keep its fields in declaration order, with one list and
    /// three optional values among them.
    /// </summary>
    public class PQuestTargetInfo : proto.IRequestPacket {
        public string qti_name ;
        public string qti_icon ;
        public int qti_count ;
        public List<PCost> qti_buy_finish ;
        public PAction qti_action ;
        public string qti_kind ;
        /// <summary>
        /// Nullable, so an absent level travels as a presence byte rather than as a reserved level
        /// number.
        /// </summary>
        public int? qti_level ;
        public string qti_item_kind ;

        public PQuestTargetInfo () {
        }

        /// <summary>
        /// Factory that fills every field in one call. It assigns the list and action references as
        /// given, so the new instance shares them with the caller.
        /// </summary>
        public static PQuestTargetInfo Create (string qti_name, string qti_icon, int qti_count, List<PCost> qti_buy_finish, PAction qti_action, string qti_kind, int? qti_level, string qti_item_kind) {
            return new PQuestTargetInfo {  qti_name = qti_name, qti_icon = qti_icon, qti_count = qti_count, qti_buy_finish = qti_buy_finish, qti_action = qti_action, qti_kind = qti_kind, qti_level = qti_level, qti_item_kind = qti_item_kind };
        }

        /// <summary>
        /// The order here is the wire format: name, icon, count, cost list, optional action, kind,
        /// optional level, optional item kind. Read must consume fields in this same order.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write(qti_name);
            buf.writer.Write(qti_icon);
            buf.writer.Write(qti_count);
            // A null list is written as count 0, so Read returns an empty list rather than null.
            // The wire does not distinguish the two.
            if (qti_buy_finish == null) {
                buf.writer.Write((short)0);
            } else {
                // The count goes out as a 16-bit value that Read takes as unsigned, so up to 65535
                // items round-trip. For example, 40000 is written as short -25536 and read back as
                // 40000. A larger list keeps only the low 16 bits of its count while every item is
                // still written.
                buf.writer.Write((short)qti_buy_finish.Count);
                for (var i = 0; i < qti_buy_finish.Count; i++) {
                    qti_buy_finish[i].Write(buf);
                }
            }
            // Presence byte: 1 followed by the action's own bytes, or 0 with nothing after it.
            if (qti_action != null) {
                buf.writer.Write((byte)1);
                qti_action.Write(buf);
            } else {
                buf.writer.Write((byte)0);
            }
            buf.writer.Write(qti_kind);
            // Level is a flag plus a 4-byte int. Level 5 becomes byte 1 followed by int32 5; null
            // becomes the single byte 0.
            if (qti_level.HasValue) {
                buf.writer.Write((byte)1);
                buf.writer.Write(qti_level.Value);
            } else {
                buf.writer.Write((byte)0);
            }
            // Item kind uses the same presence byte, so null is encoded as the single byte 0 and
            // comes back as null.
            if (qti_item_kind != null) {
                buf.writer.Write((byte)1);
                buf.writer.Write(qti_item_kind);
            } else {
                buf.writer.Write((byte)0);
            }
        }
        /// <summary>
        /// Mirrors Write field for field. If the stream ends early, the BinaryReader read calls
        /// raise EndOfStreamException.
        /// </summary>
        public static PQuestTargetInfo Read (BinaryReader buf) {
            var ret = new PQuestTargetInfo();
            ret.qti_name = buf.ReadString();
            ret.qti_icon = buf.ReadString();
            ret.qti_count = buf.ReadInt32();
            var qti_buy_finish_count = buf.ReadUInt16();
            // Capacity is set from the count up front, then each item is read in turn by
            // PCost.Read.
            ret.qti_buy_finish = new List<PCost>(qti_buy_finish_count);
            for (int qti_buy_finish_index = 0; qti_buy_finish_index < qti_buy_finish_count; qti_buy_finish_index++) {
                ret.qti_buy_finish.Add(PCost.Read(buf));
            }
            // Any byte other than 1 counts as absent. A 2 here is read as no action, and reading
            // continues with the kind string.
            if (buf.ReadByte() == 1) {
                ret.qti_action = PAction.Read(buf);
            } else {
                ret.qti_action = null;
            }
            ret.qti_kind = buf.ReadString();
            if (buf.ReadByte() == 1) {
                ret.qti_level = buf.ReadInt32();
            } else {
                ret.qti_level = null;
            }
            if (buf.ReadByte() == 1) {
                ret.qti_item_kind = buf.ReadString();
            } else {
                ret.qti_item_kind = null;
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// One-byte tag with no payload, naming an item category from the RIT_ constants.
    /// </summary>
    public class PRareItemType : proto.IRequestPacket {
        public const uint RIT_CRAFT = 0u;
        public const uint RIT_MILK = 1u;
        public const uint RIT_WOOD = 2u;
        public const uint RIT_STONE = 3u;
        public const uint RIT_COLLECTION = 4u;
        public const uint RIT_ANOTHER = 5u;
        public const uint RIT_FISH = 6u;
        /// <summary>
        /// Holds one of the RIT_ values. Only the low 8 bits survive Write, so 256 would be read
        /// back as 0 (RIT_CRAFT).
        /// </summary>
        public uint variance;

        public PRareItemType () {
        }

        public static PRareItemType Create (uint variance) {
            return new PRareItemType {  variance = variance };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
        }
        /// <summary>
        /// The byte is not checked against the RIT_ range, so values 7 to 255 are accepted as read.
        /// </summary>
        public static PRareItemType Read (BinaryReader buf) {
            var ret = new PRareItemType();
            ret.variance = buf.ReadByte();
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Rare item record. Price and type are required nested records; the selling-order list may be
    /// null.
    /// </summary>
    public class PRareItemsInfo : proto.IRequestPacket {
        public string ri_kind ;
        public PCost ri_price ;
        public int ri_count ;
        public List<PCost> ri_price_selling_order ;
        public PRareItemType ri_type ;

        public PRareItemsInfo () {
        }

        public static PRareItemsInfo Create (string ri_kind, PCost ri_price, int ri_count, List<PCost> ri_price_selling_order, PRareItemType ri_type) {
            return new PRareItemsInfo {  ri_kind = ri_kind, ri_price = ri_price, ri_count = ri_count, ri_price_selling_order = ri_price_selling_order, ri_type = ri_type };
        }

        /// <summary>
        /// ri_price and ri_type write themselves through their own Write calls, so neither may be
        /// null here. The selling-order list, by contrast, falls back to a zero count when null.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write(ri_kind);
            ri_price.Write(buf);
            buf.writer.Write(ri_count);
            if (ri_price_selling_order == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)ri_price_selling_order.Count);
                for (var i = 0; i < ri_price_selling_order.Count; i++) {
                    ri_price_selling_order[i].Write(buf);
                }
            }
            ri_type.Write(buf);
        }
        /// <summary>
        /// Mirror of Write: kind, price, count, selling-order list, then type.
        /// </summary>
        public static PRareItemsInfo Read (BinaryReader buf) {
            var ret = new PRareItemsInfo();
            ret.ri_kind = buf.ReadString();
            ret.ri_price = PCost.Read(buf);
            ret.ri_count = buf.ReadInt32();
            var ri_price_selling_order_count = buf.ReadUInt16();
            ret.ri_price_selling_order = new List<PCost>(ri_price_selling_order_count);
            for (int ri_price_selling_order_index = 0; ri_price_selling_order_index < ri_price_selling_order_count; ri_price_selling_order_index++) {
                ret.ri_price_selling_order.Add(PCost.Read(buf));
            }
            ret.ri_type = PRareItemType.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Settings record that mixes widths: an int, two doubles, three double lists, narrow unsigned
    /// fields, a gift list and a closing price.
    /// </summary>
    public class PReferencesInfo : proto.IRequestPacket {
        public int stardust_limit ;
        public double board_order_cooldown ;
        public double stardust_cooldown ;
        public List<double> k_gold_coin ;
        public List<double> k_gold_stardust ;
        public List<double> k_gold_speedup ;
        /// <summary>
        /// A uint in memory but only 2 bytes on the wire. Values above 65535 keep their low 16
        /// bits, so 70000 comes back as 4464.
        /// </summary>
        public uint stardust_show_cooldown ;
        /// <summary>
        /// Sent as one byte, so only 0 to 255 survive. 300 would come back as 44; the same applies
        /// to friend_actions_amount.
        /// </summary>
        public uint friend_visits_amount ;
        public uint friend_actions_amount ;
        public List<PGift> gift ;
        /// <summary>
        /// Both gift limits are one byte each, written back to back after the gift list.
        /// </summary>
        public uint gift_limits_0 ;
        public uint gift_limits_1 ;
        public PCost gift_buy_price ;

        public PReferencesInfo () {
        }

        public static PReferencesInfo Create (int stardust_limit, double board_order_cooldown, double stardust_cooldown, List<double> k_gold_coin, List<double> k_gold_stardust, List<double> k_gold_speedup, uint stardust_show_cooldown, uint friend_visits_amount, uint friend_actions_amount, List<PGift> gift, uint gift_limits_0, uint gift_limits_1, PCost gift_buy_price) {
            return new PReferencesInfo {  stardust_limit = stardust_limit, board_order_cooldown = board_order_cooldown, stardust_cooldown = stardust_cooldown, k_gold_coin = k_gold_coin, k_gold_stardust = k_gold_stardust, k_gold_speedup = k_gold_speedup, stardust_show_cooldown = stardust_show_cooldown, friend_visits_amount = friend_visits_amount, friend_actions_amount = friend_actions_amount, gift = gift, gift_limits_0 = gift_limits_0, gift_limits_1 = gift_limits_1, gift_buy_price = gift_buy_price };
        }

        /// <summary>
        /// Every write here fixes a byte position. Moving or dropping one shifts all later fields
        /// unless Read changes in step.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write(stardust_limit);
            buf.writer.Write(board_order_cooldown);
            buf.writer.Write(stardust_cooldown);
            // Each coefficient list is a 16-bit count followed by 8-byte doubles, so a list of 3
            // takes 2 + 24 = 26 bytes.
            if (k_gold_coin == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)k_gold_coin.Count);
                for (var i = 0; i < k_gold_coin.Count; i++) {
                    buf.writer.Write(k_gold_coin[i]);
                }
            }
            if (k_gold_stardust == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)k_gold_stardust.Count);
                for (var i = 0; i < k_gold_stardust.Count; i++) {
                    buf.writer.Write(k_gold_stardust[i]);
                }
            }
            if (k_gold_speedup == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)k_gold_speedup.Count);
                for (var i = 0; i < k_gold_speedup.Count; i++) {
                    buf.writer.Write(k_gold_speedup[i]);
                }
            }
            // These narrowing casts drop high bits silently rather than throwing.
            buf.writer.Write((ushort)stardust_show_cooldown);
            buf.writer.Write((byte)friend_visits_amount);
            buf.writer.Write((byte)friend_actions_amount);
            if (gift == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)gift.Count);
                for (var i = 0; i < gift.Count; i++) {
                    gift[i].Write(buf);
                }
            }
            buf.writer.Write((byte)gift_limits_0);
            buf.writer.Write((byte)gift_limits_1);
            // Calls Write directly on the price, so gift_buy_price must be set before serializing.
            gift_buy_price.Write(buf);
        }
        /// <summary>
        /// Reads in Write's order. The narrow fields are read as unsigned, so they widen back to
        /// uint without sign extension.
        /// </summary>
        public static PReferencesInfo Read (BinaryReader buf) {
            var ret = new PReferencesInfo();
            ret.stardust_limit = buf.ReadInt32();
            ret.board_order_cooldown = buf.ReadDouble();
            ret.stardust_cooldown = buf.ReadDouble();
            var k_gold_coin_count = buf.ReadUInt16();
            ret.k_gold_coin = new List<double>(k_gold_coin_count);
            for (int k_gold_coin_index = 0; k_gold_coin_index < k_gold_coin_count; k_gold_coin_index++) {
                ret.k_gold_coin.Add(buf.ReadDouble());
            }
            var k_gold_stardust_count = buf.ReadUInt16();
            ret.k_gold_stardust = new List<double>(k_gold_stardust_count);
            for (int k_gold_stardust_index = 0; k_gold_stardust_index < k_gold_stardust_count; k_gold_stardust_index++) {
                ret.k_gold_stardust.Add(buf.ReadDouble());
            }
            var k_gold_speedup_count = buf.ReadUInt16();
            ret.k_gold_speedup = new List<double>(k_gold_speedup_count);
            for (int k_gold_speedup_index = 0; k_gold_speedup_index < k_gold_speedup_count; k_gold_speedup_index++) {
                ret.k_gold_speedup.Add(buf.ReadDouble());
            }
            // ReadUInt16 pairs with the ushort written above and yields 0 to 65535.
            ret.stardust_show_cooldown = buf.ReadUInt16();
            ret.friend_visits_amount = buf.ReadByte();
            ret.friend_actions_amount = buf.ReadByte();
            var gift_count = buf.ReadUInt16();
            ret.gift = new List<PGift>(gift_count);
            for (int gift_index = 0; gift_index < gift_count; gift_index++) {
                ret.gift.Add(PGift.Read(buf));
            }
            ret.gift_limits_0 = buf.ReadByte();
            ret.gift_limits_1 = buf.ReadByte();
            ret.gift_buy_price = PCost.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Tagged union: a one-byte variance decides how the object value is encoded.
    /// </summary>
    public class PRequirements : proto.IRequestPacket {
        public const uint R_LEVEL = 0u;
        public const uint R_EXP = 1u;
        public const uint R_BUILDING = 2u;
        public const uint R_QUEST_OWNER_LEVEL = 3u;
        public uint variance;
        /// <summary>
        /// A boxed int for R_LEVEL and R_EXP; a str_i tuple for R_BUILDING and R_QUEST_OWNER_LEVEL.
        /// Its runtime type must match the variance.
        /// </summary>
        public object value;

        public PRequirements () {
        }

        public static PRequirements Create (uint variance, object value) {
            return new PRequirements {  variance = variance, value = value };
        }

        /// <summary>
        /// The tag byte is written before the switch, so an unknown variance throws only after that
        /// byte is already in the buffer.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
            case R_LEVEL:
                // Unboxing requires a boxed int exactly. A boxed long or short in value raises
                // InvalidCastException.
                buf.writer.Write((int)value);
                break;
            case R_EXP:
                buf.writer.Write((int)value);
                break;
            // The as cast gives null for any value that is not a str_i, and the Write call that
            // follows then fails on it.
            case R_BUILDING:
                (value as proto.tuples.str_i).Write(buf);
                break;
            case R_QUEST_OWNER_LEVEL:
                (value as proto.tuples.str_i).Write(buf);
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// Reads the tag, then the payload that tag selects. A tag outside 0 to 3 throws before any
        /// payload is read.
        /// </summary>
        public static PRequirements Read (BinaryReader buf) {
            var ret = new PRequirements();
            ret.variance = buf.ReadByte();
            switch (ret.variance) {
            case R_LEVEL:
                ret.value = buf.ReadInt32();
                break;
            case R_EXP:
                ret.value = buf.ReadInt32();
                break;
            case R_BUILDING:
                ret.value = proto.tuples.str_i.Read(buf);
                break;
            case R_QUEST_OWNER_LEVEL:
                ret.value = proto.tuples.str_i.Read(buf);
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Pairs a building object with its event, written object first and then the event, with no tag
    /// or length between them.
    /// </summary>
    public class PResConstructionBuilding : proto.IRequestPacket {
        public PObj rcb_building ;
        public PUmEvent rcb_um_event ;

        public PResConstructionBuilding () {
        }

        public static PResConstructionBuilding Create (PObj rcb_building, PUmEvent rcb_um_event) {
            return new PResConstructionBuilding {  rcb_building = rcb_building, rcb_um_event = rcb_um_event };
        }

        /// <summary>
        /// Both members write themselves, so both must be non-null.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            rcb_building.Write(buf);
            rcb_um_event.Write(buf);
        }
        /// <summary>
        /// The event read here comes back with null next and prev, since PUmEvent.Read does not set
        /// them.
        /// </summary>
        public static PResConstructionBuilding Read (BinaryReader buf) {
            var ret = new PResConstructionBuilding();
            ret.rcb_building = PObj.Read(buf);
            ret.rcb_um_event = PUmEvent.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Same layout as PResConstructionBuilding: the object's bytes, then the event record.
    /// </summary>
    public class PResCraft : proto.IRequestPacket {
        public PObj rc_building ;
        public PUmEvent rc_um_event ;

        public PResCraft () {
        }

        public static PResCraft Create (PObj rc_building, PUmEvent rc_um_event) {
            return new PResCraft {  rc_building = rc_building, rc_um_event = rc_um_event };
        }

        public void Write (BinaryBuffer buf) {
            rc_building.Write(buf);
            rc_um_event.Write(buf);
        }
        public static PResCraft Read (BinaryReader buf) {
            var ret = new PResCraft();
            ret.rc_building = PObj.Read(buf);
            ret.rc_um_event = PUmEvent.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Same two-part layout: the animal object followed by its event.
    /// </summary>
    public class PResFeedAnimal : proto.IRequestPacket {
        public PObj rfa_animal ;
        public PUmEvent rfa_um_event ;

        public PResFeedAnimal () {
        }

        public static PResFeedAnimal Create (PObj rfa_animal, PUmEvent rfa_um_event) {
            return new PResFeedAnimal {  rfa_animal = rfa_animal, rfa_um_event = rfa_um_event };
        }

        public void Write (BinaryBuffer buf) {
            rfa_animal.Write(buf);
            rfa_um_event.Write(buf);
        }
        public static PResFeedAnimal Read (BinaryReader buf) {
            var ret = new PResFeedAnimal();
            ret.rfa_animal = PObj.Read(buf);
            ret.rfa_um_event = PUmEvent.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Same two-part layout: the seedbed object followed by its event.
    /// </summary>
    public class PResPlantSeedbed : proto.IRequestPacket {
        public PObj rpsb_seedbed ;
        public PUmEvent rpsb_um_event ;

        public PResPlantSeedbed () {
        }

        public static PResPlantSeedbed Create (PObj rpsb_seedbed, PUmEvent rpsb_um_event) {
            return new PResPlantSeedbed {  rpsb_seedbed = rpsb_seedbed, rpsb_um_event = rpsb_um_event };
        }

        public void Write (BinaryBuffer buf) {
            rpsb_seedbed.Write(buf);
            rpsb_um_event.Write(buf);
        }
        public static PResPlantSeedbed Read (BinaryReader buf) {
            var ret = new PResPlantSeedbed();
            ret.rpsb_seedbed = PObj.Read(buf);
            ret.rpsb_um_event = PUmEvent.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Union whose READ_OPEN_GIFT case carries a cost list and whose READ case carries nothing.
    /// </summary>
    public class PResReadNews : proto.IRequestPacket {
        public const uint READ_OPEN_GIFT = 0u;
        public const uint READ = 1u;
        public uint variance;
        public object value;

        public PResReadNews () {
        }

        public static PResReadNews Create (uint variance, object value) {
            return new PResReadNews {  variance = variance, value = value };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
            case READ_OPEN_GIFT:
                // Any value that is not a List<PCost>, null included, is sent as count 0, so Read
                // yields an empty list for it.
                if (value is List<PCost>) {
                    buf.writer.Write((short)((value as List<PCost>).Count));
                    for (var i = 0; i < (value as List<PCost>).Count; i++) {
                        (value as List<PCost>)[i].Write(buf);
                    }
                } else {
                    buf.writer.Write((short)0);
                }
                break;
            // READ writes only the tag byte.
            case READ:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// For READ, value stays null. For READ_OPEN_GIFT, value is always a List&lt;PCost&gt;,
        /// possibly empty.
        /// </summary>
        public static PResReadNews Read (BinaryReader buf) {
            var ret = new PResReadNews();
            ret.variance = buf.ReadByte();
            switch (ret.variance) {
            case READ_OPEN_GIFT:
                var value_count = buf.ReadUInt16();
                ret.value = new List<PCost>(value_count);
                for (int value_index = 0; value_index < value_count; value_index++) {
                    (ret.value as List<PCost>).Add(PCost.Read(buf));
                }
                break;
            case READ:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Same union shape as PResReadNews: an object list for the grow case, nothing for RES.
    /// </summary>
    public class PResUseFeritilizer : proto.IRequestPacket {
        public const uint GARBAGE_GROW = 0u;
        /// <summary>
        /// Alias of GARBAGE_GROW with the same value 0, so it is encoded and decoded through the
        /// GARBAGE_GROW case.
        /// </summary>
        public const uint RES_USE_FERTILIZER_GROW = GARBAGE_GROW;
        public const uint RES = 1u;
        public uint variance;
        public object value;

        public PResUseFeritilizer () {
        }

        public static PResUseFeritilizer Create (uint variance, object value) {
            return new PResUseFeritilizer {  variance = variance, value = value };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
            case GARBAGE_GROW:
                // A value that is not a List<PObj> goes out as count 0.
                if (value is List<PObj>) {
                    buf.writer.Write((short)((value as List<PObj>).Count));
                    for (var i = 0; i < (value as List<PObj>).Count; i++) {
                        (value as List<PObj>)[i].Write(buf);
                    }
                } else {
                    buf.writer.Write((short)0);
                }
                break;
            case RES:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// Tag 0 puts a List&lt;PObj&gt; in value, tag 1 leaves value null, and any other tag
        /// throws.
        /// </summary>
        public static PResUseFeritilizer Read (BinaryReader buf) {
            var ret = new PResUseFeritilizer();
            ret.variance = buf.ReadByte();
            switch (ret.variance) {
            case GARBAGE_GROW:
                var value_count = buf.ReadUInt16();
                ret.value = new List<PObj>(value_count);
                for (int value_index = 0; value_index < value_count; value_index++) {
                    (ret.value as List<PObj>).Add(PObj.Read(buf));
                }
                break;
            case RES:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Reservation record. Its type is a plain byte field rather than a union, and no payload
    /// depends on it.
    /// </summary>
    public class PReserve : proto.IRequestPacket {
        public const uint RESERVE_TYPE_R_TRARE_ITEMS = 0u;
        public const uint RESERVE_TYPE_R_TFRUITS = 1u;
        public const uint RESERVE_TYPE_R_TANIMALS = 2u;
        /// <summary>
        /// Meant to hold a RESERVE_TYPE_ constant, but it is written as one byte and never checked,
        /// so any value from 0 to 255 passes both ways.
        /// </summary>
        public uint reserve_type_variance;
        public string reserve_kind ;
        public int reserve_count ;

        public PReserve () {
        }

        public static PReserve Create (uint reserve_type_variance, string reserve_kind, int reserve_count) {
            return new PReserve {  reserve_type_variance = reserve_type_variance, reserve_kind = reserve_kind, reserve_count = reserve_count };
        }

        /// <summary>
        /// Layout: type byte, kind string, then the 4-byte count.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)reserve_type_variance);
            buf.writer.Write(reserve_kind);
            buf.writer.Write(reserve_count);
        }
        public static PReserve Read (BinaryReader buf) {
            var ret = new PReserve();
            ret.reserve_type_variance = buf.ReadByte();
            ret.reserve_kind = buf.ReadString();
            ret.reserve_count = buf.ReadInt32();
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// A leading int followed by two byte arrays, each framed with its own int length.
    /// </summary>
    public class PSaveT : proto.IRequestPacket {
        /// <summary>
        /// Written ahead of the arrays and not computed from them here; it is carried exactly as
        /// given.
        /// </summary>
        public int st_length ;
        public byte[] st_user ;
        public byte[] st_um ;

        public PSaveT () {
        }

        public static PSaveT Create (int st_length, byte[] st_user, byte[] st_um) {
            return new PSaveT {  st_length = st_length, st_user = st_user, st_um = st_um };
        }

        /// <summary>
        /// Each array is framed as a 4-byte length plus its raw bytes, so a 10-byte st_user takes
        /// 14 bytes. Both arrays must be non-null because their Length is read.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write(st_length);
            buf.writer.Write(st_user.Length);
            buf.writer.Write(st_user);
            buf.writer.Write(st_um.Length);
            buf.writer.Write(st_um);
        }
        public static PSaveT Read (BinaryReader buf) {
            var ret = new PSaveT();
            ret.st_length = buf.ReadInt32();
            // The inner ReadInt32 runs first to supply the count. ReadBytes returns a shorter
            // array if the stream ends early and throws on a negative count.
            ret.st_user = buf.ReadBytes(buf.ReadInt32());
            ret.st_um = buf.ReadBytes(buf.ReadInt32());
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Wraps a single seedbed state; its bytes are exactly those of PSeedbedState.
    /// </summary>
    public class PSeedbed : proto.IRequestPacket {
        public PSeedbedState sb_state ;

        public PSeedbed () {
        }

        public static PSeedbed Create (PSeedbedState sb_state) {
            return new PSeedbed {  sb_state = sb_state };
        }

        public void Write (BinaryBuffer buf) {
            sb_state.Write(buf);
        }
        public static PSeedbed Read (BinaryReader buf) {
            var ret = new PSeedbed();
            ret.sb_state = PSeedbedState.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Seedbed catalog entry: kind, two int sizes, a list of int pairs, a cost list, a flag and an
    /// order value.
    /// </summary>
    public class PSeedbedInfo : proto.IRequestPacket {
        public string sb_kind ;
        public int sb_size_0 ;
        public int sb_size_1 ;
        public List<proto.tuples.i_i> sb_level_unlock ;
        public List<PCost> sb_price ;
        public bool sb_can_buy ;
        public int sb_order ;

        public PSeedbedInfo () {
        }

        public static PSeedbedInfo Create (string sb_kind, int sb_size_0, int sb_size_1, List<proto.tuples.i_i> sb_level_unlock, List<PCost> sb_price, bool sb_can_buy, int sb_order) {
            return new PSeedbedInfo {  sb_kind = sb_kind, sb_size_0 = sb_size_0, sb_size_1 = sb_size_1, sb_level_unlock = sb_level_unlock, sb_price = sb_price, sb_can_buy = sb_can_buy, sb_order = sb_order };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write(sb_kind);
            buf.writer.Write(sb_size_0);
            buf.writer.Write(sb_size_1);
            if (sb_level_unlock == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)sb_level_unlock.Count);
                for (var i = 0; i < sb_level_unlock.Count; i++) {
                    sb_level_unlock[i].Write(buf);
                }
            }
            if (sb_price == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)sb_price.Count);
                for (var i = 0; i < sb_price.Count; i++) {
                    sb_price[i].Write(buf);
                }
            }
            buf.writer.Write(sb_can_buy);
            buf.writer.Write(sb_order);
        }
        public static PSeedbedInfo Read (BinaryReader buf) {
            var ret = new PSeedbedInfo();
            ret.sb_kind = buf.ReadString();
            ret.sb_size_0 = buf.ReadInt32();
            ret.sb_size_1 = buf.ReadInt32();
            // The two lists follow each other, each with its own 16-bit count. A list that was
            // null when written comes back empty.
            var sb_level_unlock_count = buf.ReadUInt16();
            ret.sb_level_unlock = new List<proto.tuples.i_i>(sb_level_unlock_count);
            for (int sb_level_unlock_index = 0; sb_level_unlock_index < sb_level_unlock_count; sb_level_unlock_index++) {
                ret.sb_level_unlock.Add(proto.tuples.i_i.Read(buf));
            }
            var sb_price_count = buf.ReadUInt16();
            ret.sb_price = new List<PCost>(sb_price_count);
            for (int sb_price_index = 0; sb_price_index < sb_price_count; sb_price_index++) {
                ret.sb_price.Add(PCost.Read(buf));
            }
            // ReadBoolean treats any nonzero byte as true.
            ret.sb_can_buy = buf.ReadBoolean();
            ret.sb_order = buf.ReadInt32();
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Union describing a seedbed's growth state.
    /// </summary>
    public class PSeedbedState : proto.IRequestPacket {
        public const uint FREE = 0u;
        public const uint GROWN = 1u;
        public const uint FULLY_GROWN = 2u;
        public uint variance;
        /// <summary>
        /// Null for FREE, a str_time tuple for GROWN, and a string for FULLY_GROWN.
        /// </summary>
        public object value;

        public PSeedbedState () {
        }

        public static PSeedbedState Create (uint variance, object value) {
            return new PSeedbedState {  variance = variance, value = value };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
            case FREE:
                break;
            // A value of any other type becomes null through the as cast, and the Write call on it
            // then fails.
            case GROWN:
                (value as proto.tuples.str_time).Write(buf);
                break;
            case FULLY_GROWN:
                buf.writer.Write(value as string);
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// FREE reads no payload and leaves value null.
        /// </summary>
        public static PSeedbedState Read (BinaryReader buf) {
            var ret = new PSeedbedState();
            ret.variance = buf.ReadByte();
            switch (ret.variance) {
            case FREE:
                break;
            case GROWN:
                ret.value = proto.tuples.str_time.Read(buf);
                break;
            case FULLY_GROWN:
                ret.value = buf.ReadString();
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Speed-up request: an object id plus an optional cost.
    /// </summary>
    public class PSpeedUp : proto.IRequestPacket {
        public uint su_obj_id ;
        public PCost su_cost ;

        public PSpeedUp () {
        }

        /// <summary>
        /// Cost defaults to null, which Write sends as the single absent byte 0.
        /// </summary>
        public static PSpeedUp Create (uint su_obj_id, PCost su_cost = null) {
            return new PSpeedUp {  su_obj_id = su_obj_id, su_cost = su_cost };
        }

        public void Write (BinaryBuffer buf) {
            // The id goes out through the int overload, which writes the same four bytes.
            // ReadUInt32 therefore restores ids above int.MaxValue: 4000000000 is written as
            // -294967296 and read back unchanged.
            buf.writer.Write((int)su_obj_id);
            if (su_cost != null) {
                buf.writer.Write((byte)1);
                su_cost.Write(buf);
            } else {
                buf.writer.Write((byte)0);
            }
        }
        public static PSpeedUp Read (BinaryReader buf) {
            var ret = new PSpeedUp();
            ret.su_obj_id = buf.ReadUInt32();
            if (buf.ReadByte() == 1) {
                ret.su_cost = PCost.Read(buf);
            } else {
                ret.su_cost = null;
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Union: POS carries a position, SPEC carries nothing.
    /// </summary>
    public class PUfSpec : proto.IRequestPacket {
        public const uint POS = 0u;
        public const uint SPEC = 1u;
        public uint variance;
        public object value;

        public PUfSpec () {
        }

        public static PUfSpec Create (uint variance, object value) {
            return new PUfSpec {  variance = variance, value = value };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
            switch (variance) {
            // A value that is not a PPos becomes null through the as cast and then fails at its
            // Write call.
            case POS:
                (value as PPos).Write(buf);
                break;
            case SPEC:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
        }
        /// <summary>
        /// SPEC leaves value null on read.
        /// </summary>
        public static PUfSpec Read (BinaryReader buf) {
            var ret = new PUfSpec();
            ret.variance = buf.ReadByte();
            switch (ret.variance) {
            case POS:
                ret.value = PPos.Read(buf);
                break;
            case SPEC:
                break;
            default:
                throw new System.Exception("Packet incorrect");
            }
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Timed event tied to an object id. Only time, id and kind go on the wire.
    /// </summary>
    public class PUmEvent : proto.IRequestPacket {
        public double time ;
        public int object_id ;
        public PUmEventKind log ;
        /// <summary>
        /// next and prev are not written by Write, nor set by Read or Create, so every deserialized
        /// or created event starts unlinked.
        /// </summary>
        public PUmEvent next ;
        public PUmEvent prev ;

        public PUmEvent () {
        }

        public static PUmEvent Create (double time, int object_id, PUmEventKind log) {
            return new PUmEvent {  time = time, object_id = object_id, log = log };
        }

        /// <summary>
        /// Layout: 8-byte time, 4-byte object id, one-byte kind, 13 bytes per event in all. log
        /// must not be null.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            buf.writer.Write(time);
            buf.writer.Write(object_id);
            log.Write(buf);
        }
        public static PUmEvent Read (BinaryReader buf) {
            var ret = new PUmEvent();
            ret.time = buf.ReadDouble();
            ret.object_id = buf.ReadInt32();
            ret.log = PUmEventKind.Read(buf);
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// One-byte event kind with no payload.
    /// </summary>
    public class PUmEventKind : proto.IRequestPacket {
        public const uint FINISH_BUILDING = 0u;
        public const uint GROWN_PLANT = 1u;
        public const uint FINISH_EATING_ANIMAL = 2u;
        public const uint FINISH_CRAFT = 3u;
        public uint variance;

        public PUmEventKind () {
        }

        public static PUmEventKind Create (uint variance) {
            return new PUmEventKind {  variance = variance };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write((byte)variance);
        }
        /// <summary>
        /// The byte is kept as read, with no check against the four constants.
        /// </summary>
        public static PUmEventKind Read (BinaryReader buf) {
            var ret = new PUmEventKind();
            ret.variance = buf.ReadByte();
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Map record: three lists followed by a double.
    /// </summary>
    public class PUmap : proto.IRequestPacket {
        public List<PObj> objects ;
        public List<PUmEvent> events ;
        public List<int> expansions ;
        public double nearest_garbage_grow_time ;

        public PUmap () {
        }

        public static PUmap Create (List<PObj> objects, List<PUmEvent> events, List<int> expansions, double nearest_garbage_grow_time) {
            return new PUmap {  objects = objects, events = events, expansions = expansions, nearest_garbage_grow_time = nearest_garbage_grow_time };
        }

        /// <summary>
        /// Objects, events, expansions, then the grow time, in that fixed order. Each list has its
        /// own 16-bit count, and a null list comes back from Read as an empty one.
        /// </summary>
        public void Write (BinaryBuffer buf) {
            if (objects == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)objects.Count);
                for (var i = 0; i < objects.Count; i++) {
                    objects[i].Write(buf);
                }
            }
            if (events == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)events.Count);
                for (var i = 0; i < events.Count; i++) {
                    events[i].Write(buf);
                }
            }
            if (expansions == null) {
                buf.writer.Write((short)0);
            } else {
                buf.writer.Write((short)expansions.Count);
                for (var i = 0; i < expansions.Count; i++) {
                    // Expansions are 4-byte ints, so a list of 2 takes 2 + 8 = 10 bytes.
                    buf.writer.Write(expansions[i]);
                }
            }
            buf.writer.Write(nearest_garbage_grow_time);
        }
        /// <summary>
        /// Events read here carry null next and prev links, as PUmEvent.Read leaves them.
        /// </summary>
        public static PUmap Read (BinaryReader buf) {
            var ret = new PUmap();
            var objects_count = buf.ReadUInt16();
            ret.objects = new List<PObj>(objects_count);
            for (int objects_index = 0; objects_index < objects_count; objects_index++) {
                ret.objects.Add(PObj.Read(buf));
            }
            var events_count = buf.ReadUInt16();
            ret.events = new List<PUmEvent>(events_count);
            for (int events_index = 0; events_index < events_count; events_index++) {
                ret.events.Add(PUmEvent.Read(buf));
            }
            var expansions_count = buf.ReadUInt16();
            ret.expansions = new List<int>(expansions_count);
            for (int expansions_index = 0; expansions_index < expansions_count; expansions_index++) {
                ret.expansions.Add(buf.ReadInt32());
            }
            ret.nearest_garbage_grow_time = buf.ReadDouble();
            return ret;
        }
    }
}

namespace proto.model {
    /// <summary>
    /// Kind string plus an optional PUfSpec.
    /// </summary>
    public class PUseFeritilizer : proto.IRequestPacket {
        public string uf_kind ;
        public PUfSpec uf_spec ;

        public PUseFeritilizer () {
        }

        public static PUseFeritilizer Create (string uf_kind, PUfSpec uf_spec) {
            return new PUseFeritilizer {  uf_kind = uf_kind, uf_spec = uf_spec };
        }

        public void Write (BinaryBuffer buf) {
            buf.writer.Write(uf_kind);
            // Presence byte 1 followed by the union's own tag and payload, or 0 alone. A POS spec
            // therefore sends 1, then tag 0, then the position bytes.
            if (uf_spec != null) {
                buf.writer.Write((byte)1);
                uf_spec.Write(buf);
            } else {
                buf.writer.Write((byte)0);
            }
        }
        public static PUseFeritilizer Read (BinaryReader buf) {
            var ret = new PUseFeritilizer();
            ret.uf_kind = buf.ReadString();
            // Any byte other than 1 means no spec, and uf_spec stays null.
            if (buf.ReadByte() == 1) {
                ret.uf_spec = PUfSpec.Read(buf);
            } else {
                ret.uf_spec = null;
            }
            return ret;
        }
    }
}
