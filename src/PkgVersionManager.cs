using System.IO;
using LuaInterface;

/// <summary>
/// The stored version (of the Lua and data last unpacked, in LuaUtil.DataPath + "version") and
/// the packaged one (StreamingAssets/version). A version file holds the version number as 4
/// bytes, most significant first: 00 00 00 0C is version 12.
/// </summary>
public class PkgVersionManager
{
    public class Version
    {
        private int versionInt;

        public void decodeVersion(byte[] data)
        {
            versionInt = (data[0] << 24) | (data[1] << 16) | (data[2] << 8) | data[3];
        }

        public byte[] encodeVersion()
        {
            return new byte[] { (byte)(versionInt >> 24), (byte)(versionInt >> 16), (byte)(versionInt >> 8), (byte)versionInt };
        }

        public int getVersionInt()
        {
            return versionInt;
        }

        public void setIntVersion(int version)
        {
            versionInt = version;
        }
    }

    private static PkgVersionManager instance;

    public Version version = new Version();
    public Version packageVersion = new Version();

    public static PkgVersionManager GetInstance()
    {
        if (instance == null)
        {
            instance = new PkgVersionManager();
        }
        return instance;
    }

    public static string versionPath
    {
        get { return LuaUtil.DataPath + "version"; }
    }

    // Without a stored file the version is 0, so the package is unpacked again.
    public void readVersion()
    {
        if (File.Exists(versionPath))
        {
            version.decodeVersion(File.ReadAllBytes(versionPath));
        }
        else
        {
            version.setIntVersion(0);
        }
    }
}
