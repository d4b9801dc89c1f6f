/*
 * Pairs each weapon skill (ESkill) with the icon shown for it.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillData
{
    public ESkill skillType;
    public Sprite skillIcon;
}
