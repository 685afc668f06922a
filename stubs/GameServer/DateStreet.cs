// Stand-in for the game's servers: the street paths of the game's JSON API (s2.studio.example): the street's
// places and their story events, unlocking and finishing an event, the paid choices and liking changes of its
// dialog, the street-era phone (the girls' messages, calls in and out, the call history), and the timed activities
// with the promotion pop-up; computed from the role's street state, the game's own story tables
// (JsonConfigData/StoryEvent.json and the StoryDialog files in the SyncFolder the file hosts serve) and the activity
// schedule (activities.json). A dialog line's IsTwitter lists what its speaker sends to the phone once the event is
// first played: [0, text], [1, video, caption], [3, picture], or [2], a call on a later day that plays her story event.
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
			/// <summary>The girls' phone messages (as the client's PhoneChatVo), oldest first, and who wrote unread ones.</summary>
			public readonly List<PhoneMessage> Messages = new List<PhoneMessage>();
			public readonly HashSet<int> Unread = new HashSet<int>();
			/// <summary>The calls still to come: the girl and the day (the role's girl's) after which she rings.</summary>
			public readonly List<int[]> Ringing = new List<int[]>();
			/// <summary>The call history, oldest first.</summary>
			public readonly List<CallRecord> Calls = new List<CallRecord>();
		}

		private class PhoneMessage
		{
			public int npc_id { get; set; }
			public int message_type { get; set; }
			public long send_at { get; set; }
			public string content { get; set; }
			public string mv_name { get; set; }
			public string mv_image_name { get; set; }
			public string text { get; set; }
			public string image_name { get; set; }
		}

		private class CallRecord
		{
			public int id { get; set; }
			public int npc_id { get; set; }
			public string site { get; set; }
			public string call_type { get; set; }
			public string created_at { get; set; }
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
					if (state.Finished.Add(eventId))
						SendToPhone(role, state, eventId);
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
					Record(state, npcId, "call");
					return Ok(new { event_id = NpcEvent(npcId) });
				case "mobile/trigger_events":
					// Who has written (state 1: unread), a missed call still to return, and the call ringing now.
					int day = role.CurrentInfo.Day;
					return Ok(new
					{
						messages = state.Messages.Select(m => m.npc_id).Distinct().Select(npc => new { npc_id = npc, state = state.Unread.Contains(npc) ? 1 : 0 }).ToList(),
						missed_call = state.Calls.Any(call => call.call_type == "missed_call") ? 1 : 0,
						events = state.Ringing.Where(call => call[1] < day).Take(1).Select(call => new { npc_id = call[0], event_id = NpcEvent(call[0]), clothes_id = Outfits(role).GetValueOrDefault(call[0]) }).ToList()
					});
				case "mobile/wechat_messages":
					return Ok(state.Messages);
				case "mobile/wechat_messages/read":
					int.TryParse(request["npc_id"], out npcId);
					return Ok(state.Unread.Remove(npcId));
				case "mobile/answer":
					// call_type 1 answers (her story event plays), 0 declines: the call becomes a missed one.
					int.TryParse(request["npc_id"], out npcId);
					int[] ringing = state.Ringing.Find(call => call[0] == npcId);
					if (ringing == null)
						return Error(404, "没有来电");
					state.Ringing.Remove(ringing);
					Record(state, npcId, request["call_type"] == "1" ? "answer" : "missed_call");
					return Ok(eventId);
				case "mobile/call_history":
					// Newest first, 30 a page.
					int page;
					int.TryParse(request["page"], out page);
					return Ok(Enumerable.Reverse(state.Calls).Skip(Math.Max(0, page - 1) * 30).Take(30).ToList());
				case "mobile/recall":
					int record;
					int.TryParse(request["record_id"], out record);
					CallRecord missed = state.Calls.Find(call => call.id == record && call.call_type == "missed_call");
					if (missed == null)
						return Error(404, "没有未接来电");
					missed.call_type = "callback";
					return Ok(new { event_id = NpcEvent(missed.npc_id), clothes_id = Outfits(role).GetValueOrDefault(missed.npc_id) });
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

		/// <summary>What the lines of a story event, played for the first time, send to the phone (see IsTwitter above).</summary>
		private void SendToPhone(Role role, StreetState state, int eventId)
		{
			long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			foreach ((int npc, JsonElement message) in PhoneMessages(eventId))
			{
				int type = message[0].GetInt32();
				if (type == 2)
				{
					state.Ringing.Add(new[] { npc, (int)role.CurrentInfo.Day });
					continue;
				}
				string first = message[1].GetString();
				state.Messages.Add(new PhoneMessage { npc_id = npc, message_type = type, send_at = now, content = type == 0 ? first : "", mv_name = type == 1 ? first : "", mv_image_name = type == 1 ? first : "", text = type == 1 ? message[2].GetString() : "", image_name = type == 3 ? first : "" });
				state.Unread.Add(npc);
			}
		}

		/// <summary>Each message of a story event's lines (their IsTwitter) with the line's speaker.</summary>
		private IEnumerable<(int npc, JsonElement message)> PhoneMessages(int eventId)
		{
			foreach (JsonProperty line in StoryDialog(eventId).EnumerateObject())
			{
				JsonElement sent;
				if (line.Value.TryGetProperty("IsTwitter", out sent))
					foreach (JsonElement message in JsonDocument.Parse(sent.GetString()).RootElement.EnumerateArray())
						yield return (int.Parse(line.Value.GetProperty("RoleID").GetString()), message);
			}
		}

		/// <summary>The videos the girls' phone messages show.</summary>
		private IEnumerable<string> PhoneVideos()
		{
			return StoryEvents().SelectMany(PhoneMessages).Where(sent => sent.message[0].GetInt32() == 1).Select(sent => sent.message[1].GetString());
		}

		private static void Record(StreetState state, int npc, string callType)
		{
			state.Calls.Add(new CallRecord { id = state.Calls.Count + 1, npc_id = npc, site = "手机", call_type = callType, created_at = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") });
		}

		/// <summary>The story event a call with the girl plays: the first she takes part in.</summary>
		private int NpcEvent(int npc)
		{
			return StoryEvents().First(e => JsonSerializer.Deserialize<int[]>(StoryEvent(e).GetProperty("StoryDialog_RoleID").GetString()).Contains(npc));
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
