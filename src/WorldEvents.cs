using System;

public static class WorldEvents
{
    /// <summary> Raised when a skill is switched, for the skill bar. </summary>
    public static event Action<SkillsEnum> OnNewSkill;

    public static void NewSkill(SkillsEnum skill)
    {
        if (OnNewSkill != null) OnNewSkill(skill);
    }
}
