namespace state
{
	public class User
	{
		public const int					STARCAKE_PRICE = 100;
		public int							coins = 250;
		public int							starcakes;
		
		// False, and nothing changes, when the coins are short.
		public bool BuyStarcake()
		{
			if( coins < STARCAKE_PRICE )
			{
				return false;
			}
			coins -= STARCAKE_PRICE;
			starcakes++;
			return true;
		}
	}
}
