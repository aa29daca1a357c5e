// Stands in for the game's room plugin "LatestTeenPatti" (the game's own server, not rebuilt): it runs the table of
// one room in process, on the engine's simulated clock. This file: registration, seats, bots coming and going,
// the players' events. The hand itself is in TeenPattiPluginHand.cs, balances and records in TeenPattiPluginSettlement.cs.
using System;
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using ExitGames.Client.Photon;
using Newtonsoft.Json;

namespace GameServer
{
    public sealed partial class TeenPattiPlugin : IRoomPlugin
    {
        const int SeatCount = 7;
        const int TableSize = 4;        // seats filled with bots before a hand
        const int BotTableLimit = 5;    // a bot asked mid-hand sits down at the next hand only while fewer are seated
        const float StartDelay = 2f;    // from the first join to the first hand
        const int BotBoots = 20;        // a bot sits down with this many boots

        /// <summary>One global seat (0..6): a human actor or a bot, and its part in the current hand.</summary>
        sealed class Seat
        {
            public int Position;
            public int ActorNr;
            public string UserId = "";
            public bool IsBot;
            public decimal Chips;       // chips on the table before this hand
            public decimal Bank;        // a human's chips kept off the table: the profile's Difference
            public int Hammers;
            public decimal Bet;         // put into the pot this hand, boot included
            public int HammersSpent;
            public bool InHand;
            public bool Packed;
            public bool Seen;
            public bool Background;
            public bool Shown;          // the clients have this seat (event 9 or 18)
            public int BlindTurns;
            public Card[] Cards;
            public Card[] FinalCards;
        }

        ServerRoom room;
        readonly Seat[] seats = new Seat[SeatCount];
        readonly Random random = new Random(1);
        int gen;                        // a timer runs only if nothing moved the table on since it was set

        /// <summary>For tests: the hands every deal gives, seat by seat in seat order; null deals shuffled cards.</summary>
        public Card[][] Hands;

        public static void Register(PhotonServer server)
        {
            server.Plugins["LatestTeenPatti"] = () => new TeenPattiPlugin();
        }

        public void OnCreateGame(ServerRoom room)
        {
            this.room = room;
            kind = room.LobbyName.Split('_')[0];
            rules = ReadRules();
            Hashtable properties = new Hashtable { { "PotValue", "0" } };
            if (kind != "private")
            {
                PlayerDataModel bot = new PlayerDataModel { UserID = "bot", UserName = "Bot", IsGuest = "false", Score = (boot * BotBoots).ToString(), Hammer = "0", Difference = "0" };
                properties["BotProperties"] = JsonConvert.SerializeObject(bot);
            }
            room.SetProperties(properties);
        }

        public void OnJoin(ServerRoom room, int actorNr)
        {
            int position = FreeSeat();
            if (position == -1)
            {
                return;
            }
            Seat seat = seats[position] = new Seat { Position = position, ActorNr = actorNr };
            ReadBalance(seat);
            UpdateOpen();
            if (phase == Phase.Idle)
            {
                Later(StartDelay, StartHand, true);
            }
            else if (phase != Phase.Over)
            {
                // A hand is under way: the joiner watches it and plays from the next one.
                seat.Shown = true;
                room.SendEvent(PhotonEventCodes.GUEST_PLAYER_START_NEW, Json(Record()), actorNr);
                SendOthers(PhotonEventCodes.GUEST_PLAYER_START_NEW, new List<PhotonUserData> { PlayerData(seat) }, actorNr);
            }
        }

        public void OnLeave(ServerRoom room, int actorNr)
        {
            Seat seat = seats.FirstOrDefault(s => s != null && s.ActorNr == actorNr);
            if (seat == null)
            {
                return;
            }
            RemoveSeat(seat);
            if (room.ActorNumbers.Count == 0)
            {
                // No human is left: the hands stop.
                gen++;
                phase = Phase.Idle;
            }
            else if (seat.InHand && !seat.Packed && phase != Phase.Idle && phase != Phase.Over)
            {
                List<Seat> left = Active().ToList();
                if (left.Count == 1)
                {
                    EndHand(PhotonEventCodes.PACK_WINNER_EVENT, left[0]);
                }
                else if (seat.Position == turn && phase != Phase.Deal || seat.Position == sideTo && (phase == Phase.SideShow || phase == Phase.Hammer))
                {
                    // The seat that had to act or answer is gone.
                    Later(ActionPause, NextTurn, true);
                }
            }
        }

        public void OnRaiseEvent(ServerRoom room, int actorNr, byte code, object content)
        {
            Seat sender = seats.FirstOrDefault(s => s != null && s.ActorNr == actorNr);
            string json = content as string;
            Seat current = phase == Phase.Turn ? seats[turn] : null;
            bool humanTurn = current != null && !current.IsBot;
            switch (code)
            {
                case PhotonEventCodes.CHAAL_EVENT:
                    if (humanTurn)
                    {
                        ChaalModel chaal = JsonConvert.DeserializeObject<ChaalModel>(json);
                        Bet(current, Amount(chaal.Points), chaal.ChalStatus);
                        AfterBet(ActionPause);
                    }
                    break;
                case PhotonEventCodes.USER_PACK_EVENT:
                    if (current != null && current == sender)
                    {
                        Pack(sender);
                    }
                    break;
                case PhotonEventCodes.SHOW_EVENT:
                    if (humanTurn)
                    {
                        Bet(current, Amount(JsonConvert.DeserializeObject<ChaalModel>(json).Points), "show");
                        Showdown();
                    }
                    break;
                case PhotonEventCodes.SIDE_SHOW_EVENT:
                    if (humanTurn)
                    {
                        Bet(current, Amount(JsonConvert.DeserializeObject<ChaalModel>(json).Points), "side_show");
                        SideShow();
                    }
                    break;
                case PhotonEventCodes.SIDE_SHOW_CANCEL:
                    // Also comes without a 57 when the asking seat packed meanwhile.
                    if (phase == Phase.SideShow || humanTurn)
                    {
                        Later(ActionPause, NextTurn, true);
                    }
                    break;
                case PhotonEventCodes.SIDE_SHOW_ACCEPT:
                    if (phase == Phase.SideShow)
                    {
                        Compare();
                    }
                    break;
                case PhotonEventCodes.HAMMER_CHAAL:
                    if (humanTurn)
                    {
                        ChaalModel hammer = JsonConvert.DeserializeObject<ChaalModel>(json);
                        Bet(current, Amount(hammer.Points), hammer.ChalStatus);
                        Hammer(Convert.ToInt32(hammer.HammerValue));
                    }
                    break;
                case PhotonEventCodes.HAMMER_RESULT:
                    if (phase == Phase.Hammer)
                    {
                        Compare();
                    }
                    break;
                case PhotonEventCodes.USER_BACKGROUND:
                    if (sender != null)
                    {
                        Background(sender, JsonConvert.DeserializeObject<PlayerStatusModel>(json).PlayerStatus);
                    }
                    break;
                case PhotonEventCodes.CARD_SEEN_EVENT:
                    if (sender != null)
                    {
                        sender.Seen = true;
                    }
                    break;
            }
        }

        /// <summary>Away (true) or back (false): the others mark the seat; a returning player gets the table and the turn.</summary>
        void Background(Seat seat, bool away)
        {
            seat.Background = away;
            SendOthers(PhotonEventCodes.PLAYER_STATUS_CHANGE, PlayerData(seat), seat.ActorNr);
            if (!away)
            {
                // 21 is also what lets the client take events again, so it goes in every phase.
                room.SendEvent(PhotonEventCodes.FOREGROUND_PLAYER, Json(Record()), seat.ActorNr);
                if (phase == Phase.Turn && seats[turn] != null)
                {
                    room.SendEvent(PhotonEventCodes.TURN_EVENT_AFTER_FOREGROUND, Json(TurnData(UnityEngine.Time.time - turnStart)), seat.ActorNr);
                }
            }
        }

        Seat AddBot()
        {
            List<int> free = Enumerable.Range(0, SeatCount).Where(p => seats[p] == null).ToList();
            if (free.Count == 0)
            {
                return null;
            }
            int position = free[random.Next(free.Count)];
            Seat bot = seats[position] = new Seat { Position = position, ActorNr = -8880 - position, IsBot = true, Chips = boot * BotBoots };
            UpdateOpen();
            return bot;
        }

        /// <summary>Frees the seat; the clients hear it left (17), or with kick that it was removed (20, which sends that player to the lobby).</summary>
        void RemoveSeat(Seat seat, bool kick = false)
        {
            if (kick && !seat.Shown)
            {
                // A client takes events only after its first table (9 or 18), so a player who had none gets it first.
                room.SendEvent(PhotonEventCodes.GUEST_PLAYER_START_NEW, Json(Record()), seat.ActorNr);
            }
            seats[seat.Position] = null;
            if (kick)
            {
                room.SendEvent(PhotonEventCodes.PLAYER_KICK, Json(new[] { PlayerData(seat) }), seat.Shown ? new int[0] : new[] { seat.ActorNr });
            }
            else if (seat.Shown)
            {
                SendAll(PhotonEventCodes.PLAYER_LEAVE, PlayerData(seat));
            }
            if (!seat.IsBot)
            {
                SaveBalance(seat);
            }
            UpdateOpen();
        }

        int FreeSeat()
        {
            return Array.IndexOf(seats, null);
        }

        IEnumerable<Seat> Seated()
        {
            return seats.Where(s => s != null);
        }

        IEnumerable<Seat> Active()
        {
            return seats.Where(s => s != null && s.InHand && !s.Packed);
        }

        void UpdateOpen()
        {
            room.IsOpen = FreeSeat() != -1;
        }

        /// <summary>Runs the action after the given game seconds unless the table moved on meanwhile; moveOn starts a new step.</summary>
        void Later(float seconds, Action action, bool moveOn = false)
        {
            if (moveOn)
            {
                gen++;
            }
            int at = gen;
            StandIn.Engine.Schedule(seconds, () =>
            {
                if (at == gen)
                {
                    action();
                }
            });
        }

        void SendAll(byte code, object content)
        {
            room.SendEvent(code, Json(content));
        }

        void SendOthers(byte code, object content, int actorNr)
        {
            int[] others = room.ActorNumbers.Where(a => a != actorNr).ToArray();
            if (others.Length > 0)
            {
                room.SendEvent(code, Json(content), others);
            }
        }

        static string Json(object content)
        {
            return JsonConvert.SerializeObject(content);
        }
    }
}
