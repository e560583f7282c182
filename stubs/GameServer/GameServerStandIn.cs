// Stand-in for the game's PHP servers (they are not here): a loopback HTTP server that answers each path the game posts to,
// computing the JSON reply from the form fields and the state it keeps in memory per user id (no persistence). Days are UTC days.
// Its operators' calls (mail, month packs, tournament rounds) come on the paths operator/..., or from the tests through the hooks.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace GameServer;

public static class Program
{
    public static void Main(string[] args)
    {
        using GameServerStandIn server = GameServerStandIn.Start(args.Length > 0 ? int.Parse(args[0]) : 0);
        Console.WriteLine("Game server stand-in listening on " + server.Url);
        Thread.Sleep(Timeout.Infinite);
    }
}

public sealed class GameServerStandIn : IDisposable
{
    class User { public bool Blocked; public string Save = "", DailyDate = ""; public DateTime? DiaPack, HonorPack; public Dictionary<string, string> Stat = new(); }
    class Post { public int Id, ItemCode; public string UserId; public double Count; public DateTime Sent; public DateTime? Opened; }
    class Team { public int Idx, NameIdx; public string JoinDate, Continent, Group; }
    class Entry { public bool IsTeam, Exited, Rewarded; public string UserId, Nation, JoinDate, Group; public JsonObject UserData; public int Stage, Order; public long End; public Team Team; }

    const int GroupSize = 50, TeamSize = 5, TeamsPerGroup = 10, PostDays = 30, PackDays = 30;
    static readonly int[] RoundHours = { 12, 18, 21 };   // the game's rounds (TimeManager): an hour each from these hours of the UTC day
    const string LatestVersion = "6.1.1";   // PlayerData.m_GameVersion of this build
    static readonly Dictionary<string, string> Continents = "america:us ca mx br ar cl co pe|europe:gb de fr es it ru nl pl se pt tr|africa:za eg ng ke ma|oceania:au nz"
        .Split('|').SelectMany(g => g.Split(':')[1].Split(' ').Select(c => (c, g.Split(':')[0]))).ToDictionary(x => x.c, x => x.Item2);

    static readonly JsonSerializerOptions Json = new() { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
    readonly HttpListener listener = new();
    readonly object gate = new();
    readonly Dictionary<string, User> users = new();
    readonly List<Post> posts = new();
    readonly List<(int idx, long start, long end)> events = new();
    readonly List<Entry> entries = new();
    readonly List<Team> teams = new();
    readonly long[][] schedule = new long[2][];   // [0] personal, [1] team: {start, end}; null = the game's rounds

    public string Url { get; private set; }

    public static GameServerStandIn Start(int port = 0)
    {
        if (port == 0)
        {
            TcpListener probe = new(IPAddress.Loopback, 0);
            probe.Start();
            port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
        }
        GameServerStandIn s = new() { Url = "http://127.0.0.1:" + port };
        s.listener.Prefixes.Add(s.Url + "/");
        s.listener.Start();
        Task.Run(s.Loop);
        return s;
    }

    public void Dispose() => listener.Close();

    // ---- hooks: what an operator would set up ----
    public int AddPost(string userId, int itemCode, double count)
    {
        lock (gate) { posts.Add(new Post { Id = posts.Count + 1, UserId = userId, ItemCode = itemCode, Count = count, Sent = DateTime.UtcNow }); return posts.Count; }
    }

    public void AddOperationEvent(int eventIdx, long startTime, long endTime) { lock (gate) events.Add((eventIdx, startTime, endTime)); }

    // Opening and closing times (unix seconds) of the personal or team tournament; also moves the end of today's round.
    public void SetTournamentSchedule(bool team, long start, long end)
    {
        lock (gate)
        {
            schedule[team ? 1 : 0] = new[] { start, end };
            foreach (Entry e in entries.Where(e => e.IsTeam == team && e.JoinDate == Today())) e.End = end;
        }
    }

    // A month pack bought `daysAgo` days ago; today's daily data is given again at the next start, so today's reward is paid.
    public void AddMonthlyPack(string userId, bool dia, int daysAgo = 0)
    {
        lock (gate) { if (dia) U(userId).DiaPack = DateTime.UtcNow.Date.AddDays(-daysAgo); else U(userId).HonorPack = DateTime.UtcNow.Date.AddDays(-daysAgo); U(userId).DailyDate = ""; }
    }

    public void BlockUser(string userId) { lock (gate) U(userId).Blocked = true; }

    // ---- HTTP ----
    void Loop()
    {
        while (listener.IsListening)
        {
            try { Serve(listener.GetContext()); }
            catch (Exception) { }   // the listener closed, or a request it answered itself (a POST with no length: 411)
        }
    }

    void Serve(HttpListenerContext ctx)
    {
        ctx.Response.ContentType = "application/json";   // throws first if the listener has answered the request itself
        Dictionary<string, string> form = new();
        foreach (string pair in new StreamReader(ctx.Request.InputStream).ReadToEnd().Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] kv = pair.Split('=', 2);
            form[WebUtility.UrlDecode(kv[0])] = kv.Length > 1 ? WebUtility.UrlDecode(kv[1]) : "";
        }
        JsonObject reply;
        lock (gate) reply = Answer(ctx.Request.Url.AbsolutePath.TrimStart('/'), form);
        byte[] body = Encoding.UTF8.GetBytes((reply ?? Res(-1)).ToJsonString(Json));
        ctx.Response.StatusCode = reply == null ? 404 : 200;
        ctx.Response.OutputStream.Write(body);
        ctx.Response.Close();
    }

    JsonObject Answer(string path, Dictionary<string, string> f)
    {
        string id = f.GetValueOrDefault("user_id", "");
        switch (path)
        {
            case "time/get_server_time.php":
                return new() { ["res"] = 1, ["time"] = Now(), ["date"] = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss") };
            case "OperationEvent/get_event_list.php":
                return new() { ["res"] = 1, ["list"] = Arr(events.Where(e => e.end > Now()).Select(e => new JsonObject { ["event_idx"] = e.idx, ["start_time"] = e.start, ["end_time"] = e.end })) };
            case "check_bugs.php":
                return new() { ["flag"] = U(id).Blocked ? 1 : 0 };
            case "idle_data/register_user.php":
            case "idle_data/update_user_stat.php":
                foreach (var kv in f) U(id).Stat[kv.Key] = kv.Value;
                return Res(1);
            case "idle_data/save.php":
                U(id).Save = f.GetValueOrDefault("user_data", "");
                return new() { ["result"] = 1 };
            case "idle_data/load.php":
                return new() { ["result"] = 1, ["user_data"] = U(id).Save };   // "" = nothing saved
            case "in_game/daily/get_daily_data.php":
                return U(id).DailyDate == Today() ? Daily(U(id), "remain_dia_day", "remain_honor_day") : Res(0);
            case "in_game/daily/set_daily_data.php":
                return Daily(U(id), "remained_dia_date", "remained_honor_date", true);
            case "post/get_user_post.php":
                return new() { ["res"] = 1, ["post_list"] = Arr(posts.Where(p => p.UserId == id && DaysLeft(p) >= 0).Select(p => new JsonObject {
                    ["post_id"] = p.Id, ["item_code"] = p.ItemCode, ["cnt"] = p.Count, ["open_flag"] = p.Opened == null ? "N" : "Y",
                    ["open_update"] = (p.Opened ?? p.Sent).ToString("yyyy-MM-dd HH:mm"), ["day"] = DaysLeft(p) })) };
            case "post/open_post.php":
                Post post = posts.Find(p => p.UserId == id && p.Id == Int(f, "post_id") && p.Opened == null && DaysLeft(p) >= 0);
                if (post == null) return Res(0);
                post.Opened = DateTime.UtcNow;
                return new() { ["res"] = 1, ["item_code"] = post.ItemCode, ["cnt"] = post.Count };
            case "version/game_version.php":
                return new() { ["res"] = 1, ["platform"] = f.GetValueOrDefault("platform", ""), ["version"] = LatestVersion };
            case "app_link.php":
                return new() { ["res"] = 1, ["link"] = "https://store.example/" + f.GetValueOrDefault("platform", "android") + "/idlegame" };
            case "dungeon/personal_tournament/get_tournament_data.php": return TournamentData(false, id);
            case "dungeon/team/get_tournament_data.php": return TournamentData(true, id);
            case "dungeon/personal_tournament/join_tournament.php": return Join(false, id, f);
            case "dungeon/team/join_tournament.php": return Join(true, id, f);
            case "dungeon/personal_tournament/exit_tournament.php": return Exit(false, id, f);
            case "dungeon/team/exit_tournament.php": return Exit(true, id, f);
            case "dungeon/personal_tournament/rank/rank.php":
            case "dungeon/personal_tournament/result/result_tournament.php": return PersonalRank(id, f);
            case "dungeon/team/rank/rank_tournament.php":
            case "dungeon/team/result/result_tournament.php": return TeamRank(id, f);
            case "dungeon/team/rank/rank_tournament_group.php": return TeamMembers(id, f);
            case "dungeon/personal_tournament/result/receive_reward.php": return Reward(false, id, f);
            case "dungeon/team/result/receive_reward.php": return Reward(true, id, f);
            // the operators' calls (not the game's): the hooks above
            case "operator/post": return new() { ["res"] = 1, ["post_id"] = AddPost(id, Int(f, "item_code"), double.TryParse(f.GetValueOrDefault("count"), out double n) ? n : 0) };
            case "operator/month_pack": AddMonthlyPack(id, f.GetValueOrDefault("dia") == "1", Int(f, "days_ago")); return Res(1);
            case "operator/round": SetTournamentSchedule(f.GetValueOrDefault("team") == "1", Int(f, "start"), Int(f, "end")); return Res(1);
            default: return null;
        }
    }

    // ---- daily (monthly packs: 29 days left on the day bought, -1 once expired, then the pack is gone) ----
    JsonObject Daily(User u, string diaKey, string honorKey, bool refresh = false)
    {
        int dia = Remain(u.DiaPack), honor = Remain(u.HonorPack);
        JsonObject r = new() { ["res"] = 1, ["purchased_dia"] = u.DiaPack == null ? 0 : 1, ["purchased_honor"] = u.HonorPack == null ? 0 : 1, [diaKey] = dia, [honorKey] = honor };
        if (refresh)
        {
            u.DailyDate = Today();
            if (dia < 0) u.DiaPack = null;
            if (honor < 0) u.HonorPack = null;
        }
        return r;
    }

    static int Remain(DateTime? bought) => bought == null ? -1 : Math.Max(-1, PackDays - 1 - (DateTime.UtcNow.Date - bought.Value).Days);
    static int DaysLeft(Post p) => PostDays - (DateTime.UtcNow.Date - p.Sent.Date).Days;

    // ---- tournaments: one round per kind and join date; ranks come from the stages the joined users reported ----
    JsonObject TournamentData(bool team, string id)
    {
        Entry e = entries.LastOrDefault(x => x.IsTeam == team && x.UserId == id);
        if (e == null || e.Exited && e.Rewarded)
        {
            bool today = e != null && e.JoinDate == Today();
            return new() { ["res"] = -1, ["exit_dungeon"] = YN(today), ["get_reward"] = YN(today), ["today_date"] = Today() };
        }
        return new() { ["res"] = 1, ["team"] = e.Group, ["join_date"] = e.JoinDate, ["today_date"] = Today(), ["exit_dungeon"] = YN(e.Exited),
                       ["get_reward"] = YN(e.Rewarded), ["remain_time"] = e.End };
    }

    JsonObject Join(bool team, string id, Dictionary<string, string> f)
    {
        if (id == "" || U(id).Blocked) return Res(-1);
        if (entries.Any(x => x.UserId == id && (!(x.Exited && x.Rewarded) || x.IsTeam == team && x.JoinDate == Today()))) return Res(-2);
        long[] w = Window(team);
        if (Now() < w[0] || Now() >= w[1]) return Res(0);
        Entry e = new() { IsTeam = team, UserId = id, Nation = f.GetValueOrDefault("nation", ""), JoinDate = Today(), End = w[1], Order = entries.Count,
                          UserData = f.TryGetValue("user_data", out string data) && data != "" ? JsonNode.Parse(data).AsObject() : new JsonObject() };
        if (team)
        {
            string continent = Continents.GetValueOrDefault(e.Nation.ToLowerInvariant(), "asia");
            List<Team> round = teams.Where(t => t.JoinDate == e.JoinDate).ToList();
            e.Team = round.FirstOrDefault(t => t.Continent == continent && entries.Count(x => x.Team == t) < TeamSize);
            if (e.Team == null)
            {
                e.Team = new Team { Idx = teams.Count + 1, JoinDate = e.JoinDate, Continent = continent, NameIdx = round.Count(t => t.Continent == continent) + 1,
                                    Group = Letter(round.Count / TeamsPerGroup) };
                teams.Add(e.Team);
            }
            e.Group = e.Team.Group;
        }
        else e.Group = Letter(entries.Count(x => !x.IsTeam && x.JoinDate == e.JoinDate) / GroupSize);
        entries.Add(e);
        return new() { ["res"] = 1, ["remain_time"] = e.End, ["join_date"] = e.JoinDate, ["team"] = e.Group };
    }

    // Leaving gives back the stats the user had when joining (sent as user_data).
    JsonObject Exit(bool team, string id, Dictionary<string, string> f)
    {
        Entry e = Find(team, id, f);
        if (e == null) return Res(-1);
        e.Exited = true;
        JsonObject r = e.UserData.DeepClone().AsObject();
        r["res"] = 1;
        return r;
    }

    JsonObject PersonalRank(string id, Dictionary<string, string> f)
    {
        Entry me = Find(false, id, f);
        if (me == null) return Res(-1);
        Report(me, f);
        List<Entry> list = Group(me);
        int i = list.IndexOf(me);
        JsonObject r = new() { ["res"] = 1, ["rank_list"] = Arr(list.Select((x, k) => Row(x, k + 1))), ["rank_me"] = Row(me, i + 1),
                               ["my_team"] = me.Group, ["my_rank"] = i + 1, ["my_id"] = me.UserId, ["my_stage"] = me.Stage, ["multiple"] = 1 };
        if (i > 0) r["rank_before"] = Row(list[i - 1], i);
        if (i + 1 < list.Count) r["rank_next"] = Row(list[i + 1], i + 2);
        return r;
    }

    JsonObject TeamRank(string id, Dictionary<string, string> f)
    {
        Entry me = Find(true, id, f);
        if (me == null) return Res(-1);
        Report(me, f);
        List<Team> list = Teams(me);
        return new() { ["res"] = 1, ["rank_list"] = Arr(list.Select((t, k) => TeamRow(t, k + 1, me))), ["rank_me"] = TeamRow(me.Team, list.IndexOf(me.Team) + 1, me),
                       ["user_idx"] = me.UserId, ["user_rank"] = Members(me.Team).IndexOf(me) + 1, ["user_stage"] = me.Stage, ["multiple"] = 1 };
    }

    JsonObject TeamMembers(string id, Dictionary<string, string> f)
    {
        Entry me = Find(true, id, f);
        if (me == null) return Res(-1);
        Report(me, f);
        Team t = teams.Find(x => x.Idx == Int(f, "selected_team")) ?? me.Team;
        return new() { ["res"] = 1, ["rank_list"] = Arr(Members(t).Select((x, k) => new JsonObject {
            ["mine"] = x == me ? 1 : 0, ["team_continent"] = t.Group, ["team_name"] = t.Continent, ["name_idx"] = t.NameIdx,
            ["user_id"] = x.UserId, ["nation"] = x.Nation, ["stage"] = x.Stage, ["rank"] = k + 1 })) };
    }

    // Given once, after the round has ended, by the rank the server computes (personal: in the group; team: the team's rank).
    JsonObject Reward(bool team, string id, Dictionary<string, string> f)
    {
        Entry me = Find(team, id, f);
        if (me == null) return Res(-1);
        if (Now() < me.End || me.Rewarded) return Res(0);
        me.Rewarded = true;
        int rank = team ? Teams(me).IndexOf(me.Team) + 1 : Group(me).IndexOf(me) + 1;
        // The game's tables (TournamentTeamReward.xml, TournamentPersonalReward.xml); honor is a tenth of the dia.
        int dia = team ? 1650 - 150 * rank : rank <= 3 ? new[] { 3000, 2000, 1500 }[rank - 1] : rank <= 10 ? 1000 : 860 - 60 * ((rank - 1) / 10);
        return new() { ["res"] = 1, ["rank"] = rank, ["cnt_dia"] = dia, ["cnt_honor"] = dia / 10, ["multiple"] = 1 };
    }

    Entry Find(bool team, string id, Dictionary<string, string> f)
    {
        string date = f.GetValueOrDefault("join_date", "");
        return entries.LastOrDefault(x => x.IsTeam == team && x.UserId == id && (date == "" || x.JoinDate == date));
    }

    void Report(Entry e, Dictionary<string, string> f)
    {
        if (f.ContainsKey("stage") && !e.Exited && Now() < e.End) e.Stage = Int(f, "stage");
    }

    List<Entry> Group(Entry me) => entries.Where(x => !x.IsTeam && x.JoinDate == me.JoinDate && x.Group == me.Group).OrderByDescending(x => x.Stage).ThenBy(x => x.Order).ToList();
    List<Entry> Members(Team t) => entries.Where(x => x.Team == t).OrderByDescending(x => x.Stage).ThenBy(x => x.Order).ToList();
    List<Team> Teams(Entry me) => teams.Where(t => t.JoinDate == me.JoinDate && t.Group == me.Group).OrderByDescending(Score).ThenBy(t => t.Idx).ToList();
    int Score(Team t) => entries.Where(x => x.Team == t).Sum(x => x.Stage);

    static JsonObject Row(Entry x, int rank) => new() { ["user_id"] = x.UserId, ["alias"] = x.UserId, ["nation"] = x.Nation, ["rank"] = rank, ["stage"] = x.Stage, ["team"] = x.Group };

    JsonObject TeamRow(Team t, int rank, Entry me) => new() { ["idx"] = t.Idx, ["team_name"] = t.Continent, ["team_continent"] = t.Group, ["name_idx"] = t.NameIdx,
                                                              ["stage"] = Score(t), ["rank"] = rank, ["my_team"] = t == me.Team ? 1 : 0 };

    // The round open now, else the next one.
    long[] Window(bool team)
    {
        long midnight = Now() - Now() % 86400;
        long start = RoundHours.Select(h => midnight + h * 3600L).FirstOrDefault(s => Now() < s + 3600, midnight + 86400 + RoundHours[0] * 3600L);
        return schedule[team ? 1 : 0] ?? new[] { start, start + 3600 };
    }

    // ---- small helpers ----
    User U(string id) => users.TryGetValue(id, out User u) ? u : users[id] = new User();
    static JsonObject Res(int res) => new() { ["res"] = res };
    static JsonArray Arr(IEnumerable<JsonObject> items) => new(items.ToArray<JsonNode>());
    static int Int(Dictionary<string, string> f, string key) => int.TryParse(f.GetValueOrDefault(key), out int v) ? v : 0;
    static string YN(bool b) => b ? "Y" : "N";
    static string Letter(int n) => ((char)('A' + n)).ToString();
    static string Today() => DateTime.UtcNow.ToString("yyyy-MM-dd");
    static long Now() => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
}
