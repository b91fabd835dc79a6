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
        string dir = Path.Combine(Path.GetTempPath(), "recordTest" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string path = Path.Combine(dir, "unit.xd");
        SWriter file = SWriter.Create();
        file.WriteInt(3);
        file.WriteString("units");
        file.WriteInt(1);
        file.WriteString("坦克");
        File.WriteAllBytes(path, StringCompress.Compress(file.GetData()));
        LuaScriptMgr lua = new LuaScriptMgr();
        lua.Start();
        try
        {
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
                return v, size, ints, floats, vec.x .. ' ' .. vec.y .. ' ' .. vec.z, left, ok, err,
                    w:GetCloneData(), z.isXDFile, z.Version, z.Desc, z.RecordCount, z:ReadString()
                ");

            Assert.Equal("250 -1234 65000 -123456789 -9007199254740991 9007199254740991 1.5 true 坦克 tank", r[0]);
            Assert.Equal(14.0, r[1]);
            Assert.Equal(new[] { 7, -8, 9 }, r[2]);
            Assert.Equal(new[] { 0.5f, -2f }, r[3]);
            Assert.Equal("1.0 -2.0 3.5", r[4]);
            Assert.Equal(false, r[5]);
            Assert.Equal(false, r[6]);
            Assert.Contains("EndOfStreamException: SReader: 4 bytes wanted", (string)r[7]);
            // Big-endian on the wire: the byte 250, then -1234 as FB 2E.
            Assert.Equal(new byte[] { 250, 0xFB, 0x2E, 0xFD, 0xE8 }, ((byte[])r[8])[..5]);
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

            TankPayInfo info = TankPayInfo.Create(((SWriter)r[0]).GetData());

            Assert.Equal(6000000001L, info.uid);
            Assert.Equal("坦克王", info.roleName);
            Assert.Equal(42, info.level);
            Assert.Equal(7, info.zoneId);
            Assert.Equal("七区", info.zoneName);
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
}
