// Stand-in for QuickSDK's Unity plugin data classes quicksdk.UserInfo, OrderInfo, GameRoleInfo,
// PayResult and ErrorMsg: plain holders of what the game reads and fills.
namespace quicksdk
{
	public class UserInfo
	{
		public string uid;
		public string userName;
		public string token;
	}

	public class OrderInfo
	{
		public string goodsID;
		public string goodsName;
		public string goodsDesc;
		public string quantifier;
		public string cpOrderID;
		public string callbackUrl;
		public string extrasParams;
		public double price;
		public double amount;
		public int count;
	}

	public class GameRoleInfo
	{
		public string serverName;
		public string serverID;
		public string gameRoleName;
		public string gameRoleID;
		public string gameRoleBalance;
		public string vipLevel;
		public string gameRoleLevel;
		public string partyName;
		public string roleCreateTime;
		public string gameRoleGender;
		public string gameRolePower;
		public string partyId;
		public string professionId;
		public string profession;
		public string partyRoleId;
		public string partyRoleName;
		public string friendlist;
	}

	public class PayResult
	{
		public string orderId;
	}

	// The game only prints it.
	public class ErrorMsg
	{
		public string errMsg;

		public override string ToString()
		{
			return this.errMsg;
		}
	}
}
