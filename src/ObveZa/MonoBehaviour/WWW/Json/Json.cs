/*
 * Defines names and addresses as compile-time constants, with no state and no methods. Post holds
 * key strings, mostly lower snake case, for user, action, item, coin, purchase and device fields.
 * It then adds generic numbered slots and a grid of c-prefixed keys, and two of its members are
 * values rather than keys. URL builds each endpoint by appending a path to a single base, Main. C#
 * const values are copied into calling code when it compiles, so any edit here takes effect only
 * after the code that uses it is rebuilt.
 */
namespace ObveZa.MonoBehaviour.WWW.Json
{
    /// <summary>
    /// Every member is const, so these strings can serve as switch case labels and attribute
    /// arguments, and they cannot be changed at run time.
    /// </summary>
    public static class Post
    {

        public const string DeviceID = "device_id";
        public const string CountryCode = "country_code";
        public const string UserName = "user_name";
        public const string UserValue01 = "user_value01";
        public const string Period = "period";
        public const string SortType = "sort_type";
        public const string TotalPlaytime = "total_playtime";
        public const string UserState1 = "user_state01";
        public const string UserState2 = "user_state02";
        public const string UserState3 = "user_state03";
        public const string UserState4 = "user_state04";
        public const string UserState5 = "user_state05";
        public const string UserState6 = "user_state06";
        public const string UserAchieve = "user_achieve";
        public const string UserItems = "user_items";
        public const string ActionCategory = "action_category";
        public const string ActionState01 = "action_state01";
        public const string ActionState02 = "action_state02";
        public const string ActionState03 = "action_state03";
        public const string DispType = "disp_type";
        /// <summary>
        /// AppVerStr is key text, while AppVer and AppVerCode just below it are values, one a
        /// string and one an int, not key names like the members around them.
        /// </summary>
        public const string AppVerStr = "app_ver";
        public const string AppVer = "1";
        public const int AppVerCode = 3;
        public const string ItemCategory = "item_category";
        public const string ItemRank = "item_rank";
        public const string ItemBefore = "item_before";
        public const string ItemAfter = "item_after";
        public const string CompleteStatus = "complete_status";
        public const string PruductId = "pruduct_id";
        public const string CashValue = "cash_value";
        public const string OrderNumber = "order_number";
        public const string Id = "id";
        public const string ItemId = "item_id";
        public const string CoinType = "coin_type";
        public const string CoinUsage = "coin_usage";
        public const string CoinBefore = "coin_before";
        public const string CoinAfter = "coin_after";
        public const string PresentId = "present_id";
        public const string EventId = "event_id";
        public const string TypeId = "type_id";
        /// <summary>
        /// Holds the same text as UserValue01 above, so both names produce one identical key.
        /// UserValue2 to UserValue5 continue the numbering from two.
        /// </summary>
        public const string UserValue1 = "user_value01";
        public const string UserValue2 = "user_value02";
        public const string UserValue3 = "user_value03";
        public const string UserValue4 = "user_value04";
        public const string UserValue5 = "user_value05";
        public const string InvitationCode = "invitation_code";
        public const string ChangeCode = "change_code";
        public const string DeleteFlg = "delete_flg";
        public const string FacebookId = "facebook_id";
        public const string RequestId = "request_id";

        /// <summary>
        /// Ten generic keys follow, Int01 to Int05 and String01 to String05, and each key is its
        /// member name in lower case with a two-digit number.
        /// </summary>
        public const string Int01 = "int01";
        public const string Int02 = "int02";
        public const string Int03 = "int03";
        public const string Int04 = "int04";
        public const string Int05 = "int05";

        public const string String01 = "string01";
        public const string String02 = "string02";
        public const string String03 = "string03";
        public const string String04 = "string04";
        public const string String05 = "string05";

        /// <summary>
        /// Keys for a grid of 21 groups with three entries each, 63 in all. Each key equals its
        /// member name, so c7_2 maps to "c7_2", and adding a group means three new lines in the
        /// same pattern.
        /// </summary>
        public const string c1_1 = "c1_1";
        public const string c1_2 = "c1_2";
        public const string c1_3 = "c1_3";
        public const string c2_1 = "c2_1";
        public const string c2_2 = "c2_2";
        public const string c2_3 = "c2_3";
        public const string c3_1 = "c3_1";
        public const string c3_2 = "c3_2";
        public const string c3_3 = "c3_3";
        public const string c4_1 = "c4_1";
        public const string c4_2 = "c4_2";
        public const string c4_3 = "c4_3";
        public const string c5_1 = "c5_1";
        public const string c5_2 = "c5_2";
        public const string c5_3 = "c5_3";
        public const string c6_1 = "c6_1";
        public const string c6_2 = "c6_2";
        public const string c6_3 = "c6_3";
        public const string c7_1 = "c7_1";
        public const string c7_2 = "c7_2";
        public const string c7_3 = "c7_3";
        public const string c8_1 = "c8_1";
        public const string c8_2 = "c8_2";
        public const string c8_3 = "c8_3";
        public const string c9_1 = "c9_1";
        public const string c9_2 = "c9_2";
        public const string c9_3 = "c9_3";
        public const string c10_1 = "c10_1";
        public const string c10_2 = "c10_2";
        public const string c10_3 = "c10_3";
        public const string c11_1 = "c11_1";
        public const string c11_2 = "c11_2";
        public const string c11_3 = "c11_3";
        public const string c12_1 = "c12_1";
        public const string c12_2 = "c12_2";
        public const string c12_3 = "c12_3";
        public const string c13_1 = "c13_1";
        public const string c13_2 = "c13_2";
        public const string c13_3 = "c13_3";
        public const string c14_1 = "c14_1";
        public const string c14_2 = "c14_2";
        public const string c14_3 = "c14_3";
        public const string c15_1 = "c15_1";
        public const string c15_2 = "c15_2";
        public const string c15_3 = "c15_3";
        public const string c16_1 = "c16_1";
        public const string c16_2 = "c16_2";
        public const string c16_3 = "c16_3";
        public const string c17_1 = "c17_1";
        public const string c17_2 = "c17_2";
        public const string c17_3 = "c17_3";
        public const string c18_1 = "c18_1";
        public const string c18_2 = "c18_2";
        public const string c18_3 = "c18_3";
        public const string c19_1 = "c19_1";
        public const string c19_2 = "c19_2";
        public const string c19_3 = "c19_3";
        public const string c20_1 = "c20_1";
        public const string c20_2 = "c20_2";
        public const string c20_3 = "c20_3";
        public const string c21_1 = "c21_1";
        public const string c21_2 = "c21_2";
        public const string c21_3 = "c21_3";
    }

    /// <summary>
    /// Every member except Main is Main followed by a path of the form /area/action, and the areas
    /// used are user, battle, history, device and facebook.
    /// </summary>
    public static class URL
    {
        /// <summary>
        /// Base that every endpoint below extends. Each appended path begins with a slash, so Main
        /// must not end with one, or every address would contain a double slash.
        /// </summary>
        public const string Main = "http://203.0.113.10:8080/magicclashweb/rest";

        /// <summary>
        /// Concatenating two consts yields a const, so each full address is fixed at compile time;
        /// this one, for example, is Main with "/user/updateUserStatus" appended.
        /// </summary>
        public const string UpdateUserStatus = Main + "/user/updateUserStatus";
        public const string InsertUserScore = Main + "/battle/insertUserScore";
        public const string LoadRankingList = Main + "/battle/loadRankingList";
        public const string InsertUserLogin = Main + "/history/insertUserLogin";
        public const string InsertUserAction = Main + "/history/insertUserAction";
        public const string LoadAdStatus = Main + "/user/loadAdStatus";
        public const string LoadAdStatusById = Main + "/user/loadAdStatusById";
        public const string LoadIncentiveFlgResource = Main + "/user/loadIncentiveFlgResource";
        /// <summary>
        /// The member name UtilFlags does not match its path, which ends in checkUtil, so search by
        /// the path text when tracing which constant a request used.
        /// </summary>
        public const string UtilFlags = Main + "/user/checkUtil";
        public const string InsertUserPurchase = Main + "/history/insertUserPurchase";
        public const string InsertUserItems = Main + "/history/insertUserItems";
        public const string LoadStarRankingList = Main + "/battle/loadStarRankingList";
        public const string RequestPresentList = Main + "/user/requestPresentList";
        public const string RequestPresentHistory = Main + "/user/requestPresentHistory";
        public const string RequestPresentItem = Main + "/user/requestPresentItem";
        public const string LoadDateTime = Main + "/battle/loadDateTime";
        /// <summary>
        /// These three battle paths start their last segment with a capital letter, unlike every
        /// other path here, and the text is used exactly as written, so that casing is what the
        /// addresses carry.
        /// </summary>
        public const string LoadCurrentEvent = Main + "/battle/LoadCurrentEvent";
        public const string LoadEventRewards = Main + "/battle/LoadEventRewards";
        public const string LoadEventUserRank = Main + "/battle/LoadEventUserRank";
        public const string InsertEventUserScore = Main + "/battle/insertEventUserScore";
        public const string LoadUserStatusJewel12 = Main + "/user/loadUserStatusJewel12";
        public const string UpdateCatStatus = Main + "/user/updateCatStatus";
        public const string DeviceLoadChangeCode = Main + "/device/loadChangeCode";
        public const string DeviceExecuteDeviceChange = Main + "/device/executeDeviceChange";
        public const string InsertFacebook = Main + "/facebook/insertFacebook";
        public const string UpdateFacebookUser = Main + "/facebook/updateFacebookUser";
    }
}
