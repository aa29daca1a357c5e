// Stands in for the game's web server data (not rebuilt): the accounts with their balances, sessions, referral
// codes, inbox items, gifts and bonus times, the private tables, the plans on sale and the server's settings,
// kept in memory for the run, and the server's clock. The web RPCs (WebRpcs) read and change it; the room plugin
// reads the players' accounts and writes their balances back here. Settings read at boot (environment variables):
// SERVER_VERSION, SERVER_TABLE_COIN, SERVER_GIFT_MESSAGE and SERVER_GIFT_COINS.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace GameServer
{
    public sealed class Store
    {
        readonly DateTime bootDate = DateTime.Now;
        readonly float bootTime = UnityEngine.Time.time;

        /// <summary>The server's clock: the time at boot plus the game time passed since, so it keeps pace with the game's timers.</summary>
        public DateTime Now { get { return bootDate.AddSeconds(UnityEngine.Time.time - bootTime); } }

        /// <summary>The app version the lobby compares with its own; a higher one shows the update popup.</summary>
        public string CurrentVersion = Setting("SERVER_VERSION") ?? "1.0";

        /// <summary>The digits of the chips a player may take to a table; a longer balance opens the bank popup.</summary>
        public int TableCoin = int.Parse(Setting("SERVER_TABLE_COIN") ?? "9", CultureInfo.InvariantCulture);

        /// <summary>The gift offered to each new account, or null for none.</summary>
        public Offer NewAccountGift = Setting("SERVER_GIFT_COINS") == null ? null
            : new Offer { Message = Setting("SERVER_GIFT_MESSAGE") ?? "", Coins = decimal.Parse(Setting("SERVER_GIFT_COINS"), CultureInfo.InvariantCulture) };

        /// <summary>Whether the tables are open; while they are closed the lobby shows ClosedMessage.</summary>
        public bool GameOpen = true;
        public string ClosedMessage = "Tables are closed now. Please come back later.";

        public readonly List<StoredUser> Users = new List<StoredUser>();

        /// <summary>The withdrawal requests received, oldest first.</summary>
        public readonly List<Withdrawal> Withdrawals = new List<Withdrawal>();

        /// <summary>Table rules in the order the client reads them: normal, open, private, joker.</summary>
        public readonly TableRule[] TableRules =
        {
            new TableRule { BootAmount = "100", MaxBlind = "4", MaxChaal = "12800", MaxPot = "102400" },
            new TableRule { BootAmount = "1000", MaxBlind = "4", MaxChaal = "128000", MaxPot = "1024000" },
            new TableRule { BootAmount = "100", MaxBlind = "4", MaxChaal = "-1", MaxPot = "-1" },
            new TableRule { BootAmount = "100", MaxBlind = "4", MaxChaal = "12800", MaxPot = "102400" },
        };

        /// <summary>The coin plans on sale.</summary>
        public Plan[] Plans =
        {
            new Plan { PlanId = "1", StoreKey = "chips_50000", TotalCoins = 50000, TotalHammer = 10, PlanPrice = "0.99", Extra = "0" },
            new Plan { PlanId = "2", StoreKey = "chips_300000", TotalCoins = 300000, TotalHammer = 50, PlanPrice = "4.99", Extra = "20" },
            new Plan { PlanId = "3", StoreKey = "chips_1000000", TotalCoins = 1000000, TotalHammer = 150, PlanPrice = "9.99", Extra = "50" },
        };

        /// <summary>The private tables: each invite code with its room's name.</summary>
        public readonly Dictionary<string, string> PrivateTables = new Dictionary<string, string>();
        internal readonly HashSet<string> UsedReceipts = new HashSet<string>();
        internal int LastOfferId;

        public StoredUser FindUser(string userId) { return Users.FirstOrDefault(u => u.UserID == userId); }

        static string Setting(string name)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>Adds an inbox item that pays its coins and hammers when the user reads it.</summary>
        public Offer AddInboxItem(StoredUser user, string message, decimal coins, int hammer)
        {
            var item = new Offer { Id = (++LastOfferId).ToString(), Message = message, Coins = coins, Hammer = hammer };
            user.Inbox.Add(item);
            return item;
        }
    }

    /// <summary>One account. The room plugin reads it and writes Points and Hammer back.</summary>
    public sealed class StoredUser
    {
        public string UserID;
        public string UserName;
        public string ProfilePicUrl;
        /// <summary>Chips; PlayerDataModel.Score.</summary>
        public decimal Points;
        public int Hammer;

        public string PlayerId;
        public string Email;
        public bool IsGuest;
        public string DeviceId;
        public string FacebookId;
        public string DeviceToken;
        /// <summary>Changes at each log-in; a request with an older key is refused.</summary>
        public string SessionKey;
        public string ReferralCode;
        public bool ReferralRedeemed;
        /// <summary>Playing on another device: a log-in is answered with AlreadyPlaying.</summary>
        public bool Playing;
        /// <summary>A blocked account is not active; the lobby shows StatusMessage.</summary>
        public bool IsActive = true;
        public string StatusMessage = "";
        /// <summary>When the next free bonus is due.</summary>
        public DateTime NextBonus;
        /// <summary>Unread inbox items.</summary>
        public readonly List<Offer> Inbox = new List<Offer>();
        /// <summary>Gifts not yet handed out; each is paid with the user data that shows it.</summary>
        public readonly List<Offer> Gifts = new List<Offer>();
    }

    /// <summary>Coins and hammers given with a message: an inbox item or a gift.</summary>
    public sealed class Offer
    {
        public string Id;
        public string Message;
        public decimal Coins;
        public int Hammer;
    }

    public sealed class TableRule
    {
        public string BootAmount;
        public string MaxBlind;
        public string MaxChaal;
        public string MaxPot;
    }

    public sealed class Plan
    {
        public string PlanId;
        public string StoreKey;
        public decimal TotalCoins;
        public int TotalHammer;
        public string PlanPrice;
        public string Extra;
    }

    public sealed class Withdrawal
    {
        public string UserId;
        public string Coins;
        public string MobileNo;
        public DateTime Time;
    }
}
