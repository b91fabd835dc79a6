/*
 * Converts four-byte UTF-8 characters, which include most emoji, into ASCII tags made of "#" plus
 * eight hex digits, and converts such tags back. Both converters walk the UTF-8 bytes by lead byte
 * and copy them into a fixed 1024-byte buffer. They stop at the first sequence that would run past
 * the input or the buffer. isHaveEmoticon reports whether a four-byte or unrecognised lead byte
 * occurs.
 */
using System;
using System.Text;

public class WordFilter
{
    /// <summary>
    ///表情的转译符
    /// </summary>
    private const string EMO_TAG = "#";

    /// <summary>
    ///把原始字符串中的表情Chars替换为#f0xxxxxx形式
    /// </summary>
    public static string chatEmoticon2String(string chatString)
    {
        // The output is capped at 1024 UTF-8 bytes. Longer text is cut off at a character boundary
        // rather than mid-sequence.
        Byte[] byteChat = new byte[1024];

        int uStrLength = 0;
        byte[] chatUTF8bytes = Encoding.UTF8.GetBytes(chatString);
        int byteLength = chatUTF8bytes.Length;

        int iLen = 0;
        while (iLen < byteLength)
        {
            byte nBefore = chatUTF8bytes[iLen];

            // Lead bytes are classified by their top bits: 0xxxxxxx is one byte, 110xxxxx two,
            // 1110xxxx three and 11110xxx four.
            if ((nBefore & 0x80) == 0x00)
            {

                if (iLen + 1 > byteLength || uStrLength + 1 > byteChat.Length)
                    break;
                for (int i = 0; i < 1; i++)
                {
                    byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                }
            }
            else if ((nBefore & 0xE0) == 0xC0)
            {
                if (iLen + 2 > byteLength || uStrLength + 2 > byteChat.Length)
                    break;
                for (int i = 0; i < 2; i++)
                {
                    byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                }
            }
            else if ((nBefore & 0xF0) == 0xE0)
            {
                if (iLen + 3 > byteLength || uStrLength + 3 > byteChat.Length)
                    break;
                for (int i = 0; i < 3; i++)
                {
                    byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                }
            }
            else if ((nBefore & 0xF8) == 0xF0)
            {
                // Nine output bytes are reserved because the tag is "#" plus eight hex digits, not
                // the four input bytes.
                if (iLen + 4 > byteLength || uStrLength + 9 > byteChat.Length)
                    break;

                // Every byte here is at least 0x80, so each becomes exactly two lowercase hex
                // digits. For example, F0 9F 98 80 becomes "#f09f9880".
                string appendString = EMO_TAG + string.Format("{0:x00}{1:x00}{2:x00}{3:x00}", chatUTF8bytes[iLen], 
                    chatUTF8bytes[iLen + 1], chatUTF8bytes[iLen + 2], chatUTF8bytes[iLen + 3]);
                byte[] appendBytes = Encoding.UTF8.GetBytes(appendString);
                for (int i = 0; i < appendBytes.Length; ++i)
                {
                    byteChat[uStrLength++] = appendBytes[i];
                }
                iLen += 4;
            }
            else if ((nBefore & 0xFC) == 0xF8)
            {
                // Five-byte and unrecognised lead bytes skip five input bytes and produce no
                // output.
                if (iLen + 5 > byteLength || uStrLength + 5 > byteChat.Length)
                    break;

                iLen += 5;
            }
            else
            {
                if (iLen + 5 > byteLength || uStrLength + 5 > byteChat.Length)
                    break;

                iLen += 5;
            }
        }
        
        // GetString reads only uStrLength bytes, so this zero byte does not appear in the returned
        // string.
        if (uStrLength < byteChat.Length)
            byteChat[uStrLength] = (Byte)0;
        return Encoding.UTF8.GetString(byteChat, 0, uStrLength);
    }

    /// <summary>
    ///把#f0xxxxxx形式的表情替换回原始字符串 (chars形式)
    /// </summary>
    public static string chatString2Emoticon(string chatString)
    {
        Byte[] byteChat = new byte[1024];


        int uStrLength = 0;
        byte[] chatUTF8bytes = Encoding.UTF8.GetBytes(chatString);
        int byteLength = chatUTF8bytes.Length;

        int iLen = 0;
        while (iLen < byteLength)
        {
            byte nBefore = chatUTF8bytes[iLen];

            if ((nBefore & 0x80) == 0x00)
            {
                if (iLen + 1 > byteLength || uStrLength + 1 > byteChat.Length)
                    break;

                // Only "#" starts a tag check. Every other ASCII byte is copied as is.
                if (nBefore == (EMO_TAG.ToCharArray())[0])
                {
                    bool bEmo = false;
                    int nEmoLength = 8;
                    // iLen now points past "#". If the check fails, the "#" at iLen-1 is copied
                    // and scanning resumes at the next byte, so "#xyz" stays "#xyz".
                    ++iLen;
                    // A tag needs eight bytes after "#": "f" or "F", then "0", then six hex digits
                    // of either case. The "f0" prefix matches the first byte of every tag
                    // chatEmoticon2String produces.
                    if (byteLength - iLen >= nEmoLength)
                    {
                        bEmo = true;
                        for (int i = 0; i < nEmoLength; ++i)
                        {
                            if (i == 0 && chatUTF8bytes[iLen + i] != 'f' && chatUTF8bytes[iLen + i] != 'F')
                            {
                                bEmo = false;
                                break;
                            }
                            else if (i == 1 && chatUTF8bytes[iLen + i] != '0')
                            {
                                bEmo = false;
                                break;
                            }
                            else if (!((chatUTF8bytes[iLen + i] >= '0' && chatUTF8bytes[iLen + i] <= '9') ||
                                (chatUTF8bytes[iLen + i] >= 'a' && chatUTF8bytes[iLen + i] <= 'f') ||
                                (chatUTF8bytes[iLen + i] >= 'A' && chatUTF8bytes[iLen + i] <= 'F')))
                            {
                                bEmo = false;
                                break;
                            }
                        }
                    }
                    if (bEmo)
                    {
                        // Eight hex digits decode to four bytes, so only four output bytes are
                        // needed.
                        if (uStrLength + nEmoLength / 2 > byteChat.Length)
                            break;
                        byte[] c16 = new byte[2];
                        for (int i = 0; i < nEmoLength / 2; ++i)
                        {
                            c16[0] = chatUTF8bytes[iLen + i * 2];
                            c16[1] = chatUTF8bytes[iLen + i * 2 + 1];
                            
                            string str16 = Encoding.UTF8.GetString(c16);
                            // Each hex pair becomes one raw byte, so "#f09f9880" is restored to F0
                            // 9F 98 80. The final GetString then decodes those bytes back into the
                            // original character.
                            byte value = byte.Parse(str16, System.Globalization.NumberStyles.HexNumber);
                            byteChat[uStrLength++] = value;
                        }
                        iLen += nEmoLength;
                    }
                    else
                    {
                        for (int i = 0; i < 1; i++)
                        {
                            byteChat[uStrLength++] = chatUTF8bytes[iLen - 1];
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 1; i++)
                    {
                        byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                    }
                }
            }
            else if ((nBefore & 0xE0) == 0xC0)
            {
                if (iLen + 2 > byteLength || uStrLength + 2 > byteChat.Length)
                    break;
                for (int i = 0; i < 2; i++)
                {
                    byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                }

            }
            else if ((nBefore & 0xF0) == 0xE0)
            {
                if (iLen + 3 > byteLength || uStrLength + 3 > byteChat.Length)
                    break;
                for (int i = 0; i < 3; i++)
                {
                    byteChat[uStrLength++] = chatUTF8bytes[iLen++];
                }

            }
            else if ((nBefore & 0xF8) == 0xF0)
            {
                // Four-byte characters already present in the input are dropped; only tags produce
                // them in this direction.
                if (iLen + 4 > byteLength || uStrLength + 4 > byteChat.Length)
                    break;

                iLen += 4;
            }
            else if ((nBefore & 0xFC) == 0xF8)
            {
                if (iLen + 5 > byteLength || uStrLength + 5 > byteChat.Length)
                    break;

                iLen += 5;
            }
            else
            {
                if (iLen + 5 > byteLength || uStrLength + 5 > byteChat.Length)
                    break;

                iLen += 5;
            }
        }

        if (uStrLength < byteChat.Length)
            byteChat[uStrLength] = (Byte)0;
        return Encoding.UTF8.GetString(byteChat, 0, uStrLength);
    }

    /// <summary>
    /// Returns false for null and for text with only one- to three-byte characters. It returns true
    /// at the first four-byte lead or any other unrecognised byte, unless too few bytes remain
    /// after it.
    /// </summary>
    public static Boolean isHaveEmoticon(string chatString)
    {
        if (chatString == null)
            return false;

        bool bHaveEmo = false;
        byte[] chatUTF8bytes = Encoding.UTF8.GetBytes(chatString);
        int byteLength = chatUTF8bytes.Length;

        int iLen = 0;
        while (iLen < byteLength)
        {
            byte nBefore = chatUTF8bytes[iLen];

            if ((nBefore & 0x80) == 0x00)
            {
                if (iLen + 1 > byteLength)
                    break;
                ++iLen;
            }
            else if ((nBefore & 0xE0) == 0xC0)
            {
                if (iLen + 2 > byteLength)
                    break;

                iLen += 2;
            }
            else if ((nBefore & 0xF0) == 0xE0)
            {
                if (iLen + 3 > byteLength)
                    break;

                iLen += 3;
            }
            else if ((nBefore & 0xF8) == 0xF0)
            {
                if (iLen + 4 > byteLength)
                    break;
                bHaveEmo = true;
                break;
            }
            else
            {
                // This branch catches five-byte leads and stray continuation bytes, which the
                // earlier checks do not match.
                if (iLen + 5 > byteLength)
                    break;
                bHaveEmo = true;
                break;
            }
        }

        return bHaveEmo;
    }
  
}
