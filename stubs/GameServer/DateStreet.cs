// Stand-in for the game's servers: the street paths of the game's JSON API (s2.studio.example): the street's
// places and their story events, unlocking and finishing an event, the paid choices and liking changes of its
// dialog, and the timed activities with the promotion pop-up; computed from the role's street state, the game's own
// story tables (JsonConfigData/StoryEvent.json and the StoryDialog files in the SyncFolder the file hosts serve) and the
// activity schedule (activities.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	public partial class Sites
	{
		/// <summary>The street's places (StreetPlaceEnm 1..8) by id.</summary>
		private static readonly string[] PlaceNames = { "酒吧", "图书馆", "花店", "公园", "咖啡店", "KTV", "购物街", "写字楼" };

		/// <summary>The place the first story event happens at (the café); each next event at the next place.</summary>
		private const int FirstEventPlace = 5;

		private class StreetState
		{
			public readonly HashSet<int> Finished = new HashSet<int>();
			public readonly Dictionary<int, int> Liking = new Dictionary<int, int>();
			/// <summary>The day of the calls counted in CallsUsed.</summary>
			public long CallsDay = -1;
			public int CallsUsed;
		}

		/// <summary>The phone calls a day holds; the ones past it cost gems, each dearer.</summary>
		private const int CallsADay = 3;
		private static readonly int[] ExtraCallPrices = { 20, 40, 80, 160, 320 };

		private readonly Dictionary<Role, StreetState> m_Street = new Dictionary<Role, StreetState>();

		/// <summary>The server's clock when it started: the activity schedule counts from it.</summary>
		private readonly long m_Started = DateTimeOffset.UtcNow.ToUnixTimeSeconds();

		/// <summary>The roles the promotion pop-up was shown to.</summary>
		private readonly HashSet<Role> m_Bounced = new HashSet<Role>();

		/// <summary>The street paths, or null for another path.</summary>
		public Response StreetApi(Request request, Role role, string path)
		{
			StreetState state;
			if (!m_Street.TryGetValue(role, out state))
				m_Street[role] = state = new StreetState();
			int eventId;
			int.TryParse(request["event_id"], out eventId);
			switch (path)
			{
				case "street":
					return Ok(new
					{
						clothes = Outfits(role).Select(worn => new { id = worn.Key, clothes_id = worn.Value }).ToList(),
						npc = StreetNpcs(state),
						// The places where a story event waits (the page says "nothing happens" at the others).
						places = Enumerable.Range(1, PlaceNames.Length).Select(place => StreetPlace(state, place)).Where(place => place != null).ToList()
					});
				case "street/unlock_event":
					// The places of the earlier events still to play: the event opens once they are done.
					if (!StoryEvents().Contains(eventId))
						return Error(404, "事件不存在");
					return Ok(StoryEvents().Where(e => e < eventId && !state.Finished.Contains(e)).Select(e => new { id = EventPlace(e), name = PlaceNames[EventPlace(e) - 1] }).ToList());
				case "street/event/finish":
					if (!StoryEvents().Contains(eventId) || IsLocked(state, eventId))
						return Error(403, "事件未解锁");
					state.Finished.Add(eventId);
					foreach (int girl in JsonSerializer.Deserialize<int[]>(StoryEvent(eventId).GetProperty("StoryDialog_RoleID").GetString()))
						state.Liking.TryAdd(girl, 0);
					return Ok(eventId);
				case "user/conversation/likability":
				case "user/conversation/currency":
					JsonElement dialog;
					if (!StoryEvents().Contains(eventId) || !StoryDialog(eventId).TryGetProperty(request["conversation_id"], out dialog))
						return Error(404, "对话不存在");
					if (path.EndsWith("likability"))
					{
						foreach (int[] pair in JsonSerializer.Deserialize<int[][]>(dialog.GetProperty("Liking").GetString()))
							state.Liking[pair[0]] = state.Liking.GetValueOrDefault(pair[0]) + pair[1];
						return Ok(state.Liking);
					}
					// Cost: [type, amount], type "0" gold, any other gems.
					JsonElement cost = JsonDocument.Parse(dialog.GetProperty("Cost").GetString()).RootElement;
					if (!Handlers.Spend(role.Session, role, cost[0].GetString() != "0", cost[1].GetInt32()))
						return Error(402, "货币不足");
					return Ok(new { gold = role.Data.Gold, gem = role.Data.Gem });
				case "mobile/address_book":
					// The street girls met in a story event (npc) can be called.
					if (state.CallsDay != Handlers.Today)
					{
						state.CallsDay = Handlers.Today;
						state.CallsUsed = 0;
					}
					return Ok(new { all_times = CallsADay, used_times = state.CallsUsed, npc = StreetNpcs(state) });
				case "mobile/call_npc":
					// A call plays the first story event the girl takes part in; past the day's calls it costs gems.
					int npcId;
					int.TryParse(request["npc_id"], out npcId);
					if (!state.Liking.ContainsKey(npcId) || npcId <= 1002)
						return Error(404, "联系人不存在");
					if (state.CallsDay != Handlers.Today)
					{
						state.CallsDay = Handlers.Today;
						state.CallsUsed = 0;
					}
					int extra = state.CallsUsed - CallsADay;
					if (extra >= 0 && !Handlers.Spend(role.Session, role, true, ExtraCallPrices[Math.Min(extra, ExtraCallPrices.Length - 1)]))
						return Error(402, "宝石不足");
					state.CallsUsed++;
					return Ok(new { event_id = StoryEvents().First(e => JsonSerializer.Deserialize<int[]>(StoryEvent(e).GetProperty("StoryDialog_RoleID").GetString()).Contains(npcId)) });
				case "mobile/wechat_messages":
					// No girl has written yet: the chats are empty.
					return Ok(new object[0]);
				case "user/guide/start":
				case "user/guide/finish":
					return Ok(request["guide_type"]);
				case "activities":
					// The timed activities of the schedule (activities.json beside the server: start and end in seconds from
					// the server's start); bounce 1: the promotion pops up by itself, until the role was shown it.
					JsonElement schedule = JsonDocument.Parse(System.IO.File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "activities.json"))).RootElement;
					return Ok(schedule.EnumerateArray().Select(activity => new
					{
						name = activity.GetProperty("name").GetString(),
						start_at = m_Started + activity.GetProperty("start").GetInt64(),
						end_at = m_Started + activity.GetProperty("end").GetInt64(),
						bounce = m_Bounced.Contains(role) ? 0 : activity.GetProperty("bounce").GetInt32()
					}).ToList());
				case "bounce":
					// The promotion pop-up was shown: it does not open by itself again.
					m_Bounced.Add(role);
					return Ok(0);
			}
			return null;
		}

		/// <summary>The street girls (not the player's own) met in a story event, with their liking.</summary>
		private static List<object> StreetNpcs(StreetState state)
		{
			return state.Liking.Keys.Where(girl => girl > 1002).Select(girl => (object)new { girlid = girl, felling = state.Liking[girl], fellingfull = 100, day = state.Finished.Count }).ToList();
		}

		/// <summary>What each role of the street wears: a girl what her wardrobe put on, a role the wardrobe does not dress
		/// (a street npc) her first outfit of the clothes config, whose ids count the roles in RoleDressAttr's order by the
		/// hundred (101.. the first role, 201.. the second).</summary>
		private Dictionary<int, int> Outfits(Role role)
		{
			Dictionary<int, int> worn = new Dictionary<int, int>(WardrobeOf(role).Worn);
			List<int> outfits = ReadConfig("ClothesConfig").EnumerateObject().Select(dress => dress.Value.GetProperty("DressID").GetInt32()).OrderBy(id => id).ToList();
			int position = 0;
			foreach (JsonProperty attr in ReadConfig("RoleDressAttr").EnumerateObject())
			{
				position++;
				int roleId = attr.Value.GetProperty("RoleID").GetInt32();
				int first = outfits.FirstOrDefault(id => id / 100 == position);
				if (!worn.ContainsKey(roleId) && first != 0)
					worn[roleId] = first;
			}
			return worn;
		}

		/// <summary>The place with its first story event still to play, or null when none waits there.</summary>
		private object StreetPlace(StreetState state, int place)
		{
			int eventId = StoryEvents().Where(e => EventPlace(e) == place && !state.Finished.Contains(e)).DefaultIfEmpty(0).Min();
			return eventId == 0 ? null : new { id = place, name = PlaceNames[place - 1], is_refresh = 1, street_event = new { event_id = eventId, is_locked = IsLocked(state, eventId) ? 1 : 0 } };
		}

		private bool IsLocked(StreetState state, int eventId)
		{
			return StoryEvents().Any(e => e < eventId && !state.Finished.Contains(e));
		}

		private static int EventPlace(int eventId)
		{
			return (FirstEventPlace - 1 + eventId - 1) % PlaceNames.Length + 1;
		}

		private List<int> StoryEvents()
		{
			List<int> events = new List<int>();
			foreach (JsonProperty story in ReadConfig("StoryEvent").EnumerateObject())
				events.Add(story.Value.GetProperty("ID").GetInt32());
			events.Sort();
			return events;
		}

		private JsonElement StoryEvent(int eventId)
		{
			return ReadConfig("StoryEvent").EnumerateObject().First(story => story.Value.GetProperty("ID").GetInt32() == eventId).Value;
		}

		private JsonElement StoryDialog(int eventId)
		{
			return ReadConfig(StoryEvent(eventId).GetProperty("StoryDialogName").GetString());
		}

		private JsonElement ReadConfig(string name)
		{
			return JsonDocument.Parse(System.IO.File.ReadAllText(Path.Combine(m_Files, "JsonConfigData", name + ".json"))).RootElement;
		}
	}
}
