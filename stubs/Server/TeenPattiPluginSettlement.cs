// Stands in for the game's room plugin "LatestTeenPatti" (the game's own server, not rebuilt): the table rules, the
// balances (read when a player sits down, settled after each hand into the player's "profile" property and the
// server's store) and the seat records the clients build the table from (events 9, 12, 15, 18, 21).
using System;
using System.Globalization;
using System.Linq;
using AssemblyCSharp;
using ExitGames.Client.Photon;
using model;
using Newtonsoft.Json;

namespace GameServer
{
    public sealed partial class TeenPattiPlugin
    {
        string kind;            // normal, open, joker, muflis, ak47, hukum or private: the lobby name's first word
        TableRules rules;
        long boot;
        long maxChaal;
        int maxBlind;

        /// <summary>The room's own limits where the creator gave them, else the defaults; a private lobby name ends with its boot.</summary>
        TableRules ReadRules()
        {
            string defaultBoot = kind == "private" ? room.LobbyName.Substring(room.LobbyName.LastIndexOf('_') + 1) : "100";
            boot = Convert.ToInt64(Property("boot_amount") ?? defaultBoot);
            TableRules table = new TableRules
            {
                BootAmt = boot.ToString(),
                MaxBlind = Property("max_blind") ?? "4",
                MaxChaal = Property("max_chaal") ?? (boot * 128).ToString(),
                MaxPot = Convert.ToInt32(Property("max_pot") ?? (boot * 1024).ToString())
            };
            maxBlind = Convert.ToInt32(table.MaxBlind);
            maxChaal = Convert.ToInt64(table.MaxChaal);
            return table;
        }

        string Property(string key)
        {
            string value = room.Properties.ContainsKey(key) ? room.Properties[key] as string : null;
            return string.IsNullOrEmpty(value) ? null : value;
        }

        /// <summary>The winner takes the pot, every seat of the hand pays what it put in and the hammers it threw.</summary>
        void Settle(Seat winner)
        {
            winner.Chips += pot;
            foreach (Seat seat in Seated().Where(s => s.InHand))
            {
                seat.Chips -= seat.Bet;
                seat.Hammers -= seat.HammersSpent;
                seat.Bet = 0;
                seat.HammersSpent = 0;
                if (!seat.IsBot)
                {
                    SaveBalance(seat);
                }
            }
        }

        /// <summary>A human's balance and hammers from the store, or from the profile when the store does not know the user;
        /// the seat plays the balance less the part the profile keeps off the table (its Difference, set in the bank popup).</summary>
        void ReadBalance(Seat seat)
        {
            PlayerDataModel profile = Profile(seat.ActorNr);
            seat.UserId = profile?.UserID ?? "";
            StoredUser user = room.Store.FindUser(seat.UserId);
            seat.Bank = string.IsNullOrEmpty(profile?.Difference) ? 0 : Amount(profile.Difference);
            seat.Chips = (user != null ? user.Points : Amount(profile?.Score)) - seat.Bank;
            seat.Hammers = user != null ? user.Hammer : Convert.ToInt32(profile?.Hammer);
        }

        /// <summary>Table chips and bank part into the store, and into the profile while the player is in the room (the
        /// player's client saves its own), where the bank part stays the Difference.</summary>
        void SaveBalance(Seat seat)
        {
            decimal chips = seat.Chips - seat.Bet + seat.Bank;
            int hammers = seat.Hammers - seat.HammersSpent;
            StoredUser user = room.Store.FindUser(seat.UserId);
            if (user != null)
            {
                user.Points = chips;
                user.Hammer = hammers;
            }
            PlayerDataModel profile = room.ActorNumbers.Contains(seat.ActorNr) ? Profile(seat.ActorNr) : null;
            if (profile != null)
            {
                profile.Score = Text(chips);
                profile.Hammer = hammers.ToString();
                profile.Difference = Text(seat.Bank);
                room.SetPlayerProperties(seat.ActorNr, new Hashtable { { "profile", JsonConvert.SerializeObject(profile) } });
            }
        }

        PlayerDataModel Profile(int actorNr)
        {
            Hashtable properties = room.PlayerProperties(actorNr);
            string json = properties != null && properties.ContainsKey("profile") ? properties["profile"] as string : null;
            return string.IsNullOrEmpty(json) ? null : JsonConvert.DeserializeObject<PlayerDataModel>(json);
        }

        PhotonUserData PlayerData(Seat seat)
        {
            return new PhotonUserData
            {
                ActorNr = seat.ActorNr,
                UserId = seat.UserId,
                DbUserId = seat.UserId,
                PlayerState = !seat.InHand ? "InActive" : seat.Packed ? "Pack" : "Active",
                PlayerType = seat.Position == dealer ? "D" : "",
                IsBot = seat.IsBot,
                Position = seat.Position,
                IsCardSeen = seat.Seen,
                IsBackground = seat.Background,
                ChalValue = "",
                LastChalStatus = ""
            };
        }

        /// <summary>The turn seat with the time it has already used and the last bet, which the client's bet range starts from.</summary>
        PhotonUserData TurnData(float time)
        {
            PhotonUserData data = PlayerData(seats[turn]);
            data.Time = time;
            data.ChalValue = lastValue;
            data.LastChalStatus = lastStatus;
            return data;
        }

        /// <summary>The table as a late joiner (18) or a player back from the background (21) rebuilds it.</summary>
        GuestGameRecord Record()
        {
            return new GuestGameRecord
            {
                CurrentPotValue = pot,
                UserData = Seated().Select(seat => new UserData
                {
                    // ActorDetail holds the same members as PhotonUserData, less the turn's.
                    ActorDetail = JsonConvert.DeserializeObject<ActorDetail>(Json(PlayerData(seat))),
                    ActorNr = seat.ActorNr,
                    Position = seat.Position,
                    Score = seat.Chips - seat.Bet,
                    Difference = 0,
                    Hammer = (seat.Hammers - seat.HammersSpent).ToString(),
                    Cards = seat.InHand ? seat.Cards.ToList() : null,
                    FinalCards = seat.InHand ? seat.FinalCards : null,
                    HukumCard = hukum
                }).ToList()
            };
        }

        static decimal Amount(string text)
        {
            return Convert.ToDecimal(text, CultureInfo.InvariantCulture);
        }

        static string Text(decimal amount)
        {
            return amount.ToString(CultureInfo.InvariantCulture);
        }
    }
}
