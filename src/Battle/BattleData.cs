/*
 * Plain data holders for the outcome of battle actions. TargetData records what one attack did to
 * one target, with HitData entries for the extra effects, each listing the BuffRemoveInfo buffs
 * that hit removes. BuffDamageData pairs a damage-over-time type with its amount. The classes hold
 * only public fields and a ToString override that builds a labelled debug string, with arrays
 * formatted through OnceData.ArraysToString.
 */
using System;

namespace Battle
{
    public class HitData
    {
        public int type;
        public int value;
        public BuffRemoveInfo[] buffRemoveList;

        public override String ToString()
        {
            // The labels are Chinese, and the closing brace is a char appended to the string.
            return "HitData{效果类型=" + this.type + ", 数值=" + this.value + ", 攻击会移除的buff="
                + OnceData.ArraysToString<BuffRemoveInfo>(this.buffRemoveList) + '}';
        }
    }

    public class TargetData
    {
        public int attackId;
        public int targetId;
        public int effectType;
        public int value;
        /// <summary>
        /// hp is a long while the damage value is an int, so remaining life can exceed the int
        /// range.
        /// </summary>
        public long hp;
        public int anger;
        public bool isCrit;
        public bool isDodge;
        public int backHitValue;
        public int revertHpValue;
        public HitData[] hitList;
        public bool isJumpDan;
        public bool isHitGround;
        public bool isHitMiss;

        public override String ToString()
        {
            // isJumpDan, isHitGround and isHitMiss are left out here, so those flags never appear
            // in the debug text.
            return "TargetData{进攻方阵位=" + this.attackId
                + ", 防御方阵位=" + this.targetId
                + ", 主效果类型=" + this.effectType
                + ", 造成伤害=" + this.value
                + ", 生命=" + this.hp
                + ", 怒气=" + this.anger
                + ", 是否暴击=" + this.isCrit
                + ", 是否闪避=" + this.isDodge
                + ", 反弹伤害=" + this.backHitValue
                + ", 受到攻击后恢复的hp=" + this.revertHpValue
                + ", 受到攻击后造成的效果列表="
                + OnceData.ArraysToString<HitData>(this.hitList)
                + '}';
        }
    }

    public class BuffDamageData
    {
        public int type;
        public int value;

        public override String ToString()
        {
            return "BuffDamageData{dot类型=" + this.type + ", dot伤害=" + this.value + '}';
        }
    }

    public class BuffRemoveInfo
    {
        public int castId;
        public int type;

        public override String ToString()
        {
            // The castId label reads as the id of the character that cast the buff.
            return "BuffRemoveInfo{施放buff角色id=" + this.castId + ", 类型=" + this.type + '}';
        }
    }
}
