/*
 * Checks the binary record format from both sides. The first test has a Lua chunk write every
 * scalar, array and vector type with SWriter, read them back in order through a clone reader, run
 * past the end, and open a gzip file that C# wrote. The second decodes a Lua-written payment
 * record with TankPayInfo.Create. The third lays out a battle step by hand and checks what
 * OnceData.parseData fills in, down to its nested lists. Lua numbers come back to C# as doubles,
 * so integer results are compared as 3.0 or 14.0.
 */
using System;
using System.IO;
using Race;
using Renvonor;
using Xunit;

// Binary records: Lua and C# write them with Renvonor.SWriter and read them with Renvonor.SReader.
public class RecordTests
{
    [Fact]
    public void LuaWritesAndReadsRecordsAndGzipFiles()
    {
        // A fresh directory per run keeps parallel runs apart; the finally block deletes it
        // together with its file.
        string dir = Path.Combine(Path.GetTempPath(), "recordTest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, "unit.xd");
        // This is the header that ReadCommon reads later: version 3, description "units" and
        // record count 1, followed by one string that is left for an ordinary ReadString.
        SWriter file = SWriter.Create();
        file.WriteInt(3);
        file.WriteString("units");
        file.WriteInt(1);
        file.WriteString("坦克");
        // Only the compressed bytes go to disk, so the Lua side has to open the file with
        // CreateWithGZip.
        File.WriteAllBytes(path, StringCompress.Compress(file.GetData()));
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            // Backslashes in the path become slashes before it is spliced into a Lua string
            // literal, where a backslash would start an escape. CheckSize(1) is expected to answer
            // false once every byte has been read, and the pcall catches the ReadInt that runs
            // past the end.
            object[] r = lua.DoString(@"
                local w = Renvonor.SWriter.Create()
                w:WriteByte(250) w:WriteShort(-1234) w:WriteUShort(65000) w:WriteInt(-123456789)
                w:WriteLong(-9007199254740991) w:WriteULong(9007199254740991) w:WriteFloat(1.5)
                w:WriteBool(true) w:WriteString('坦克 tank')
                local size = w:WriteIntArray({ 7, -8, 9 })
                w:WriteFloatArray({ 0.5, -2 })
                w:WriteVector3({ x = 1, y = -2, z = 3.5 })
                local r = w:GetCloneReader()
                local v = r:readByte() .. ' ' .. r:readShort() .. ' ' .. r:ReadUShort() .. ' ' ..
                    r:readInt() .. ' ' .. r:readLong() .. ' ' .. r:ReadULong() .. ' ' .. r:readFloat() ..
                    ' ' .. tostring(r:readBoolean()) .. ' ' .. r:readString()
                local ints, floats, vec = r:ReadIntArray(), r:ReadFloatArray(), r:ReadVector3()
                local left = r:CheckSize(1)
                local ok, err = pcall(function() return r:ReadInt() end)
                local z = Renvonor.SReader.CreateWithGZip('" + path.Replace("\\", "/") + @"'):ReadCommon()
                return v, size, #ints .. ' ' .. ints[1] .. ' ' .. ints[2] .. ' ' .. ints[3] .. ' ' .. tostring(ints[4]), floats, vec.x .. ' ' .. vec.y .. ' ' .. vec.z, left, ok, err,
                    w:GetCloneData(), z.isXDFile, z.Version, z.Desc, z.RecordCount, z:ReadString()
                ");

            // Reads come back in write order, concatenated into one string, so a single value read
            // at the wrong width shifts every value after it.
            Assert.Equal("250 -1234 65000 -123456789 -9007199254740991 9007199254740991 1.5 true 坦克 tank", r[0]);
            // WriteIntArray returns 14 for the three ints.
            Assert.Equal(14.0, r[1]);
            // ints[4] is nil, so the array that was read holds exactly the three values written.
            Assert.Equal("3 7 -8 9 nil", r[2]);
            Assert.Equal(new[] { 0.5f, -2f }, r[3]);
            // The vector components print with a decimal point, as 1.0 and -2.0, unlike the
            // integer reads in the first string.
            Assert.Equal("1.0 -2.0 3.5", r[4]);
            Assert.Equal(false, r[5]);
            Assert.Equal(false, r[6]);
            // The Lua error text carries the .NET exception type and the number of bytes the read
            // asked for.
            Assert.Contains("EndOfStreamException: SReader: 4 bytes wanted", (string)r[7]);
            // Big-endian on the wire: the byte 250, then -1234 as FB 2E.
            Assert.Equal(new byte[] { 250, 0xFB, 0x2E, 0xFD, 0xE8 }, ((byte[])r[8])[..5]);
            // ReadCommon yields isXDFile true and the three header values, and the string after
            // the header is still there for ReadString.
            Assert.Equal(new object[] { true, 3.0, "units", 1.0, "坦克" }, r[9..]);
        }
        finally
        {
            lua.Destroy();
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void TankPayInfoDecodesPaymentRecordWrittenByLua()
    {
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
            // Field order of TankPayInfo.Init.
            object[] r = lua.DoString(@"
                local w = Renvonor.SWriter.Create()
                w:WriteLong(6000000001) w:WriteString('坦克王') w:WriteInt(42) w:WriteInt(7)
                w:WriteString('七区') w:WriteInt(600) w:WriteString('60 gold') w:WriteString('a pile of gold')
                w:WriteString('order-1') w:WriteString('http://pay.example/notify') w:WriteString('sign')
                w:WriteString('uc-9') w:WriteInt(2) w:WriteString('gold60')
                return w");

            // Create reads the fields in the order they were written, so swapping two writes in
            // the chunk swaps or corrupts the decoded fields.
            TankPayInfo info = TankPayInfo.Create(((SWriter)r[0]).GetData());

            Assert.Equal(6000000001L, info.uid);
            Assert.Equal("坦克王", info.roleName);
            Assert.Equal(42, info.level);
            Assert.Equal(7, info.zoneId);
            Assert.Equal("七区", info.zoneName);
            // The price goes on the wire as the int 600 but is held as the string "600".
            Assert.Equal("600", info.price);
            Assert.Equal("60 gold", info.name);
            Assert.Equal("a pile of gold", info.desc);
            Assert.Equal("order-1", info.orderId);
            Assert.Equal("http://pay.example/notify", info.notifyUrl);
            Assert.Equal("sign", info.ussign);
            Assert.Equal("uc-9", info.ucAccountId);
            Assert.Equal(2, info.iosPayType);
            Assert.Equal("gold60", info.iosPayCode);
        }
        finally
        {
            lua.Destroy();
        }
    }

    [Fact]
    public void OnceDataParsesAttackStepWithItsLists()
    {
        // getWriter hands out the writer whose bytes parseData reads, so everything written to w
        // becomes the input of the parse.
        Battle.OnceData once = Battle.OnceData.create();
        SWriter w = once.getWriter();
        // The layout of parseData, one line per part; each list has a byte count before it.
        w.WriteInt(0); w.WriteInt(0);
        // attackId, assistAttackId and assistAttackId2 are single bytes, targetType is an int,
        // skillId a long and skillPic an int.
        w.WriteByte(3); w.WriteByte(4); w.WriteByte(5); w.WriteInt(1); w.WriteLong(9000000001L); w.WriteInt(77);
        w.WriteByte(8); w.WriteInt(2); w.WriteInt(1);
        w.WriteByte(1); w.WriteInt(6); w.WriteInt(-150); // damageList
        w.WriteByte(1); w.WriteByte(9); w.WriteInt(4); // removeList
        w.WriteLong(5000000000L); w.WriteByte(60);
        w.WriteByte(1); // hitList, each target with its hits, each hit with its removals
        // One hit target: targetId 10, effectType 2, value -900, hp 4999999100 and anger 30. Its
        // attackId is not on the wire, yet the assertion expects 3, the attackId of the step.
        w.WriteByte(10); w.WriteByte(2); w.WriteInt(-900); w.WriteLong(4999999100L); w.WriteInt(30);
        // The bytes 1 and 0 give isCrit true and isDodge false; backHitValue 45 and revertHpValue
        // 12 follow.
        w.WriteByte(1); w.WriteByte(0); w.WriteInt(45); w.WriteInt(12);
        w.WriteByte(1); w.WriteByte(3); w.WriteInt(-20); w.WriteByte(1); w.WriteByte(10); w.WriteInt(7);
        w.WriteByte(1); // otherList
        // The otherList entry has the same layout, but its attackId stays 0, unlike the hit
        // target's. Its last two bytes make isCrit false and isDodge true.
        w.WriteByte(11); w.WriteByte(1); w.WriteInt(0); w.WriteLong(123L); w.WriteInt(5); w.WriteByte(0); w.WriteByte(1);
        // A hit count of zero gives an empty hitList array of length 0.
        w.WriteByte(0);
        // The step ends with hp, anger, isAlive as a byte, suckValue and delay.
        w.WriteLong(4000L); w.WriteByte(90); w.WriteByte(1); w.WriteInt(33); w.WriteInt(500);
        try
        {
            once.parseData();

            Assert.Equal(new object[] { 3, 4, 5, 1, 9000000001L, 77, 8, 2, 1, 5000000000L, 60 },
                new object[] { once.attackId, once.assistAttackId, once.assistAttackId2, once.targetType,
                    once.skillId, once.skillPic, once.nextAttackId, once.superSkillType, once.skillEffectType,
                    once.beforeAttackHp, once.beforeAttackAnger });
            Assert.Equal(new[] { 6, -150 }, new[] { Assert.Single(once.damageList).type, once.damageList[0].value });
            Assert.Equal(new[] { 9, 4 }, new[] { Assert.Single(once.removeList).castId, once.removeList[0].type });
            Battle.TargetData hit = Assert.Single(once.hitList);
            Assert.Equal(new object[] { 3, 10, 2, -900, 4999999100L, 30, true, false, 45, 12 },
                new object[] { hit.attackId, hit.targetId, hit.effectType, hit.value, hit.hp, hit.anger, hit.isCrit,
                    hit.isDodge, hit.backHitValue, hit.revertHpValue });
            Battle.HitData sub = Assert.Single(hit.hitList);
            Assert.Equal(new[] { 3, -20, 10, 7 },
                new[] { sub.type, sub.value, Assert.Single(sub.buffRemoveList).castId, sub.buffRemoveList[0].type });
            Battle.TargetData other = Assert.Single(once.otherList);
            Assert.Equal(new object[] { 0, 11, 1, 123L, 5, false, true, 0 },
                new object[] { other.attackId, other.targetId, other.effectType, other.hp, other.anger, other.isCrit,
                    other.isDodge, other.hitList.Length });
            Assert.Equal(new object[] { 4000L, 90, true, 33, 500 },
                new object[] { once.hp, once.anger, once.isAlive, once.suckValue, once.delay });
        }
        finally
        {
            // The FightModule instance's game object is destroyed so that it does not outlive this
            // test.
            UnityEngine.Object.DestroyImmediate(Battle.FightModule.GetInstance().gameObject);
        }
    }
}
