/*
 * Deals three-card hands from a fixed 52-card table and ranks them. Shuffle and ShuffleJoker pick
 * table indices through NextDeckIndex. Within one call they share a single set of used indices, so
 * no index is dealt twice. ShuffleJoker draws two cards and builds the third with JokarChange.
 * GetWinner classifies one hand into a WinType from 1 to 6, along with its sum, high card and
 * middle card. GetWinnerFinal runs GetWinner over every hand, keeps the lowest WinType that
 * occurs, and breaks ties on those values. Card numbers run 2 to 14 and suits 0 to 3.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Security.Cryptography;

//Value Sa =14,King= 13,Qween=12,Jack=11
namespace AssemblyCSharp
{
public class CardGenerator {
		
	/// <summary>
	/// Four suits, cardType 0 to 3, each with numbers 2 to 10 followed by 14, 13, 12, 11, for 52
	/// entries. Shuffle and ShuffleJoker record dealt cards by their index in this array and hand
	/// out these same Card instances.
	/// </summary>
	public static Card[] Deck = new Card[]{
		new Card (0, 2),
		new Card (0, 3),
		new Card (0, 4),
		new Card (0, 5),
		new Card (0, 6),
		new Card (0, 7),
		new Card (0, 8),
		new Card (0, 9),
		new Card (0, 10),
		new Card (0, 14),
		new Card (0, 13),
		new Card (0, 12),
		new Card (0, 11),

		new Card (1, 2),
		new Card (1, 3),
		new Card (1, 4),
		new Card (1, 5),
		new Card (1, 6),
		new Card (1, 7),
		new Card (1, 8),
		new Card (1, 9),
		new Card (1, 10),
		new Card (1, 14),
		new Card (1, 13),
		new Card (1, 12),
		new Card (1, 11),

		new Card (2, 2),
		new Card (2, 3),
		new Card (2, 4),
		new Card (2, 5),
		new Card (2, 6),
		new Card (2, 7),
		new Card (2, 8),
		new Card (2, 9),
		new Card (2, 10),
		new Card (2, 14),
		new Card (2, 13),
		new Card (2, 12),
		new Card (2, 11),

		new Card (3, 2),
		new Card (3, 3),
		new Card (3, 4),
		new Card (3, 5),
		new Card (3, 6),
		new Card (3, 7),
		new Card (3, 8),
		new Card (3, 9),
		new Card (3, 10),
		new Card (3, 14),
		new Card (3, 13),
		new Card (3, 12),
		new Card (3, 11)
	};

    /// <summary>
    /// One shared cryptographic generator serves every draw made by NextDeckIndex.
    /// </summary>
    private static readonly RandomNumberGenerator DeckRng = RandomNumberGenerator.Create();

    /// <summary>
    /// Returns a uniform index from 0 to max-1 by rejection sampling. max must be positive, since a
    /// zero max makes the uint modulo throw DivideByZeroException.
    /// </summary>
    private static int NextDeckIndex(int max)
    {
        byte[] buffer = new byte[4];
        // limit is the largest multiple of max that fits in a uint, so values at or above it are
        // redrawn and the final modulo has no bias. For max 52, uint.MaxValue % 52 is 47 and limit
        // is 4294967248, so only the top 48 values are rejected.
        uint limit = uint.MaxValue - (uint.MaxValue % (uint)max);
        uint value;
        do
        {
            DeckRng.GetBytes(buffer);
            value = BitConverter.ToUInt32(buffer, 0);
        } while (value >= limit);
        return (int)(value % (uint)max);
    }

    /// <summary>
    /// Gives each of PlayersCount players three distinct cards from Deck. The used-index set spans
    /// all players, so PlayersCount must not exceed 17; beyond that the 52 indices run out and the
    /// while loop cannot finish.
    /// </summary>
    public static Card[][] Shuffle(int PlayersCount)
    {
        Card[][] PlayersCards = new Card[PlayersCount][];
        HashSet<int> Already=new HashSet<int>();
        for (int i = 0; i < PlayersCount; i++)
        {
            Card[] Cards = new Card[3];
            int NumberOfCardsToProvided = 0; 
            // Rejection loop: an index already in Already is simply drawn again, so draws take
            // more tries as fewer indices remain.
            while (NumberOfCardsToProvided != 3)
            {                       
                int DeckIndex = NextDeckIndex(Deck.Length);
                if(!Already.Contains(DeckIndex))
                {  
                    Cards[NumberOfCardsToProvided] = Deck[DeckIndex];
                    Already.Add(DeckIndex);                       
                    NumberOfCardsToProvided++;
                }
            }
            PlayersCards[i] = Cards;

         }
        return PlayersCards;
    }


     /// <summary>
     /// Like Shuffle, but each player draws only two cards and receives a third card that
     /// JokarChange derives from those two.
     /// </summary>
     public static Card[][] ShuffleJoker(int PlayersCount)
    {
        Card[][] PlayersCards = new Card[PlayersCount][];
        HashSet<int> Already=new HashSet<int>();
        for (int i = 0; i < PlayersCount; i++)
        {
            // Sized for three although only two are drawn. Cards[2] is still null when JokarChange
            // runs, which reads only indices 0 and 1.
            Card[] Cards = new Card[3];
            int NumberOfCardsToProvided = 0; 
            while (NumberOfCardsToProvided != 2)
            {                       
                int DeckIndex = NextDeckIndex(Deck.Length);
                if(!Already.Contains(DeckIndex))
                {  
                    Cards[NumberOfCardsToProvided] = Deck[DeckIndex];
                    Already.Add(DeckIndex);                       
                    NumberOfCardsToProvided++;
                }
            }
            // The derived card is a new Card object, not a Deck entry. The loop below therefore
            // finds the Deck index with the same number and suit and marks it used, keeping later
            // players from drawing that card.
            Card JokerCard= JokarChange(Cards);
            Cards[2]=JokerCard;
            for(int k=0;k<Deck.Length;k++)
            {
                 
                   if(Deck[k].cardNumber==JokerCard.cardNumber &&Deck[k].cardType==JokerCard.cardType)
                   {
                       Already.Add(k);
                   }
            }
            
            PlayersCards[i] = Cards;
         }
        return PlayersCards;
    }

    /// <summary>
    /// Classifies one hand; indices 0 to 2 of PlayerCards are read directly, so it must hold at
    /// least three cards. WinType 1 is three equal numbers, 2 a same-suit run, 3 a mixed-suit run,
    /// 4 same suit without a run, 5 a pair and 6 anything else. Every branch stores the number sum
    /// in TotalIndex and the FindMiddleNo result in MidCardNumber.
    /// </summary>
    public  static CardWinner GetWinner(Card[] PlayerCards,int Position)
    {
 
        CardWinner SeenCardWinner=new CardWinner();
        SeenCardWinner.Position=Position;
        // Used only by the Contains checks that detect an A, 2, 3 run, where the ace stays 14.
        List<int> Number=new List<int>();
        for (int i = 0; i < PlayerCards.Length; i++)
        {
         Number.Add(PlayerCards[i].cardNumber);     
        }

        // Equal numbers are tested first, so they outrank every suit check. For three 7s the
        // result is TotalIndex 21, HighCardNumber 7 and MidCardNumber 0, because FindMiddleNo
        // finds no strictly middle card.
        if( PlayerCards[0].cardNumber==PlayerCards[1].cardNumber && PlayerCards[1].cardNumber==PlayerCards[2].cardNumber)
        {
            int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
            SeenCardWinner.TotalIndex=TotalValue;
            SeenCardWinner.WinType=1; 
            
            int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
            SeenCardWinner.HighCardNumber=HighCard;
            SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);

             return SeenCardWinner;
        }
  
         else  if(PlayerCards[0].cardType==PlayerCards[1].cardType && PlayerCards[1].cardType==PlayerCards[2].cardType)
         {
             //Run
            if(Number.Contains(14) && Number.Contains(2) && Number.Contains(3))
            {
                    // Reached for a same-suit A, 2, 3. The ace is not lowered, so this run gets
                    // TotalIndex 19 and HighCardNumber 14, which decides its ties in
                    // GetWinnerFinal.
                    int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                    SeenCardWinner.TotalIndex=TotalValue;
                    SeenCardWinner.WinType=2; 
                    int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                    SeenCardWinner.HighCardNumber=HighCard;
                    SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner;

            }
            // Run
            else if(
                    (Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==2
                   && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==1)
                   ||(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==2 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==1
                   && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==1)
                   ||(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==1
                   && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==2))
            {
                     // The condition above accepts three numbers whose pairwise gaps are 1, 1 and
                     // 2 in any order, which means consecutive values. For 5, 6, 7 the gaps are
                     // |5-6| = 1, |6-7| = 1 and |5-7| = 2, matching the third clause; 5, 7, 6
                     // matches the second.
                     int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                     SeenCardWinner.TotalIndex=TotalValue; 
                     SeenCardWinner.WinType=2;
                     int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                     SeenCardWinner.HighCardNumber=HighCard;
                     SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner;   
            }

            


          else
          {  //Color
                      // Same suit but neither run form gives WinType 4.
                      int  TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                      SeenCardWinner.TotalIndex=TotalValue; 
                      SeenCardWinner.WinType=4;
                      int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                      SeenCardWinner.HighCardNumber=HighCard;
                      SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                      return SeenCardWinner;
        

          }
         }else
        if(Number.Contains(14) && Number.Contains(2) && Number.Contains(3))
        {
              // Mixed suits holding A, 2 and 3 count as a mixed run, WinType 3, with the ace kept
              // at 14.
              int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
              SeenCardWinner.TotalIndex=TotalValue;  
              SeenCardWinner.WinType=3;
              int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
              SeenCardWinner.HighCardNumber=HighCard;
              SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
              return SeenCardWinner;
            
        }else if( (Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==2
              && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==1)
               ||(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==2 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==1
              && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==1)
              ||(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==1
              && Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==2))
        {


            if(PlayerCards[0].cardType==PlayerCards[1].cardType && PlayerCards[1].cardType==PlayerCards[2].cardType)
            {
                     int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                     SeenCardWinner.TotalIndex=TotalValue; 
                     SeenCardWinner.WinType=2;
                     int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                     SeenCardWinner.HighCardNumber=HighCard;
                     SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner; 

            }else{
                     int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                     SeenCardWinner.TotalIndex=TotalValue; 
                     SeenCardWinner.WinType=3;
                      int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                     SeenCardWinner.HighCardNumber=HighCard;
                     SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner; 
                    
            }


        }
        else if(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==0 || Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==0 
            || Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==0)
        {
        // For a pair, HighCardNumber holds the paired number rather than the highest card, so
        // pairs compare by pair value first. For 4, 9, 9 the result is HighCardNumber 9,
        // TotalIndex 22 and MidCardNumber 0, since two numbers are equal.
        int  TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                    int PairCard;
                    if(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==0 )
                    {
                     PairCard=PlayerCards[0].cardNumber;
                     SeenCardWinner.HighCardNumber=PairCard;
                    }else if(Math.Abs(PlayerCards[1].cardNumber-PlayerCards[2].cardNumber)==0 ){
                      PairCard=PlayerCards[1].cardNumber;
                    SeenCardWinner.HighCardNumber=PairCard;
                    }
                    else if(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[2].cardNumber)==0)
                    {
                        PairCard=PlayerCards[2].cardNumber;
                        SeenCardWinner.HighCardNumber=PairCard;
                    }
                     SeenCardWinner.TotalIndex=TotalValue; 
                     SeenCardWinner.WinType=5;
                     SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner; 
        }else{
                     // With no pair, run or shared suit the hand is WinType 6, later ranked by
                     // high card, then middle card, then sum.
                     int TotalValue= PlayerCards[0].cardNumber+ PlayerCards[1].cardNumber+PlayerCards[2].cardNumber;
                     SeenCardWinner.TotalIndex=TotalValue;  
                     SeenCardWinner.WinType=6;
                      int HighCard=Math.Max(PlayerCards[0].cardNumber,Math.Max(PlayerCards[1].cardNumber,PlayerCards[2].cardNumber));
                     SeenCardWinner.HighCardNumber=HighCard;
                     SeenCardWinner.MidCardNumber=FindMiddleNo(PlayerCards);
                     return SeenCardWinner; 
        }
      

    }
    /// <summary>
    /// Picks one winning hand among all players. Each hand goes through GetWinner and into a list
    /// for its WinType. The if/else chain below acts only on the lowest-numbered WinType that has
    /// any hand, so a single WinType 1 hand beats everything else. AllPlayerCards must not be
    /// empty, or WinnersList stays empty and WinnersList[0] throws ArgumentOutOfRangeException.
    /// </summary>
    public static CardWinner GetWinnerFinal(CardContainer[] AllPlayerCards)
    {
        List<CardWinner> Winners=new List<CardWinner>();
        // Collects the hands still tied after the tie-breaks of the chosen WinType.
        List<CardWinner> WinnersList=new List<CardWinner>();
        for (int i = 0; i < AllPlayerCards.Length; i++)
        {
        CardWinner cInfo= GetWinner(AllPlayerCards[i].Cards,AllPlayerCards[i].Position);
        Winners.Add(cInfo);

        }
    // One bucket per WinType. Insertion keeps the order of AllPlayerCards, which decides who is
    // returned when hands stay fully tied.
    List<CardWinner> Winer1=new List<CardWinner>();
    List<CardWinner> Winer2=new List<CardWinner>();
    List<CardWinner> Winer3=new List<CardWinner>();
    List<CardWinner> Winer4=new List<CardWinner>();
    List<CardWinner> Winer5=new List<CardWinner>();
    List<CardWinner> Winer6=new List<CardWinner>();

    for (int i = 0; i < Winners.Count; i++)
    {

        if(Winners[i].WinType==1)
        {
            Winer1.Add(Winners[i]);
        }
        else if(Winners[i].WinType==2)
        {
            Winer2.Add(Winners[i]);
        }
        else if(Winners[i].WinType==3)
        {
            Winer3.Add(Winners[i]);

        }
        
        else if(Winners[i].WinType==4)
        {
            Winer4.Add(Winners[i]);

        }
        else if(Winners[i].WinType==5)
        {
            Winer5.Add(Winners[i]);

        }
        else if(Winners[i].WinType==6)
        {
            Winer6.Add(Winners[i]);

        }
    }
   
   // Count above 0 and below 2 means exactly one hand of this WinType, which wins outright. With
   // more hands, the field is narrowed to the highest HighCardNumber and then to the highest
   // TotalIndex.
   if(Winer1.Count >0 && Winer1.Count<2)
   {
       
         WinnersList.Add(Winer1[0]);

   }else if(Winer1.Count >0 && Winer1.Count>1)
   {

         double max = getMaxValue (Winer1);
         List<CardWinner> HighCardTies=new List<CardWinner>();
        for (int i = 0; i < Winer1.Count; i++) {
            if (Winer1[i].HighCardNumber == max) {
                HighCardTies.Add(Winer1[i]);
            }
        }
        if (HighCardTies.Count > 1) {
            // This takes the top total from all of Winer1 rather than HighCardTies, unlike the other
            // types. For three of a kind equal high cards already mean equal totals.
            double max1 = getMaxTotalValue (Winer1);
            for (int i = 0; i < HighCardTies.Count; i++) {
                if (HighCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(HighCardTies[i]);

                }
            }
        } else {
            WinnersList.Add(HighCardTies[0]);

        }
   }
   
   else if(Winer2.Count >0 && Winer2.Count<2)
   {
         WinnersList.Add(Winer2[0]);

   }else if(Winer2.Count >0 && Winer2.Count>1)
   {

         // Runs tie-break first on the high card and then on the sum. An A, 2, 3 run has high 14
         // and sum 19, so it beats J, Q, K (high 13) but loses to Q, K, A (high 14, sum 39).
         double max = getMaxValue (Winer2);
         List<CardWinner> HighCardTies=new List<CardWinner>();
        for (int i = 0; i < Winer2.Count; i++) {
            if (Winer2[i].HighCardNumber == max) {
                HighCardTies.Add(Winer2[i]);
            }
        }
        if (HighCardTies.Count > 1) {
            double max1 = getMaxTotalValue (HighCardTies);
            for (int i = 0; i < HighCardTies.Count; i++) {
                if (HighCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(HighCardTies[i]);

                }
            }
        } else {
            WinnersList.Add(HighCardTies[0]);

        }
   }

   else if(Winer3.Count >0 && Winer3.Count<2)
   {
         WinnersList.Add(Winer3[0]);

   }else if(Winer3.Count >0 && Winer3.Count>1)
   {

         // Mixed runs use the same high-card-then-sum order as same-suit runs.
         double max = getMaxValue (Winer3);
         List<CardWinner> HighCardTies=new List<CardWinner>();
        for (int i = 0; i < Winer3.Count; i++) {
            if (Winer3[i].HighCardNumber == max) {
                HighCardTies.Add(Winer3[i]);
            }
        }
        if (HighCardTies.Count > 1) {
            double max1 = getMaxTotalValue (HighCardTies);
            for (int i = 0; i < HighCardTies.Count; i++) {
                if (HighCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(HighCardTies[i]);

                }
            }
        } else {
            WinnersList.Add(HighCardTies[0]);

        }
   }
   else if(Winer4.Count >0 && Winer4.Count<2)
   {

       
         WinnersList.Add(Winer4[0]);

   }else if(Winer4.Count >0 && Winer4.Count>1)
   {

         // Same-suit hands without a run compare high card, then middle card, then sum; once high
         // and middle are equal, a higher sum means a higher third card. For 14, 9, 4 against 14,
         // 9, 6, both keep high 14 and middle 9, and the sums 27 and 29 pick the second.
         double max = getMaxValue (Winer4);
         List<CardWinner> HighCardTies=new List<CardWinner>();

        for (int i = 0; i < Winer4.Count; i++) {
            if (Winer4[i].HighCardNumber == max) {
                HighCardTies.Add(Winer4[i]);
            }

        }
        if (HighCardTies.Count > 1) {
            // FindMaxCard returns the largest MidCardNumber among the high-card ties, so
            // MidCardTies always receives at least one entry and MidCardTies[0] below exists.
            double MaxCard=FindMaxCard(HighCardTies);

            List<CardWinner>  MidCardTies=new List<CardWinner>();

            for(int i=0;i<HighCardTies.Count;i++)
            {
                if(HighCardTies[i].MidCardNumber==MaxCard)
                {
                    MidCardTies.Add(HighCardTies[i]);
                }

            }


            if(MidCardTies.Count>1)
            {
                double max1 = getMaxTotalValue (MidCardTies);
                for (int i = 0; i < MidCardTies.Count; i++) {
                if (MidCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(MidCardTies[i]);

                }

            }


            }else
            {
                 WinnersList.Add(MidCardTies[0]);
            }
            
        } else {
            WinnersList.Add(HighCardTies[0]);

        }

   }
    else if(Winer5.Count >0 && Winer5.Count<2)
   {

         WinnersList.Add(Winer5[0]);

   }else if(Winer5.Count >0 && Winer5.Count>1)
   {

         // Pairs compare the paired number, then the sum; with the same pair, the sum difference
         // comes only from the odd card. For 9, 9, 4 against 9, 9, 7, the sums 22 and 25 pick the
         // second.
         double max = getMaxValue (Winer5);
         List<CardWinner> HighCardTies=new List<CardWinner>();
        for (int i = 0; i < Winer5.Count; i++) {
            if (Winer5[i].HighCardNumber == max) {
                HighCardTies.Add(Winer5[i]);
            }
        }
        if (HighCardTies.Count > 1) {
            double max1 = getMaxTotalValue (HighCardTies);
            for (int i = 0; i < HighCardTies.Count; i++) {
                if (HighCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(HighCardTies[i]);

                }
            }
        } else {
            WinnersList.Add(HighCardTies[0]);

        }
   }
   
   
   else if(Winer6.Count >0 && Winer6.Count<2)
   {

         WinnersList.Add(Winer6[0]);

   }
   else if(Winer6.Count >0 && Winer6.Count>1)
   {

         // High-card hands follow the same high, middle, sum order as WinType 4.
         double max = getMaxValue (Winer6);
         List<CardWinner> HighCardTies=new List<CardWinner>();
        for (int i = 0; i < Winer6.Count; i++) {
            if (Winer6[i].HighCardNumber == max) {
                HighCardTies.Add(Winer6[i]);

            }

        }
        if (HighCardTies.Count > 1) {
            double MaxCard=FindMaxCard(HighCardTies);

          List<CardWinner>  MidCardTies=new List<CardWinner>();

            for(int i=0;i<HighCardTies.Count;i++)
            {
                if(HighCardTies[i].MidCardNumber==MaxCard)
                {
                    MidCardTies.Add(HighCardTies[i]);
                }

            }


            if(MidCardTies.Count>1)
            {
                double max1 = getMaxTotalValue (MidCardTies);
                for (int i = 0; i < MidCardTies.Count; i++) {
                if (MidCardTies[i].TotalIndex == max1) {
                    WinnersList.Add(MidCardTies[i]);

                }

            }


            }else
            {
                 WinnersList.Add(MidCardTies[0]);
            }
            
           

        } else {
            WinnersList.Add(HighCardTies[0]);

        }
   }

        // Several hands can remain in WinnersList when fully tied; only the first, in
        // AllPlayerCards order, is returned.
        return WinnersList[0];
        

    }




    /// <summary>
    /// Returns the largest HighCardNumber in Hands as a double. The scan starts from 0, so an empty
    /// list yields 0.
    /// </summary>
    private static double getMaxValue (List<CardWinner> Hands)
     {
        double max = 0;
        double Min = 0;
        double Key = 0;
        for (int i = 0; i < Hands.Count; i++) {

           Key = Hands[i].HighCardNumber;
            if (max < Key) {
                max = Key;
            }
            if (Min > Key) {
                Min = Key;
            }
        }
        return max;
    }

    /// <summary>
    /// Same scan over TotalIndex, also yielding 0 for an empty list.
    /// </summary>
    private static double getMaxTotalValue (List<CardWinner> Hands)
     {
        double max = 0;
        double Min = 0;
        double Key;
        for (int i = 0; i < Hands.Count; i++) {
            Key = Hands[i].TotalIndex;
            if (max < Key) {
                max = Key;
            }
            if (Min > Key) {
                Min = Key;
            }
        }
        return max;
    }
    /// <summary>
    /// Builds a new card that, with cards 0 and 1 of PlayerCards, forms three of a kind, a run, a
    /// same-suit hand or a pair, depending on how those two relate. The branches are tested in
    /// order: equal numbers, gap 1 in one suit, gap 2 in one suit, gap 1 across suits, gap 2 across
    /// suits, same suit otherwise, and the rest. Each branch sets both number and suit.
    /// </summary>
    public static Card JokarChange(Card[] PlayerCards)
    {
       // Candidate suits and numbers, scanned when the new card needs a value that neither input
       // card holds; each scan keeps the last match.
       List<int> StaticColor=new List<int>();
            StaticColor.Add(0);
            StaticColor.Add(1);
            StaticColor.Add(2);
            StaticColor.Add(3);
       List<int> StaticCardNumber=new List<int>();
            StaticCardNumber.Add(2);
            StaticCardNumber.Add(3);
            StaticCardNumber.Add(4);
            StaticCardNumber.Add(5);
            StaticCardNumber.Add(6);
            StaticCardNumber.Add(7);
            StaticCardNumber.Add(8);
            StaticCardNumber.Add(9);
            StaticCardNumber.Add(10);
            StaticCardNumber.Add(11);
            StaticCardNumber.Add(12);
            StaticCardNumber.Add(13);
            StaticCardNumber.Add(14);
            
        Card JokerCard=new Card();
        // Equal numbers: the new card copies the number with a suit neither card holds, making
        // three of a kind. For suits 0 and 2 the scan passes 1 and then 3, so the suit becomes 3.
        if(PlayerCards[0].cardNumber==PlayerCards[1].cardNumber)
        {
      
               JokerCard.cardNumber=PlayerCards[0].cardNumber;
               for (int i = 0; i < StaticColor.Count; i++)
               {
                   if(PlayerCards[0].cardType!=StaticColor[i] && PlayerCards[1].cardType!=StaticColor[i])
                   {
                       JokerCard.cardType=StaticColor[i];
                   }
               }
       
        }
        else if(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && PlayerCards[0].cardType==PlayerCards[1].cardType)
        {
            JokerCard.cardType=PlayerCards[0].cardType;
            // Adjacent same-suit numbers are extended to a run. 2 and 3 get an ace (14), 13 and 14
            // get 12 below, and any other pair gets one above the higher card, so 7 and 8 give 9.
            if(PlayerCards[0].cardNumber==2 && PlayerCards[1].cardNumber==3 || PlayerCards[1].cardNumber==2 && PlayerCards[0].cardNumber==3)
            {
              JokerCard.cardNumber=14;

            }else if(PlayerCards[0].cardNumber==14 || PlayerCards[1].cardNumber==14)
            {
                for (int k = 0; k < PlayerCards.Length; k++)
                {
                      JokerCard.cardNumber=12;
                }
                
            }else
            {
                 int MaxNumber=FindGraterBetweenTwoNo(PlayerCards);
                  JokerCard.cardNumber=MaxNumber +1;
            }
        }

         else if(Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==2 && PlayerCards[0].cardType==PlayerCards[1].cardType)
        {
            JokerCard.cardType=PlayerCards[0].cardType;
           
            // A gap of two is filled in the middle: 12 and 14 give 13, and 5 and 7 give the higher
            // card minus one, 6.
            if(PlayerCards[0].cardNumber==14 || PlayerCards[1].cardNumber==14)
            {
                for (int k = 0; k < PlayerCards.Length; k++)
                {
                      JokerCard.cardNumber=13;
                }
                
            }else
            {
                 int MaxNumber=FindGraterBetweenTwoNo(PlayerCards);
                  JokerCard.cardNumber=MaxNumber -1;
            }

        }
       

        else if (Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==1 && PlayerCards[0].cardType!=PlayerCards[1].cardType)
        {

            // Adjacent numbers in different suits get the same numbers as in the same-suit case,
            // but with a free suit, so the result is a mixed run.
            for (int i = 0; i < StaticColor.Count; i++)
               {
                   if(PlayerCards[0].cardType!=StaticColor[i] && PlayerCards[1].cardType!=StaticColor[i])
                   {
                         JokerCard.cardType=StaticColor[i];

                   }
               }
               if(PlayerCards[0].cardNumber==2 && PlayerCards[1].cardNumber==3 || PlayerCards[1].cardNumber==2 && PlayerCards[0].cardNumber==3)
                {
                  JokerCard.cardNumber=14;

                }else if(PlayerCards[0].cardNumber==14 || PlayerCards[1].cardNumber==14)
                {
                    for (int k = 0; k < PlayerCards.Length; k++)
                    {
                          JokerCard.cardNumber=12;
                    }
                    
                }else
                {
                        int MaxNumber=FindGraterBetweenTwoNo(PlayerCards);
                        JokerCard.cardNumber=MaxNumber +1;
                }
        }

            else if (Math.Abs(PlayerCards[0].cardNumber-PlayerCards[1].cardNumber)==2 && PlayerCards[0].cardType!=PlayerCards[1].cardType)
        {

            // A gap of two across suits gets the middle number with a free suit, again a mixed
            // run.
            for (int i = 0; i < StaticColor.Count; i++)
               {
                   if(PlayerCards[0].cardType!=StaticColor[i] && PlayerCards[1].cardType!=StaticColor[i])
                   {
                       JokerCard.cardType=StaticColor[i];
                   }
               }
              
              if(PlayerCards[0].cardNumber==14 || PlayerCards[1].cardNumber==14)
                {
                    for (int k = 0; k < PlayerCards.Length; k++)
                    {
                          JokerCard.cardNumber=13;
                    }
                    
                }else
                {
                     int MaxNumber=FindGraterBetweenTwoNo(PlayerCards);
                      JokerCard.cardNumber=MaxNumber -1;
                }

          }

           
           

        else if(PlayerCards[0].cardType==PlayerCards[1].cardType)
        {
            JokerCard.cardType=PlayerCards[0].cardType;
            // Same suit but not a run candidate. An ace with 2 or 3 completes A, 2, 3 in that
            // suit. Anything else keeps the suit and takes the highest number neither card holds:
            // 14 unless an ace is present, then 13. For 5 and 9 of one suit the new card is 14.
            if(PlayerCards[0].cardNumber == 14 && PlayerCards[1].cardNumber == 2 || PlayerCards[1].cardNumber==14 && PlayerCards[0].cardNumber==2)
            {
                JokerCard.cardNumber=3;

            }else if(PlayerCards[0].cardNumber==14 && PlayerCards[1].cardNumber==3 || PlayerCards[1].cardNumber==14 && PlayerCards[0].cardNumber==3)
            {
                JokerCard.cardNumber=2;
            }else
            {
                    for (int i = 0; i < StaticCardNumber.Count; i++)
                    {
                        if(PlayerCards[0].cardNumber!=StaticCardNumber[i] && PlayerCards[1].cardNumber!=StaticCardNumber[i])
                        {
                              JokerCard.cardNumber=StaticCardNumber[i];
                        }
                    }
            }
        }
        else{

                // Different suits with no run relation. An ace with 2 or 3 becomes a mixed A, 2, 3
                // run; otherwise the new card takes the higher card's number, forming a pair. For
                // 4 and 11 the new card is 11.
                if(PlayerCards[0].cardNumber == 14 && PlayerCards[1].cardNumber == 2 || PlayerCards[1].cardNumber==14 && PlayerCards[0].cardNumber==2)
                {
                    JokerCard.cardNumber=3;

                }else if(PlayerCards[0].cardNumber==14 && PlayerCards[1].cardNumber==3 || PlayerCards[1].cardNumber==14 && PlayerCards[0].cardNumber==3)
                {
                    JokerCard.cardNumber=2;
                }else
                {
                       int HigestOnFirst2=FindGraterBetweenTwoNo(PlayerCards);
                        JokerCard.cardNumber=HigestOnFirst2;
                        

                }

            

                        // In this branch the suit is picked after the number, again as the highest
                        // suit neither card holds.
                        for (int i = 0; i < StaticColor.Count; i++)
                        {
                            if(PlayerCards[0].cardType!=StaticColor[i] && PlayerCards[1].cardType!=StaticColor[i])
                            {
                                JokerCard.cardType=StaticColor[i];
                            }
                        }

        }

        return JokerCard;
    }


    /// <summary>
    /// Higher number of the first two cards; on a tie it returns cards[1], which holds the same
    /// value.
    /// </summary>
    private static int FindGraterBetweenTwoNo(Card[] cards)
    {
        int Greater;
        if (cards[0].cardNumber > cards[1].cardNumber)
        {
            Greater = cards[0].cardNumber;
        }else
        {
             Greater = cards[1].cardNumber;
        }

        return  Greater;
    }

    /// <summary>
    /// Returns the number strictly between the other two; every check uses strict comparisons. If
    /// any two numbers are equal, no check passes and the result is 0. For 9, 4, 12 the test 12
    /// &gt; 9 &gt; 4 passes in the first check, giving 9.
    /// </summary>
    private static int FindMiddleNo(Card[] cards)
    {
        int Middle = 0;
        if(cards[1].cardNumber>cards[0].cardNumber && cards[0].cardNumber>cards[2].cardNumber
        || cards[2].cardNumber>cards[0].cardNumber && cards[0].cardNumber>cards[1].cardNumber)
        {
            Middle=cards[0].cardNumber;

        }
        if(cards[0].cardNumber>cards[1].cardNumber && cards[1].cardNumber>cards[2].cardNumber
        || cards[2].cardNumber>cards[1].cardNumber && cards[1].cardNumber>cards[0].cardNumber)
        {
            Middle=cards[1].cardNumber;

        }
        if(cards[0].cardNumber>cards[2].cardNumber && cards[2].cardNumber>cards[1].cardNumber
        || cards[1].cardNumber>cards[2].cardNumber && cards[2].cardNumber>cards[0].cardNumber)
        {
            Middle=cards[2].cardNumber;

        }

        return  Middle;
    }


    /// <summary>
    /// Returns the largest MidCardNumber in list. An empty list throws InvalidOperationException.
    /// </summary>
    public static int FindMaxCard(List<CardWinner> list)
    {
        if (list.Count == 0)
        {
            throw new InvalidOperationException("Empty list");
        }
        
        int maxValue = int.MinValue;
        foreach (CardWinner obj in list)
        {
            if (obj.MidCardNumber > maxValue)
            {
                maxValue = obj.MidCardNumber;
            }
        }
        return maxValue;
    }


}
}
