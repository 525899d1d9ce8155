/*
 * Swaps this object's renderer material between an off and an on material as a power stops and
 * starts. SetToRed replaces both with red variants, so later start and stop calls use the red
 * pair.
 */
using System;
[Serializable]
public class PowerMaterialChange : UnityEngine.MonoBehaviour
{
    public UnityEngine.Material powerOffMaterial;
    public UnityEngine.Material powerOnMaterial;
    public UnityEngine.Material redMaterial;
    public UnityEngine.Material redPoweredMaterial;
    public virtual void StartUsingPower()
    {
        this.renderer.material = this.powerOnMaterial;
    }
    public virtual void StopUsingPower()
    {
        this.renderer.material = this.powerOffMaterial;
    }
    public virtual void SetToRed()
    {
        this.powerOnMaterial = this.redPoweredMaterial;
        this.powerOffMaterial = this.redMaterial;
        // Applies the red off material at once.
        this.StopUsingPower();
    }
    public PowerMaterialChange()
    {
    }
}
