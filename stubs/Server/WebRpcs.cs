// Stands in for the game's web server (not rebuilt): answers the web RPCs that the client sends through Photon
// (PhotonNetwork.WebRpc) from the request and the Store, in the form PhotonManager.OnWebRpcResponse parses:
// T = a one-element array "[{...}]", or a bare array or object. Each reply object carries its RPC's
// name in "Method", which routes it on the client, and no name that the client tests before it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;
using UnityEngine.Purchasing.Security;

namespace GameServer
{
    /// <summary>
    /// Answers in two passes: the names in the first switch need no account, while every later name
    /// first looks up the request's UserId in the Store and gives null when no user matches. Every
    /// balance change goes through Credit, which adds coins and hammers to the stored user; the
    /// reply then shows the new totals. CreateProfile issues a new session key on each log-in, and
    /// Score sets IsSessionKey to 1 only while the request's key still matches it. Gifts, inbox
    /// items, the bonus time, used receipts and private table codes all live in the Store passed
    /// in, so state lasts only as long as that Store object.
    /// </summary>
    static class WebRpcs
    {
        const decimal SignUpPoints = 5000, FacebookPoint = 10000, BonusCoins = 500, VideoBonusCoins = 100, InviteeCoins = 500, InvitorCoins = 1000;
        const int SignUpHammer = 30, BonusHammer = 1, InviteeHammer = 5, MaxCoinLength = 12;
        const string AdminShare = "5";
        static readonly TimeSpan BonusInterval = TimeSpan.FromHours(4);
        static readonly string[] Avatars = { "avatars/1.png", "avatars/2.png", "avatars/3.png", "avatars/4.png" };
        static readonly string[] ChatMessages = { "Hello", "Good luck", "Well played", "Bye" };
        static readonly string[] VipPrices = { "99", "499", "999" };
        static readonly Random random = new Random();

        /// <summary>The reply text, or null when no web service answers that name (or the user is unknown).</summary>
        public static string Answer(Store store, string name, IDictionary<string, string> request)
        {
            string Get(string key) { return request.TryGetValue(key, out string value) && value != null ? value : ""; }

            switch (name)
            {
                case "CreateProfile": return CreateProfile(store, Get);
                case "defaultuserdata":
                    return Bare(new
                    {
                        Method = name,
                        adminshare = new[] { new { AdminShare } },
                        tablerules = store.TableRules,
                        signupbenefit = new[] { SignUpBenefit(name, store) },
                        bootsetting = new[] { new { MinBoot = "100", MaxBoot = "1000", Differance = "100" } },
                    });
                case "SignUpBenefit": return T(SignUpBenefit(name, store));
                case "getplanlist":
                    return Bare(new
                    {
                        Method = name,
                        NormalPlan = store.Plans.Select(p => new { p.PlanId, p.StoreKey, TotalCoins = Text(p.TotalCoins), TotalHammer = p.TotalHammer.ToString(), p.PlanPrice, p.Extra }),
                        VipPlan = new[] { "10L", "50L", "1Cr" }.Select(limit => new { CoinLimit = limit, ContactNo = "1800-000-000", PlanDetail = VipPrices.Select(amt => new { Amt = amt }) }),
                    });
                case "GetChatMessage": return Bare(ChatMessages.Select(m => new { Method = name, Message = m }));
                case "getGameTableRules": return Bare(store.TableRules.Select(r => new { Method = name, r.BootAmount, r.MaxBlind, r.MaxChaal, r.MaxPot }));
                case "GetAvatarImage": return Bare(Avatars.Select(a => new { Method = name, Image = a }));
                case "jointable":
                    bool exists = store.PrivateTables.TryGetValue(Get("TableNo"), out string table);
                    return T(new { Method = name, Exists = exists ? "true" : "false", TableName = table ?? "" });
                case "withdrawalrequest":
                    store.Withdrawals.Add(new Withdrawal { UserId = Get("UserId"), Coins = Get("Coins"), MobileNo = Get("MobileNo"), Time = store.Now });
                    return Bare(new { Method = name, Coins = Get("Coins"), UserId = Get("UserId"), Msg = "Withdraw request received" });
                // The client sends no user with it, so there is no gift to show.
                case "getstageplan": return T(Gift(name, null, null));
            }

            StoredUser user = store.FindUser(Get("UserId"));
            if (user == null) return null;
            switch (name)
            {
                case "getuserdatanew":
                    // The balance before the gift: the lobby adds the gift's coins when the player takes it.
                    object score = Score(name, store, user, Get("SessionKey"));
                    Offer gift = TakeGift(user);
                    return Bare(new
                    {
                        Method = name,
                        PlayTime = new[] { new { GameTime = store.GameOpen ? 1 : 0, Msg = store.GameOpen ? "" : store.ClosedMessage } },
                        Score = new[] { score },
                        redeemoffer = gift == null ? new object[0] : new[] { Gift(name, user, gift) },
                        bonustime = new[] { BonusTime(name, store, user) },
                        invitedate = new[] { Invite(name, user) },
                        AvatarImage = Avatars.Select(a => new { Image = a }),
                    });
                case "getscorewithsessionkeyappversion": return T(Score(name, store, user, Get("SessionKey")));
                case "UpdatePoints":
                    user.Points = decimal.Parse(Get("Points"), CultureInfo.InvariantCulture);
                    return T(Balance(name, user));
                case "UpdateHammer":
                    user.Hammer = int.Parse(Get("Hammer"), CultureInfo.InvariantCulture);
                    return T(Balance(name, user));
                case "planpurchase":
                    Plan plan = store.Plans.FirstOrDefault(p => p.PlanId == Get("PlanId"));
                    string receipt = Get("Receipt");
                    if (plan != null && receipt != "" && IssuedByTheStore(receipt, plan.StoreKey) && store.UsedReceipts.Add(receipt)) Credit(user, plan.TotalCoins, plan.TotalHammer);
                    return T(Balance(name, user));
                case "createtable":
                    string code;
                    do code = random.Next(100000, 1000000).ToString(); while (store.PrivateTables.ContainsKey(code));
                    store.PrivateTables[code] = "table" + user.UserID + "_" + code;
                    return T(new { Method = name, TableName = store.PrivateTables[code], Exists = "true" });
                case "redeemreferral": return RedeemReferral(store, user, Get("ReferralCode"));
                case "notificationlist":
                    var items = user.Inbox.Select(i => new { Method = name, i.Id, Msg = i.Message }).ToList();
                    // An empty list would not carry the name, so an empty inbox is one blank item.
                    if (items.Count == 0) items.Add(new { Method = name, Id = "", Msg = "" });
                    return Bare(items);
                case "readnotification":
                    Offer item = user.Inbox.FirstOrDefault(i => i.Id == Get("Id"));
                    if (item == null) return T(Reward(name, "Not found", 0, 0, user));
                    user.Inbox.Remove(item);
                    Credit(user, item.Coins, item.Hammer);
                    return T(Reward(name, "Read", item.Coins, item.Hammer, user));
                case "invitedata": return T(Invite(name, user));
                case "getbonustime": return T(BonusTime(name, store, user));
                case "redeembonus":
                    DateTime now = store.Now;
                    // Not due yet: a reply with no RPC name, which the client ignores.
                    if (now < user.NextBonus) return T(new { Status = "Not due", UpComingRedeemOn = Date(user.NextBonus) });
                    user.NextBonus = now + BonusInterval;
                    Credit(user, BonusCoins, BonusHammer);
                    return T(Bonus(name, BonusCoins, BonusHammer, user));
                case "redeemvideobonus":
                    Credit(user, VideoBonusCoins, 0);
                    return T(Bonus(name, VideoBonusCoins, 0, user));
                case "RedeemOffer": return T(Gift(name, user, TakeGift(user)));
                case "updateprofilepic":
                    user.ProfilePicUrl = Get("PicUrl");
                    return T(new { Method = name, Image = user.ProfilePicUrl });
                case "updatedevicetoken":
                    user.DeviceToken = Get("DeviceToken");
                    return T(new { Method = name, user.DeviceToken });
            }
            return null;
        }

        /// <summary>A guest is found again by device id, a Facebook user by Facebook id; a new one gets the sign-up amount.
        /// Each log-in starts a new session, unless the account is playing on another device.</summary>
        static string CreateProfile(Store store, Func<string, string> get)
        {
            const string name = "CreateProfile";
            bool guest = get("IsGuest") != "0";
            StoredUser user = store.Users.FirstOrDefault(u => u.IsGuest == guest && (guest ? u.DeviceId == get("DeviceId") : u.FacebookId == get("FacebookId")));
            if (user != null && user.Playing)
                return T(new { Method = name, AlreadyPlaying = true, LogoutMsg = "You are already playing on another device. Log out there to play here." });
            if (user == null)
            {
                int n = store.Users.Count + 1;
                user = new StoredUser
                {
                    UserID = n.ToString(),
                    PlayerId = (1000 + n).ToString(),
                    ReferralCode = "TP" + (1000 + n),
                    UserName = get("Name") != "" ? get("Name") : "Guest" + (1000 + n),
                    Email = get("Email"),
                    ProfilePicUrl = get("Pic") != "" ? get("Pic") : Avatars[0],
                    IsGuest = guest,
                    DeviceId = get("DeviceId"),
                    FacebookId = get("FacebookId"),
                    Points = guest ? SignUpPoints : FacebookPoint,
                    Hammer = SignUpHammer,
                    NextBonus = store.Now + BonusInterval,
                };
                if (store.NewAccountGift != null) user.Gifts.Add(store.NewAccountGift);
                store.Users.Add(user);
            }
            user.DeviceToken = get("DeviceToken");
            user.SessionKey = Guid.NewGuid().ToString("N");
            return T(new
            {
                Method = name,
                AlreadyPlaying = false,
                LogoutMsg = "",
                UserId = user.UserID,
                Name = user.UserName,
                user.Email,
                ProfilePic = user.ProfilePicUrl,
                user.FacebookId,
                IsGuest = user.IsGuest ? "true" : "false",
                user.SessionKey,
                user.PlayerId,
                Points = Text(user.Points),
                Hammer = user.Hammer.ToString(),
                TableCoin = store.TableCoin.ToString(),
                CoinLength = MaxCoinLength.ToString(),
                RefferalUrl = "teenpatti://invite/" + user.ReferralCode,
            });
        }

        /// <summary>A code of another user pays both: this user at once, the other through an inbox item.</summary>
        static string RedeemReferral(Store store, StoredUser user, string code)
        {
            const string name = "redeemreferral";
            StoredUser inviter = store.Users.FirstOrDefault(u => u.ReferralCode == code);
            if (inviter == null || inviter == user) return T(Reward(name, "Invalid Referral Code", 0, 0, user));
            if (user.ReferralRedeemed) return T(Reward(name, "Already Redeemed", 0, 0, user));
            user.ReferralRedeemed = true;
            Credit(user, InviteeCoins, InviteeHammer);
            store.AddInboxItem(inviter, user.UserName + " joined with your referral code", InvitorCoins, 0);
            return T(Reward(name, "Redeemed", InviteeCoins, InviteeHammer, user));
        }

        /// <summary>Hands out the user's first pending gift, paying it now.</summary>
        static Offer TakeGift(StoredUser user)
        {
            Offer gift = user.Gifts.FirstOrDefault();
            if (gift == null) return null;
            user.Gifts.Remove(gift);
            Credit(user, gift.Coins, gift.Hammer);
            return gift;
        }

        /// <summary>A purchase is credited only for a receipt that the app store (its stand-in) issued for that plan.</summary>
        static bool IssuedByTheStore(string receipt, string storeKey)
        {
            try { return new CrossPlatformValidator(null, null, null).Validate(receipt).Any(r => r.productID == storeKey); }
            catch (IAPSecurityException) { return false; }
        }

        static void Credit(StoredUser user, decimal coins, int hammer)
        {
            user.Points += coins;
            user.Hammer += hammer;
        }

        static object SignUpBenefit(string name, Store store)
        {
            return new { Method = name, FacebookPoint = Text(FacebookPoint), store.CurrentVersion, MaxCoinLength = MaxCoinLength.ToString() };
        }

        static object Score(string name, Store store, StoredUser user, string sessionKey)
        {
            bool session = sessionKey == user.SessionKey;
            return new
            {
                Method = name,
                Points = Text(user.Points),
                Hammer = user.Hammer.ToString(),
                Name = user.UserName,
                user.PlayerId,
                TableCoin = store.TableCoin.ToString(),
                CoinLength = MaxCoinLength.ToString(),
                IsActive = user.IsActive ? "true" : "false",
                user.StatusMessage,
                IsSessionKey = session ? "1" : "0",
                SessionError = session ? "" : "You have logged in on another device.",
            };
        }

        static object Balance(string name, StoredUser user) { return new { Method = name, Points = Text(user.Points), Hammer = user.Hammer.ToString() }; }

        static object Reward(string name, string status, decimal coins, int hammer, StoredUser user)
        {
            return new { Method = name, Status = status, OfferCoins = Text(coins), OfferHammer = hammer.ToString(), TotalCoins = Text(user.Points), TotalHammer = user.Hammer.ToString() };
        }

        static object Bonus(string name, decimal coins, int hammer, StoredUser user)
        {
            return new { Method = name, BonusCoins = Text(coins), BonusHammer = hammer.ToString(), TotalCoins = Text(user.Points), TotalHammer = user.Hammer.ToString() };
        }

        static object Gift(string name, StoredUser user, Offer gift)
        {
            return new
            {
                Method = name,
                OfferCoins = gift == null ? "" : Text(gift.Coins),
                OfferHammer = gift == null ? "" : gift.Hammer.ToString(),
                TotalCoins = user == null ? "" : Text(user.Points),
                TotalHammer = user == null ? "" : user.Hammer.ToString(),
                OfferMessage = gift == null ? "" : gift.Message,
            };
        }

        static object BonusTime(string name, Store store, StoredUser user) { return new { Method = name, CurrentDate = Date(store.Now), UpComingRedeemOn = Date(user.NextBonus) }; }

        static object Invite(string name, StoredUser user)
        {
            return new { Method = name, InviteeCoins = Text(InviteeCoins), InviteeHammer = InviteeHammer.ToString(), InvitorCoins = Text(InvitorCoins), RefferCode = user.ReferralCode };
        }

        static string Text(decimal amount) { return amount.ToString(CultureInfo.InvariantCulture); }

        static string Date(DateTime time) { return time.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture); }

        static string T(object reply) { return JsonConvert.SerializeObject(new[] { reply }); }

        static string Bare(object reply) { return JsonConvert.SerializeObject(reply); }
    }
}
