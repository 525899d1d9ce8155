/*
 * Base for primary powers: adds a touchDependant flag and empty attack hooks for subclasses to
 * override.
 */
using System;
[Serializable]
public class BasePrimaryPower : BasePower
{
    public bool touchDependant;
    public virtual void NoAttack()
    {
    }
    public virtual void Attack()
    {
    }
    public virtual void RemoveAttack()
    {
    }
    public virtual void KillPrefab()
    {
    }
}
