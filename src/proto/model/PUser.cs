/*
 * Binary wire model of a user's full state. Write emits the fields in declared order and Read
 * consumes them in that same order, so the two must change together. Each list has a ushort count
 * before it; a null list is written as count 0 and comes back as an empty list, never null. Nested
 * models encode themselves through their own Write and Read.
 */
using System;
using System.Collections.Generic;
using proto.tuples;
using System.IO;

namespace proto.model
{
	public class PUser: IRequestPacket
	{
		/// <summary>
		/// Written first through PUserBase, so it must be non-null when writing.
		/// </summary>
		public PUserBase ubase;
		public int coin;
		public int gold;
		public int stardust;
		public string stage;
		public List<PReserve> warehouse;
		public List<int> umaps;
		public List<PBoardOrder> board_orders;
		public List<PQuest> quests;
		public List<PCollection> collections;
		public List<PQuestOwner> quest_owners;
		public List<string> stories;
		/// <summary>
		/// Sent as an eight-byte double between the stories and the friend action lists.
		/// </summary>
		public double stardust_last_time;
		public List<str_ub> friend_actions_today;
		public List<PUserGift> gifts;
		public List<string> gifts_today_sent_0;
		/// <summary>
		/// Sent as a single byte, so values above 255 keep only their low eight bits; for example,
		/// 300 reads back as 44.
		/// </summary>
		public uint gifts_today_sent_1;
		public List<PNewsRead> news_read;
		
		public PUser() {}
		
		
		/// <summary>
		/// Fields are taken by position and the lists are stored as given, without copies.
		/// </summary>
		public static PUser Create(PUserBase ubase, int coin, int gold, int stardust, string stage, List<PReserve> warehouse, List<int> umaps, List<PBoardOrder> board_orders, List<PQuest> quests, List<PCollection> collections, List<PQuestOwner> quest_owners, List<string> stories, double stardust_last_time, List<str_ub> friend_actions_today, List<PUserGift> gifts, List<string> gifts_today_sent_0, uint gifts_today_sent_1, List<PNewsRead> news_read)
		{
			return new PUser() {ubase=ubase, coin=coin, gold=gold, stardust=stardust, stage=stage, warehouse=warehouse, umaps=umaps, board_orders=board_orders, quests=quests, collections=collections, quest_owners=quest_owners, stories=stories, stardust_last_time=stardust_last_time, friend_actions_today=friend_actions_today, gifts=gifts, gifts_today_sent_0=gifts_today_sent_0, gifts_today_sent_1=gifts_today_sent_1, news_read=news_read};
		}
		
		public void Write(BinaryBuffer buf)
		{
			this.ubase.Write(buf);
			buf.writer.Write(coin);
			buf.writer.Write(gold);
			buf.writer.Write(stardust);
			// BinaryWriter puts a length prefix before each string and throws on a null string.
			buf.writer.Write(stage);
			if(warehouse == null){ buf.writer.Write((ushort)0);} else
			{
				// The count is cast to ushort, so a list of 65536 items would write count 0
				// followed by every item.
				buf.writer.Write((ushort)warehouse.Count);
				for(int __i=0; __i<warehouse.Count; ++__i)
				{
					warehouse[__i].Write(buf);
				}
			}
			if(umaps == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)umaps.Count);
				for(int __i=0; __i<umaps.Count; ++__i)
				{
					buf.writer.Write(umaps[__i]);
				}
			}
			if(board_orders == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)board_orders.Count);
				for(int __i=0; __i<board_orders.Count; ++__i)
				{
					board_orders[__i].Write(buf);
				}
			}
			if(quests == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)quests.Count);
				for(int __i=0; __i<quests.Count; ++__i)
				{
					quests[__i].Write(buf);
				}
			}
			if(collections == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)collections.Count);
				for(int __i=0; __i<collections.Count; ++__i)
				{
					collections[__i].Write(buf);
				}
			}
			if(quest_owners == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)quest_owners.Count);
				for(int __i=0; __i<quest_owners.Count; ++__i)
				{
					quest_owners[__i].Write(buf);
				}
			}
			if(stories == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)stories.Count);
				for(int __i=0; __i<stories.Count; ++__i)
				{
					buf.writer.Write(stories[__i]);
				}
			}
			// Read expects this double at exactly this point, after the stories list.
			buf.writer.Write(stardust_last_time);
			if(friend_actions_today == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)friend_actions_today.Count);
				for(int __i=0; __i<friend_actions_today.Count; ++__i)
				{
					friend_actions_today[__i].Write(buf);
				}
			}
			if(gifts == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)gifts.Count);
				for(int __i=0; __i<gifts.Count; ++__i)
				{
					gifts[__i].Write(buf);
				}
			}
			if(gifts_today_sent_0 == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)gifts_today_sent_0.Count);
				for(int __i=0; __i<gifts_today_sent_0.Count; ++__i)
				{
					buf.writer.Write(gifts_today_sent_0[__i]);
				}
			}
			// Cast to byte to match the ReadByte in Read.
			buf.writer.Write((byte)gifts_today_sent_1);
			if(news_read == null){ buf.writer.Write((ushort)0);} else
			{
				buf.writer.Write((ushort)news_read.Count);
				for(int __i=0; __i<news_read.Count; ++__i)
				{
					news_read[__i].Write(buf);
				}
			}
		}
		
		/// <summary>
		/// Reads in exactly the order Write emits; a stream that ends early makes the reader throw
		/// EndOfStreamException.
		/// </summary>
		public static PUser Read(BinaryReader buf)
		{
			PUser __model = new PUser();
			__model.ubase = PUserBase.Read(buf);
			__model.coin = buf.ReadInt32();
			__model.gold = buf.ReadInt32();
			__model.stardust = buf.ReadInt32();
			__model.stage = buf.ReadString();
			{
				// The ushort count also sets the list's initial capacity, which is at most 65535.
				int __len = buf.ReadUInt16();
				__model.warehouse = new List<PReserve>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.warehouse.Add(PReserve.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.umaps = new List<int>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.umaps.Add(buf.ReadInt32());
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.board_orders = new List<PBoardOrder>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.board_orders.Add(PBoardOrder.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.quests = new List<PQuest>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.quests.Add(PQuest.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.collections = new List<PCollection>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.collections.Add(PCollection.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.quest_owners = new List<PQuestOwner>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.quest_owners.Add(PQuestOwner.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.stories = new List<string>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.stories.Add(buf.ReadString());
				}
			}
			__model.stardust_last_time = buf.ReadDouble();
			{
				int __len = buf.ReadUInt16();
				__model.friend_actions_today = new List<str_ub>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.friend_actions_today.Add(str_ub.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.gifts = new List<PUserGift>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.gifts.Add(PUserGift.Read(buf));
				}
			}
			{
				int __len = buf.ReadUInt16();
				__model.gifts_today_sent_0 = new List<string>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.gifts_today_sent_0.Add(buf.ReadString());
				}
			}
			// A single byte, so the value is always between 0 and 255.
			__model.gifts_today_sent_1 = buf.ReadByte();
			{
				int __len = buf.ReadUInt16();
				__model.news_read = new List<PNewsRead>(__len);
				for(int __i=0; __i<__len; ++__i)
				{
					__model.news_read.Add(PNewsRead.Read(buf));
				}
			}
			return __model;
		}
	}
}
