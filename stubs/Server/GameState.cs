// Stands in for the game server's logic: one player's state, read and answered with the game's proto classes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using proto;
using proto.model;
using proto.tuples;
using proto.game.family_0005.packet_0005_02;
using Action = proto.game.family_0010.packet_0010_01.PAction;
using ResAction = proto.game.family_0010.packet_0010_02.PResAction;
using Cheat = proto.game.family_0001.PAction;
using CheatRes = proto.game.family_0001.PActionRes;
using GiftAction = proto.game.family_0030.packet_0030_01.PAction;
using GiftRes = proto.game.family_0030.packet_0030_02.PResAction;
using QuestAction = proto.model.PAction;

namespace GameServer
{
	public class ServerError : Exception
	{
		public ServerError(string message) : base(message) { }
	}

	public class GameState
	{
		readonly string dataPath;
		readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
		readonly List<PUserEvent> events = new List<PUserEvent>();
		readonly HashSet<string> doneQuests = new HashSet<string>();
		readonly Random random = new Random(1);
		GameData data;
		int nextId;
		uint nextGiftId = 1;
		double timeShift;

		public PDict dict { get { return data.dict; } }
		public PUser user { get { return data.user; } }
		public PUmap map { get { return data.map; } }
		public double now { get { return DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() / 1000.0 + timeShift; } }

		public GameState(string dataPath)
		{
			this.dataPath = dataPath;
			reset();
		}

		/// <summary>
		/// Seeds the player from gamedata.json; a new user gets its "new_user" and "new_map" instead.
		/// </summary>
		void reset(bool newUser = false)
		{
			data = GameData.load(dataPath);
			if (newUser) {
				data.user = data.new_user;
				data.map = data.new_map;
			}
			user.stardust_last_time = now;
			doneQuests.Clear();
			events.Clear();
			var all = map.objects.Concat(dict.map_expansions_inactive.SelectMany(e => e.iex_objs));
			nextId = all.Select(o => o.obj_id).DefaultIfEmpty(0).Max() + 1;
		}

		/// <summary>
		/// A client older than minClientVersion (its "cv") is sent to the store before anything else.
		/// </summary>
		public int minClientVersion;
		public readonly List<string> crashReports = new List<string>();

		public byte[] handle(string path, string sid, byte[] body, string clientVersion = null)
		{
			if (path == "/crash") {
				string report = System.Text.Encoding.UTF8.GetString(body);
				crashReports.Add(report);
				Console.WriteLine("server: crash report " + report.Replace("\n", " "));
				return new byte[0];
			}
			if (clientVersion != null && int.Parse(clientVersion) < minClientVersion) {
				var old = packet(0, 0);
				old.writer.Write((byte)proto.game.family_0000.Packet_0000_00.OLD_CLIENT);
				return bytes(old);
			}
			var reader = new proto.BinaryReader(new MemoryStream(body));
			int queued = events.Count;
			try {
				uint family = reader.ReadUInt16();
				uint subfamily = reader.ReadByte();
				Console.WriteLine("server: <- " + family + "/" + subfamily + " " + path);
				if (path == "/auth")
					return bytes(auth(family, subfamily, reader));
				if (path != "/game")
					throw new ServerError("unknown path " + path);
				if (sid == null || !sessions.ContainsKey(sid))
					throw new ServerError("unknown sid");
				ordersCooled();
				var reply = bytes(game(family, subfamily, reader));
				if (events.Count == 0 || (family == 5 && subfamily == 3))
					return reply;
				var trailing = packet(16, 0);
				trailing.writer.Write((ushort)events.Count);
				events.ForEach(e => e.Write(trailing));
				events.Clear();
				return reply.Concat(bytes(trailing)).ToArray();
			} catch (Exception e) {
				events.RemoveRange(queued, events.Count - queued);
				Console.WriteLine("server: error " + e.Message);
				var error = packet(0, 0);
				error.writer.Write((byte)(e is ServerError ? 1 : 0));
				if (e is ServerError)
					error.writer.Write(e.Message);
				return bytes(error);
			}
		}

		static BinaryBuffer packet(uint family, uint subfamily)
		{
			return new BinaryBuffer { family = family, subfamily = subfamily };
		}

		static byte[] bytes(BinaryBuffer buf)
		{
			return PrincePacketToBytesConverter.instance.convert(buf);
		}

		BinaryBuffer ack()
		{
			return packet(0, 1);
		}

		BinaryBuffer auth(uint family, uint subfamily, proto.BinaryReader r)
		{
			if (family == 32 && subfamily == 1) {
				var request = PMobileAuth.Read(r);
				var reply = packet(32, 2);
				if (request.social != null && string.IsNullOrEmpty(request.social.field_1)) {
					proto.game.family_0020.PAuthRes.Create(proto.game.family_0020.PAuthRes.UNAUTHORIZED, null).Write(reply);
					return reply;
				}
				string sid = Guid.NewGuid().ToString("N");
				sessions[sid] = request.social != null ? request.social.field_0 : request.device_id;
				proto.game.family_0020.PAuthRes.Create(proto.game.family_0020.PAuthRes.OK, sid).Write(reply);
				return reply;
			}
			if (family == 32 && subfamily == 5) {
				var request = PMergeAccount.Read(r);
				var reply = packet(32, 6);
				PMergeUser other;
				if (data.accounts.TryGetValue(request.social_0, out other) && request.user_id == null) {
					PMergerAnswer.Create(PMergerAnswer.SELECT, other).Write(reply);
					return reply;
				}
				if (other != null && request.user_id == other.mu_base.id) {
					user.ubase = other.mu_base;
					user.coin = (int)other.mu_coin;
					user.gold = (int)other.mu_gold;
				}
				data.accounts.Remove(request.social_0);
				PMergerAnswer.Create(PMergerAnswer.OK, null).Write(reply);
				return reply;
			}
			throw new ServerError("not an auth request " + family + "/" + subfamily);
		}

		BinaryBuffer game(uint family, uint subfamily, proto.BinaryReader r)
		{
			switch (family * 256 + subfamily) {
				case 5 * 256 + 1: return gameData(r.ReadBoolean());
				case 5 * 256 + 3: user.stage = r.ReadString(); return ack();
				case 5 * 256 + 4: return friends(Enumerable.Range(0, r.ReadUInt16()).Select(i => r.ReadString()).ToList());
				case 5 * 256 + 6: PPushToken.Read(r); return ack();
				case 16 * 256 + 1: return action(Action.Read(r));
				case 16 * 256 + 3: stardustFall(); return ack();
				case 16 * 256 + 4: return grownGarbage();
				case 1 * 256 + 1: return cheat(Cheat.Read(r));
				case 32 * 256 + 3: return payment(PMobilePayment.Read(r));
				case 48 * 256 + 1: return gift(GiftAction.Read(r));
				case 80 * 256 + 1: return visit(r.ReadString());
				case 80 * 256 + 3: return friendAction(r.ReadString(), PFriendAction.Read(r));
			}
			throw new ServerError("unknown request " + family + "/" + subfamily);
		}

		BinaryBuffer gameData(bool withDict)
		{
			foreach (var o in map.objects)
				normalize(o);
			events.Clear();
			var reply = packet(5, 2);
			reply.writer.Write((byte)(withDict ? 1 : 0));
			if (withDict)
				dict.Write(reply);
			user.Write(reply);
			map.Write(reply);
			reply.writer.Write(now);
			user.ubase.last_visit_ts = now;
			return reply;
		}

		BinaryBuffer friends(List<string> socialIds)
		{
			var reply = packet(5, 5);
			var known = data.friends.Where(f => socialIds.Contains(f.info.fr_social_id)).ToList();
			reply.writer.Write((ushort)known.Count);
			known.ForEach(f => f.info.Write(reply));
			friend(data.big_friend).user.Write(reply);
			return reply;
		}

		FriendData friend(string id)
		{
			var found = data.friends.Find(f => f.user.id == id);
			if (found == null)
				throw new ServerError("unknown friend " + id);
			return found;
		}

		str_ub friendActions(string id)
		{
			var done = user.friend_actions_today.Find(a => a.field_0 == id);
			if (done == null) {
				done = str_ub.Create(id, 0);
				user.friend_actions_today.Add(done);
			}
			return done;
		}

		BinaryBuffer visit(string id)
		{
			var f = friend(id);
			var reply = packet(80, 2);
			f.user.Write(reply);
			f.map.Write(reply);
			reply.writer.Write(false);
			reply.writer.Write((ushort)0);
			reply.writer.Write((byte)Math.Max(0, (int)dict.references_info.friend_actions_amount - (int)friendActions(id).field_1));
			reply.writer.Write(now);
			return reply;
		}

		BinaryBuffer friendAction(string id, PFriendAction request)
		{
			var f = friend(id);
			var target = f.map.objects.Find(o => o.obj_id == Convert.ToInt32(request.value));
			if (target == null)
				throw new ServerError("unknown object " + request.value + " of friend " + id);
			var done = friendActions(id);
			if (done.field_1 >= dict.references_info.friend_actions_amount)
				throw new ServerError("no friend actions left");
			done.field_1++;
			var goodies = new List<PCost>();
			if (request.variance == PFriendAction.FR_DEC_RESOURCE_GARBAGE)
				goodies.Add(info(dict.garbages_info, g => g.ga_kind == target.obj_kind, target.obj_kind).ga_reward);
			give(goodies);
			give(new List<PCost> { PCost.Create(PCost.STARDUST, 1) });
			var reply = packet(80, 4);
			writeList(reply, goodies);
			return reply;
		}

		BinaryBuffer payment(PMobilePayment request)
		{
			var reply = packet(32, 4);
			reply.writer.Write((byte)proto.game.family_0020.Packet_0020_04.RECEPT_NOT_VALID);
			reply.writer.Write(request.transaction_id);
			return reply;
		}

		BinaryBuffer gift(GiftAction request)
		{
			var reply = packet(48, 2);
			if (request.variance == GiftAction.SEND_GIFT) {
				user.gifts_today_sent_0.Add((string)request.value);
				user.gifts_today_sent_1++;
				GiftRes.Create(GiftRes.RES_SEND_GIFT, null).Write(reply);
				return reply;
			}
			var received = user.gifts.Find(g => g.gift_id == Convert.ToUInt32(request.value));
			if (received == null)
				throw new ServerError("unknown gift " + request.value);
			user.gifts.Remove(received);
			var goodies = dict.references_info.gift.Where(g => g.variance == PGift.COST).Select(g => (PCost)g.value).ToList();
			give(goodies);
			GiftRes.Create(GiftRes.RES_ACCEPT_GIFT, goodies).Write(reply);
			return reply;
		}

		BinaryBuffer cheat(Cheat request)
		{
			object value = null;
			switch (request.variance) {
				case Cheat.ADD_GOODIES: give(new List<PCost> { (PCost)request.value }); break;
				case Cheat.RESET_USER: reset(true); break;
				case Cheat.GENERATE_GARBAGE: for (int i = 0; i < (int)request.value; i++) growGarbage(PGarbageType.TREE, null); break;
				case Cheat.TO_FUTURE: timeShift += (int)request.value; break;
				case Cheat.GET_SAVE:
					var u = new BinaryBuffer();
					user.Write(u);
					var m = new BinaryBuffer();
					map.Write(m);
					value = PSaveT.Create(u.bytes.Length + m.bytes.Length, u.bytes, m.bytes);
					break;
				case Cheat.UPLOAD_SAVE:
					var save = (PSaveT)request.value;
					data.user = PUser.Read(new proto.BinaryReader(new MemoryStream(save.st_user)));
					data.map = PUmap.Read(new proto.BinaryReader(new MemoryStream(save.st_um)));
					break;
				case Cheat.FINISH_QUEST: finishTargets(quest((string)request.value)); break;
				case Cheat.RESET_FRIEND_ACTIONS: user.friend_actions_today.Clear(); break;
				case Cheat.PUSH: value = request.value; break;
				case Cheat.RESET_GIFTS_LIMITS: user.gifts_today_sent_0.Clear(); user.gifts_today_sent_1 = 0; break;
				case Cheat.ADD_GIFT:
					var gift = PUserGift.Create(nextGiftId++, data.big_friend, now);
					user.gifts.Add(gift);
					events.Add(PUserEvent.Create(PUserEvent.GIFT, gift));
					break;
			}
			var reply = packet(1, 2);
			CheatRes.Create(request.variance, value).Write(reply);
			return reply;
		}

		BinaryBuffer action(Action request)
		{
			object result = null;
			var goodies = new List<PCost>();
			PObj o;
			switch (request.variance) {
				case Action.NEW_BUILDING: {
					var nb = (PNewBuilding)request.value;
					var bi = info(dict.buildings_info, b => b.bl_kind == nb.nb_kind, nb.nb_kind);
					bool crafter = dict.crafts_info.Exists(c => c.cr_building == bi.bl_kind || c.cr_building == bi.bl_analog);
					result = buy(nb.nb_pos, nb.nb_kind, bi.bl_price, PObjSpec.OS_BUILDING, PBuilding.Create(1, PBuildingState.Create(PBuildingState.RUINS, null),
						PBuildingSpec.Create(crafter ? PBuildingSpec.CRAFT : PBuildingSpec.SIMPLE, null), null));
					progress(QuestAction.AC_BUY_BUILDING, nb.nb_kind);
					break;
				}
				case Action.CONSTRUCTION_BUILDING: {
					o = find(request.value);
					var b = spec<PBuilding>(o);
					if (b.b_state.variance != PBuildingState.RUINS)
						throw new ServerError("building " + o.obj_id + " is not in ruins");
					var bi = buildingInfo(o);
					charge(bi.bl_start_price);
					double end = now + bi.bl_build_time;
					b.b_state = PBuildingState.Create(PBuildingState.IN_PROGRESS, now);
					result = new PResConstructionBuilding { rcb_building = o, rcb_um_event = setEvent(o, end, PUmEventKind.FINISH_BUILDING) };
					break;
				}
				case Action.COMPLETE_CONSTRUCTION_BUILDING: {
					o = find(request.value);
					var b = spec<PBuilding>(o);
					var bi = buildingInfo(o);
					normalize(o);
					if (b.b_state.variance != PBuildingState.NEED_FINISH && !(b.b_state.variance == PBuildingState.RUINS && bi.bl_build_time <= 0))
						throw new ServerError("building " + o.obj_id + " is not finished");
					b.b_state = PBuildingState.Create(PBuildingState.FINISHED, null);
					give(bi.bl_finish_reward);
					result = o;
					progress(QuestAction.AC_FINISH_BUILDING, o.obj_kind);
					break;
				}
				case Action.NEW_ANIMAL: {
					var na = (PNewAnimal)request.value;
					var ai = info(dict.animals_info, a => a.ai_kind == na.na_kind, na.na_kind);
					result = buy(na.na_pos, na.na_kind, ai.ai_price, PObjSpec.OS_ANIMAL, PAnimal.Create(PAnimalState.Create(PAnimalState.HUNGRY, null), null));
					progress(QuestAction.AC_BUY_ANIMAL, na.na_kind);
					break;
				}
				case Action.MOVE: {
					var move = (PMove)request.value;
					o = find(move.m_id);
					bool moved = map.expansions.Contains(move.m_pos.field_2);
					if (moved)
						o.obj_pos = move.m_pos;
					result = moved;
					break;
				}
				case Action.BUY_RARE_ITEM:
				case Action.BUY_FRUITS: {
					var buy = (PBuyRareItem)request.value;
					int amount = buy.ri_buy_type.variance == PBuyRareItemType.CNT ? (int)buy.ri_buy_type.value : 1;
					bool rare = request.variance == Action.BUY_RARE_ITEM;
					var price = rare ? info(dict.rare_items_info, i => i.ri_kind == buy.ri_kind, buy.ri_kind).ri_price
						: info(dict.fruits_info, i => i.fr_kind == buy.ri_kind, buy.ri_kind).fr_price;
					charge(new List<PCost> { times(price, amount) });
					give(new List<PCost> { reserve(rare ? PReserve.RESERVE_TYPE_R_TRARE_ITEMS : PReserve.RESERVE_TYPE_R_TFRUITS, buy.ri_kind, amount) });
					break;
				}
				case Action.NEW_SEEDBED: {
					var ns = (PNewSeedbed)request.value;
					var si = info(dict.seedbeds_info, s => s.sb_kind == ns.nsb_kind, ns.nsb_kind);
					result = buy(ns.nsb_pos, ns.nsb_kind, si.sb_price, PObjSpec.OS_SEEDBED, new PSeedbed { sb_state = PSeedbedState.Create(PSeedbedState.FREE, null) });
					progress(QuestAction.AC_BUY_SEEDBED, ns.nsb_kind);
					countStage("b_seedbed_bought");
					break;
				}
				case Action.PLANTED_IN_SEEDBED: {
					var ps = (PPlantSeedbed)request.value;
					o = find(ps.ps_id);
					var s = spec<PSeedbed>(o);
					if (s.sb_state.variance != PSeedbedState.FREE)
						throw new ServerError("seedbed " + o.obj_id + " is not free");
					var pi = info(dict.plants_info, p => p.pl_kind == ps.ps_kind, ps.ps_kind);
					double end = now + pi.pl_grow_time;
					s.sb_state = PSeedbedState.Create(PSeedbedState.GROWN, str_time.Create(pi.pl_kind, now));
					result = new PResPlantSeedbed { rpsb_seedbed = o, rpsb_um_event = setEvent(o, end, PUmEventKind.GROWN_PLANT) };
					progress(QuestAction.AC_PLANT_PLANT, pi.pl_kind);
					countStage("b_wheat_planted");
					break;
				}
				case Action.HARVEST_SEEDBED: {
					o = find(request.value);
					var s = spec<PSeedbed>(o);
					normalize(o);
					if (s.sb_state.variance != PSeedbedState.FULLY_GROWN)
						throw new ServerError("seedbed " + o.obj_id + " is not ripe");
					string plant = (string)s.sb_state.value;
					give(new List<PCost> { info(dict.plants_info, p => p.pl_kind == plant, plant).pl_harvest });
					s.sb_state = PSeedbedState.Create(PSeedbedState.FREE, null);
					result = o;
					progress(QuestAction.AC_HARVEST_PLANT, plant);
					countStage("b_wheat_harvested");
					break;
				}
				case Action.FEED_ANIMAL: {
					o = find(request.value);
					var a = spec<PAnimal>(o);
					if (a.a_state.variance != PAnimalState.HUNGRY)
						throw new ServerError("animal " + o.obj_id + " is not hungry");
					var ai = info(dict.animals_info, i => i.ai_kind == o.obj_kind, o.obj_kind);
					charge(new List<PCost> { ai.ai_food });
					double end = now + ai.ai_food_time;
					a.a_state = PAnimalState.Create(PAnimalState.EATING, now);
					result = new PResFeedAnimal { rfa_animal = o, rfa_um_event = setEvent(o, end, PUmEventKind.FINISH_EATING_ANIMAL) };
					progress(QuestAction.AC_FEED_ANIMAL, o.obj_kind);
					break;
				}
				case Action.EATING_REWARD_ANIMAL: {
					o = find(request.value);
					var a = spec<PAnimal>(o);
					normalize(o);
					if (a.a_state.variance != PAnimalState.WELL_FED)
						throw new ServerError("animal " + o.obj_id + " is not fed");
					var reward = info(dict.animals_info, i => i.ai_kind == o.obj_kind, o.obj_kind).ai_food_reward;
					give(reward);
					a.a_state = PAnimalState.Create(PAnimalState.HUNGRY, null);
					result = o;
					progress(QuestAction.AC_EATING_REWARD_ANIMAL, o.obj_kind);
					foreach (var got in reward.Where(c => c.variance == PCost.RESERVES))
						progress(QuestAction.AC_GET_RARE, ((PReserve)got.value).reserve_kind);
					break;
				}
				case Action.CONVERSION_RESOURCES: {
					var conversion = (PConversionResources)request.value;
					charge(new List<PCost> { conversion.cr_from });
					give(new List<PCost> { conversion.cr_to });
					break;
				}
				case Action.SPEED_UP_CONSTRUCTION_BUILDING:
				case Action.GROWN_PLANT_SPEED_UP:
				case Action.ANIMAL_FEEDING_SPEED_UP:
				case Action.CRAFT_SPEED_UP: {
					var speedup = (PSpeedUp)request.value;
					o = find(speedup.su_obj_id);
					var e = map.events.Find(ev => ev.object_id == o.obj_id);
					if (e == null)
						throw new ServerError("object " + o.obj_id + " has nothing to speed up");
					charge(new List<PCost> { speedup.su_cost ?? PCost.Create(PCost.GOLD, Math.Max(0, (int)Math.Round((e.time - now) / 85 / Math.Pow((e.time - now) / 75, 0.35)))) });
					setTime(o, now);
					normalize(o);
					result = o;
					break;
				}
				case Action.BOARD_ORDER_EXECUTE: {
					var order = boardOrder((string)request.value);
					if (order.bo_cooldown + dict.references_info.board_order_cooldown > now)
						throw new ServerError("order " + order.bo_reserve.reserve_kind + " is cooling down");
					charge(new List<PCost> { reserve(order.bo_reserve.reserve_type_variance, order.bo_reserve.reserve_kind, order.bo_reserve.reserve_count) });
					goodies.AddRange(sellPrice(order.bo_reserve).Where(c => order.bo_reward_stardust || c.variance != PCost.STARDUST).Select(c => times(c, order.bo_reserve.reserve_count)));
					result = replaceOrder(order);
					progress(QuestAction.AC_FINISH_ORDER, order.bo_reserve.reserve_kind);
					break;
				}
				case Action.SELL_RESERVE: {
					var sold = (PReserve)request.value;
					charge(new List<PCost> { reserve(sold.reserve_type_variance, sold.reserve_kind, sold.reserve_count) });
					break;
				}
				case Action.CRAFT: {
					var craft = (PCraft)request.value;
					o = find(craft.cr_building_id);
					var b = spec<PBuilding>(o);
					if (b.b_spec.variance != PBuildingSpec.CRAFT || b.b_spec.value != null)
						throw new ServerError("building " + o.obj_id + " cannot craft now");
					var ci = craftInfo(o, craft.cr_kind);
					charge(ci.cr_ingredients);
					double end = now + ci.cr_time;
					b.b_spec = PBuildingSpec.Create(PBuildingSpec.CRAFT, PBuildingCraft.Create(craft.cr_kind, now));
					result = new PResCraft { rc_building = o, rc_um_event = setEvent(o, end, PUmEventKind.FINISH_CRAFT) };
					break;
				}
				case Action.CRAFT_TAKE_RESULT: {
					o = find(request.value);
					var b = spec<PBuilding>(o);
					var crafting = b.b_spec.value as PBuildingCraft;
					if (crafting == null || map.events.Exists(ev => ev.object_id == o.obj_id && ev.time > now + 1))
						throw new ServerError("building " + o.obj_id + " has no finished craft");
					var ci = craftInfo(o, crafting.kind);
					give(ci.cr_result);
					b.b_spec = PBuildingSpec.Create(PBuildingSpec.CRAFT, null);
					map.events.RemoveAll(ev => ev.object_id == o.obj_id);
					result = o;
					foreach (var made in ci.cr_result.Where(c => c.variance == PCost.RESERVES))
						progress(QuestAction.AC_MAKE_RARE, ((PReserve)made.value).reserve_kind);
					break;
				}
				case Action.DEC_RESOURCE_GARBAGE: {
					o = find(request.value);
					var g = spec<PGarbage>(o);
					var gi = info(dict.garbages_info, i => i.ga_kind == o.obj_kind, o.obj_kind);
					charge(new List<PCost> { PCost.Create(PCost.STARDUST, 1) });
					// The tutorial's thorn over the prince's house drops nothing itself: its wood comes only with the reply.
					if (o.obj_kind == "ga_thorn_ruins")
						goodies.Add(gi.ga_reward);
					else
						give(new List<PCost> { gi.ga_reward });
					g.ga_resource--;
					progress(QuestAction.AC_DEC_RESOURCE_GARBAGE, o.obj_kind);
					if (o.obj_kind == "ga_thorn_ruins")
						countStage("b_thorn_ruins_cut");
					if (g.ga_resource > 0) {
						result = o;
						break;
					}
					map.objects.Remove(o);
					// The thorns over the prince's house and over the pond hide a building, placed when they are cleared: the house in ruins, the pond finished.
					string hidden = o.obj_kind == "ga_thorn_ruins" ? "bl_prince_house" : o.obj_kind == "ga_thorn_pond" ? "bl_pond" : null;
					if (hidden != null) {
						bool crafter = dict.crafts_info.Exists(c => c.cr_building == hidden);
						var house = PObj.Create(nextId++, o.obj_pos, hidden, PObjSpec.Create(PObjSpec.OS_BUILDING,
							PBuilding.Create(1, PBuildingState.Create(hidden == "bl_prince_house" ? PBuildingState.RUINS : PBuildingState.FINISHED, null), PBuildingSpec.Create(crafter ? PBuildingSpec.CRAFT : PBuildingSpec.SIMPLE, null), null)));
						map.objects.Add(house);
						events.Add(PUserEvent.Create(PUserEvent.NEW_OBJ, house));
					}
					break;
				}
				case Action.UNLOCK_EXPANSION: {
					int index = Convert.ToInt32(request.value);
					var ei = info(dict.expansions_info, e => e.ex_id == index, "expansion " + index);
					if (map.expansions.Contains(index))
						throw new ServerError("expansion " + index + " is already open");
					charge(ei.ex_unlock_price);
					map.expansions.Add(index);
					var inactive = dict.map_expansions_inactive.Find(e => e.iex_id == index);
					var opened = inactive == null ? new List<PObj>() : inactive.iex_objs.Select(i => PObj.Create(nextId++, i.obj_pos, i.obj_kind, i.obj_spec)).ToList();
					map.objects.AddRange(opened);
					events.Add(PUserEvent.Create(PUserEvent.UNLOCK_EXPANSION, i_a_PObj_a.Create(index, opened)));
					result = opened;
					progress(QuestAction.AC_UNLOCK_EXPANSION, "");
					break;
				}
				case Action.UPGRADE_BUILDING: {
					o = find(request.value);
					var b = spec<PBuilding>(o);
					var upgrade = info(dict.buildings_upgrade_info, u => u.bui_kind == o.obj_kind && u.bui_level == b.b_level + 1, o.obj_kind + " level " + (b.b_level + 1));
					charge(upgrade.bui_price);
					b.b_level++;
					result = o;
					progress(QuestAction.AC_UPGRADE_WAREHOUSE, o.obj_kind);
					break;
				}
				case Action.BOARD_ORDER_SKIP:
					result = replaceOrder(boardOrder((string)request.value));
					break;
				case Action.BOARD_ORDER_COOLDOWN_SPEED_UP: {
					var speedup = (proto.game.family_0010.packet_0010_01.str_oPCost)request.value;
					var order = boardOrder(speedup.field_0);
					// The client sends no cost: the rest of the cooldown is paid in gold as the client counts it (Time.ToGold).
					double rest = order.bo_cooldown.GetValueOrDefault(now) + dict.references_info.board_order_cooldown - now;
					charge(new List<PCost> { speedup.field_1 ?? PCost.Create(PCost.GOLD, (int)Math.Round(Math.Max(0, rest) / 85 / Math.Pow(Math.Max(rest, 1) / 75, 0.35))) });
					order.bo_cooldown = null;
					break;
				}
				case Action.COLLECTION_REWARD: {
					string kind = (string)request.value;
					var ci = info(dict.collections_info, c => c.cl_kind == kind, kind);
					charge(ci.cl_elements.Select(e => PCost.Create(PCost.COLLECTION_ELEMENT, str_i.Create(e, 1))).ToList());
					goodies.AddRange(ci.cl_reward);
					progress(QuestAction.AC_RECIEVE_COLLECTION_REWARD, kind);
					break;
				}
				case Action.OPEN_BOOSTER: result = new List<PCost>(); break;
				case Action.QUEST_REWARD: {
					finishQuest(quest((string)request.value), goodies);
					break;
				}
				case Action.QUEST_EXECUTE: {
					var q = quest((string)request.value);
					var qi = questInfo(q.qname);
					charge(q.qtargets.Select((t, i) => t.variance == PQuestTarget.QTOPEN ? qi.qi_targets[i].qti_buy_finish : new List<PCost>()).SelectMany(c => c).ToList());
					// A forced completion is rewarded at once: the client shows the reward and sends no QUEST_REWARD after it.
					finishQuest(q, goodies);
					break;
				}
				case Action.QUEST_STORY:
					user.stories.Remove((string)request.value);
					break;
				case Action.RARE_ITEM_MAP: {
					var pos = (PPos)request.value;
					o = map.objects.Find(i => i.obj_spec.variance == PObjSpec.OS_RARE_ITEM && samePos(i.obj_pos, pos));
					if (o == null)
						throw new ServerError("no rare item at " + pos.field_0 + "," + pos.field_1);
					// The game collects a fake rare (the tutorial's rose and wand) from the map only; it never reaches the warehouse.
					map.objects.Remove(o);
					break;
				}
				case Action.NEW_DECOR: {
					var nd = (PNewDecor)request.value;
					var di = info(dict.decors_info, d => d.dc_kind == nd.ndc_kind, nd.ndc_kind);
					result = buy(nd.ndc_pos, nd.ndc_kind, new List<PCost> { di.dc_price }, PObjSpec.OS_DECOR, PDecor.Create(null));
					progress(QuestAction.AC_BUY_DECOR, nd.ndc_kind);
					break;
				}
				case Action.COLLECT_STARDUST:
					foreach (var id in (List<PObjId>)request.value) {
						var field = stardustField(find(id.value));
						int? amount = field == null ? null : (int?)field.GetValue(find(id.value).obj_spec.value);
						if (amount == null)
							continue;
						goodies.Add(PCost.Create(PCost.STARDUST, amount.Value));
						progress(QuestAction.AC_GET_DUST, "");
						field.SetValue(find(id.value).obj_spec.value, null);
					}
					break;
				case Action.USE_FERTILIZER: {
					var use = (PUseFeritilizer)request.value;
					var fi = info(dict.fertilizers_info, f => f.fr_kind == use.uf_kind, use.uf_kind);
					charge(new List<PCost> { fi.fr_price });
					var grown = new List<PObj>();
					var near = use.uf_spec.value as PPos;
					for (int i = 0; i < Convert.ToInt32(fi.fr_action.value); i++) {
						var g = growGarbage(fi.fr_action.variance, near);
						if (g != null)
							grown.Add(g);
					}
					result = PResUseFeritilizer.Create(PResUseFeritilizer.GARBAGE_GROW, grown);
					break;
				}
				case Action.SELL_DECOR: {
					o = find(request.value);
					spec<PDecor>(o);
					goodies.Add(info(dict.decors_info, d => d.dc_kind == o.obj_kind, o.obj_kind).dc_sell_price);
					map.objects.Remove(o);
					break;
				}
				case Action.PICK_HARVEST_SEEDBED:
				case Action.PICK_HARVEST_GARBAGE:
					result = new List<proto.game.family_0010.packet_0010_02.uint_PPickedRes>();
					break;
				case Action.READ_NEWS: {
					var read = (str_bool)request.value;
					user.news_read.Add(PNewsRead.Create(read.field_0, read.field_1));
					result = PResReadNews.Create(PResReadNews.READ, null);
					break;
				}
			}
			give(goodies);
			var reply = packet(16, 2);
			ResAction.Create(request.variance, result).Write(reply);
			writeList(reply, goodies);
			return reply;
		}

		static void writeList(BinaryBuffer buf, List<PCost> list)
		{
			buf.writer.Write((ushort)list.Count);
			list.ForEach(c => c.Write(buf));
		}

		static T info<T>(List<T> list, Predicate<T> match, string kind)
		{
			var found = list.Find(match);
			if (found == null)
				throw new ServerError("unknown kind " + kind);
			return found;
		}

		PObj find(object id)
		{
			int objId = Convert.ToInt32(id);
			var found = map.objects.Find(o => o.obj_id == objId);
			if (found == null)
				throw new ServerError("unknown object " + objId);
			return found;
		}

		static T spec<T>(PObj o) where T : class
		{
			var s = o.obj_spec.value as T;
			if (s == null)
				throw new ServerError("object " + o.obj_id + " is not a " + typeof(T).Name);
			return s;
		}

		PBuildingInfo buildingInfo(PObj o)
		{
			return info(dict.buildings_info, b => b.bl_kind == o.obj_kind, o.obj_kind);
		}

		PCraftInfo craftInfo(PObj o, string kind)
		{
			var bi = buildingInfo(o);
			return info(dict.crafts_info, c => (c.cr_kind == kind || c.cr_result.Exists(r => r.value is PReserve && ((PReserve)r.value).reserve_kind == kind))
				&& (c.cr_building == bi.bl_kind || c.cr_building == bi.bl_analog), kind + " in " + o.obj_kind);
		}

		PObj buy(PPos pos, string kind, List<PCost> price, uint variance, object spec)
		{
			if (!map.expansions.Contains(pos.field_2))
				throw new ServerError("location " + pos.field_2 + " is locked");
			charge(price);
			var o = PObj.Create(nextId++, pos, kind, PObjSpec.Create(variance, spec));
			map.objects.Add(o);
			return o;
		}

		PUmEvent setEvent(PObj o, double time, uint kind)
		{
			map.events.RemoveAll(e => e.object_id == o.obj_id);
			var e = PUmEvent.Create(time, o.obj_id, PUmEventKind.Create(kind));
			map.events.Add(e);
			return e;
		}

		/// <summary>
		/// Moves the end of the object's production to the time; the start times in its state move with it.
		/// </summary>
		void setTime(PObj o, double time)
		{
			var b = o.obj_spec.value as PBuilding;
			var a = o.obj_spec.value as PAnimal;
			var s = o.obj_spec.value as PSeedbed;
			double shift = time - map.events.Find(e => e.object_id == o.obj_id).time;
			if (b != null && b.b_state.variance == PBuildingState.IN_PROGRESS)
				b.b_state.value = (double)b.b_state.value + shift;
			if (b != null && b.b_spec.value is PBuildingCraft)
				((PBuildingCraft)b.b_spec.value).time += shift;
			if (a != null && a.a_state.variance == PAnimalState.EATING)
				a.a_state.value = (double)a.a_state.value + shift;
			if (s != null && s.sb_state.variance == PSeedbedState.GROWN)
				((str_time)s.sb_state.value).field_1 += shift;
			map.events.FindAll(e => e.object_id == o.obj_id).ForEach(e => e.time = time);
		}

		/// <summary>
		/// Turns a production whose time has come into its finished state and drops its timer event.
		/// </summary>
		void normalize(PObj o)
		{
			var e = map.events.Find(ev => ev.object_id == o.obj_id);
			if (e == null || e.time > now + 1)
				return;
			var b = o.obj_spec.value as PBuilding;
			var a = o.obj_spec.value as PAnimal;
			var s = o.obj_spec.value as PSeedbed;
			if (b != null && b.b_state.variance == PBuildingState.IN_PROGRESS)
				b.b_state = PBuildingState.Create(PBuildingState.NEED_FINISH, null);
			else if (a != null && a.a_state.variance == PAnimalState.EATING)
				a.a_state = PAnimalState.Create(PAnimalState.WELL_FED, null);
			else if (s != null && s.sb_state.variance == PSeedbedState.GROWN)
				s.sb_state = PSeedbedState.Create(PSeedbedState.FULLY_GROWN, ((str_time)s.sb_state.value).field_0);
			else
				return;
			map.events.Remove(e);
		}

		static bool samePos(PPos a, PPos b)
		{
			return a.field_0 == b.field_0 && a.field_1 == b.field_1 && a.field_2 == b.field_2;
		}

		static FieldInfo stardustField(PObj o)
		{
			return o.obj_spec.value == null ? null : o.obj_spec.value.GetType().GetFields().FirstOrDefault(f => f.Name.EndsWith("_stardust"));
		}

		void stardustFall()
		{
			var refs = dict.references_info;
			if (now < user.stardust_last_time + refs.stardust_cooldown)
				return;
			user.stardust_last_time = now;
			var fallen = new List<PObjId_i>();
			foreach (var o in map.objects) {
				var field = stardustField(o);
				if (fallen.Count >= refs.stardust_limit || field == null || field.GetValue(o.obj_spec.value) != null)
					continue;
				field.SetValue(o.obj_spec.value, 1);
				uint kind = o.obj_spec.variance == PObjSpec.OS_DECOR ? PObjId.O_ID_DECOR : o.obj_spec.variance;
				fallen.Add(PObjId_i.Create(PObjId.Create(kind, o.obj_id), 1));
			}
			if (fallen.Count > 0)
				events.Add(PUserEvent.Create(PUserEvent.STARDUST_OBJS, fallen));
		}

		BinaryBuffer grownGarbage()
		{
			var grown = new List<PObj>();
			if (now >= map.nearest_garbage_grow_time) {
				var g = growGarbage(PGarbageType.TREE, null);
				if (g != null)
					grown.Add(g);
				map.nearest_garbage_grow_time = now + data.garbage_grow_interval;
			}
			var reply = packet(16, 5);
			reply.writer.Write((ushort)grown.Count);
			grown.ForEach(o => o.Write(reply));
			reply.writer.Write(map.nearest_garbage_grow_time);
			return reply;
		}

		/// <summary>
		/// Places a new garbage of the type on free cells of an open location that the game's grid holds (it anchors an object
		/// at its cell plus its size and keeps the last row and column free), next to the position when one is given.
		/// </summary>
		PObj growGarbage(uint type, PPos near)
		{
			var gi = dict.garbages_info.Find(g => g.ga_type.variance == type);
			if (gi == null)
				return null;
			var free = new List<PPos>();
			var grown = objectSize(gi.ga_kind);
			foreach (int location in map.expansions)
				for (int x = 0; x + grown[0] < data.grid_size; x++)
					for (int y = 0; y + grown[1] < data.grid_size; y++)
						if ((near == null || (location == near.field_2 && Math.Abs(x - near.field_0) <= 2 && Math.Abs(y - near.field_1) <= 2)) && !occupied(x, y, grown, location))
							free.Add(PPos.Create(x, y, location));
			if (free.Count == 0)
				return null;
			var o = PObj.Create(nextId++, free[random.Next(free.Count)], gi.ga_kind,
				PObjSpec.Create(PObjSpec.OS_GARBAGE, PGarbage.Create(gi.ga_type, 3, 3, null)));
			map.objects.Add(o);
			return o;
		}

		bool occupied(int x, int y, int[] area, int location)
		{
			foreach (var o in map.objects) {
				var p = o.obj_pos;
				var size = objectSize(o.obj_kind);
				if (p.field_2 == location && x + area[0] > p.field_0 && x < p.field_0 + size[0] && y + area[1] > p.field_1 && y < p.field_1 + size[1])
					return true;
			}
			return false;
		}

		int[] objectSize(string kind)
		{
			var b = dict.buildings_info.Find(i => i.bl_kind == kind);
			if (b != null)
				return new[] { b.bl_size_0, b.bl_size_1 };
			var a = dict.animals_info.Find(i => i.ai_kind == kind);
			if (a != null)
				return new[] { a.ai_size_0, a.ai_size_1 };
			var g = dict.garbages_info.Find(i => i.ga_kind == kind);
			if (g != null)
				return new[] { g.ga_size_0, g.ga_size_1 };
			var d = dict.decors_info.Find(i => i.dc_kind == kind);
			if (d != null)
				return new[] { d.dc_size_0, d.dc_size_1 };
			return new[] { 1, 1 };
		}

		/// <summary>
		/// The tutorial stages that count actions ("b_wheat_planted2") are passed here: when the next stage counts this action, the user moves on to it.
		/// </summary>
		void countStage(string counted)
		{
			int next = dict.stages.IndexOf(user.stage) + 1;
			if (next == 0 || next >= dict.stages.Count || !dict.stages[next].StartsWith(counted))
				return;
			user.stage = dict.stages[next];
			events.Add(PUserEvent.Create(PUserEvent.STAGE, user.stage));
		}

		/// <summary>
		/// Orders whose cooldown has ended on the server's clock are ready again; the client gets the board anew.
		/// </summary>
		void ordersCooled()
		{
			var cooled = user.board_orders.Where(b => b.bo_cooldown + dict.references_info.board_order_cooldown <= now).ToList();
			if (cooled.Count == 0)
				return;
			cooled.ForEach(b => b.bo_cooldown = null);
			events.Add(PUserEvent.Create(PUserEvent.BOARD_ORDERS, user.board_orders));
		}

		PBoardOrder boardOrder(string kind)
		{
			var order = user.board_orders.Find(b => b.bo_reserve.reserve_kind == kind);
			if (order == null)
				throw new ServerError("no order for " + kind);
			return order;
		}

		List<PCost> sellPrice(PReserve r)
		{
			var fruit = dict.fruits_info.Find(f => f.fr_kind == r.reserve_kind);
			if (fruit != null)
				return fruit.fr_price_selling_order;
			var rare = dict.rare_items_info.Find(i => i.ri_kind == r.reserve_kind);
			return rare != null ? rare.ri_price_selling_order : new List<PCost>();
		}

		/// <summary>
		/// The next order asks for the next sellable kind that no other order asks for, in the same amount, after the cooldown.
		/// </summary>
		PBoardOrder replaceOrder(PBoardOrder old)
		{
			var kinds = dict.fruits_info.Where(f => f.fr_price_selling_order.Count > 0).Select(f => PReserve.Create(PReserve.RESERVE_TYPE_R_TFRUITS, f.fr_kind, 0))
				.Concat(dict.rare_items_info.Where(i => i.ri_price_selling_order.Count > 0).Select(i => PReserve.Create(PReserve.RESERVE_TYPE_R_TRARE_ITEMS, i.ri_kind, 0))).ToList();
			int start = kinds.FindIndex(k => k.reserve_kind == old.bo_reserve.reserve_kind);
			var next = old.bo_reserve;
			for (int i = 1; i <= kinds.Count; i++) {
				var candidate = kinds[(start + i) % kinds.Count];
				if (candidate.reserve_kind == old.bo_reserve.reserve_kind || !user.board_orders.Exists(b => b.bo_reserve.reserve_kind == candidate.reserve_kind)) {
					next = candidate;
					break;
				}
			}
			var order = PBoardOrder.Create(PReserve.Create(next.reserve_type_variance, next.reserve_kind, old.bo_reserve.reserve_count),
				old.bo_reward_stardust, now);
			user.board_orders[user.board_orders.IndexOf(old)] = order;
			return order;
		}

		PQuest quest(string name)
		{
			var q = user.quests.Find(i => i.qname == name);
			if (q == null)
				throw new ServerError("no open quest " + name);
			return q;
		}

		PQuestInfo questInfo(string name)
		{
			PQuestInfo qi;
			if (!dict.quests_info.TryGetValue(name, out qi))
				throw new ServerError("unknown quest " + name);
			return qi;
		}

		void finishTargets(PQuest q)
		{
			for (int i = 0; i < q.qtargets.Count; i++)
				q.qtargets[i] = PQuestTarget.Create(PQuestTarget.QTDONE, null);
			events.Add(PUserEvent.Create(PUserEvent.EDIT_QUEST, q));
		}

		/// <summary>
		/// Counts an action toward every open quest target that asks for it (an empty target kind takes any kind).
		/// </summary>
		void progress(uint action, string kind)
		{
			foreach (var q in user.quests) {
				var qi = questInfo(q.qname);
				bool changed = false;
				for (int i = 0; i < q.qtargets.Count && i < qi.qi_targets.Count; i++) {
					var target = qi.qi_targets[i];
					if (q.qtargets[i].variance != PQuestTarget.QTOPEN || target.qti_action.variance != action || (!string.IsNullOrEmpty(target.qti_kind) && target.qti_kind != kind))
						continue;
					int count = (int)q.qtargets[i].value + 1;
					q.qtargets[i] = count >= target.qti_count ? PQuestTarget.Create(PQuestTarget.QTDONE, null) : PQuestTarget.Create(PQuestTarget.QTOPEN, count);
					changed = true;
				}
				if (changed)
					events.Add(PUserEvent.Create(PUserEvent.EDIT_QUEST, q));
			}
		}

		static string chain(PQuestInfo qi)
		{
			if (qi.qi_global != null)
				return "global";
			if (qi.qi_achievement != null)
				return "achievement " + qi.qi_achievement.achv_kind;
			return "owner " + (qi.qi_owner == null ? "" : qi.qi_owner.qo_kind);
		}

		/// <summary>
		/// Gives the prize and owner points, and opens the next quest of the same chain (owner, achievement kind or global).
		/// </summary>
		void finishQuest(PQuest q, List<PCost> goodies)
		{
			var qi = questInfo(q.qname);
			user.quests.Remove(q);
			doneQuests.Add(q.qname);
			events.Add(PUserEvent.Create(PUserEvent.FINISH_QUEST, q.qname));
			goodies.AddRange(qi.qi_prize);
			if (qi.qi_owner != null)
				ownerPoints(qi.qi_owner.qo_kind, qi.qi_owner.qo_points);
			var next = dict.quests_info.FirstOrDefault(e => !e.Value.qi_disabled && chain(e.Value) == chain(qi) && !doneQuests.Contains(e.Key) && !user.quests.Exists(i => i.qname == e.Key));
			if (next.Key == null)
				return;
			var started = PQuest.Create(next.Key, next.Value.qi_targets.Select(t => PQuestTarget.Create(PQuestTarget.QTOPEN, 0)).ToList());
			user.quests.Add(started);
			events.Add(PUserEvent.Create(PUserEvent.START_QUEST, started));
			if (!string.IsNullOrEmpty(next.Value.qi_story)) {
				user.stories.Add(next.Key);
				events.Add(PUserEvent.Create(PUserEvent.STORY, next.Key));
			}
		}

		void ownerPoints(string kind, int points)
		{
			var owner = user.quest_owners.Find(o => o.kind == kind);
			if (owner == null) {
				owner = PQuestOwner.Create(kind, 1, 0);
				user.quest_owners.Add(owner);
			}
			owner.exp += points;
			PQuestOwnerDict next;
			while ((next = dict.quest_owners_info.Find(o => o.qo_kind == kind && o.qo_level == owner.level + 1)) != null && owner.exp >= next.qo_experience) {
				owner.level++;
				events.Add(PUserEvent.Create(PUserEvent.QUEST_OWNER_LEVEL, str_i.Create(kind, owner.level)));
				give(next.qo_bonus);
			}
		}

		static PCost reserve(uint type, string kind, int count)
		{
			return PCost.Create(PCost.RESERVES, PReserve.Create(type, kind, count));
		}

		static PCost times(PCost c, int n)
		{
			if (c.variance == PCost.RESERVES) {
				var r = (PReserve)c.value;
				return reserve(r.reserve_type_variance, r.reserve_kind, r.reserve_count * n);
			}
			if (c.variance == PCost.COLLECTION_ELEMENT)
				return PCost.Create(c.variance, str_i.Create(((str_i)c.value).field_0, ((str_i)c.value).field_1 * n));
			return PCost.Create(c.variance, (int)c.value * n);
		}

		static int amount(PCost c)
		{
			if (c.variance == PCost.RESERVES)
				return ((PReserve)c.value).reserve_count;
			if (c.variance == PCost.COLLECTION_ELEMENT)
				return ((str_i)c.value).field_1;
			return (int)c.value;
		}

		int have(PCost c)
		{
			switch (c.variance) {
				case PCost.COIN: return user.coin;
				case PCost.GOLD: return user.gold;
				case PCost.STARDUST: return user.stardust;
				case PCost.EXP: return user.ubase.exp;
				case PCost.RESERVES: return warehouse((PReserve)c.value).reserve_count;
				case PCost.COLLECTION_ELEMENT: return element(((str_i)c.value).field_0).amount;
			}
			return 0;
		}

		PReserve warehouse(PReserve r)
		{
			var kept = user.warehouse.Find(w => w.reserve_kind == r.reserve_kind);
			if (kept == null) {
				kept = PReserve.Create(r.reserve_type_variance, r.reserve_kind, 0);
				user.warehouse.Add(kept);
			}
			return kept;
		}

		PCollectionElement element(string kind)
		{
			var ci = info(dict.collections_info, c => c.cl_elements.Contains(kind), kind);
			var collection = user.collections.Find(c => c.kind == ci.cl_kind);
			if (collection == null) {
				collection = PCollection.Create(ci.cl_kind, new List<PCollectionElement>());
				user.collections.Add(collection);
			}
			var e = collection.elements.Find(i => i.kind == kind);
			if (e == null) {
				e = PCollectionElement.Create(kind, 0);
				collection.elements.Add(e);
			}
			return e;
		}

		void charge(List<PCost> costs)
		{
			foreach (var c in costs)
				if (have(c) < amount(c))
					throw new ServerError("not enough " + (c.value is PReserve ? ((PReserve)c.value).reserve_kind : "of resource " + c.variance));
			foreach (var c in costs)
				add(c, -amount(c));
		}

		void give(List<PCost> goodies)
		{
			foreach (var c in goodies)
				add(c, amount(c));
		}

		void add(PCost c, int n)
		{
			switch (c.variance) {
				case PCost.COIN: user.coin += n; break;
				case PCost.GOLD: user.gold += n; break;
				case PCost.STARDUST: user.stardust += n; break;
				case PCost.RESERVES: {
					var kept = warehouse((PReserve)c.value);
					kept.reserve_count += n;
					if (kept.reserve_count <= 0)
						user.warehouse.Remove(kept);
					break;
				}
				case PCost.COLLECTION_ELEMENT: element(((str_i)c.value).field_0).amount += n; break;
				case PCost.EXP: experience(n); break;
			}
		}

		/// <summary>
		/// Levels up while the experience reaches the next level.
		/// </summary>
		void experience(int n)
		{
			user.ubase.exp += n;
			PPromotionInfo next;
			while ((next = dict.promotions_info.Find(p => p.pr_level == user.ubase.level + 1)) != null && user.ubase.exp >= next.pr_experience) {
				user.ubase.level++;
				events.Add(PUserEvent.Create(PUserEvent.LEVEL, user.ubase.level));
				give(next.pr_bonus);
				progress(QuestAction.AC_REACH_LEVEL, "");
			}
		}
	}
}
