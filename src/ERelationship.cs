/*
 * Importance ranks for a character; None is 0, and Important follows Key as 3.
 */
using Sirenix.OdinInspector;

// 创建一个名为ERelationship的枚举类型，用于表示人物关系的重要程度
public enum ERelationship

{
    None,
    [LabelText("无关紧要")]
    Irrelevant, // 值为1，不影响胜利条件
    [LabelText("关键目标")]
    Key, // 值为2，胜利条件中的人物
    [LabelText("至关重要")]
    Important
}
