using Renvonor;

namespace Battle {
    /// <summary>
    /// One unit as Lua hands it to the battle: what it is, its model and effects, and its state.
    /// </summary>
    public class UnitData {
        private SWriter _writer;
        public int id;
        public int type;
        public bool isPet;
        public bool isPlayerRole;
        public long maxHp;
        public long hp;
        public int initenergy;
        public int energy;
        public string prefabModel;
        public string prefabFire1;
        public string prefabFire2;
        public string prefabBomb1;
        public string prefabHit1;
        public string name;
        public int flag;
        public int color;
        public int enterTime;
        public int breakLevel;
        public int petAttrType;
        public int petAttrValue;
        /// <summary> 连击伤害系数(百分比)</summary>
        public int[] dmg_factor;
        public bool HorRotate;
        public bool VerRotate;
        public int VerDegree;
        public int techColor;
        public int techFloor;
        public int starLevel;

        public UnitData() {
        }

        /// <summary>
        /// Use this instead of the constructor, which leaves the writer null.
        /// </summary>
        public static UnitData create() {
            UnitData data = new UnitData();
            data._writer = SWriter.Create();
            return data;
        }

        public SWriter getWriter() {
            return _writer;
        }

        /// <summary>
        /// The record holds every field in the order above, each at the width of its type: int
        /// (WriteInt), long (WriteLong), bool (WriteBool), string (WriteString), and dmg_factor as
        /// an int array (WriteIntArray).
        /// </summary>
        public void parseData() {
            SReader reader = SReader.Create(_writer.GetData());
            id = reader.readInt();
            type = reader.readInt();
            isPet = reader.readBoolean();
            isPlayerRole = reader.readBoolean();
            maxHp = reader.readLong();
            hp = reader.readLong();
            initenergy = reader.readInt();
            energy = reader.readInt();
            prefabModel = reader.readString();
            prefabFire1 = reader.readString();
            prefabFire2 = reader.readString();
            prefabBomb1 = reader.readString();
            prefabHit1 = reader.readString();
            name = reader.readString();
            flag = reader.readInt();
            color = reader.readInt();
            enterTime = reader.readInt();
            breakLevel = reader.readInt();
            petAttrType = reader.readInt();
            petAttrValue = reader.readInt();
            dmg_factor = reader.ReadIntArray();
            HorRotate = reader.readBoolean();
            VerRotate = reader.readBoolean();
            VerDegree = reader.readInt();
            techColor = reader.readInt();
            techFloor = reader.readInt();
            starLevel = reader.readInt();
        }
    }
}
