/*
 * Holds one decoded battle action and rebuilds it from raw bytes. create() pairs a new instance
 * with an SWriter that callers fill through getWriter(). parseData() then reads that buffer in a
 * fixed order into the public fields and the nested target, sub-hit and buff-removal arrays. When
 * the fight module exposes a stream writer, parseData() also logs the result of ToString(), which
 * uses ArraysToString to render the arrays.
 */
using System.IO;
using Renvonor;

namespace Battle {
    public class OnceData {
        /// <summary>
        /// Set only by init; parseData decodes whatever has been written into this writer, so it
        /// must be filled through getWriter first.
        /// </summary>
        private SWriter _writer;
        public int attackId;
        public int assistAttackId;
        public int assistAttackId2;
        public int targetType;
        public long beforeAttackHp;
        public long hp;
        public int beforeAttackAnger;
        public int anger;
        public long skillId;
        public int skillPic;
        public int nextAttackId;
        /// <summary> 必杀技的类型 0代表不是必杀技，1代表，必杀技，2代表觉醒技</summary>
        public int superSkillType;
        /// <summary> 技能效果类型 1代表陷阱  ,2代表护盾</summary>
        public int skillEffectType;
        public BuffRemoveInfo[] removeList;
        public BuffDamageData[] damageList;
        public TargetData[] hitList;
        public TargetData[] otherList;
        public bool isAlive;
        public int suckValue;
        public int delay;

        public OnceData() {
        }

        /// <summary>
        /// Use this factory rather than the bare constructor, which leaves _writer null for
        /// getWriter and parseData.
        /// </summary>
        public static OnceData create() {
            OnceData data = new OnceData();
            data.init();
            return data;
        }

        private void init() {
            _writer = SWriter.Create();
        }

        public SWriter getWriter() {
            return _writer;
        }

        /// <summary>
        /// Reads the buffer strictly in sequence, so each read's width and position must match how
        /// the data was written; one mismatched read shifts every later field. List counts are all
        /// read with readByte.
        /// </summary>
        public void parseData() {
            SReader reader = SReader.Create(_writer.GetData());
            // The two leading ints are read and discarded, skipping past them to reach attackId.
            reader.readInt();
            reader.readInt();
            attackId = reader.readByte();
            assistAttackId = reader.readByte();
            assistAttackId2 = reader.readByte();
            targetType = reader.readInt();
            skillId = reader.readLong();
            skillPic = reader.readInt();
            nextAttackId = reader.readByte();
            superSkillType = reader.readInt();
            skillEffectType = reader.readInt();
            // Each list is prefixed by its element count; a count of zero yields an empty array,
            // not null.
            int damageLen = reader.readByte();
            damageList = new BuffDamageData[damageLen];
            for (int i = 0; i < damageLen; i++) {
                BuffDamageData damageData = new BuffDamageData();
                damageList[i] = damageData;
                damageData.type = reader.readInt();
                damageData.value = reader.readInt();
            }
            int removeLen = reader.readByte();
            removeList = new BuffRemoveInfo[removeLen];
            for (int i = 0; i < removeLen; i++) {
                BuffRemoveInfo removeInfo = new BuffRemoveInfo();
                removeList[i] = removeInfo;
                removeInfo.castId = reader.readByte();
                removeInfo.type = reader.readInt();
            }
            // The pre-attack hp and anger sit after the two buff lists, away from the final hp and
            // anger, so read order differs from field declaration order.
            beforeAttackHp = reader.readLong();
            beforeAttackAnger = reader.readByte();
            int hitLen = reader.readByte();
            hitList = new TargetData[hitLen];
            // Each hit record is target byte, effect byte, int value, long hp, int anger, crit
            // byte, dodge byte, int backHitValue, int revertHpValue, then a counted sub-hit list.
            for (int i = 0; i < hitLen; i++) {
                int targetId = reader.readByte();
                int effectType = reader.readByte();
                int value = reader.readInt();
                long hp = reader.readLong();
                int anger = reader.readInt();
                int isCrit = reader.readByte();
                int isDodge = reader.readByte();
                int backHitValue = reader.readInt();
                int revertHpValue = reader.readInt();

                TargetData targetData = new TargetData();
                // Hit targets copy the attacker position from attackId; entries in otherList leave
                // attackId at its default.
                targetData.attackId = attackId;
                targetData.targetId = targetId;
                targetData.effectType = effectType;
                targetData.value = value;
                targetData.hp = hp;
                targetData.anger = anger;
                // Any value above zero becomes true, so 1 gives true and 0 gives false.
                targetData.isCrit = isCrit > 0;
                targetData.isDodge = isDodge > 0;
                targetData.backHitValue = backHitValue;
                targetData.revertHpValue = revertHpValue;
                hitList[i] = targetData;
                
                // Each target carries a counted list of sub-hits, and each sub-hit has its own
                // counted list of removed buffs read as castId byte then type int.
                int hitingLen = reader.readByte();
                targetData.hitList = new HitData[hitingLen];
                for (int j = 0; j < hitingLen; j++) {
                    HitData subHitData = new HitData();
                    subHitData.type = reader.readByte();
                    subHitData.value = reader.readInt();
                    int subRemoveLen = reader.readByte();
                    subHitData.buffRemoveList = new BuffRemoveInfo[subRemoveLen];
                    for (int k = 0; k < subRemoveLen; k++) {
                        BuffRemoveInfo removeInfo = new BuffRemoveInfo();
                        subHitData.buffRemoveList[k] = removeInfo;
                        removeInfo.castId = reader.readByte();
                        removeInfo.type = reader.readInt();
                    }
                    targetData.hitList[j] = subHitData;
                }
            }
            int otherLen = reader.readByte();
            otherList = new TargetData[otherLen];
            // Same layout as the hit records but without backHitValue and revertHpValue, so those
            // stay at their defaults here.
            for (int i = 0; i < otherLen; i++) {
                int targetId = reader.readByte();
                int effectType = reader.readByte();
                int value = reader.readInt();
                long hp = reader.readLong();
                int anger = reader.readInt();
                int isCrit = reader.readByte();
                int isDodge = reader.readByte();

                TargetData targetData = new TargetData();
                targetData.targetId = targetId;
                targetData.effectType = effectType;
                targetData.value = value;
                targetData.hp = hp;
                targetData.anger = anger;
                targetData.isCrit = isCrit > 0;
                targetData.isDodge = isDodge > 0;
                otherList[i] = targetData;
                
                int hitingLen = reader.readByte();
                targetData.hitList= new HitData[hitingLen];
                for (int j = 0; j < hitingLen; j++) {
                    HitData subHitData = new HitData();
                    subHitData.type = reader.readByte();
                    subHitData.value = reader.readInt();
                    int subRemoveLen = reader.readByte();
                    subHitData.buffRemoveList = new BuffRemoveInfo[subRemoveLen];
                    for (int k = 0; k < subRemoveLen; k++) {
                        BuffRemoveInfo removeInfo = new BuffRemoveInfo();
                        subHitData.buffRemoveList[k] = removeInfo;
                        removeInfo.castId = reader.readByte();
                        removeInfo.type = reader.readInt();
                    }
                    targetData.hitList[j]=subHitData;
                }
            }
            // The trailing fields describe the attacker after the action: hp, anger, alive flag,
            // suckValue and delay.
            hp = reader.readLong();
            // The attacker's anger is read with readByte, while per-target anger above is read as
            // an int.
            anger = reader.readByte();
            isAlive = reader.readByte() > 0;
            suckValue = reader.readInt();
            delay = reader.readInt();
            // Logging is skipped when sw is null; flushing after each line writes every record out
            // as soon as it is parsed.
            StreamWriter writer = FightModule.GetInstance().sw;
            if (writer != null) {
                writer.WriteLine(ToString());
                writer.Flush();
            }
        }


        /// <summary>
        /// Builds a log line that leaves out skillPic, delay and beforeAttackHp. ArraysToString
        /// reads each array's Length, so the four arrays must already be set, normally by
        /// parseData.
        /// </summary>
        public override string ToString() {
            return "\nOnceData{" +
                   "怒气=" + anger +
                   ", 进攻方阵位=" + attackId +
                   ", 组合技配缘1=" + assistAttackId +
                   ", 组合技配缘2=" + assistAttackId2 +
                   ", targetType=" + targetType +
                   ", 生命=" + hp +
                   ", 技能id=" + skillId +
                   ", 下次攻击发动方阵位=" + nextAttackId +
                   ", 必杀技类型=" + superSkillType +
                   ", 技能效果类型" + skillEffectType +
                   ", 移除的buff列表=" + ArraysToString(removeList) +
                   ", dot伤害列表=" + ArraysToString(damageList) +
                   ", 攻击目标=" + ArraysToString(hitList) +
                   ", 攻击后的效果=" + ArraysToString(otherList) +
                   ", 是否存活=" + isAlive +
                   ", 吸血=" + suckValue +
                   ", 攻击前怒气=" + beforeAttackAnger +
                   '}';
        }


        /// <summary>
        /// Joins each element's ToString with ", " inside brackets; two elements a and b give "[a,
        /// b]", and an empty array gives "[]".
        /// </summary>
        public static string ArraysToString<T>(params T[] arr) {
            string result = "[";
            for (int i = 0; i < arr.Length; i++) {
                result += arr[i].ToString();
                if (i < arr.Length - 1)
                    result += ", ";
            }
            result += "]";
            return result;
        }
    }
}
