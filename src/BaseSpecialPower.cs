/*
 * After the common setup, enables the player's special button once the remaining
 * powerController.specialAttackCounter seconds have passed, or at once when the counter is zero or
 * below.
 */
using System;
[Serializable]
public class BaseSpecialPower : BasePower
{
    public override void Start()
    {
        base.Start();
        // Started after base.Start, so player and powerController are already set when it runs.
        this.StartCoroutine_Auto(this.ShowButton());
    }
    public virtual System.Collections.IEnumerator ShowButton()
    {
        if (this.player != null)
        {
            if (this.powerController.specialAttackCounter > 0)
            {
                yield return new UnityEngine.WaitForSeconds(this.powerController.specialAttackCounter);
                this.player.SendMessage("enableSpecialButton");
            }

            else
            {
                this.player.SendMessage("enableSpecialButton");
            }
        }
    }
    public virtual void CancelPowerAndReset()
    {
    }
    public virtual void RemoveAttack()
    {
    }
}
