/*
 * Fades its object in through a FadeController, waits delayTime, fades out, waits delayTime again
 * and then destroys the object. A popup therefore lasts about twice delayTime, 4 seconds by
 * default.
 */
using System;
[UnityEngine.RequireComponent(typeof(UnityEngine.GUITexture))]
[Serializable]
public class PopUpController : UnityEngine.MonoBehaviour
{
    private UnityEngine.GUITexture gui;
    public float delayTime = 2f;
    public virtual System.Collections.IEnumerator Start()
    {
        this.gui = this.GetComponent(typeof(UnityEngine.GUITexture)) as UnityEngine.GUITexture;
        // FadeController must sit on the same object; RequireComponent enforces only the
        // GUITexture.
        FadeController FadeCtrl = this.gameObject.GetComponent(typeof(FadeController)) as FadeController;
        FadeCtrl.FadeIn();
        yield return new UnityEngine.WaitForSeconds(this.delayTime);
        FadeCtrl.FadeOut();
        yield return new UnityEngine.WaitForSeconds(this.delayTime);
        UnityEngine.Object.Destroy(this.gameObject);
    }
    public PopUpController()
    {
    }
}
