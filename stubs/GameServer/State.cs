// Part of the stand-in for the game's cash / red-packet server: per-user state, the catalog (goods, tasks,
// coupon and coin limits, sign-in rewards) and the rules each endpoint applies to them.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public class Order
    {
        public string order_no, status, error_message = "", day, channel = "";
        public int goods_id, amount, coins, energy;
        public long created, updated;
    }

    public class PayUser { public string name = "", id_card = "", phone = "", ali_account = ""; }

    public class User
    {
        public long id, created, invited_by;
        public string token, name, day = "";
        public int coins, energy, grade, sign_days, clock_in_days, sign_index, pay_today, fail_code;
        public bool today_sign, today_clock_in, risk, wx_unverified;
        public Dictionary<string, int> tasks_today = new(), tasks_total = new(), energy_today = new(), energy_total = new(), coin_today = new(), coin_total = new();
        public List<Order> orders = new();
        public List<KeyValuePair<long, string>> invitees = new();   // invitee id, day bound
        public PayUser pay = new();
    }

    public class Store
    {
        public long next_id = 10001, next_order = 1;
        public Dictionary<string, User> users = new();
    }

    public static class Rules
    {
        public const string Pending = "审核中", Paid = "提现成功", Failed = "支付失败";
        public const int DailyCooldown = 30 * 60, PayPerDay = 10, SignLimit = 30, InviteReward = 2000;
        public static readonly int[] SignRewards = { 300, 400, 500, 600, 800, 1000, 2000 };

        public record GoodsDef(int id, string name, int amount, int grade, int coins, int guazi, int sign, bool daily = false, bool newUser = false, int type = 0);
        public static readonly GoodsDef[] Goods =
        {
            new(101, "0.3元", 30, 1, 3000, 2, 0, daily: true), new(102, "0.3元", 30, 1, 3000, 2, 0, daily: true),
            new(103, "0.3元", 30, 1, 3000, 2, 0, daily: true), new(104, "0.3元", 30, 1, 3000, 2, 0, daily: true),
            new(105, "0.3元", 30, 1, 3000, 2, 0, daily: true),
            new(1, "0.5元", 50, 2, 5000, 3, 1, newUser: true), new(2, "1元", 100, 5, 10000, 5, 2),
            new(3, "5元", 500, 15, 50000, 10, 5), new(4, "20元", 2000, 30, 200000, 20, 10),
        };

        public record TaskDef(string name, string kind, string intro, int reward, int limit, bool daily);
        public static readonly TaskDef[] Tasks =
        {
            new("redpacket_300", "redpacket", "定时红包5分钟", 200, 1, true), new("redpacket_600", "redpacket", "定时红包10分钟", 300, 1, true),
            new("redpacket_1200", "redpacket", "定时红包20分钟", 500, 1, true), new("redpacket_1800", "redpacket", "定时红包30分钟", 800, 1, true),
            new("first_login", "other", "新人红包", 3000, 1, false), new("redpacket_ufo", "other", "飞碟红包", 100, 10, true),
            new("pass_level", "normal", "闯关奖励", 100, 5, true), new("watch_video", "normal", "看视频领红包币", 50, 10, true),
        };

        // type, reward per call, daily limit, lifetime limit (0 = none)
        public record LimitDef(string type, int reward, int daily, int total);
        public static readonly LimitDef[] Energy =
        {
            new("ads_normal", 1, 20, 0), new("ads_ticket", 1, 10, 0), new("ads_cashrace", 1, 5, 0), new("id_card", 5, 1, 1),
            new("zhuiguang_install", 2, 5, 0), new("zhuiguang_activate", 3, 5, 0),
            new("naga_install", 1, 5, 0), new("naga_activate", 2, 5, 0), new("naga_extra_install", 1, 5, 0),
            new("naga_extra_activate", 2, 5, 0), new("naga_task_install", 1, 5, 0), new("naga_task_activate", 2, 5, 0),
        };
        public static readonly LimitDef[] Coin = { new("ads_coin", 100, 10, 1000), new("box_coin", 50, 5, 500) };

        public static long Now => DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public static string Today => DateTime.Now.ToString("yyyy-MM-dd");
        public static string Stamp(long t) => DateTimeOffset.FromUnixTimeSeconds(t).ToLocalTime().ToString("yyyy-MM-dd HH:mm:ss");

        // New day: daily flags and counters start again; orders left pending for a day fail and are refunded.
        public static void Touch(User u)
        {
            if (u.day != Today)
            {
                u.day = Today; u.today_sign = u.today_clock_in = false; u.pay_today = 0;
                u.tasks_today.Clear(); u.energy_today.Clear(); u.coin_today.Clear();
            }
            foreach (var o in u.orders.Where(o => o.status == Pending && Now - o.created > 86400).ToList())
                Fail(u, o, "第三方支付平台审核未通过");
        }

        public static void Fail(User u, Order o, string msg)
        {
            o.status = Failed; o.error_message = msg; o.updated = Now;
            u.coins += o.coins; u.energy += o.energy;
        }

        static int Get(Dictionary<string, int> d, string k) => d.TryGetValue(k, out var v) ? v : 0;
        static void Inc(Dictionary<string, int> d, string k) => d[k] = Get(d, k) + 1;

        // ---- tasks ----
        public static int DoneCount(User u, TaskDef t) => Get(t.daily ? u.tasks_today : u.tasks_total, t.name);
        public static object TaskJson(User u, TaskDef t) => new
        {
            do_cnt = DoneCount(u, t), intro = t.intro, is_done = DoneCount(u, t) >= t.limit, limit = t.limit, name = t.name,
            reward_num = t.reward, reward_type = "coin", show = true, type = t.kind, exp_time = 0
        };
        public static object[] TaskList(User u, string kind) => Tasks.Where(t => t.kind == kind).Select(t => TaskJson(u, t)).ToArray();

        public static (int code, string msg, int reward) DoTask(User u, string name, string kind)
        {
            var t = Tasks.FirstOrDefault(x => x.name == name);
            if (t == null) return (2201, "请检查任务名是否正确", 0);
            if (kind != null && kind != t.kind) return (2208, "请检查任务名是否正确", 0);
            if (DoneCount(u, t) >= t.limit) return (2207, "任务已经完成", 0);
            if (t.kind == "redpacket")
            {
                var chain = Tasks.Where(x => x.kind == "redpacket").ToList();
                int i = chain.IndexOf(t);
                if (i > 0 && DoneCount(u, chain[i - 1]) < chain[i - 1].limit) return (2209, "前一个任务未完成", 0);
            }
            Inc(u.tasks_today, t.name); Inc(u.tasks_total, t.name);
            u.coins += t.reward;
            return (0, "ok", t.reward);
        }

        // ---- coupons (energy) and coin limits ----
        public static object[] Limits(User u, LimitDef[] defs, Dictionary<string, int> today, Dictionary<string, int> total) =>
            defs.Select(d => (object)new
            {
                type = d.type, reward_num = d.reward, today_do_count = Get(today, d.type), daily_limit_count = d.daily,
                daily_limit_num = d.daily * d.reward, total_do_count = Get(total, d.type), total_limit_count = d.total > 0 ? d.total : 99999,
                user_coin = u.coins, is_done = Get(today, d.type) >= d.daily || (d.total > 0 && Get(total, d.type) >= d.total)
            }).ToArray();

        public static (int code, string msg, int added) Add(User u, LimitDef[] defs, Dictionary<string, int> today, Dictionary<string, int> total, string type, bool energy)
        {
            var d = defs.FirstOrDefault(x => x.type == type);
            if (d == null) return (2204, "请检查增加的活力值是否正确", 0);
            if (Get(today, type) >= d.daily || (d.total > 0 && Get(total, type) >= d.total)) return (2225, "无可领取的奖励", 0);
            Inc(today, type); Inc(total, type);
            if (energy) u.energy += d.reward; else u.coins += d.reward;
            return (0, "ok", d.reward);
        }

        // ---- goods and orders ----
        public static bool Live(Order o) => o.status != Failed;
        public static bool GoodsDone(User u, GoodsDef g) => u.orders.Any(o => o.goods_id == g.id && Live(o) && (!g.daily || o.day == Today));
        public static int DailyRemain(User u)
        {
            var last = u.orders.Where(o => Live(o) && o.day == Today && Goods.Any(g => g.id == o.goods_id && g.daily)).Select(o => o.created).DefaultIfEmpty(0).Max();
            return last == 0 ? 0 : (int)Math.Max(0, last + DailyCooldown - Now);
        }

        public static JObject GoodsResult(User u, int? type = null)
        {
            var current = Goods.FirstOrDefault(g => g.daily && !GoodsDone(u, g));
            var list = Goods.Where(g => type == null || g.type == type).Select(g => new
            {
                id = g.id, new_user_only = g.newUser, premise = new[] { new { grade = g.grade, coins = g.coins, guazi = g.guazi, sign = g.sign, activate = 0 } },
                is_done = GoodsDone(u, g), name = g.name, amount = g.amount, is_show = !g.daily || g == current, hide = false, type = "cash",
                good_type = g.type, discount = 1f, ore_before_discount = g.guazi, after_before_discount = g.guazi,
                remain_amount = g.daily ? Goods.Count(x => x.daily && !GoodsDone(u, x)) : GoodsDone(u, g) ? 0 : 1, total_amount = g.daily ? Goods.Count(x => x.daily) : 1
            });
            return JObject.FromObject(new
            {
                goods = list, remain_seconds = (float)DailyRemain(u), daily_cash_total_finish = current == null,
                is_dynamic = false, dynamic_initial_count = 0, dynamic_max_show_count = 0, current_dynamic_count = 0
            });
        }

        public static (int code, string msg, Order order) CreateOrder(User u, int goodsId, Store s)
        {
            var g = Goods.FirstOrDefault(x => x.id == goodsId);
            if (g == null) return (2304, "提现商品不存在", null);
            if (g.newUser && Now - u.created > 7 * 86400) return (2306, "新用户专享", null);
            if (g.daily)
            {
                if (Goods.Where(x => x.daily).All(x => GoodsDone(u, x))) return (2310, "今日提现名额已达上限", null);
                if (GoodsDone(u, g)) return (2314, "每日只能提现一次", null);
                if (DailyRemain(u) > 0) return (2302, "请" + DailyRemain(u) + "秒后再提现", null);
            }
            else if (GoodsDone(u, g)) return (2302, "订单非法", null);
            if (u.grade < g.grade) return (2308, "不满足提现等级", null);
            if (u.clock_in_days < g.sign) return (2305, "登录天数不足", null);
            if (u.energy < g.guazi) return (2309, "不满足提现瓜子数", null);
            if (u.coins < g.coins) return (2307, "不满足提现金币要求", null);
            u.coins -= g.coins; u.energy -= g.guazi;
            var o = new Order
            {
                order_no = "WD" + DateTime.Now.ToString("yyyyMMddHHmmss") + (s.next_order++).ToString("D6"), status = Pending, day = Today,
                goods_id = g.id, amount = g.amount, coins = g.coins, energy = g.guazi, created = Now, updated = Now
            };
            u.orders.Add(o);
            return (0, "ok", o);
        }

        // ---- query_coin: the whole account as QueryCoinResult fields ----
        public static JObject CoinInfo(User u)
        {
            var next = SignRewards[u.sign_days % SignRewards.Length];
            return JObject.FromObject(new
            {
                user_coin = u.coins, user_energy = u.energy, user_grade = u.grade, user_pg_grade = 0, user_ship_level = 0,
                add_coin_limit = Limits(u, Coin, u.coin_today, u.coin_total), add_energy_limit = Limits(u, Energy, u.energy_today, u.energy_total),
                normal_task_list = TaskList(u, "normal"), redpacket_task_list = TaskList(u, "redpacket"), other_task_list = TaskList(u, "other"),
                sign_info = SignInfo(u), sign_reward_list = SignRewards.Select((c, i) => new { coin = c, day = i + 1 }),
                clock_in_info = new { clock_in_days = u.clock_in_days, today_clock_in = u.today_clock_in },
                open_time = u.created, server_time = Now, share_num = 0f, today_energy_limit = Get(u.energy_today, "ads_normal") >= Energy[0].daily,
                total_rat = 0, today_share = 0f, total_share = 0f, share_rate = 0f, rat_list = new object[0], newgrade_task_list = new object[0],
                state_list = new object[0], universe_task_list = new object[0], cow_grade_task_list = new object[0], tech_grade_task_list = new object[0],
                exp_params = new { key_cash_new_user_welfare_171 = "key_cash_new_user_welfare_171_1", cash_exp = "" },
                hit_color_egg_count = 0, enable_invite = true, is_forbidden_ip = false, create_version = "1.0.0",
                merge_info = new { merge_total_reward = 0, merge_limit_reward = 0 }, star_atlas_done_list = new object[0], star_atlas_award = 0,
                bonus_star_grade = 0, bonus_award_status = 2, bonus_grade_reward = new object[0], in_bonus_act = false, spring_cash_race_enable = false,
                user_name = u.name, withdraw_count = u.orders.Count(o => o.status == Paid), rebate_withdraw_count = 0,
                id_card_count = string.IsNullOrEmpty(u.pay.id_card) ? 0 : 1, limited_withdraw_amount = 0, begin_draw_time = 0, ad_cold_time = 0
            });
        }

        public static object SignInfo(User u) => new
        {
            max_sign_days = SignRewards.Length, sign_days = u.sign_days, today_sign = u.today_sign,
            ad_coin = SignRewards[(u.today_sign ? u.sign_days + SignRewards.Length - 1 : u.sign_days) % SignRewards.Length], limit_sign_days = SignLimit
        };
    }
}
