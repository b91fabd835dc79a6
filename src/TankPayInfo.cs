/*
 * Decodes a pay request from SWriter bytes into public fields that each channel's ShowPayView
 * reads. Create builds an instance, and Init reads fourteen fields in a fixed order, so the writer
 * must use exactly that order. The integer price is kept as its decimal text, e.g. 600 becomes
 * "600".
 */
using Renvonor;

public class TankPayInfo
{
	public static TankPayInfo Create(byte[] data)
	{
		TankPayInfo tankPayInfo = new TankPayInfo();
		tankPayInfo.Init(data);
		return tankPayInfo;
	}

	private void Init(byte[] data)
	{
		// Reads run one after another from the start of the data; the types here (long, int,
		// string) must match what was written at each position.
		SReader sreader = SReader.Create(data);
		this.uid = sreader.ReadLong();
		this.roleName = sreader.ReadString();
		this.level = sreader.ReadInt();
		this.zoneId = sreader.ReadInt();
		this.zoneName = sreader.ReadString();
		this.price = sreader.ReadInt().ToString();
		this.name = sreader.ReadString();
		this.desc = sreader.ReadString();
		this.orderId = sreader.ReadString();
		this.notifyUrl = sreader.ReadString();
		this.ussign = sreader.ReadString();
		this.ucAccountId = sreader.ReadString();
		this.iosPayType = sreader.ReadInt();
		this.iosPayCode = sreader.ReadString();
	}

	public long uid;

	public string roleName;

	public int level;

	public int zoneId;

	public string zoneName;

	public string price;

	public string name;

	public string desc;

	public string orderId;

	public string notifyUrl;

	public string ussign;

	public string ucAccountId;

	public int iosPayType;

	public string iosPayCode;
}
