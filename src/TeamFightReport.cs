/*
 * Holds one fight report as binary data. Callers fill the SWriter obtained from getWriter, and
 * parseData later reads the same bytes back into units keyed by site and an ordered list of
 * rounds. create builds the writer, so instances made through it can be written to and parsed.
 */
using System.Collections.Generic;
using Renvonor;

/// <summary>
/// One exchange between two sites, with a damage value for each and sites for death, move and first
/// hand.
/// </summary>
public class TeamOnceData
{
    public int siteL;
    public int siteR;
    public long damageL;
    public long damageR;
    public int deadSite;
    public int moveSite;
    public int firstHandSite;
}

public class TeamFightReport
{
    public Dictionary<int, TeamUnitData> mPlayerMap { get; private set; }
    public List<TeamOnceData> mOnceList { get; private set; }
    private SWriter _writer;
    public static TeamFightReport create()
    {
        TeamFightReport instance = new TeamFightReport();
        instance.init();
        return instance;
    }

    private void init()
    {
        _writer = SWriter.Create();
    }

    public SWriter getWriter()
    {
        return _writer;
    }

    public void parseData()
    {
        // Fields must be read in the order they were written: a short unit count, then per unit
        // long, byte, byte, int, long, string.
        SReader reader = SReader.Create(_writer.GetData());
        
        mPlayerMap = new Dictionary<int, TeamUnitData>();

        int playerCount = reader.readShort();
        for (int i = 0; i < playerCount; i++)
        {
            TeamUnitData data = new TeamUnitData();
            data.uid = reader.readLong();
            data.site = reader.readByte();
            data.side = reader.readByte();
            data.cardId = reader.readInt();
            data.hp = reader.readLong();
            data.prefabName = reader.readString();

            // Each unit gets an empty holder named after its site and a hidden model clone;
            // TeamPvp parents and shows them later.
            data.obj = new UnityEngine.GameObject(data.site.ToString());
            data.model = Race.Singleton<Race.PrefabPool>.Instance.GetPrefabClone(data.prefabName);
            data.model.SetActive(false);

            // Dictionary.Add throws if two units share a site.
            mPlayerMap.Add(data.site, data);
        }
        mOnceList = new List<TeamOnceData>();
        // Each round is two bytes, two longs and three bytes, after a short count.
        int onceCount = reader.readShort();
        for (int i = 0; i < onceCount; i++)
        {
            TeamOnceData data = new TeamOnceData();
            data.siteL = reader.readByte();
            data.siteR = reader.readByte();
            data.damageL = reader.readLong();
            data.damageR = reader.readLong();
            data.deadSite = reader.readByte();
            data.moveSite = reader.readByte();
            data.firstHandSite = reader.readByte();
            mOnceList.Add(data);
        }
    }
}
