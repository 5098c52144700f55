// Stand-in for the game's web servers: the in-memory state (members by Email_ID) and what each game-server endpoint does with it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace GameServer
{
	/// <summary>A post box item. Type1: the notice line shown (1..11). Type2: the reward
	/// (1 chips, 2 rubies, 3/4 liquid buff hours, 5 charm card, 6 advanced charm card, 7 dealer key).
	/// Count is in display units (chips as the player sees them, not x1000).</summary>
	public class Mail
	{
		public int Idx;
		public int Type1;
		public int Type2;
		public int Count;
		public DateTime Start;
		public DateTime End;
	}

	/// <summary>One line of r_data: index, the six cards as written, and the result P, B or T.</summary>
	public class Deal
	{
		public int Idx;
		public string Line;
		public string Result;
	}

	/// <summary>One member. Chip amounts (GameChip, RankChip, InsMoney, MaxWin, TotalWon) are kept x1000, as on the wire.</summary>
	public class Member
	{
		public string EmailId;
		public string NickName;
		public string UniId;
		public string UserToken;
		public decimal GameChip;
		public decimal RankChip;
		public decimal InsMoney;
		public decimal MaxWin;
		public decimal TotalWon;
		public int Rubies;
		public int RubiesCharged;
		public int CharmLevel = 1;
		public int CharmCards;
		public int AdvCharmCards;
		public int Keys;
		public int SelectedDealer = 1;
		public int ReviewState;
		public int RouletteCount;
		public int FreeCharge;
		public int FreeChargeMax;
		public int MovieCount;
		public int MovieDelayMinutes = 3;
		public DateTime? BuffStart;
		public DateTime? BuffEnd;
		public string RoomType = string.Empty;
		/// <summary>Dealers owned (1..6), each with the gallery clips (1..9) unlocked.</summary>
		public SortedDictionary<int, SortedSet<int>> Dealers = new SortedDictionary<int, SortedSet<int>>();
		public List<Mail> Mails = new List<Mail>();
		/// <summary>Daily missions 1..6: games (20), games (50), wins (3), tie win (1), roulette spin (1), mail claimed (1).</summary>
		public int[] Daily = new int[7];
		public int Games, ResultP, ResultB, ResultT;
		/// <summary>Bets on player and banker: count, win, lose, tie(push). Bets on tie: count, win, lose.</summary>
		public int[] BetP = new int[4], BetB = new int[4], BetT = new int[3];
		public string MiniGameId = string.Empty;

		public int VipLevel
		{
			get
			{
				int[] need = { 0, 10, 100, 200, 300, 500, 1000 };
				int lv = 0;
				for (int i = 1; i < need.Length; ++i)
				{
					if (RubiesCharged >= need[i])
					{
						lv = i;
					}
				}
				return lv;
			}
		}
	}

	public class GameState
	{
		public static readonly int[] DailyMax = { 0, 20, 50, 3, 1, 1, 1 };
		public static readonly long[] CumulativeMax = { 0, 500000, 1000000, 2000000, 5000000, 10000000, 20000000, 50000000, 0, 0 };
		/// <summary>Ruby price of dealers 1..6 (Buying_Type 1, Buying_Code = dealer - 1).</summary>
		public int[] DealerPrice = { 0, 0, 100, 150, 200, 250, 300 };
		/// <summary>Buying_Type 2 codes: 6 charm card, 7/8/9 liquid buff of 1/3/24 hours.</summary>
		public Dictionary<int, int> ItemPrice = new Dictionary<int, int> { { 6, 10 }, { 7, 5 }, { 8, 12 }, { 9, 30 } };

		// What a new member starts with (display units for chips).
		public int StartChips = 10000;
		public int StartRubies = 100;
		public int StartInsurance = 1000;
		public int StartMailChips = 5000;
		public int StartKeys = 1;
		public int FreeChargeChips = 1000;
		public int MovieRewardChips = 500;

		public readonly Dictionary<string, Member> Members = new Dictionary<string, Member>(StringComparer.OrdinalIgnoreCase);
		public readonly List<Deal> Deals = new List<Deal>();
		/// <summary>Deal indices the next bets use, in order; empty = a random deal.</summary>
		public readonly Queue<int> ForcedDeals = new Queue<int>();
		public Random Rng;
		/// <summary>Whole reply of Notice/Notice.asp (segments split by "Flag=": chk, not, web).</summary>
		public string NoticeReply = "Flag=none";
		/// <summary>checkVersion.asp answer; its first two parts must equal the device's bundle version.</summary>
		public string EdgeVersion = "1.0.0.0";
		/// <summary>referrer/Ad_list.asp entries "SpriteName,URL"; none = the word "none".</summary>
		public readonly List<string> LinkApps = new List<string> { "LinkBtn_Ico01,market://details?id=com.example.linkapp" };
		/// <summary>Reservations by device ID (findReserve answers errCode 200 with the reservation ID).</summary>
		public readonly Dictionary<string, string> Reservations = new Dictionary<string, string>();
		/// <summary>The json argument of every logReward call.</summary>
		public readonly List<string> RewardClaims = new List<string>();
		public readonly List<string> GcmTokens = new List<string>();
		/// <summary>Big-win news "nickname,chips" (in game_chip's unit), newest last.</summary>
		public readonly List<string> News = new List<string> { "Lucky,1000000" };
		public string LastBetReply;
		/// <summary>The server's own root ("http://127.0.0.1:PORT/"), for the links it hands out.</summary>
		public string BaseUrl = "http://127.0.0.1/";
		int m_nNextMail = 1;
		int m_nNextGame = 1;

		public GameState(int seed)
		{
			Rng = new Random(seed);
		}

		/// <summary>Reads r_data lines (idx,s-n x6,R); lines of another shape are skipped.</summary>
		public void LoadDeals(IEnumerable<string> lines)
		{
			Deals.Clear();
			foreach (string raw in lines)
			{
				string line = raw.Trim();
				string[] v = line.Split(',');
				int idx;
				if (v.Length != 8 || !int.TryParse(v[0], out idx))
				{
					continue;
				}
				Deals.Add(new Deal { Idx = idx, Line = line, Result = v[7].Trim().ToUpperInvariant() });
			}
		}

		public Member FindMember(string email)
		{
			Member m;
			return (email != null && Members.TryGetValue(email.Trim(), out m)) ? m : null;
		}

		public Member AddMember(string email, string nick, string uniId)
		{
			Member m = new Member();
			m.EmailId = email.Trim().ToLowerInvariant();
			m.NickName = nick;
			m.UniId = uniId ?? string.Empty;
			m.UserToken = "T" + Rng.Next(100000000, 999999999).ToString(CultureInfo.InvariantCulture);
			m.GameChip = StartChips * 1000m;
			m.InsMoney = StartInsurance * 1000m;
			m.Rubies = StartRubies;
			m.Keys = StartKeys;
			m.CharmCards = 1;
			m.AdvCharmCards = 1;
			m.RouletteCount = 1;
			m.FreeCharge = m.FreeChargeMax = 3;
			m.MovieCount = 5;
			m.Dealers[1] = new SortedSet<int>();
			Members[m.EmailId] = m;
			AddMail(m, 2, 1, StartMailChips, 7);
			return m;
		}

		public Mail AddMail(Member m, int type1, int type2, int count, int days)
		{
			Mail mail = new Mail { Idx = m_nNextMail++, Type1 = type1, Type2 = type2, Count = count, Start = DateTime.Now, End = DateTime.Now.AddDays(days) };
			m.Mails.Add(mail);
			return mail;
		}

		// ---------------------------------------------------------------------------------------
		// Game server endpoints (ROOT_URL, form fields). Returns the reply body, or null for 404.
		// ---------------------------------------------------------------------------------------
		public string Handle(string path, Dictionary<string, string> f)
		{
			switch (path.ToLowerInvariant())
			{
			case "gcm/game002_gcm_insert.asp":
				GcmTokens.Add(F(f, "Gcm_code"));
				return "GCM_Insert=true";
			case "notice/notice.asp":
				return NoticeReply;
			case "checkversion.asp":
				return "EdgeVersion=" + EdgeVersion;
			case "member_id_check.asp":
				return "Email_ID=" + (FindMember(F(f, "Email_ID")) != null ? "true" : "false");
			case "member_join_a.asp":
				return "Nick_Name=" + (NickTaken(F(f, "N_Name")) ? "1" : "0");
			case "member_join_b.asp":
				return SignUp(f);
			}

			Member m = FindMember(F(f, "Email_ID"));
			if (m == null)
			{
				return null;
			}

			switch (path.ToLowerInvariant())
			{
			case "member_login_check_a.asp":
				return "Login_A=true";
			case "member_login_check_b.asp":
				return LoginB(m, F(f, "Uni_ID"));
			case "member_info.asp":
				return MemberInfo(m);
			case "member_dealer_list.asp":
				return DealerList(m);
			case "referrer/ad_list.asp":
				return LinkApps.Count > 0 ? string.Join("|", LinkApps) : "none";
			case "post_box_read.asp":
				return PostRead(m, F(f, "idx"));
			case "post_box_insert.asp":
				AddMail(m, 2, I(f, "Post_Type2"), I(f, "Post_Amount"), 7);
				return "Post_Insert=true";
			case "game/bakarat_s_game.asp":
			case "game/bakarat_d_game.asp":
				return LastBetReply = Bet(m, f);
			case "game/new_minigame_history.asp":
				return MiniGame(m, f);
			case "game/roulette_game_check.asp":
				return "Remain_Count=" + m.RouletteCount;
			case "game/roulette_game.asp":
				return Roulette(m);
			case "ranking/season_total_ranking.asp":
			case "ranking/total_ranking.asp":
				return Ranking(m, I(f, "page"), false);
			case "ranking/season_max_ranking.asp":
			case "ranking/total_max_ranking.asp":
				return Ranking(m, I(f, "page"), true);
			case "ranking/member_game_count.asp":
				return GameCount(m);
			case "mission_list/member_mission_list.asp":
				return Missions(m, F(f, "Mission_Type"));
			case "buying/member_storebuying.asp":
				return StoreBuy(m, I(f, "Buying_Type"), I(f, "Buying_Code"));
			case "member_dealer_update.asp":
			{
				int no = I(f, "Dealer_No");
				bool ok = m.Dealers.ContainsKey(no);
				if (ok)
				{
					m.SelectedDealer = no;
				}
				return "Dealer_Update=" + (ok ? "true" : "false");
			}
			case "member_dealer_gal_up.asp":
			{
				int no = I(f, "Dealer_No"), gal = I(f, "Dealer_Gal");
				bool ok = m.Dealers.ContainsKey(no) && gal >= 1 && gal <= 9 && m.Keys > 0 && !m.Dealers[no].Contains(gal);
				if (ok)
				{
					m.Keys--;
					m.Dealers[no].Add(gal);
				}
				return "Gal_Up=" + (ok ? "true" : "false");
			}
			case "charm_up_level.asp":
				return CharmUp(m, I(f, "Charm_Type"));
			case "inapp/game002_inapp.php":
				return InApp(m, ProductId(F(f, "Purchase")), false);
			case "inapp/innapp_result.asp":
				return InApp(m, F(f, "productId"), true);
			case "ins_n_free_charge.asp":
				return Charge(m, F(f, "Charge_Code"));
			case "referrer/referrer.asp":
				return BaseUrl + "invite/" + Uri.EscapeDataString(m.NickName) + "/" + F(f, "re_type");
			case "game/bakarat_room_type.asp":
				m.RoomType = F(f, "Room_Type");
				return "Room_Type=" + (m.RoomType.Length > 0 ? m.RoomType : "none");
			case "broadcast/broadcast_list.asp":
				return News.Count == 0 ? "none" : string.Join("|", News.Skip(Math.Max(0, News.Count - 5)).Select(n => "Nick_Name=" + n.Split(',')[0] + ",Win_Chip=" + n.Split(',')[1]));
			case "reward/moviereward.asp":
				if (m.MovieCount <= 0)
				{
					return "Reward=false";
				}
				m.MovieCount--;
				m.GameChip += MovieRewardChips * 1000m;
				return "Reward=true";
			case "member_delete.asp":
				Members.Remove(m.EmailId);
				return "Member_Delete=true";
			case "member_uni_reset.asp":
				m.UniId = string.Empty;
				return "Uni_Reset=true";
			case "review_write_ok.asp":
				m.ReviewState = 1;
				return "Review=true";
			}
			return null;
		}

		/// <summary>Center server (CENTER_SERV_ROOT_URL + name + extension, GET ?json={...}): JSON with errCode.</summary>
		public string Center(string name, string json)
		{
			string device = JsonField(json, "deviceID");
			switch (name.ToLowerInvariant())
			{
			case "findreserve":
			{
				string id;
				if (Reservations.TryGetValue(device, out id))
				{
					return "{\"errCode\":\"200\",\"errMsg\":\"ok\",\"reservationID\":\"" + id + "\"}";
				}
				return "{\"errCode\":\"404\",\"errMsg\":\"no reservation\"}";
			}
			case "logreward":
			{
				RewardClaims.Add(json);
				string reserve = JsonField(json, "reservationID");
				if (reserve.Length > 0)
				{
					Reservations.Remove(device);
				}
				Member m = FindMember(JsonField(json, "userID"));
				if (m != null)
				{
					AddMail(m, 3, 2, 10, 7);
				}
				return "{\"errCode\":\"200\",\"errMsg\":\"ok\"}";
			}
			}
			return null;
		}

		// ---------------------------------------------------------------------------------------
		bool NickTaken(string nick)
		{
			return Members.Values.Any(x => string.Equals(x.NickName, nick.Trim(), StringComparison.OrdinalIgnoreCase));
		}

		string SignUp(Dictionary<string, string> f)
		{
			string email = F(f, "Email_ID"), nick = F(f, "N_Name").Trim();
			if (nick.Length == 0 || NickTaken(nick))
			{
				return "Member_Join=false|N_Name=true";
			}
			if (email.Length == 0 || FindMember(email) != null)
			{
				return "Member_Join=false|N_Name=false";
			}
			AddMember(email, nick, F(f, "Uni_ID"));
			return "Member_Join=true";
		}

		string LoginB(Member m, string uniId)
		{
			// A member bound to another device is refused until Member_Uni_Reset clears the binding.
			if (m.UniId.Length > 0 && uniId.Length > 0 && m.UniId != uniId)
			{
				return "Login=fail|Email_ID=" + m.EmailId;
			}
			if (m.UniId.Length == 0)
			{
				m.UniId = uniId;
			}
			return "Login=success|Email_ID=" + m.EmailId + "|User_Token=" + m.UserToken + "|Nick_Name=" + m.NickName + "|PWD=|InApp_Sale=false";
		}

		string MemberInfo(Member m)
		{
			var s = new StringBuilder();
			s.Append("Nick_Name=").Append(m.NickName);
			s.Append("|total_ru_chip=").Append(m.Rubies);
			s.Append("|ru_chip=").Append(m.RubiesCharged);
			s.Append("|game_chip=").Append(N(m.GameChip));
			s.Append("|rank_chip=").Append(N(m.RankChip));
			s.Append("|ins_money=").Append(N(m.InsMoney));
			s.Append("|vip_level=").Append(m.VipLevel);
			s.Append("|cha_level=").Append(m.CharmLevel);
			s.Append("|up_cha_point=").Append(m.AdvCharmCards);
			s.Append("|cha_point=").Append(m.CharmCards);
			s.Append("|member_dealer=").Append(m.SelectedDealer);
			s.Append("|key_point=").Append(m.Keys);
			s.Append("|review_state=").Append(m.ReviewState);
			bool buff = m.BuffEnd.HasValue && m.BuffEnd.Value > DateTime.Now;
			s.Append("|bufftime_start=").Append(buff ? Date(m.BuffStart.Value) : "notting");
			s.Append("|bufftime_end=").Append(buff ? Date(m.BuffEnd.Value) : "notting");
			s.Append("|now_time=").Append(Date(DateTime.Now));
			s.Append("|freecharge=").Append(m.FreeCharge).Append('/').Append(m.FreeChargeMax);
			s.Append("|moviecount=").Append(m.MovieCount);
			s.Append("|moviedelayminutes=").Append(m.MovieDelayMinutes);
			return s.ToString();
		}

		string DealerList(Member m)
		{
			var recs = new List<string>();
			foreach (var d in m.Dealers)
			{
				if (d.Value.Count == 0)
				{
					recs.Add(d.Key + ",0");
				}
				foreach (int clip in d.Value)
				{
					recs.Add(d.Key + "," + clip);
				}
			}
			return recs.Count > 0 ? string.Join("|", recs) : "none";
		}

		string PostRead(Member m, string idx)
		{
			if (idx.Length == 0)
			{
				m.Mails.RemoveAll(x => x.End < DateTime.Now);
				if (m.Mails.Count == 0)
				{
					return "none";
				}
				string now = Date(DateTime.Now);
				return string.Join("|", m.Mails.Select(x => x.Idx + "," + x.Idx + "," + x.Type1 + "," + x.Type2 + "," + x.Count + "," + Date(x.Start) + "," + Date(x.End) + "," + now));
			}
			Mail mail = m.Mails.FirstOrDefault(x => x.Idx.ToString(CultureInfo.InvariantCulture) == idx.Trim());
			if (mail == null)
			{
				return null;
			}
			m.Mails.Remove(mail);
			Give(m, mail.Type2, mail.Count);
			Tick(m, 6);
			return "Post_Read=true";
		}

		/// <summary>Gives a reward of a mail kind (Type2).</summary>
		void Give(Member m, int kind, int count)
		{
			switch (kind)
			{
			case 1: m.GameChip += count * 1000m; break;
			case 2: m.Rubies += count; break;
			case 3:
			case 4: AddBuffHours(m, count); break;
			case 5: m.CharmCards += count; break;
			case 6: m.AdvCharmCards += count; break;
			case 7: m.Keys += count; break;
			}
		}

		void AddBuffHours(Member m, int hours)
		{
			DateTime now = DateTime.Now;
			if (!m.BuffEnd.HasValue || m.BuffEnd.Value < now)
			{
				m.BuffStart = now;
				m.BuffEnd = now;
			}
			m.BuffEnd = m.BuffEnd.Value.AddHours(hours);
		}

		void Tick(Member m, int daily)
		{
			if (m.Daily[daily] < DailyMax[daily])
			{
				m.Daily[daily]++;
			}
		}

		Deal PickDeal()
		{
			while (ForcedDeals.Count > 0)
			{
				int idx = ForcedDeals.Dequeue();
				Deal d = Deals.FirstOrDefault(x => x.Idx == idx);
				if (d != null)
				{
					return d;
				}
			}
			return Deals[Rng.Next(Deals.Count)];
		}

		/// <summary>One round: bet slots 01/02 (Bat_Chip x1000, Batting_Value P/B/T). Player 1:1, banker 1:1
		/// less 5% commission, tie 8:1, a player/banker bet is returned on a tie. r_x_0n is the slot's stake,
		/// + when it won, - when it lost, 0 on a push; winner_chip_0n is what the slot won.</summary>
		string Bet(Member m, Dictionary<string, string> f)
		{
			var slots = new List<Tuple<int, string, decimal>>();
			for (int n = 1; n <= 2; ++n)
			{
				string v = F(f, "Batting_Value_0" + n).Trim().ToUpperInvariant();
				decimal stake = decimal.Truncate(D(f, "Bat_Chip_0" + n));
				if (stake > 0 && (v == "P" || v == "B" || v == "T"))
				{
					slots.Add(Tuple.Create(n, v, stake));
				}
			}
			if (slots.Count == 0 || slots.Sum(x => x.Item3) > m.GameChip || Deals.Count == 0)
			{
				return null;
			}

			Deal deal = PickDeal();
			bool buff = m.BuffEnd.HasValue && m.BuffEnd.Value > DateTime.Now;
			decimal vip = (m.VipLevel >= 1 && m.VipLevel <= 6) ? m.VipLevel * 0.01m : 0m, time = buff ? 0.1m : 0m, fever = D(f, "Fever_Value") / 100m;
			// the charm level's bonus, on a 10% roll (the client's csNumericaDef table)
			decimal[] charmTable = { 0m, 0.01m, 0.02m, 0.03m, 0.04m, 0.05m, 0.06m, 0.07m, 0.08m, 0.09m, 0.10m, 0.12m, 0.14m, 0.17m, 0.20m, 0.24m, 0.28m, 0.33m, 0.38m, 0.44m, 0.50m };
			decimal charm = (Rng.Next(100) < 10 && m.CharmLevel >= 1 && m.CharmLevel <= 20) ? charmTable[m.CharmLevel] : 0m;
			decimal div = vip + charm + time + fever;

			decimal[,] r = new decimal[3, 3];
			decimal[] winner = new decimal[3];
			string[] outcome = { string.Empty, "none", "none" };
			decimal net = 0, bonus = 0, lost = 0;
			foreach (var sl in slots)
			{
				int n = sl.Item1, k = "PBT".IndexOf(sl.Item2, StringComparison.Ordinal);
				decimal stake = sl.Item3;
				int[] hist = (k == 0) ? m.BetP : (k == 1) ? m.BetB : m.BetT;
				hist[0]++;
				if (deal.Result == sl.Item2)
				{
					outcome[n] = "win";
					r[n, k] = stake;
					winner[n] = decimal.Floor((k == 0) ? stake : (k == 1) ? stake * 0.95m : stake * 8m);
					bonus += decimal.Floor(stake * div);
					net += winner[n];
					hist[1]++;
				}
				else if (deal.Result == "T" && k != 2)
				{
					outcome[n] = "push";
					hist[3]++;
				}
				else
				{
					outcome[n] = "lose";
					r[n, k] = -stake;
					net -= stake;
					lost += stake;
					hist[2]++;
				}
			}
			net += bonus;
			m.GameChip += net;
			m.InsMoney += decimal.Floor(lost * 0.1m);
			m.Games++;
			if (deal.Result == "P") m.ResultP++;
			else if (deal.Result == "B") m.ResultB++;
			else m.ResultT++;
			Tick(m, 1);
			Tick(m, 2);
			if (net > 0)
			{
				Tick(m, 3);
				if (deal.Result == "T")
				{
					Tick(m, 4);
				}
				m.RankChip += net;
				m.TotalWon += net;
				m.MaxWin = Math.Max(m.MaxWin, net);
				if (net >= 10000000m)
				{
					News.Add(m.NickName + "," + N(net));
				}
			}

			var s = new StringBuilder("baka_idx=" + deal.Idx);
			for (int n = 1; n <= 2; ++n)
			{
				s.Append("|r_p_0").Append(n).Append('=').Append(N(r[n, 0]));
				s.Append("|r_b_0").Append(n).Append('=').Append(N(r[n, 1]));
				s.Append("|r_t_0").Append(n).Append('=').Append(N(r[n, 2]));
			}
			s.Append("|vip_buff=").Append(P(vip)).Append("|cha_buff=").Append(P(charm)).Append("|dealer_buff=0|time_buff=").Append(P(time)).Append("|fever_buff=").Append(P(fever));
			s.Append("|winner_chip_01=").Append(N(winner[1])).Append("|winner_chip_02=").Append(N(winner[2]));
			s.Append("|total_chip=").Append(N(m.GameChip));
			s.Append("|game_result_01=").Append(outcome[1]).Append("|game_result_02=").Append(outcome[2]);
			s.Append("|ins_money=").Append(N(m.InsMoney));
			return s.ToString();
		}

		/// <summary>Tie mini game: Game_State 0 start (Game_ID=), 1 continue for 10 rubies (IDX=), 2 end: Ga_Chip (x1000)
		/// is added and a cleared game (Game_Result 2) gives the Result_Category item.</summary>
		string MiniGame(Member m, Dictionary<string, string> f)
		{
			switch (F(f, "Game_State"))
			{
			case "0":
				m.MiniGameId = (m_nNextGame++).ToString(CultureInfo.InvariantCulture);
				return "Game_ID=" + m.MiniGameId;
			case "1":
				if (m.MiniGameId.Length == 0 || F(f, "Gmae_ID") != m.MiniGameId || m.Rubies < 10)
				{
					return "MiniGame=false";
				}
				m.Rubies -= 10;
				return "IDX=" + (m_nNextGame++);
			case "2":
				if (m.MiniGameId.Length == 0 || F(f, "Gmae_ID") != m.MiniGameId)
				{
					return "MiniGame=false";
				}
				m.MiniGameId = string.Empty;
				m.GameChip += Math.Max(0m, decimal.Floor(D(f, "Ga_Chip")));
				if (F(f, "Game_Result") == "2")
				{
					string item = F(f, "Result_Category").ToUpperInvariant();
					int num = item.Length == 6 ? (int)char.GetNumericValue(item[5]) : 0;
					long[] gcp = { 0, 100000, 500000, 1000000, 5000000, 10000000, 50000000, 100000000 };
					if (item.StartsWith("CHA", StringComparison.Ordinal)) m.CharmCards++;
					else if (item.StartsWith("UHA", StringComparison.Ordinal)) m.AdvCharmCards++;
					else if (item.StartsWith("RUB", StringComparison.Ordinal) && num >= 1 && num <= 3) m.Rubies += new[] { 0, 1, 3, 5 }[num];
					else if (item.StartsWith("GCP", StringComparison.Ordinal) && num >= 1 && num <= 7) m.GameChip += gcp[num] * 1000m;
				}
				return "MiniGame=true";
			}
			return null;
		}

		/// <summary>Slots 1..7: 1000 chips, 2 rubies, 5000 chips, charm card, dealer key, 10000 chips, 10 rubies.</summary>
		string Roulette(Member m)
		{
			string code;
			if (m.RouletteCount > 0)
			{
				m.RouletteCount--;
				code = "free";
			}
			else if (m.Rubies >= 10)
			{
				m.Rubies -= 10;
				code = "charge";
			}
			else
			{
				return "Roulet_Code=false|Game_Result=0";
			}
			int slot = Rng.Next(1, 8);
			switch (slot)
			{
			case 1: Give(m, 1, 1000); break;
			case 2: Give(m, 2, 2); break;
			case 3: Give(m, 1, 5000); break;
			case 4: Give(m, 5, 1); break;
			case 5: Give(m, 7, 1); break;
			case 6: Give(m, 1, 10000); break;
			case 7: Give(m, 2, 10); break;
			}
			Tick(m, 5);
			return "Roulet_Code=" + code + "|Game_Result=" + slot;
		}

		/// <summary>Record 0 the period, record 1 the member, then 10 rows a page; points are display chips.</summary>
		string Ranking(Member me, int page, bool max)
		{
			Func<Member, decimal> pts = x => decimal.Floor((max ? x.MaxWin : x.RankChip) / 1000m);
			var order = Members.Values.OrderByDescending(pts).ThenBy(x => x.EmailId, StringComparer.Ordinal).ToList();
			Func<Member, string> rec = x =>
			{
				int rank = order.IndexOf(x) + 1;
				int range = (int)Math.Ceiling(rank * 100.0 / order.Count);
				return "ranking=" + rank + ",rank_range=" + range + ",nick_name=" + x.NickName + ",total_chip=" + N(pts(x));
			};
			DateTime now = DateTime.Now, start = new DateTime(now.Year, now.Month, 1);
			var recs = new List<string>();
			recs.Add("start_date=" + Date(start) + ",end_date=" + Date(start.AddMonths(1).AddSeconds(-1)) + ",now_date=" + Date(now));
			recs.Add(rec(me));
			recs.AddRange(order.Skip((Math.Max(1, page) - 1) * 10).Take(10).Select(rec));
			return string.Join("|", recs);
		}

		string GameCount(Member m)
		{
			Func<int, int, string> rate = (w, n) => n == 0 ? "0" : ((int)Math.Round(w * 100.0 / n)).ToString(CultureInfo.InvariantCulture);
			return "Total_His=" + m.Games + "," + m.ResultP + "," + m.ResultB + "," + m.ResultT
				+ "|P_His=" + string.Join(",", m.BetP) + "," + rate(m.BetP[1], m.BetP[0])
				+ "|B_His=" + string.Join(",", m.BetB) + "," + rate(m.BetB[1], m.BetB[0])
				+ "|T_His=" + string.Join(",", m.BetT) + "," + rate(m.BetT[1], m.BetT[0]);
		}

		/// <summary>Type 1 cumulative (idx 1..9, the client adds 6; progress = chips won, 1 would read as done),
		/// type 2 daily (idx 1..6 with their maximum).</summary>
		string Missions(Member m, string type)
		{
			var recs = new List<string>();
			if (type == "1")
			{
				long won = (long)decimal.Floor(m.TotalWon / 1000m);
				for (int i = 1; i <= 9; ++i)
				{
					long max = CumulativeMax[i], now = (max == 0) ? 0 : Math.Min(won, max);
					if (now == 1 && max != 1)
					{
						now = 0;
					}
					recs.Add("Mission_" + i + "=" + i + "," + now + "," + max);
				}
			}
			else
			{
				for (int i = 1; i <= 6; ++i)
				{
					recs.Add("Mission_" + i + "=" + i + "," + m.Daily[i] + "," + DailyMax[i]);
				}
			}
			return string.Join("|", recs);
		}

		string StoreBuy(Member m, int type, int code)
		{
			if (type == 1)
			{
				int dealer = code + 1;
				if (dealer < 1 || dealer > 6 || m.Dealers.ContainsKey(dealer) || m.Rubies < DealerPrice[dealer])
				{
					return "Buying_Result=fail";
				}
				m.Rubies -= DealerPrice[dealer];
				m.Dealers[dealer] = new SortedSet<int>();
				return "Buying_Result=success";
			}
			int price;
			if (type != 2 || !ItemPrice.TryGetValue(code, out price) || m.Rubies < price)
			{
				return "Buying_Result=fail";
			}
			m.Rubies -= price;
			switch (code)
			{
			case 6: m.CharmCards++; break;
			case 7: AddBuffHours(m, 1); break;
			case 8: AddBuffHours(m, 3); break;
			case 9: AddBuffHours(m, 24); break;
			}
			return "Buying_Result=success";
		}

		/// <summary>Charm_Type 1 uses a charm card (chance of the level table), 2 an advanced card (always succeeds).</summary>
		string CharmUp(Member m, int type)
		{
			float[] chance = { 0f, 0f, 0.5f, 0.5f, 0.5f, 0.4f, 0.4f, 0.4f, 0.3f, 0.3f, 0.3f, 0.25f, 0.25f, 0.2f, 0.2f, 0.15f, 0.15f, 0.1f, 0.1f, 0.05f, 0.05f };
			if (m.CharmLevel >= 20 || (type == 1 && m.CharmCards <= 0) || (type == 2 && m.AdvCharmCards <= 0) || (type != 1 && type != 2))
			{
				return "Charm_Result=fail";
			}
			bool ok;
			if (type == 1)
			{
				m.CharmCards--;
				ok = Rng.NextDouble() < chance[m.CharmLevel + 1];
			}
			else
			{
				m.AdvCharmCards--;
				ok = true;
			}
			if (ok)
			{
				m.CharmLevel++;
			}
			return "Charm_Result=" + (ok ? "success" : "fail") + "|cha_level=" + m.CharmLevel;
		}

		/// <summary>ruby_N adds rubies (10/50/110/360/650/1400) on the receipt; package_N adds its rubies on the
		/// receipt and its chips and advanced charm cards on Innapp_Result.</summary>
		string InApp(Member m, string product, bool reconfirm)
		{
			int n;
			int[] ruby = { 0, 10, 50, 110, 360, 650, 1400 }, pkgRuby = { 0, 50, 110, 230, 360 }, pkgCard = { 0, 1, 2, 5, 8 };
			long[] pkgGold = { 0, 200000000, 500000000, 1700000000, 3000000000 };
			if (product.StartsWith("ruby_", StringComparison.Ordinal) && int.TryParse(product.Substring(5), out n) && n >= 1 && n <= 6 && !reconfirm)
			{
				m.Rubies += ruby[n];
				m.RubiesCharged += ruby[n];
				return "Inapp=true";
			}
			if (product.StartsWith("package_", StringComparison.Ordinal) && int.TryParse(product.Substring(8), out n) && n >= 1 && n <= 4)
			{
				if (reconfirm)
				{
					m.GameChip += pkgGold[n] * 1000m;
					m.AdvCharmCards += pkgCard[n];
				}
				else
				{
					m.Rubies += pkgRuby[n];
					m.RubiesCharged += pkgRuby[n];
				}
				return "Inapp=true";
			}
			return "Inapp=false";
		}

		/// <summary>free: one of the free charges (FreeChargeChips); ins: pays out the insurance money for 50 rubies (30 at VIP 5-6).</summary>
		string Charge(Member m, string code)
		{
			if (code == "free" && m.FreeCharge > 0)
			{
				m.FreeCharge--;
				m.GameChip += FreeChargeChips * 1000m;
				return "Charge_Result=success";
			}
			int need = (m.VipLevel >= 5) ? 30 : 50;
			if (code == "ins" && m.InsMoney > 0 && m.Rubies >= need)
			{
				m.Rubies -= need;
				m.GameChip += m.InsMoney;
				m.InsMoney = 0;
				return "Charge_Result=success";
			}
			return "Charge_Result=fail";
		}

		// ---------------------------------------------------------------------------------------
		static string ProductId(string purchase)
		{
			Match mt = Regex.Match(purchase ?? string.Empty, "\"productId\"\\s*:\\s*\"([^\"]*)\"");
			return mt.Success ? mt.Groups[1].Value : (purchase ?? string.Empty).Trim();
		}

		public static string JsonField(string json, string key)
		{
			Match mt = Regex.Match(json ?? string.Empty, "\"" + key + "\"\\s*:\\s*\"([^\"]*)\"");
			return mt.Success ? mt.Groups[1].Value : string.Empty;
		}

		static string F(Dictionary<string, string> f, string key)
		{
			string v;
			return f.TryGetValue(key, out v) && v != null ? v : string.Empty;
		}

		static int I(Dictionary<string, string> f, string key)
		{
			int v;
			return int.TryParse(F(f, key).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : 0;
		}

		static decimal D(Dictionary<string, string> f, string key)
		{
			decimal v;
			return decimal.TryParse(F(f, key).Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out v) ? v : 0m;
		}

		static string N(decimal v)
		{
			return decimal.Truncate(v).ToString("0", CultureInfo.InvariantCulture);
		}

		static string P(decimal v)
		{
			return v.ToString("0.##", CultureInfo.InvariantCulture);
		}

		public static string Date(DateTime d)
		{
			return d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}
	}
}
