/*
 * Compresses byte arrays and text with GZip. CompressString encodes text as UTF-8, gzips the bytes
 * and Base64-encodes the result. DecompressString undoes those steps in reverse order. The
 * byte-level methods back the string methods, and any exception inside them is rethrown as a base
 * Exception that carries only the original message.
 */
using System;
using System.IO;
using System.IO.Compression;
namespace Race {
  public class StringCompress {
    public StringCompress () {

    }

    /// <summary>
    /// 压缩 byte 数组
    /// </summary>
    /// <param name="data">未压缩的 byte[] 数据</param>
    /// <returns>压缩后的 byte[] 数据</returns>
    public static byte[] Compress (byte[] data) {
      try {
        // 创建内存对象
        MemoryStream ms = new MemoryStream();
        // Passing leaveOpen true keeps ms usable after compress.Close(). Closing the GZipStream is
        // what writes the final gzip block and footer, so ms must be read only after that close.
        GZipStream compress = new GZipStream (ms, CompressionMode.Compress, true);
        compress.Write (data, 0, data.Length);
        // 注意压缩Flush刷新，close关闭
        compress.Close ();
        // 声明byte数组
        byte[] compressdata = new byte[ms.Length];
        // 设置当前流的位置
        ms.Position = 0;
        // Position was reset to 0 first, so this copies the whole stream. Reading from the end
        // instead would copy nothing and leave the array all zeros.
        ms.Read (compressdata, 0, compressdata.Length);
        // 关闭所有流
        ms.Close ();
        return compressdata;
      } catch (Exception e) {
        // Callers receive a plain Exception, not the original type such as InvalidDataException.
        // The inner stack trace is not kept.
        throw new Exception (e.Message);
      }
    }
    /// <summary>
    /// 解压缩byte数组
    /// </summary>
    /// <param name="data">压缩后的byte数组</param>
    /// <returns>解压后的数据</returns>
    public static byte[] Decompress (byte[] data) {
      try {
        MemoryStream ms = new MemoryStream (data);
        GZipStream decompress = new GZipStream (ms, CompressionMode.Decompress, true);
        //解压时候我们可以声明一个MemoryStream来保存
        MemoryStream _decompress = new MemoryStream ();
        // Output is read in 4096-byte chunks and appended to _decompress until Read returns 0 at
        // the end of the gzip data. This means the output size does not need to be known in
        // advance.
        byte[] r_data = new byte[1024 * 4];
        while (true) {
          int read = decompress.Read (r_data, 0, r_data.Length);
          if (read <= 0) {
            break;
          } else {
            _decompress.Write (r_data, 0, read);
          }
        }
        decompress.Close ();
        ms.Close ();
        _decompress.Position = 0;
        r_data = _decompress.ToArray ();
        _decompress.Close ();
        return r_data;
      } catch (Exception e) {
        throw new Exception (e.Message);
      }
    }

    /// <summary>
    /// 字符串压缩
    /// </summary>
    /// <param name="str">要压缩的字符串</param>
    /// <returns>压缩后的字符串</returns>
    public static string CompressString (string str) {
      string compressString = string.Empty;
      byte[] compressBeforeByte = System.Text.Encoding.GetEncoding ("UTF-8").GetBytes (str);
      byte[] compressAfterByte = Compress (compressBeforeByte);
      compressString = Convert.ToBase64String (compressAfterByte);
      return compressString;
    }

    /// <summary>
    /// 字符串解压缩
    /// </summary>
    /// <param name="str">要解压缩的字符串</param>
    /// <returns>解压缩后的字符串</returns>
    public static string DecompressString (string str) {
      string compressString = string.Empty;
      // The input must be Base64 text as produced by CompressString. Non-Base64 input throws here,
      // before Decompress and outside its try block.
      byte[] compressBeforeByte = Convert.FromBase64String (str);
      byte[] compressAfterByte = Decompress (compressBeforeByte);
      compressString = System.Text.Encoding.GetEncoding ("UTF-8").GetString (compressAfterByte);
      return compressString;
    }

  }
}
