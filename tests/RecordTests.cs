using Renvonor;
using Xunit;

public class RecordTests
{
    [Fact]
    public void TankPayInfoDecodesPaymentRecord()
    {
        // Field order of TankPayInfo.Init, written with the calls a Lua script makes.
        SWriter w = SWriter.Create();
        w.WriteLong(6000000001L);
        w.WriteString("坦克王");
        w.WriteInt(42);
        w.WriteInt(7);
        w.WriteString("七区");
        w.WriteInt(600);
        w.WriteString("60 gold");
        w.WriteString("a pile of gold");
        w.WriteString("order-1");
        w.WriteString("http://pay.example/notify");
        w.WriteString("sign");
        w.WriteString("uc-9");
        w.WriteInt(2);
        w.WriteString("gold60");

        TankPayInfo info = TankPayInfo.Create(w.GetData());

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
}
