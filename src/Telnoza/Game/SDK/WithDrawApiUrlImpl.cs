/*
 * Builds withdrawal and reward endpoint addresses from the domain that WConfig reports. Four bases
 * are composed on every call: two under /game/cash that include Encourage.Instance.Config.urlId
 * (one plain, one with v2 before the id) and two short ones without it. Each endpoint getter
 * appends one fixed path to one of these bases. Nothing is cached, so a changed domain, config or
 * token appears in the next URL built. The urlId bases need the Encourage config that
 * TelnozaGameSDK.Init passes to SetConfig.
 */
namespace Telnoza.Game.SDK
{
    using Torvator;

    public class WithDrawApiUrlImpl : WithDrawApiUrl
    {
        /// <summary>
        /// Unlike the other endpoints, this one sits under /game/luckydraw rather than /game/cash.
        /// </summary>
        public string GetDeleteUserInfoUrl()
        {
            return UrlWrap($"{WConfig.GetDomain()}/game/luckydraw/pgd/user/info");
        }

        public string GetBaseUrl()
        {
            return UrlWrap(
                $"{WConfig.GetDomain()}/game/cash/{Encourage.Instance.Config.urlId}/coin");
        }

        public string GetBaseUrlV2()
        {
            return UrlWrap(
                $"{WConfig.GetDomain()}/game/cash/v2/{Encourage.Instance.Config.urlId}/coin");
        }

        public string GetShortBaseUrl()
        {
            return UrlWrap(
                $"{WConfig.GetDomain()}/game/cash");
        }

        public string GetShortBaseUrlV2()
        {
            return UrlWrap(
                $"{WConfig.GetDomain()}/game/cash/v2");
        }

        public string GetAddEnergyUrl()
        {
            return GetBaseUrlV2() + "/add_energy";
        }

        public string GetDoTaskUrl()
        {
            return GetBaseUrlV2() + "/dotask";
        }

        public string GetDoTaskNewUrl()
        {
            return GetBaseUrlV2() + "/dotask_new";
        }

        public string GetQueryTaskUrl()
        {
            return GetBaseUrl() + "/query_task_status";
        }

        public string GetQueryCoinUrl()
        {
            return GetBaseUrl() + "/query_coin";
        }

        public string GetRulesUrl()
        {
            // The auth token is read now and placed in the query string, so a URL built before
            // SetToken keeps the old token.
            return GetBaseUrl() + "/query_rules?rules_name=draw_rules&auth_token=" +
                   UBase.Instance.GetToken();
        }

        public string GetSignUrl()
        {
            return GetBaseUrlV2() + "/sign";
        }

        public string GetGoodsUrl()
        {
            // Short-base endpoints omit urlId, so they do not depend on the Encourage config.
            return GetShortBaseUrlV2() + "/goods";
        }

        public string GetQueryGradeRewardUrl(int grade)
        {
            // The grade is appended as decimal text; for example, grade 3 ends the URL with
            // query_grade_reward?grade=3.
            return GetBaseUrl() + "/query_grade_reward?grade=" + grade;
        }

        public string GetWithDrawUrl()
        {
            return GetShortBaseUrlV2() + "/order";
        }

        public string GetClockInUrl()
        {
            return GetBaseUrlV2() + "/clock_in";
        }

        public string GetBonusRankingUrl()
        {
            return GetShortBaseUrl() + "/starcraft/bonus/ranking";
        }

        public string GetInviteBindUrl()
        {
            return GetShortBaseUrl() + "/invite/bind";
        }

        public string GetQueryInviteUrl()
        {
            return GetShortBaseUrl() + "/invite/query_invite";
        }

        public string GetUserProfile()
        {
            return GetShortBaseUrl() + "/starcraft/user_profile";
        }

        public string GetBonusRulesUrl()
        {
            return GetBaseUrl() + "/query_rules?auth_token=" + UBase.Instance.GetToken() +
                   "&rules_name=bonus_rules";
        }

        public string GetSetGradeUrl()
        {
            return GetBaseUrlV2() + "/set_grade";
        }

        public string GetBlackListUrl()
        {
            // Gives /game/cash/v2/risk, the same text as GetShortBaseUrlV2 plus /risk.
            return GetShortBaseUrl()+"/v2/risk";
        }

        public string GetOpenFudaiUrl()
        {
            return GetBaseUrlV2() + "/wufu_play_151";
        }

        public string GetShipLevelRewardUrl()
        {
            return GetBaseUrlV2() + "/ship_level_reward";
        }

        public string GetAddCoinUrl()
        {
            return GetBaseUrlV2() + "/add_coin";
        }

        public string GetHitColorEggUrl()
        {
            return GetBaseUrl() + "/hit_color_egg";
        }

        public string GetMergeRedCoinUrl()
        {
            return GetBaseUrlV2() + "/merge_reward";
        }

        public string GetPgGradeReward()
        {
            return GetBaseUrlV2() + "/pg_grade_reward";
        }

        public string GetChapterRedCoinRewardUrl()
        {
            return GetBaseUrlV2() + "/star_atlas";
        }

        public string GetWithDrawV3Url()
        {
            // Shares the /game/cash/v2/order prefix with GetWithDrawUrl and adds /v3.
            return GetShortBaseUrlV2() + "/order/v3";
        }

        public string GetInviteFriendInfoUrl()
        {
            return GetBaseUrl() + "/pupil_list";
        }

        public string GetGoodsByTypeUrl()
        {
            return GetShortBaseUrlV2() + "/goods/type";
        }

        public string GetInviteFriendDetailInfo()
        {
            return GetBaseUrlV2() + "/pupil_detail_list";
        }

        public string GetEarnTogetherRule()
        {
            return GetBaseUrl() + "/query_rules?auth_token=" + UBase.Instance.GetToken() +
                   "&rules_name=pupil_rules";
        }

        public string GetLimitCashDraw()
        {
            return GetBaseUrlV2() + "/limited/draw";
        }

        public string GetLimitCashRule()
        {
            return GetBaseUrl() + "/query_rules?auth_token=" + UBase.Instance.GetToken() +
                   "&rules_name=limited_withdraw_rules";
        }

        public string GetQandAUrl()
        {
            return GetShortBaseUrl() + "/q_and_a?auth_token=" + UBase.Instance.GetToken();
        }

        private string UrlWrap(string url)
        {
            if (!url.Contains("http") && !url.Contains("https"))
            {
                url = "https://" + url;
            }

            return url;
        }
    }
}
