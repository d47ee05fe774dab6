/*
 * Refills each listed skill's cooldown timer by frame time and shows its progress as the icon's
 * fill amount. A skill may execute once its timer has reached its cooldown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillCooldownImages : MonoBehaviour 
{
    public List<Skill> skills;

    void Update()
    {
        foreach(Skill skill in skills)
        {
            if(skill.curreentCoolDown<skill.cooldown)
            {
                skill.curreentCoolDown += Time.deltaTime;
                // Cooldown 4 with timer 1 gives a fill of 0.25.
                skill.skillIcon.fillAmount = skill.curreentCoolDown / skill.cooldown;
            }
            
        }
    }
}

[Serializable]
public class Skill
{
    public float cooldown;
    public UnityEngine.UI.Image skillIcon;
    public float curreentCoolDown;

    public bool PotExecuta()
    {
        if(cooldown <= curreentCoolDown)
        {
            return true;
        }
        return false;
    }
}
