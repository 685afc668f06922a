// Stand-in for the game's servers: the street paths of the game's JSON API (s2.studio.example): the street's
// places and their story events, unlocking and finishing an event, the paid choices and liking changes of its
// dialog, and the guide's promotion pop-up; computed from the role's street state and the game's own story
// tables (JsonConfigData/StoryEvent.json and the StoryDialog files in the SyncFolder the file hosts serve).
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
		}

		private readonly Dictionary<Role, StreetState> m_Street = new Dictionary<Role, StreetState>();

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
						clothes = role.Clothes.Select(worn => new { id = worn.Key, clothes_id = worn.Value }).ToList(),
						npc = state.Liking.Keys.Where(girl => girl > 1002).Select(girl => new { girlid = girl, felling = state.Liking[girl], fellingfull = 100, day = state.Finished.Count }).ToList(),
						places = Enumerable.Range(1, PlaceNames.Length).Select(place => StreetPlace(state, place)).ToList()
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
				case "activities":
					// No timed activity runs on this server: the list is empty (the street's promotion stays closed).
					return Ok(new object[0]);
				case "bounce":
					// The promotion pop-up was shown: it does not open by itself again.
					return Ok(0);
			}
			return null;
		}

		private object StreetPlace(StreetState state, int place)
		{
			int eventId = StoryEvents().Where(e => EventPlace(e) == place && !state.Finished.Contains(e)).DefaultIfEmpty(0).Min();
			return new { id = place, name = PlaceNames[place - 1], is_refresh = 0, street_event = eventId == 0 ? null : new { event_id = eventId, is_locked = IsLocked(state, eventId) ? 1 : 0 } };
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
