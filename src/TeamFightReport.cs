using System.Collections.Generic;
using Renvonor;

/// <summary>
/// One round: the two sites that meet, the damage each side deals, and the sites that die, move or
/// fire first.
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
    /// <summary>
    /// Data is written to getWriter() first, then parseData() reads it all back.
    /// </summary>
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

    /// <summary>
    /// The field order must match the writer's exactly; no count or length is checked, so a
    /// mismatch misreads every field after it.
    /// </summary>
    public void parseData()
    {
        SReader _reader = SReader.Create(_writer.GetData());
        
        mPlayerMap = new Dictionary<int, TeamUnitData>();

        int size = _reader.readShort();
        for (int i = 0; i < size; i++)
        {
            TeamUnitData data = new TeamUnitData();
            data.uid = _reader.readLong();
            data.site = _reader.readByte();
            data.side = _reader.readByte();
            data.cardId = _reader.readInt();
            data.hp = _reader.readLong();
            data.prefabName = _reader.readString();

            // GameObjects are created while parsing, so parseData must run on Unity's main thread,
            // and each call makes new objects.
            data.obj = new UnityEngine.GameObject(data.site.ToString());
            data.model = Race.Singleton<Race.PrefabPool>.Instance.GetPrefabClone(data.prefabName);
            data.model.SetActive(false);

            // Dictionary.Add throws on a duplicate site.
            mPlayerMap.Add(data.site, data);
        }
        mOnceList = new List<TeamOnceData>();
        int size2 = _reader.readShort();
        for (int i = 0; i < size2; i++)
        {
            TeamOnceData data = new TeamOnceData();
            data.siteL = _reader.readByte();
            data.siteR = _reader.readByte();
            data.damageL = _reader.readLong();
            data.damageR = _reader.readLong();
            data.deadSite = _reader.readByte();
            data.moveSite = _reader.readByte();
            data.firstHandSite = _reader.readByte();
            mOnceList.Add(data);
        }
    }
}
