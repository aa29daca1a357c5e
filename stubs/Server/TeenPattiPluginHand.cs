// Stands in for the game's room plugin "LatestTeenPatti" (the game's own server, not rebuilt): one hand, in the order
// the client reads it (shared/survey/jobs.md §4b): 11 rules, 9 seats, 3 cards, then 12 for each turn; the players'
// bets, packs, shows, side shows and hammers, and the bots' turns (32 see, 31 bet); 14 (show or pot limit) or
// 16 (one player left) ends it, and the next hand follows.
using System.Collections.Generic;
using System.Linq;
using AssemblyCSharp;
using ExitGames.Client.Photon;

namespace GameServer
{
    public sealed partial class TeenPattiPlugin
    {
        const float TurnSeconds = 30f;      // the client's turn timer; it packs itself when it runs out
        const float TurnMargin = 5f;        // the plugin packs a silent turn after this margin
        const float ActionPause = 1f;       // from an action to the next turn
        const float BotPause = 1.5f;        // a bot's bet animates on the clients before the table goes on
        const float SideShowSeconds = 20f;  // the asked player's 11-s answer, the 2-s reveal and a margin
        const float HammerSeconds = 15f;    // the hammer animation and a margin

        enum Phase { Idle, Deal, Turn, SideShow, Hammer, Over }

        Phase phase = Phase.Idle;
        int dealer = -1;
        int turn = -1;
        int sideTo = -1;                    // the seat asked for a side show or hit by a hammer
        int turns;
        int botJoinTurn;                    // the turn at which a bot asks for a free seat, or -1
        bool botComing;                     // a bot asked mid-hand; it sits down at the next hand
        float turnStart;
        decimal pot;
        int hukum;
        string lastValue = "";
        string lastStatus = "";

        void StartHand()
        {
            foreach (Seat human in Seated().Where(s => !s.IsBot))
            {
                ReadBalance(human);
            }
            // A seat that cannot pay the boot is not dealt in: a bot leaves, a human is sent back to the lobby (20).
            foreach (Seat broke in Seated().Where(s => s.Chips < boot).ToList())
            {
                RemoveSeat(broke, !broke.IsBot);
            }
            if (!Seated().Any(s => !s.IsBot))
            {
                phase = Phase.Idle;
                botComing = false;
                return;
            }
            if (botComing && Seated().Count() < BotTableLimit)
            {
                AddBot();
            }
            botComing = false;
            while (kind != "private" && Seated().Count() < TableSize && AddBot() != null)
            {
            }
            List<Seat> players = Seated().ToList();
            if (players.Count < 2)
            {
                phase = Phase.Idle;
                return;
            }
            do
            {
                dealer = (dealer + 1) % SeatCount;
            } while (seats[dealer] == null);
            Card[][] hands = Hands ?? (kind == "joker" ? CardGenerator.ShuffleJoker(players.Count) : CardGenerator.Shuffle(players.Count));
            hukum = random.Next(2, 15);
            for (int i = 0; i < players.Count; i++)
            {
                Seat seat = players[i];
                seat.InHand = true;
                seat.Packed = false;
                seat.Seen = false;
                seat.Shown = true;
                seat.BlindTurns = 0;
                seat.Bet = boot;
                seat.HammersSpent = 0;
                seat.Cards = hands[i];
                seat.FinalCards = FinalCards(hands[i]);
            }
            pot = boot * players.Count;
            lastValue = "";
            lastStatus = "";
            turns = 0;
            botJoinTurn = kind != "private" && players.Count < BotTableLimit && random.Next(3) == 0 ? random.Next(1, 4) : -1;
            room.SetProperties(new Hashtable { { "PotValue", Text(pot) } });
            SendAll(PhotonEventCodes.TABLE_RULES, rules);
            SendAll(PhotonEventCodes.NORMAL_PLAYER_START, players.Select(PlayerData).ToList());
            SendAll(PhotonEventCodes.GAME_CARDS, players.Select(s => new GameCards { ActorNr = s.ActorNr, Possition = s.Position, Cards = s.Cards, FinalCards = s.FinalCards, HukumCard = hukum }).ToList());
            phase = Phase.Deal;
            // The client takes the boot and deals with animation (3 s, then the chips and each card) and reports nothing.
            Later(4f + 0.9f * players.Count, () => Turn(NextActive(dealer)), true);
        }

        void Turn(int position)
        {
            phase = Phase.Turn;
            turn = position;
            turnStart = UnityEngine.Time.time;
            if (++turns == botJoinTurn)
            {
                // The clients seat bots from the deal (9), so the bot waits for the next hand.
                botComing = true;
            }
            SendAll(PhotonEventCodes.TURN_EVENT, TurnData(0f));
            Seat seat = seats[position];
            if (seat.IsBot)
            {
                Later(1.5f + (float)random.NextDouble() * 1.5f, () => BotTurn(seat), true);
            }
            else
            {
                Later(TurnSeconds + TurnMargin, () => Pack(seat), true);
            }
        }

        void NextTurn()
        {
            Turn(NextActive(turn));
        }

        /// <summary>Turns go up the seats, so the seat before is the one the client's side show and hammer aim at.</summary>
        int NextActive(int position)
        {
            do
            {
                position = (position + 1) % SeatCount;
            } while (seats[position] == null || !seats[position].InHand || seats[position].Packed);
            return position;
        }

        int PreviousActive(int position)
        {
            do
            {
                position = (position + SeatCount - 1) % SeatCount;
            } while (seats[position] == null || !seats[position].InHand || seats[position].Packed);
            return position;
        }

        /// <summary>A seat bets at most what it has left.</summary>
        void Bet(Seat seat, decimal amount, string status)
        {
            amount = System.Math.Min(amount, seat.Chips - seat.Bet);
            seat.Bet += amount;
            pot += amount;
            lastValue = Text(amount);
            lastStatus = status;
            if (status == "blind")
            {
                seat.BlindTurns++;
            }
            room.SetProperties(new Hashtable { { "PotValue", Text(pot) } });
        }

        /// <summary>After a chaal: the next turn, or the showdown when the pot reached the table's limit.</summary>
        void AfterBet(float pause)
        {
            if (rules.MaxPot != -1 && pot >= rules.MaxPot)
            {
                Later(pause, Showdown, true);
            }
            else
            {
                Later(pause, NextTurn, true);
            }
        }

        void Pack(Seat seat)
        {
            seat.Packed = true;
            SendAll(PhotonEventCodes.PACK_EVENT, PlayerData(seat));
            List<Seat> left = Active().ToList();
            if (left.Count == 1)
            {
                EndHand(PhotonEventCodes.PACK_WINNER_EVENT, left[0]);
            }
            else
            {
                Later(ActionPause, NextTurn, true);
            }
        }

        void Showdown()
        {
            EndHand(PhotonEventCodes.MAX_POT_WINNER_EVENT, Active().Aggregate(Winner));
        }

        /// <summary>The clients are in SideShowState; the asked player answers with 59 or 58, or the plugin for a bot.</summary>
        void SideShow()
        {
            phase = Phase.SideShow;
            sideTo = PreviousActive(turn);
            Seat asked = seats[sideTo];
            if (asked.IsBot)
            {
                Later(2f, () =>
                {
                    if (Good(asked))
                    {
                        Compare();
                    }
                    else
                    {
                        NextTurn();
                    }
                }, true);
            }
            else
            {
                Later(SideShowSeconds, NextTurn, true);
            }
        }

        /// <summary>The clients are in HammerState; the elected client reports its end with 61.</summary>
        void Hammer(int hammers)
        {
            seats[turn].HammersSpent += hammers;
            phase = Phase.Hammer;
            sideTo = PreviousActive(turn);
            Later(HammerSeconds, Compare, true);
        }

        /// <summary>Side show or hammer: the weaker of the two hands packs; the asking seat loses a tie.</summary>
        void Compare()
        {
            Seat from = seats[turn];
            Seat to = seats[sideTo];
            Pack(Winner(to, from) == to ? from : to);
        }

        void EndHand(byte code, Seat winner)
        {
            phase = Phase.Over;
            CardWinner result = code == PhotonEventCodes.MAX_POT_WINNER_EVENT ? CardGenerator.GetWinner(winner.FinalCards, winner.Position) : new CardWinner { Position = winner.Position };
            result.PlayerWonChips = (int)pot;
            SendAll(code, result);
            Settle(winner);
            // The clients reveal the hands (14 only, 2 s), move the pot to the winner, wait 2 s and count down 5 s.
            Later(code == PhotonEventCodes.MAX_POT_WINNER_EVENT ? 11f : 9f, StartHand, true);
        }

        /// <summary>The better hand by the game's rules (CardGenerator); on muflis tables the lower hand wins. The first wins a tie.</summary>
        Seat Winner(Seat a, Seat b)
        {
            CardContainer[] hands =
            {
                new CardContainer { Position = a.Position, Cards = a.FinalCards },
                new CardContainer { Position = b.Position, Cards = b.FinalCards }
            };
            bool first = CardGenerator.GetWinnerFinal(hands).Position == a.Position;
            return first != (kind == "muflis") ? a : b;
        }

        /// <summary>
        /// The hand that counts: on ak47 tables A, K, 4 and 7 are wild, on hukum tables the hukum rank; a wild card
        /// becomes the card CardGenerator.JokarChange picks for the two others (a trail with one plain card, aces with none).
        /// Joker tables are dealt their joker by CardGenerator.ShuffleJoker.
        /// </summary>
        Card[] FinalCards(Card[] cards)
        {
            Card[] plain = cards.Where(c => !Wild(c)).ToArray();
            switch (plain.Length)
            {
                case 3:
                    return cards;
                case 2:
                    return new[] { plain[0], plain[1], CardGenerator.JokarChange(plain) };
                case 1:
                    return new[] { plain[0], new Card((plain[0].cardType + 1) % 4, plain[0].cardNumber), new Card((plain[0].cardType + 2) % 4, plain[0].cardNumber) };
                default:
                    return new[] { new Card(0, 14), new Card(1, 14), new Card(2, 14) };
            }
        }

        bool Wild(Card card)
        {
            if (kind == "ak47")
            {
                return card.cardNumber == 14 || card.cardNumber == 13 || card.cardNumber == 4 || card.cardNumber == 7;
            }
            return kind == "hukum" && card.cardNumber == hukum;
        }

        /// <summary>
        /// A bot's turn, played as the client would: it sees its cards when the blind limit is reached or now and then
        /// (32), packs a weak seen hand mostly and a good one now and then, shows when two are left, else bets the least
        /// the table allows (31).
        /// </summary>
        void BotTurn(Seat bot)
        {
            if (!bot.Seen && (bot.BlindTurns >= maxBlind || random.Next(4) == 0))
            {
                bot.Seen = true;
                room.SendEvent(PhotonEventCodes.BOT_CARD_SEEN, bot.Position.ToString());
                Later(ActionPause, () => BotTurn(bot));
                return;
            }
            decimal stake = Stake(bot.Seen);
            if (bot.Seen && (Good(bot) ? random.Next(6) == 0 : random.Next(3) > 0) || bot.Chips - bot.Bet < stake)
            {
                Pack(bot);
                return;
            }
            bool show = Active().Count() == 2 && (bot.Seen || bot.BlindTurns >= 3);
            Bet(bot, stake, show ? "show" : bot.Seen ? "seen" : "blind");
            SendAll(PhotonEventCodes.BOT_CHAAL, new BotTurnData { Points = stake, ChalStatus = bot.Seen ? "seen" : "blind", Position = bot.Position });
            if (show)
            {
                Later(BotPause, Showdown, true);
            }
            else
            {
                AfterBet(BotPause);
            }
        }

        bool Good(Seat seat)
        {
            CardWinner hand = CardGenerator.GetWinner(seat.FinalCards, seat.Position);
            if (kind == "muflis")
            {
                return hand.WinType == 6 && hand.HighCardNumber < 11;
            }
            return hand.WinType < 6 || hand.HighCardNumber == 14;
        }

        /// <summary>The least bet, as MyTurn.SetChaalAmount reckons it: seen pays double blind, capped at the table's max chaal.</summary>
        decimal Stake(bool seen)
        {
            decimal stake = lastValue == "" ? boot : Amount(lastValue);
            bool lastSeen = lastValue != "" && lastStatus != "blind";
            if (seen && !lastSeen)
            {
                stake *= 2;
            }
            else if (!seen && lastSeen)
            {
                stake /= 2;
            }
            return maxChaal != -1 && stake > maxChaal ? maxChaal : stake;
        }
    }
}
