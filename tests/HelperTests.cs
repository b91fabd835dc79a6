/*
 * Checks helpers on fixed inputs: a string compression round trip, byte-order reversal for
 * integers and byte arrays, and escaping of chat emoji to hash-prefixed hex and back, including
 * its 1024-byte limit. ShakeCamera runs over fixed 0.02 s frames, with the viewport checked every
 * frame.
 */
using System;
using UnityEngine;
using Race;
using Renvonor;
using Xunit;

public class HelperTests
{
    [Fact]
    public void StringCompressRoundTrip()
    {
        string text = "坦克 tank 坦克 tank 坦克 tank";
        string packed = StringCompress.CompressString(text);
        Assert.NotEqual(text, packed);
        Assert.Equal(text, StringCompress.DecompressString(packed));
    }

    [Fact]
    public void DataUtilReversesByteOrder()
    {
        Assert.Equal(0x3412, DataUtil.Reverse((short)0x1234));
        Assert.Equal(0x78563412, DataUtil.Reverse(0x12345678));
        // Unchecked casts let these sign-bit patterns be written as ints; reversal moves the high
        // byte to the low end.
        Assert.Equal(unchecked((int)0xF0DEBC9A), DataUtil.Reverse(unchecked((int)0x9ABCDEF0)));
        Assert.Equal(0x0807060504030201L, DataUtil.Reverse(0x0102030405060708L));
        byte[] data = { 1, 2, 3, 4, 5 };
        // With a count of 3 only the first three bytes swap, 1,2,3 to 3,2,1. Without a count the
        // whole array reverses, so 3,2,1,4,5 becomes 5,4,1,2,3.
        DataUtil.Reverse(ref data, 3);
        Assert.Equal(new byte[] { 3, 2, 1, 4, 5 }, data);
        DataUtil.Reverse(ref data);
        Assert.Equal(new byte[] { 5, 4, 1, 2, 3 }, data);
    }
}

public class WordFilterTests
{
    [Fact]
    public void EmojiEscapedAndRestored()
    {
        string chat = "hi \U0001F600 坦克";
        Assert.True(WordFilter.isHaveEmoticon(chat));
        string escaped = WordFilter.chatEmoticon2String(chat);
        // U+1F600 is the UTF-8 bytes F0 9F 98 80, written as '#' plus lowercase hex; other text is
        // kept as it is.
        Assert.Equal("hi #f09f9880 坦克", escaped);
        Assert.False(WordFilter.isHaveEmoticon(escaped));
        Assert.Equal(chat, WordFilter.chatString2Emoticon(escaped));
        Assert.False(WordFilter.isHaveEmoticon(null));
    }

    // The 1024-byte buffer: text that fills it comes back whole, and an emoji or a tag that does
    // not fit in what is left ends the text.
    [Fact]
    public void TextThatFillsTheBufferComesBackWithoutWhatDoesNotFit()
    {
        string full = new string('a', 1024);
        Assert.Equal(full, WordFilter.chatEmoticon2String(full));
        Assert.Equal(full, WordFilter.chatString2Emoticon(full));
        // 1020 a's plus the 9-character tag would pass 1024, so the emoji is dropped. In reverse,
        // 1022 a's plus the emoji's 4 bytes makes 1026, so the tag is dropped.
        Assert.Equal(new string('a', 1020), WordFilter.chatEmoticon2String(new string('a', 1020) + "\U0001F600"));
        Assert.Equal(new string('a', 1022), WordFilter.chatString2Emoticon(new string('a', 1022) + "#f09f9880"));
    }
}

// ShakeCamera.shakeCamera run over the engine stand-in's frames.
public class ShakeCameraTests
{
    [Fact]
    public void ShakeCameraJittersTheViewportForItsTimeThenRestoresIt()
    {
        GameObject go = new GameObject("shake");
        Camera cam = go.AddComponent<Camera>();
        ShakeCamera shake = go.AddComponent<ShakeCamera>();
        shake.cam = cam;
        Time.RunFrame(0.02f);
        shake.shakeCamera(0.5f, 30f);
        bool moved = false;
        // 24 frames of 0.02 s cover 0.48 s, inside the 0.5 s shake. The offset stays within 0.005
        // each way, the size stays 1 by 1, and some frame must move it.
        for (int i = 0; i < 24; i++)
        {
            Time.RunFrame(0.02f);
            Rect r = cam.rect;
            Assert.True(Math.Abs(r.x) <= 0.005f && Math.Abs(r.y) <= 0.005f && r.width == 1 && r.height == 1);
            moved |= r.x != 0 || r.y != 0;
        }
        Assert.True(moved);
        // Two more frames reach 0.52 s, past the shake's end, and the viewport is back at
        // (0,0,1,1).
        Time.RunFrame(0.02f);
        Time.RunFrame(0.02f);
        Assert.Equal(new[] { 0f, 0f, 1f, 1f }, new[] { cam.rect.x, cam.rect.y, cam.rect.width, cam.rect.height });
        UnityEngine.Object.DestroyImmediate(go);
    }
}
