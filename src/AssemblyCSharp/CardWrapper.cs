/*
 * Serializable data holders: CardWrapper stores a CardContainer array and GetCards returns that
 * same array, while UserCards pairs a user id with card strings.
 */
using UnityEngine;
using System;
namespace AssemblyCSharp
{
[Serializable]
   public class CardWrapper  {

	public CardContainer[] ShuffleCards;
		public CardWrapper(CardContainer[] ShuffleCards)
		{
			this.ShuffleCards=ShuffleCards;
		}
		public CardContainer[] GetCards()
		{

			return ShuffleCards;
			
		}
		
		}


[Serializable]
public class UserCards
{
	public string UserId;
	public string[] Cards;
}
}
